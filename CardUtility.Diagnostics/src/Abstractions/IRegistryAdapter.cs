/*
 * Declares string reads from the registry under a given root: one named value, or all of a key's
 * values.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace CardUtility.Diagnostics.Abstractions
{
    /// <summary>
    /// Reads registry values as strings.
    /// </summary>
    public interface IRegistryAdapter
    {
        string GetValue(RegistryKey root, string key, string valueName);

        Dictionary<string, string> GetAllValues(RegistryKey root, string key);
    }
}
