using NLog;
using CardUtility.Diagnostics.Abstractions;
using CardUtility.Diagnostics.Resources;
using System;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics.Providers
{
    /// <summary>
    /// Reads the operating system's name, architecture, build and version into the shared
    /// diagnostics store.
    /// </summary>
    public class OSDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IWindowsManagementAdapter _windowsManagementAdapter;

        public OSDataProvider(IWindowsManagementAdapter windowsManagementAdapter)
        {
            _windowsManagementAdapter = windowsManagementAdapter;
        }

        public void GetData()
        {
            try
            {
                var operatingSystem = new Model.Diagnostics.OperatingSystem();
                // Stored before it is filled, so a failed query leaves empty values to report.
                CentralData.CentralData.DiagnosticsData.OperatingSystem = operatingSystem;
                operatingSystem.Name = _windowsManagementAdapter.GetManagementValue(Constants.ManagementOS_Name);
                operatingSystem.Architecture = _windowsManagementAdapter.GetManagementValue(Constants.Management_OSArch);
                operatingSystem.Build = _windowsManagementAdapter.GetManagementValue(Constants.ManagementOS_Build);
                operatingSystem.Version = _windowsManagementAdapter.GetManagementValue(Constants.ManagementOS_Version);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
