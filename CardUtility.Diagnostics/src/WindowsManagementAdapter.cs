/*
 * Reads operating-system and hardware details from WMI behind IWindowsManagementAdapter. Property
 * lookups go to the first instance of the management class named by a resource constant, which is
 * fetched once per adapter on first use. The virtual-machine checks query Win32_ComputerSystem on
 * each call and match the lowercased manufacturer and model text.
 */
using System;
using System.Management;
using NLog;
using CardUtility.Diagnostics.Abstractions;
using CardUtility.Diagnostics.Resources;

namespace CardUtility.Diagnostics
{
    public class WindowsManagementAdapter : IWindowsManagementAdapter
    {
        /// <summary>
        /// Lazy's default thread-safe mode runs the query only once. If it throws, the same
        /// exception is rethrown on every later GetManagementValue call.
        /// </summary>
        private Lazy<ManagementBaseObject> _managementBaseObject = new Lazy<ManagementBaseObject>(() => GetManagementBaseObject(Constants.ManagementOS_Windows));
        private static ManagementBaseObject GetManagementBaseObject(string managementResourceKey)
        {
            var mc = new ManagementClass(managementResourceKey);
            var collection = mc.GetInstances();

            var enumerator = collection.GetEnumerator();
            if (!enumerator.MoveNext())
                throw new InvalidOperationException("Unable to get instance of management class");

            return enumerator.Current;
        }

        public string GetManagementValue(string key)
        {
            var valueObject = _managementBaseObject.Value.GetPropertyValue(key);

            // Convert.ToString gives an empty string for a null property, so a missing value comes
            // back empty.
            if (Convert.ToString(valueObject) == null)
                return string.Empty;

            return Convert.ToString(valueObject);
        }

        public bool IsVirtualMachine()
        {
            using (var searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
            using (var collection = searcher.Get())
            {
                foreach (var item in collection)
                {
                    var manufacturer = item["Manufacturer"].ToString().ToLower();
                    var model = item["Model"].ToString().ToLower();
                    // For example, manufacturer "Microsoft Corporation" with model "Virtual
                    // Machine" returns true, while the same manufacturer with a model lacking
                    // "virtual" does not.
                    if ((manufacturer.Contains("microsoft") && model.Contains("virtual"))
                        || manufacturer.Contains("vmware") || model.Contains("virtualbox"))
                        return true;
                }
            }
            return false;            
        }

        public bool IsVMWare()
        {
            using (var searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
            using (var collection = searcher.Get())
            {
                foreach (var item in collection)
                {
                    var manufacturer = item["Manufacturer"].ToString().ToLower();
                    // Only the manufacturer is checked here, so machines that IsVirtualMachine
                    // matches only by model return false.
                    if (manufacturer.Contains("vmware"))
                        return true;
                }
            }
            return false;
        }
    }
}
