/*
 * Builds the installed-software list from the machine-wide uninstall registry entries in both the
 * 64-bit and 32-bit views, then records whether a ticket API DLL exists and what its version is.
 * GetSoftwareDetails resets the instance dictionary and fills it on a thread-pool task. It then
 * publishes a copy ordered by display name to CentralData, and only after that runs the DLL check.
 * If any step throws, only the message is logged and the later steps are skipped, so CentralData
 * keeps its earlier values.
 */
using NLog;
using CardUtility.Model.Diagnostics;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics
{
    public class InstalledSoftwareDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly object _gate = new object();
        private static readonly string regPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// Opened once per process and shared by all instances. On a 32-bit OS, asking for the
        /// 64-bit view yields the 32-bit view, so both fields then read the same entries and the
        /// duplicate check drops the repeats.
        /// </summary>
        private static readonly RegistryKey _registryKey64Bit = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(regPath);
        private static readonly RegistryKey _registryKey32Bit = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(regPath);
        /// <summary>
        /// Keyed by display name. It is replaced with an empty dictionary at the start of every
        /// GetSoftwareDetails call.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _softwareDetails = null;

        public async Task GetSoftwareDetails()
        {
            try
            {
                _softwareDetails = new Dictionary<string, Dictionary<string, string>>();
                await EnumerateSoftwareDetails();
                var sortedSoftware = _softwareDetails.OrderBy(obj => obj.Key).ToDictionary(obj => obj.Key, obj => obj.Value);
                CentralData.CentralData.DiagnosticsData.InstalledSoftware = sortedSoftware;
                GetTicketApiVersion();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private Task EnumerateSoftwareDetails()
        {
            return Task.Run(() =>
            {
                // The lock keeps concurrent calls from reading the shared static registry keys at
                // the same time.
                lock (_gate)
                {
                    // The 64-bit view is read first, so when both views list the same display
                    // name, the date and version from the 64-bit entry are the ones kept.
                    EnumerateSoftwareDetails(_registryKey64Bit);
                    EnumerateSoftwareDetails(_registryKey32Bit);
                }
            });
        }

        private void EnumerateSoftwareDetails(RegistryKey registryKey)
        {
            var subkeyNames = registryKey.GetSubKeyNames();

            if (subkeyNames == null || (subkeyNames != null && subkeyNames.Length == 0))
                return;

            foreach (var subKeyName in subkeyNames)
            {
                using (var subkey = registryKey.OpenSubKey(subKeyName))
                {
                    GetSoftwareDetails(subkey);
                }
            }
        }

        private void GetSoftwareDetails(RegistryKey subkey)
        {
            Dictionary<string, string> details = new Dictionary<string, string>();
            string subkeyDisplayName = (string)subkey.GetValue("DisplayName");
            string installDate = (string)subkey.GetValue("InstallDate");

            // An entry that lacks either a display name or an install date is left out entirely.
            if (string.IsNullOrEmpty(subkeyDisplayName) || string.IsNullOrEmpty(installDate))
                return;
            details.Add("InstallDate", installDate);

            string subkeyDisplayVersion = (string)subkey.GetValue("DisplayVersion");
            string subkeyBundleVersion = (string)subkey.GetValue("BundleVersion");
            // The version falls back from DisplayVersion to BundleVersion to the literal
            // "unknown". For example, an entry with only BundleVersion set records that value.
            if (!string.IsNullOrEmpty(subkeyDisplayVersion))
            {
                details.Add("Version", subkeyDisplayVersion);
            }
            else if (!string.IsNullOrEmpty(subkeyBundleVersion))
            {
                details.Add("Version", subkeyBundleVersion);
            }
            else
            {
                details.Add("Version", "unknown");
            }

            // The first entry seen for a display name wins, and later ones with the same name are
            // ignored rather than overwriting it.
            if (!_softwareDetails.ContainsKey(subkeyDisplayName))
                _softwareDetails.Add(subkeyDisplayName, details);
        }

        private void GetTicketApiVersion()
        {
            var dllPath = string.Empty;

            // Both values are reset first, so a missing DLL reports false and an empty version
            // instead of a result left from an earlier run.
            CentralData.CentralData.DiagnosticsData.IsTicketApiDllPresent = false;
            CentralData.CentralData.DiagnosticsData.TicketApiDllVersion = string.Empty;

            // On a 64-bit OS, the 32-bit system DLLs live under SysWOW64, which is where this DLL
            // is looked for; a 32-bit OS uses System32.
            if (Environment.Is64BitOperatingSystem)
            {
                dllPath = @"C:\Windows\SysWOW64\TicketApiDll.dll";
            }
            else
            {
                dllPath = @"C:\Windows\System32\TicketApiDll.dll";
            }

            var isTicketApiDllPresent = File.Exists(dllPath);

            if (isTicketApiDllPresent)
            {
                CentralData.CentralData.DiagnosticsData.IsTicketApiDllPresent = true;

                var ticketApiDllVersion = FileVersionInfo.GetVersionInfo(dllPath).FileVersion;
                CentralData.CentralData.DiagnosticsData.TicketApiDllVersion = ticketApiDllVersion;
            }
        }
    }
}
