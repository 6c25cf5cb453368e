/*
 * Wraps registry reads behind IRegistryAdapter. Each call opens the given subkey under a
 * caller-supplied root and disposes it afterwards. A missing subkey gives an empty string or an
 * empty dictionary instead of an error.
 */
using CardUtility.Diagnostics.Abstractions;
using Microsoft.Win32;
using System.Collections.Generic;
using System;

namespace CardUtility.Diagnostics
{
    public class RegistryAdapter : IRegistryAdapter
    {
        public string GetValue(RegistryKey root, string key, string valueName)
        {
            using (var regKey = root.OpenSubKey(key))
            {
                if (regKey != null)
                {
                    // A missing value returns the empty-string default, and any other value is
                    // turned into text with ToString.
                    return regKey.GetValue(valueName, string.Empty).ToString();
                }
                return string.Empty;
            }
        }

        public Dictionary<string, string> GetAllValues(RegistryKey root, string key)
        {
            var valueDictionary = new Dictionary<string, string>();
            using (var regKey = root.OpenSubKey(key))
            {
                if (regKey != null)
                {
                    var valueNames = regKey.GetValueNames();

                    if (valueNames != null)
                    {
                        foreach (var name in valueNames)
                        {
                            string value = string.Empty;

                            // Binary data is rendered as dash-separated hex pairs, so the bytes
                            // 0x01 and 0xAB become "01-AB".
                            if (regKey.GetValueKind(name) == RegistryValueKind.Binary)
                            {
                                value = BitConverter.ToString((byte[])regKey.GetValue(name));
                            }
                            else
                            {
                                value = regKey.GetValue(name, string.Empty).ToString();
                            }
                            // Value names are unique within one key, so Add does not meet a
                            // duplicate.
                            valueDictionary.Add(name, value);
                        }
                    }
                }
                return valueDictionary;
            }
        }
    }
}
