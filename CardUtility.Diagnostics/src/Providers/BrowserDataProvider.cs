/*
 * Records which browsers are installed, and their versions, in a new Browser object placed on
 * CentralData. Each browser maps to a fixed HKLM registry key and value name, which are read
 * through the injected IRegistryAdapter. An empty value name reads the key's default value, which
 * is an executable path whose file version is then read; a named value holds the version text
 * directly. A browser whose value is missing is not written at all. If an exception stops the
 * loop, the browsers already processed keep their results.
 */
using NLog;
using CardUtility.Diagnostics.Abstractions;
using CardUtility.Model.Diagnostics;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics.Providers
{
    public class BrowserDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IRegistryAdapter _registryAdapter;

        public BrowserDataProvider(IRegistryAdapter registryAdapter)
        {
            _registryAdapter = registryAdapter;
        }

        public void GetData()
        {
            try
            {
                // The new object is published before the lookups, so each browser's result is
                // written into it as it is found.
                var browser = new Browser();
                CentralData.CentralData.DiagnosticsData.Browser = browser;
                // These names must match the case labels in AddToBrowserDetails, or the result is
                // dropped by the default branch.
                var keysAndValuesMapping = new Dictionary<string, KeyAndValue>()
                {
                    {
                        "Opera", new KeyAndValue
                        {
                            Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\opera.exe",
                            Value = "",
                        }
                    },
                    {
                        "Chrome", new KeyAndValue
                        {
                            Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe",
                            Value = "",
                        }
                    },
                    {
                        "Firefox", new KeyAndValue
                        {
                            Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\firefox.exe",
                            Value = ""
                        }
                    },
                    {
                        "Internet Explorer", new KeyAndValue
                        {
                            Key = @"SOFTWARE\Microsoft\Internet Explorer",
                            Value = "svcUpdateVersion"
                        }
                    },
                    {
                        "Edge", new KeyAndValue
                        {
                            Key = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft Edge",
                            Value = "DisplayVersion"
                        }
                    }
                };

                foreach (var browserName in keysAndValuesMapping.Keys)
                {
                    var keyPath = keysAndValuesMapping[browserName].Key;
                    var valueName = keysAndValuesMapping[browserName].Value;

                    // The adapter yields an empty string for a missing key or value, and
                    // surrounding double quotes are stripped, so a path stored in quotes becomes a
                    // bare path.
                    var pathOrVersion = _registryAdapter.GetValue(Registry.LocalMachine, keyPath, valueName).Trim(new char[] { '"' });

                    if (pathOrVersion != string.Empty)
                    {
                        // An empty value name marks an App Paths entry that holds a file path, so
                        // the version has to be read from that file.
                        if (valueName == "")
                        {
                            AddToBrowserDetails(browserName, pathOrVersion, true);
                        }
                        else
                        {
                            AddToBrowserDetails(browserName, pathOrVersion, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }

        }

        /// <summary>
        /// Key is a subkey path under HKEY_LOCAL_MACHINE, and Value is the value name to read, with
        /// an empty name meaning the key's default value.
        /// </summary>
        private class KeyAndValue
        {
            public string Key
            {
                get;
                set;
            }
            public string Value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Copies the installed flag and the version into the Browser properties of the named
        /// browser.
        /// </summary>
        private void AddToBrowserDetails(string browserName, string pathOrVersion, bool getFileVersion)
        {
            var browserResult = GetBrowserDetails(pathOrVersion, getFileVersion);

            switch (browserName)
            {
                case "Opera":
                    CentralData.CentralData.DiagnosticsData.Browser.Is_Opera_Installed = browserResult.Installed;
                    CentralData.CentralData.DiagnosticsData.Browser.Opera_Version = browserResult.Version;
                    break;
                case "Chrome":
                    CentralData.CentralData.DiagnosticsData.Browser.Is_Chrome_Installed = browserResult.Installed;
                    CentralData.CentralData.DiagnosticsData.Browser.Chrome_Version = browserResult.Version;
                    break;
                case "Firefox":
                    CentralData.CentralData.DiagnosticsData.Browser.Is_Firefox_Installed = browserResult.Installed;
                    CentralData.CentralData.DiagnosticsData.Browser.Firefox_Version = browserResult.Version;
                    break;
                case "Internet Explorer":
                    CentralData.CentralData.DiagnosticsData.Browser.Is_IE_Installed = browserResult.Installed;
                    CentralData.CentralData.DiagnosticsData.Browser.IE_Version = browserResult.Version;
                    break;
                case "Edge":
                    CentralData.CentralData.DiagnosticsData.Browser.Is_Edge_Installed = browserResult.Installed;
                    CentralData.CentralData.DiagnosticsData.Browser.Edge_Version = browserResult.Version;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The result of GetBrowserDetails; Version stays null when the input was empty.
        /// </summary>
        private class InstalledAndVersion
        {
            public bool Installed
            {
                get;
                set;
            }
            public string Version
            {
                get;
                set;
            }
        }

        /// <summary>
        /// A non-empty input counts as installed, and its version is either the file version of
        /// that path or the text itself.
        /// </summary>
        private InstalledAndVersion GetBrowserDetails(string pathOrVersion, bool getFileVersion)
        {
            var browserDetails = new InstalledAndVersion();

            if (pathOrVersion == string.Empty)
            {
                browserDetails.Installed = false;
            }
            else
            {
                browserDetails.Installed = true;

                if (getFileVersion)
                {
                    browserDetails.Version = GetFileVersion(pathOrVersion);
                }
                else
                {
                    browserDetails.Version = pathOrVersion;
                }
            }
            return browserDetails;
        }

        /// <summary>
        /// Any failure, such as a missing file, yields "n/a", so one bad path does not end the
        /// scan. A file without a version resource can still give null.
        /// </summary>
        private string GetFileVersion(string fileName)
        {
            try
            {
                return FileVersionInfo.GetVersionInfo(fileName).FileVersion;
            }
            catch
            {
                return "n/a";
            }
        }
    }
}
