using System;
using Microsoft.Win32;
using CardUtility.CrossCutter.Properties;
using NLog;
using NLog.Targets;

namespace CardUtility.CrossCutter
{
    /*
     * Provides configuration keys.
     */
    public enum ConfigurationKeys
    {
        AgentPolicyKey,
        AgentSoftwareKey,
        AgentUserKey,
        TimeAllowedForSigning,
        TimeAllowedForConnection,
        DeniedReaderList,
        SkipSupportedReaderHardwareChecks,
        DisableUpdateDeviceInfoChecks,
        ServerEnvironment,
        PKIURL,
        CIMAuthServiceHost,
        CIS1AuthServiceHost
    };

    public class ConfigReader
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /*
         * Get a configuration string value by key.
         * The best priorities are from (1) Machine Policy key, (2) Machine Software key, and (3) User Software key.
         * If value is not available, the default value is retrieved from Settings.
         */
        public string GetString(ConfigurationKeys configurationKey)
        {
            var value = GetRegistryValue(configurationKey.ToString());
            // The enum name is used both as the registry value name and as the resource name in
            // DefaultSettings, so renaming a member changes both lookups.
            return (value != null) ? value.ToString() : DefaultSettings.ResourceManager.GetString(configurationKey.ToString());
        }

        /*
         * Get a configuration int value by key.
         */
        public int GetInt32(ConfigurationKeys configurationKey)
        {
            int value;
            // A missing, empty or non-numeric value yields 0, so callers cannot tell an unset
            // value from an explicit zero.
            return int.TryParse(GetString(configurationKey), out value) ? value : 0;
        }

        /**
         * Get a configuration uint value by key.
         **/
        public uint GetUInt32(ConfigurationKeys configurationKey)
        {
            uint value;
            // Negative or out-of-range text such as "-5" fails to parse and also gives 0.
            return uint.TryParse(GetString(configurationKey), out value) ? value : 0;
        }

        /*
         * Get a configuration array of strings by key.
         * The array of strings configuration key will be stored in registy value as
         * "string1\r\nstring2\r\n" or "string1;string2" or "string1\r\nstring2;string3"
         */
        public string[] GetStringArray(ConfigurationKeys configurationKey)
        {
            var list = GetString(configurationKey);
            // Any mix of CR, LF and ';' separates entries, and empty entries are dropped, so
            // "a\r\nb;;c\r\n" gives three items and an empty value gives an empty array.
            return !string.IsNullOrEmpty(list) ? list.Split("\r\n;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries) : new string[] { };
        }

        /*
         * Get a configuration bool value by key.
         */
        public bool GetBool(ConfigurationKeys configurationKey)
        {
            var boolString = GetString(configurationKey);
            // Only "true" in any case or exactly "1" count as true, so "yes" or " 1" read as
            // false. A null from GetString here throws, so every key read this way needs a default
            // resource entry.
            return boolString.Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase) || boolString.Equals("1");
        }

        /*
         * Get a configuration time span by key. The number is in terms of seconds.
         */
        public TimeSpan GetTimeSpan(ConfigurationKeys configurationKey)
        {
            // The value is whole seconds, e.g. 30 becomes 00:00:30. An unset or unreadable value
            // gives TimeSpan.Zero.
            return new TimeSpan(0, 0, GetInt32(configurationKey));
        }

        private object GetRegistryValue(string key)
        {
            // Order sets precedence: machine policy beats machine settings, which beat the user
            // setting. The first non-null value wins, even an empty string.
            var value = GetValue(RegistryHive.LocalMachine, DefaultSettings.AgentPolicyKey, key, null);
            if (value == null)
            {
                value = GetValue(RegistryHive.LocalMachine, DefaultSettings.AgentSoftwareKey, key, null);
                if (value == null)
                {
                    value = GetValue(RegistryHive.CurrentUser, DefaultSettings.AgentUserKey, key, null);
                }
            }

            return value;
        }

        private object GetValue(RegistryHive hive, string key, string valueName, object defaultValue)
        {
            object value = null;
            RegistryKey root = null;
            RegistryKey subKey = null;
            try
            {
                // The local machine's hive is opened directly. Any failure here or below is logged
                // and treated as "not set".
                root = RegistryKey.OpenBaseKey(hive, RegistryView.Default);
                if (root != null)
                {
                    subKey = root.OpenSubKey(key);
                    if (subKey != null)
                    {
                        // Matching runs over every value name ignoring case, so a stored name
                        // differing only in case from the key is still found.
                        foreach (string s in subKey.GetValueNames())
                        {
                            if (s.Equals(valueName, StringComparison.InvariantCultureIgnoreCase))
                                value = subKey.GetValue(valueName, defaultValue);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logged at Info, not Error, because a missing value is normal and the caller
                // falls back to defaults.
                Logger.Info("ConfigReader failed to retreive value for " + key + ". Exception is " + e.Message);
                value = null;
            }
            finally
            {
                if (root != null)
                    root.Close();
                if (subKey != null)
                    subKey.Close();
            }

            return value;
        }


        /// <summary>
        /// setter to set values in the user registry key
        /// </summary>
        /// <param name="configurationKey"></param>
        /// <param name="value"></param>
        public void Set(ConfigurationKeys configurationKey,object value)
        {
            try
            {
                // Dispatch is on the lower-cased full type name, so only string and bool are
                // stored. Other types throw, and that is logged below.
                switch (value.GetType().ToString().ToLower())
                {
                    // Updating string and bool configuration.
                    case "system.string":
                        SetRegistryValue(configurationKey.ToString(), value, RegistryValueKind.String);
                        break;
                    case "system.boolean":
                        // Bools are written as a DWORD 1 or 0, which GetBool reads back as "1" or
                        // "0".
                        SetRegistryValue(configurationKey.ToString(), (bool)value ? 1 : 0, RegistryValueKind.DWord);
                        break;
                    default:
                        Logger.Info("ConfigReader set failed: NotImplemented for data type " + value.GetType().ToString());
                        throw new NotSupportedException();
                }
            }
            catch (Exception e)
            {
                // All failures, including the unsupported-type one, are logged and passed on to the
                // caller, so a write that did not happen is never taken as saved.
                Logger.Info(string.Format("ConfigReader set failed for key {0}. Exception is {1}", configurationKey, e.Message));
                throw;
            }
        }

        /// <summary>
        /// Method to store the values in the registry
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="kind"></param>
        private void SetRegistryValue(string key, object value, RegistryValueKind kind)
        {
            Logger.Info("ConfigReader SetConfigurationValue for key " + key);
            // Writes always go to the user key, the lowest-priority source, so a policy or machine
            // value for the same key still overrides what is set here.
            RegistryKey root = Registry.CurrentUser.OpenSubKey(DefaultSettings.AgentUserKey, true);
            if (root == null)
            {
                root = Registry.CurrentUser.CreateSubKey(DefaultSettings.AgentUserKey);
            }

            using (root)
            {
                if (root != null)
                {
                    root.SetValue(key, value, kind);
                    root.Close();
                }
            }
        }
    }

    public class Log
    {
        public static string LogPath
        {
            get
            {
                // Assumes the NLog configuration has a file target named "logfile"; otherwise the
                // cast or the render throws.
                var fileTarget = (FileTarget)LogManager.Configuration.FindTargetByName("logfile");
                // The file name may contain date layout parts, so it is rendered for the current
                // time to get today's path.
                var logEventInfo = new LogEventInfo { TimeStamp = DateTime.Now };
                return fileTarget.FileName.Render(logEventInfo);
            }
        }
    }
}
