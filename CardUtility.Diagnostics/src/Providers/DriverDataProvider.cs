/*
 * Lists the signed PnP drivers reported by WMI whose device class contains SMARTCARDREADER,
 * ignoring case. Each match becomes a dictionary with eleven fixed keys, and the driver date is
 * reformatted. If an exception occurs, the message is logged and the drivers collected so far are
 * still returned.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;

namespace CardUtility.Diagnostics.Providers
{
    public class DriverDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public List<Dictionary<string, string>> GetData()
        {
            List<Dictionary<string, string>> driversList = new List<Dictionary<string, string>>();
            try
            {
                using (var moSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPSignedDriver"))
                using (var searchResults = moSearcher.Get())
                foreach (var mbo in searchResults)
                {
                    var deviceName = mbo.GetPropertyValue("DeviceName")?.ToString();
                    var deviceClass = mbo.GetPropertyValue("DeviceClass")?.ToString();
                    // Drivers that lack a device name or a device class are skipped before the
                    // class test.
                    if (!string.IsNullOrEmpty(deviceName) && !string.IsNullOrEmpty(deviceClass) && deviceClass.ToUpper().Contains("SMARTCARDREADER"))
                    {
                        var driversValues = new Dictionary<string, string>();
                        var driverDateVal = mbo.GetPropertyValue("DriverDate")?.ToString();
                        var driverProviderName = mbo.GetPropertyValue("DriverProviderName")?.ToString();
                        var driverVersion = mbo.GetPropertyValue("DriverVersion")?.ToString();
                        var description = mbo.GetPropertyValue("Description")?.ToString();
                        var classGuid = mbo.GetPropertyValue("ClassGuid")?.ToString();
                        var deviceId = mbo.GetPropertyValue("DeviceID")?.ToString();
                        var hardwareId = mbo.GetPropertyValue("HardWareID")?.ToString();
                        var infName = mbo.GetPropertyValue("InfName")?.ToString();
                        var manufacturer = mbo.GetPropertyValue("Manufacturer")?.ToString();
                        // WMI reports dates in CIM DATETIME form, whose first eight characters are
                        // the year, month and day, so only those are kept for the exact yyyyMMdd
                        // parse.
                        driverDateVal = new string((driverDateVal ?? string.Empty).Take(8).ToArray());
                        // Stored as day/month/year text in the current culture's date separator; a
                        // missing or malformed date is stored empty and the scan goes on.
                        var driverDateString = DateTime.TryParseExact(driverDateVal, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var driverDate)
                            ? driverDate.ToString("dd/MM/yyyy") : string.Empty;
                        // Apart from deviceName, deviceClass and driverDate, any value here may be
                        // null when WMI reports none.
                        driversValues.Add("deviceName", deviceName);
                        driversValues.Add("deviceClass", deviceClass);
                        driversValues.Add("description", description);
                        driversValues.Add("classGuid", classGuid);
                        driversValues.Add("deviceId", deviceId);
                        driversValues.Add("driverDate", driverDateString);
                        driversValues.Add("driverProviderName", driverProviderName);
                        driversValues.Add("driverVersion", driverVersion);
                        driversValues.Add("hardwareId", hardwareId);
                        driversValues.Add("infName", infName);
                        driversValues.Add("manufacturer", manufacturer);
                        driversList.Add(driversValues);
                    }
                }

            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }

            // The list is empty when no smart card reader driver is found or when the query fails
            // before the first match.
            return driversList;
        }
    }
}
