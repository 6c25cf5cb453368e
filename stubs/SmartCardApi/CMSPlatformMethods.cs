// Stand-in for the outside smart-card API's platform namespaces (CMSPlatformMethods,
// SmartCardPlatformConfig, SmartCardPlatformCFG, HSSmartCardRegistryXML): middleware detection
// from the uninstall registry, and the series 8 ATR mode and enrollment mode kept as registry
// values of the stand-in's own key.
using System;
using System.Collections.Generic;
using System.Linq;
using HSUtils;
using Microsoft.Win32;
using Newtonsoft.Json;
using SmartCardPlatformConfig;

namespace SmartCardPlatformConfig
{
    public enum ATRMode
    {
        None = 0,
        AUTO = 1,
        SERIES8_NXP_NCI_32K = 2,
        SERIES8_NXP_AUTHENTIC_40K = 3,
        PIVAndCIV = 4
    }
}

namespace SmartCardPlatformCFG
{
    [Flags]
    public enum SmartCardConfigOptions
    {
        None = 0,
        AllowReaderStateChangeExceptions = 1
    }
}

namespace HSSmartCardRegistryXML
{
    public static class SmartCardConfigXMLUtils
    {
        /// <summary>Asked by the API for the series 8 ATR mode in force.</summary>
        public static Func<ATRMode> OnGetActiveATRMode { get; set; }
    }
}

namespace CMSPlatformMethods
{
    public enum PlatformEnrollmentMode
    {
        Unknown = -1,
        CM_ENROLL_WITHOUT_NCIAPPLET = 0,
        CM_ENROLL_WITH_NCIAPPLET = 1,
        CIV = 2
    }

    public class MiddlewareDetails
    {
        public string Detected;
        public string UUID;
        public string Name;
        public string Publisher;
        public string Platform;
        public string DisplayVersion;
        public int VersionMajor;
        public int VersionMinor;
        public string Revision;
        public string BuildNo;
    }

    public class DetectedMiddlewares
    {
        public Dictionary<string, MiddlewareDetails> Middlewares { get; set; } = new Dictionary<string, MiddlewareDetails>();
    }

    public class ATRModeChangedEventArgs : EventArgs
    {
        public ATRMode AtrModeSet { get; set; }
    }

    public class CMSPlatform
    {
        /// <summary>The stand-in's own key for the two series 8 settings.</summary>
        public const string SettingsKey = @"SOFTWARE\SmartCardApiStandIn\Platform";
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>Each middleware the API knows, found by a fragment of its uninstall display name.</summary>
        public static readonly Dictionary<string, string> DisplayNameFragments = new Dictionary<string, string>
        {
            { "GemaltoMiddleware", "Gemalto Middleware" },
            { "OTMiddleware", "Oberthur Middleware" },
            { "Idemia09Middleware", "Series 9 Middleware" },
            { "Idemia09MSUpdate", "Series 9 MS Update" },
            { "Idemia10Middleware", "Series 10 Middleware" },
            { "Idemia10MSUpdate", "Series 10 MS Update" }
        };

        public static CMSPlatform GetInstance { get; } = new CMSPlatform();

        public event EventHandler<ATRModeChangedEventArgs> OnATRModeChanged;

        public CommonReturnCode SupportedMiddlewareDetection(out DetectedMiddlewares detectedMiddlewares, string logPath)
        {
            detectedMiddlewares = new DetectedMiddlewares();
            foreach (var fragment in DisplayNameFragments)
                detectedMiddlewares.Middlewares[fragment.Key] = Detect(fragment.Value);
            return CommonReturnCode.S_OK;
        }

        /// <summary>S_OK with the details when the OT middleware is installed, S_FALSE when not.</summary>
        public CommonReturnCode OberthurMiddlewareDetection(out string json, string logPath)
        {
            var details = Detect(DisplayNameFragments["OTMiddleware"]);
            json = JsonConvert.SerializeObject(details);
            return details.Detected == bool.TrueString.ToLower() ? CommonReturnCode.S_OK : CommonReturnCode.S_FALSE;
        }

