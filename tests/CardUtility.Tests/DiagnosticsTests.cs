/*
 * Tests each diagnostic provider on its own. Each test gives the provider its inputs: a fake for
 * Windows management and user32, seeded registry keys, log files under the common application data
 * folder, or flags in the platform data. It then calls GetData or a read method and checks what
 * the provider stored in CentralData's DiagnosticsData or returned. The constructor replaces the
 * static platform and diagnostics data so every test starts from empty objects. Dispose disposes
 * the registry seed and clears SESSIONNAME, which is process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CardUtility.Diagnostics;
using CardUtility.Diagnostics.Abstractions;
using CardUtility.Diagnostics.Providers;
using CardUtility.Model.Diagnostics;
using CardUtility.Model.Platform;
using Xunit;

namespace CardUtility.Tests
{
    /// <summary>
    /// The Diagnostic Check's providers, each through its own code; Windows management and user32,
    /// which Mono lacks, are answered by fakes.
    /// </summary>
    public class DiagnosticsTests : IDisposable
    {
        private readonly RegistrySeed _registry = new RegistrySeed();

        public DiagnosticsTests()
        {
            CentralData.CentralData.PlatformData = new PlatformData();
            CentralData.CentralData.DiagnosticsData = new DiagnosticsData { Middleware = new Middleware() };
        }

        public void Dispose()
        {
            _registry.Dispose();
            Environment.SetEnvironmentVariable("SESSIONNAME", null);
        }

        /// <summary>
        /// One object serves both interfaces, so the session tests pass it for both constructor
        /// arguments.
        /// </summary>
        private class FakeWindows : IWindowsManagementAdapter, IUser32
        {
            public Dictionary<string, string> Values = new Dictionary<string, string>();
            public bool VirtualMachine, VMWare, RemoteSession;

            /// <summary>
            /// A key not put in Values throws KeyNotFoundException, as any missing dictionary key
            /// does, so a test must supply every key its provider reads.
            /// </summary>
            public string GetManagementValue(string key) => Values[key];
            public bool IsVirtualMachine() => VirtualMachine;
            public bool IsVMWare() => VMWare;
            /// <summary>
            /// Only SM_REMOTESESSION can answer true, and only while RemoteSession is set; any
            /// other metric index gives false.
            /// </summary>
            public bool GetSystemMetrics(int index) => index == User32Constants.SystemMetrics.SM_REMOTESESSION && RemoteSession;
        }

        /// <summary>
        /// Sets SESSIONNAME, runs the provider with the fake in both roles, and returns the
        /// Session_Type it left in the diagnostics data.
        /// </summary>
        private static Session_Type SessionOf(string sessionName, FakeWindows windows)
        {
            Environment.SetEnvironmentVariable("SESSIONNAME", sessionName);
            new SessionTypeDataProvider(windows, windows).GetData();
            return CentralData.CentralData.DiagnosticsData.Session_Type;
        }

        [Fact]
        public void OSDataProvider_StoresTheOperatingSystemAsWindowsManagementDescribesIt()
        {
            var windows = new FakeWindows { Values = { ["Caption"] = "Microsoft Windows 11 Pro", ["OSArchitecture"] = "64-bit", ["BuildNumber"] = "22631", ["Version"] = "10.0.22631" } };

            new OSDataProvider(windows).GetData();

            var os = CentralData.CentralData.DiagnosticsData.OperatingSystem;
            Assert.Equal(("Microsoft Windows 11 Pro", "64-bit", "22631", "10.0.22631"), (os.Name, os.Architecture, os.Build, os.Version));
        }

        [Fact]
        public void SessionTypeDataProvider_SetsEachSessionFlagByItsRule()
        {
            // A server caption, a VM and a remote session under an RDP-Tcp session name set the
            // server, RDP, terminal server and VM flags; the raw session name is kept as given.
            var server = new FakeWindows { Values = { ["Caption"] = "Microsoft Windows Server 2022 Standard" }, VirtualMachine = true, RemoteSession = true };
            var remote = SessionOf("RDP-Tcp#3", server);
            Assert.True(remote.Is_Server_OS && remote.Running_Under_RDP && remote.Running_Under_Terminal_Server && remote.Is_VirtualMachine);
            Assert.False(remote.Running_On_ConsoleSession || remote.Running_Under_Citrix || remote.Is_VMWare);
            Assert.Equal("RDP-Tcp#3", remote.WindowsSession_Type);

            // With the same fake but the session name Console, the console flag is set and the
            // terminal server flag is cleared, even though the remote-session metric still answers
            // true.
            var console = SessionOf("Console", server);
            Assert.True(console.Running_On_ConsoleSession);
            Assert.False(console.Running_Under_Terminal_Server);

            // A desktop caption with an ICA-CGP session name sets the flag for that session kind,
            // and the fake's vendor answer is passed through; none of the server or RDP flags
            // follow from it.
            var desktop = new FakeWindows { Values = { ["Caption"] = "Microsoft Windows 10 Enterprise" }, VirtualMachine = true, VMWare = true };
            var citrix = SessionOf("ICA-CGP#1", desktop);
            Assert.True(citrix.Running_Under_Citrix && citrix.Is_VMWare);
            Assert.False(citrix.Is_Server_OS || citrix.Running_Under_RDP || citrix.Running_Under_Terminal_Server || citrix.Is_AzureVirtualDesktop);
        }

        [Fact]
        public void SessionTypeDataProvider_KeepsTheFlagsItHasWhenAWindowsQueryFails()
        {
            // Mono has neither user32 nor Windows management.
            Environment.SetEnvironmentVariable("SESSIONNAME", "Console");
            // Here the provider gets the adapters the program uses instead of fakes; their queries
            // fail on this platform.
            new SessionTypeDataProvider(new WindowsManagementAdapter(), new User32Adapter()).GetData();

            var session = CentralData.CentralData.DiagnosticsData.Session_Type;
            // The console flag comes from SESSIONNAME alone, while the server and VM flags keep
            // their default false.
            Assert.True(session.Running_On_ConsoleSession);
            Assert.False(session.Is_Server_OS || session.Is_VirtualMachine);
        }

        [Fact]
        public void RegistryDataProvider_ReadsTheKeysOfEachAreaThatExist()
        {
            // Seeds one key for the agent area, and one smart card entry under the Calais key
            // whose ATR is a binary value.
            _registry.Key(@"SOFTWARE\GARRADEX\Identity Agent", ("CardRemovalCheck", "false"), ("TrustedCertificateIssuers", "CN=Issuer"))
                .Key(@"SOFTWARE\Microsoft\Cryptography\Calais\SmartCards\test card", ("ATR", new byte[] { 0xFF, 0x3B, 0x01 }), ("Crypto Provider", "Test CSP"));
            var provider = new RegistryDataProvider(new RegistryAdapter(), null);

            var identityAgent = provider.GetNHSIAData();
            var cards = provider.GetOTCalaisRegistryData();

            // Only areas whose key exists appear; each result maps a key path to its value names
            // and values.
            Assert.Equal(new[] { @"SOFTWARE\GARRADEX\Identity Agent" }, identityAgent.Keys);
            Assert.Equal("CN=Issuer", identityAgent.Values.Single()["TrustedCertificateIssuers"]);
            // Areas with no seeded key give empty results, not null.
            Assert.Empty(provider.GetCMData());
            Assert.Empty(provider.GetSRAData());
            Assert.Empty(provider.GetSCardCryptoApiData());
            var card = cards[@"SOFTWARE\Microsoft\Cryptography\Calais\SmartCards\test card"];
            // Binary values come back as hyphen-separated hex, so the bytes FF 3B 01 read as
            // "FF-3B-01".
            Assert.Equal("FF-3B-01", card["ATR"]);
            Assert.Equal("Test CSP", card["Crypto Provider"]);
        }

        [Fact]
        public void RegistryDataProvider_MarksAnRAWorkstationByItsCardPrinterKey()
        {
            // IsRA is false while the card printer key is absent; the same provider reads the
            // registry again on its second call.
            var provider = new RegistryDataProvider(new RegistryAdapter(), null);
            provider.GetCardPrinterRegistryData();
            Assert.False(CentralData.CentralData.DiagnosticsData.IsRA);

            _registry.Key(@"SOFTWARE\Magicard", ("Version", "1"));
            provider.GetCardPrinterRegistryData();
            Assert.True(CentralData.CentralData.DiagnosticsData.IsRA);
        }

        [Fact]
        public void NetworkDataProvider_TellsUnreachableServices_AndLogsMissingPresentOrHoldingTheProxyError()
        {
            // The log folders the provider looks in, under the machine-wide application data
            // folder.
            var garradex = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GARRADEX");
            var iaLogs = Path.Combine(garradex, "Identity Agent", "Logs");
            var cmLogs = Path.Combine(garradex, "Credential Management", "Logs");
            try
            {
                Directory.CreateDirectory(iaLogs);
                // The agent log holds the proxy error text, while the credential management log
                // holds only a start line.
                File.WriteAllText(Path.Combine(iaLogs, "agent.log"), "The remote server returned an error: (407) Proxy Authentication Required.");
                Directory.CreateDirectory(cmLogs);
                File.WriteAllText(Path.Combine(cmLogs, "cm.log"), "Started.");

                // GetData returns the same Network object that it stores in the diagnostics data.
                var network = new NetworkDataProvider().GetData();

                Assert.Same(network, CentralData.CentralData.DiagnosticsData.Network);
                // No auth service host is set by default, so neither can be reached.
                Assert.False(network.CanConnectToCIM || network.CanConnectToCIS1Auth);
                Assert.True(network.AreIALogsAvailable && network.IsProxyErrorInIALogs);
                Assert.True(network.AreCMLogsAvailable);
                Assert.False(network.IsProxyErrorInCMLogs);

                // With the credential management log folder gone, both of its flags are false.
                Directory.Delete(cmLogs, true);
                network = new NetworkDataProvider().GetData();
                Assert.False(network.AreCMLogsAvailable || network.IsProxyErrorInCMLogs);
            }
            finally
            {
                // Runs whether or not the asserts pass, removing the folder tree the test wrote.
                Directory.Delete(garradex, true);
            }
        }

        [Fact]
        public void MiddlewareDataProvider_FillsTheReportFromThePlatformFlagsAndTheDetectedMiddleware()
        {
            // The inputs are set directly, without the registry: OT detected at an older display
            // version, the series 9 MS update detected, and the series 9 middleware not detected.
            var platform = CentralData.CentralData.PlatformData;
            platform.IsAnyOTMiddlewareInstalled = true;
            platform.IsS09PIVCIVMiddlewareInstalled = true;
            CentralData.CentralData.DiagnosticsData.Middleware.DetectedMiddlewares = new Dictionary<string, MiddlewareInfo>
            {
                ["OTMiddleware"] = new MiddlewareInfo { Detected = "true", Name = "Oberthur Middleware", DisplayVersion = "5.1.0.200" },
                ["Idemia09MSUpdate"] = new MiddlewareInfo { Detected = "true", Name = "Series 9 MS Update", DisplayVersion = "9.1" },
                ["Idemia09Middleware"] = new MiddlewareInfo { Detected = "false" }
            };

            new MiddlewareDataProvider().GetData();

            var middleware = CentralData.CentralData.DiagnosticsData.Middleware;
            // IsLatestOTMiddlewareInstalled is still false, so an installed OT counts as the older
            // one; its name and version are copied from DetectedMiddlewares.
            Assert.True(middleware.IsAnyOTInstalled && middleware.IsOlderOTInstalled);
            Assert.False(middleware.IsLatestOTInstalled);
            Assert.Equal(("Oberthur Middleware", "5.1.0.200"), (middleware.OTName, middleware.OTDisplayVersion));
            // The series 9 MS update on its own makes IsAnyS09Installed true while IsS09Installed
            // stays false.
            Assert.True(middleware.IsAnyS09Installed && middleware.IsS09_MS_Installed);
            Assert.False(middleware.IsS09Installed || middleware.IsGemInstalled || middleware.IsAnyS10Installed);
            Assert.Equal("Series 9 MS Update", middleware.S09_MS_Name);

            // Once the platform's latest flag is set, a new provider run swaps the latest and
            // older flags.
            platform.IsLatestOTMiddlewareInstalled = true;
            new MiddlewareDataProvider().GetData();
            Assert.True(middleware.IsLatestOTInstalled);
            Assert.False(middleware.IsOlderOTInstalled);
        }
    }
}
