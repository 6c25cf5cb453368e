/*
 * Publishes a new RunningSoftware object to CentralData. It then sets whether a named Windows
 * service is running and whether any process name contains certain fragments. The process flags
 * are only ever set to true; otherwise they keep the fresh object's initial values. Exceptions are
 * logged in full.
 */
using NLog;
using CardUtility.Model.Diagnostics;
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics
{
    public class RunningSoftwareDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public void GetData()
        {
            try
            {
                var runningSoftware = new RunningSoftware();
                CentralData.CentralData.DiagnosticsData.RunningSoftware = runningSoftware;
                GetAppInfo();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void GetAppInfo()
        {
            var sc = new ServiceController("GARRADEX Port Service");
            // Any status other than Running, such as Paused or StartPending, counts as not
            // running. If the service is not installed, reading Status throws and the process scan
            // is skipped.
            if (sc.Status == ServiceControllerStatus.Running)
            {
                CentralData.CentralData.DiagnosticsData.RunningSoftware.IsPortServiceRunning = true;
            }
            else
            {
                CentralData.CentralData.DiagnosticsData.RunningSoftware.IsPortServiceRunning = false;
            }

            var processList = Process.GetProcesses();

            foreach (var process in processList.OrderBy(process => process.ProcessName).ToArray())
            {
                // This is a case-sensitive substring test, so any process whose name contains the
                // fragment sets the flag.
                if (process.ProcessName.Contains("GARRADEXHub.UI"))
                {
                    CentralData.CentralData.DiagnosticsData.RunningSoftware.IsCMRunning = true;
                }
                if (process.ProcessName.Contains("IdentityAgent") || process.ProcessName.Contains("Identity Agent"))
                {
                    CentralData.CentralData.DiagnosticsData.RunningSoftware.IsIARunning = true;
                }
            }
        }
    }
}
