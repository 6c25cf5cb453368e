/*
 * Plain settable containers hold a machine diagnostics snapshot: DiagnosticsData is the root and
 * holds one instance each of the operating system, session, middleware, browser, running-software
 * and network classes, plus a few flat flags and strings. No member does any work, so every
 * object, string and dictionary stays null and every bool false until a caller fills it.
 * Middleware reuses MiddlewareInfo from the Platform namespace for its per-entry details.
 */
using CardUtility.Model.Platform;
using System.Collections.Generic;

namespace CardUtility.Model.Diagnostics
{ 
    /// <summary>
    /// Pairs an installed flag with a version string for each of five browsers; each flag and its
    /// string are separate setters, so nothing here keeps them consistent.
    /// </summary>
    public class Browser
    {
        public bool Is_Chrome_Installed { get; set; }
        public string Chrome_Version { get; set; }
        public bool Is_Edge_Installed { get; set; }
        public string Edge_Version { get; set; }
        public bool Is_Firefox_Installed { get; set; }
        public string Firefox_Version { get; set; }
        public bool Is_IE_Installed { get; set; }
        public string IE_Version { get; set; }
        public bool Is_Opera_Installed { get; set; }
        public string Opera_Version { get; set; }
    }

    public class DiagnosticsData
    {
        /// <summary>
        /// Resolves to the OperatingSystem class declared below in this namespace, not
        /// System.OperatingSystem, because a type in the enclosing namespace wins name lookup over
        /// imported ones.
        /// </summary>
        public OperatingSystem OperatingSystem { get; set; }
        public Session_Type Session_Type { get; set; }
        public Middleware Middleware { get; set; }
        public Browser Browser { get; set; }
        /// <summary>
        /// A two-level string map; no key scheme is fixed here, and both levels are null until
        /// assigned.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> InstalledSoftware { get; set; }
        public RunningSoftware RunningSoftware { get; set; }
        public bool IsRA { get; set; }
        public string BrokenSpringCheckInfo { get; set; }
        public string TrustedCertificateIssuers { get; set; }
        public Network Network { get; set; }
        public bool IsTicketApiDllPresent { get; set; }
        public string TicketApiDllVersion { get; set; }
    }

    public class Driver
    {
        public string DeviceName { get; set; }
        public string DriverName { get; set; }
        public string DriverDate { get; set; }
        public string DriverVersion { get; set; }
    }

    public class RunningSoftware
    {
        public bool IsPortServiceRunning { get; set; }
        public bool IsCMRunning { get; set; }
        public bool IsIARunning { get; set; }
    }

    public class Middleware
    {
        /// <summary>
        /// Keyed by string with a MiddlewareInfo per entry; the flag and version properties below
        /// are stored separately and are not derived from this dictionary.
        /// </summary>
        public Dictionary<string, MiddlewareInfo> DetectedMiddlewares { get; set; }
        public bool IsGemInstalled { get; set; }
        public string GemDisplayVersion { get; set; }
        public string GemName { get; set; }
        public bool IsAnyOTInstalled { get; set; }
        public bool IsLatestOTInstalled { get; set; }
        public bool IsOlderOTInstalled { get; set; }
        public string OTDisplayVersion { get; set; }
        public string OTName { get; set; }
        public bool IsS09Installed { get; set; }
        public string S09DisplayVersion { get; set; }
        public string S09Name { get; set; }
        public bool IsS09_MS_Installed { get; set; }
        public string S09_MS_DisplayVersion { get; set; }
        public string S09_MS_Name { get; set; }
        /// <summary>
        /// A separate setter, not computed from IsS09Installed and IsS09_MS_Installed, so nothing
        /// here keeps it in step with them; IsAnyS10Installed works the same way.
        /// </summary>
        public bool IsAnyS09Installed { get; set; }
        public bool IsS10Installed { get; set; }
        public string S10DisplayVersion { get; set; }
        public string S10Name { get; set; }
        public bool IsS10_MS_Installed { get; set; }
        public string S10_MS_DisplayVersion { get; set; }
        public string S10_MS_Name { get; set; }
        public bool IsAnyS10Installed { get; set; }
    }

    public class Network
    {
        public bool AreCMLogsAvailable { get; set; }
        public bool AreIALogsAvailable { get; set; }
        public bool IsProxyErrorInCMLogs { get; set; }
        public bool IsProxyErrorInIALogs { get; set; }
        public bool CanConnectToCIS1Auth { get; set; }
        public bool CanConnectToCIM { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
    }

    public class OperatingSystem
    {
        public string Name { get; set; }
        public string Architecture { get; set; }
        public string Build { get; set; }
        public string Version { get; set; }
    }

    public class Session_Type
    {
        public bool Is_Server_OS { get; set; }
        public bool Running_Under_RDP { get; set; }
        public bool Running_Under_Citrix { get; set; }
        public bool Running_Under_Terminal_Server { get; set; }
        public bool Running_On_ConsoleSession { get; set; }
        public string WindowsSession_Type { get; set; }
        public bool Is_VMWare { get; set; }
        public bool Is_VirtualMachine { get; set; }
        public bool Is_AzureVirtualDesktop { get; set; }
        public bool Is_IvantiWorkspace { get; set; }
    }
}