        private static MiddlewareDetails Detect(string displayNameFragment)
        {
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                // Left open: under Mono, closing a key also closes the program's other handles on
                // the same path, and the installed-software provider keeps one on this key.
                var uninstall = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).OpenSubKey(UninstallKey);
                foreach (var name in uninstall?.GetSubKeyNames() ?? new string[0])
                {
                    using (var key = uninstall.OpenSubKey(name))
                    {
                        var displayName = key?.GetValue("DisplayName") as string;
                        if (displayName == null || displayName.IndexOf(displayNameFragment, StringComparison.OrdinalIgnoreCase) < 0)
                            continue;
                        var version = key.GetValue("DisplayVersion") as string ?? string.Empty;
                        var parts = version.Split('.');
                        int.TryParse(parts[0], out int major);
                        int.TryParse(parts.Length > 1 ? parts[1] : string.Empty, out int minor);
                        return new MiddlewareDetails
                        {
                            Detected = "true",
                            UUID = name,
                            Name = displayName,
                            Publisher = key.GetValue("Publisher") as string,
                            Platform = view == RegistryView.Registry64 ? "x64" : "x86",
                            DisplayVersion = version,
                            VersionMajor = major,
                            VersionMinor = minor,
                            Revision = parts.Length > 3 ? parts[2] : string.Empty,
                            BuildNo = parts.Last()
                        };
                    }
                }
            }
            return new MiddlewareDetails { Detected = "false" };
        }

        /// <summary>The series 8 ATR mode set; AUTO until one is set.</summary>
        public CommonReturnCode GetATRMiddlewareDetection(out ATRMode atrMode, string logPath = null)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(SettingsKey))
            {
                var value = key?.GetValue("ATRMode") as string;
                atrMode = ATRMode.AUTO;
                return value == null || Enum.TryParse(value, out atrMode) ? CommonReturnCode.S_OK : CommonReturnCode.NotFound;
            }
        }

        public CommonReturnCode SetATRMiddlewareDetection(ATRMode atrMode, string logPath)
        {
            GetATRMiddlewareDetection(out ATRMode previous);
            using (var key = Registry.LocalMachine.CreateSubKey(SettingsKey))
                key.SetValue("ATRMode", atrMode.ToString());
            if (previous != atrMode)
                OnATRModeChanged?.Invoke(this, new ATRModeChangedEventArgs { AtrModeSet = atrMode });
            return CommonReturnCode.S_OK;
        }

        /// <summary>EnableNHSEnrollment 1 enrolls with the NCI applet, 0 without; absent, NotFound.</summary>
        public CommonReturnCode GetEnrollmentMode(out PlatformEnrollmentMode enrollmentMode, string logPath)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(SettingsKey))
            {
                var value = key?.GetValue("EnableNHSEnrollment");
                enrollmentMode = PlatformEnrollmentMode.Unknown;
                if (value == null)
                    return CommonReturnCode.NotFound;
                enrollmentMode = Convert.ToInt32(value) == 1 ? PlatformEnrollmentMode.CM_ENROLL_WITH_NCIAPPLET : PlatformEnrollmentMode.CM_ENROLL_WITHOUT_NCIAPPLET;
                return CommonReturnCode.S_OK;
            }
        }

        public CommonReturnCode SwitchEnrollmentMode(PlatformEnrollmentMode enrollmentMode, string logPath)
        {
            if (enrollmentMode != PlatformEnrollmentMode.CM_ENROLL_WITH_NCIAPPLET && enrollmentMode != PlatformEnrollmentMode.CM_ENROLL_WITHOUT_NCIAPPLET)
                return CommonReturnCode.ERR_UNSUPPORTED;
            using (var key = Registry.LocalMachine.CreateSubKey(SettingsKey))
                key.SetValue("EnableNHSEnrollment", enrollmentMode == PlatformEnrollmentMode.CM_ENROLL_WITH_NCIAPPLET ? 1 : 0, RegistryValueKind.DWord);
            return CommonReturnCode.S_OK;
        }
    }
}
