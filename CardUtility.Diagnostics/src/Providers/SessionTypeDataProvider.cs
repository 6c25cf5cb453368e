using NLog;
using CardUtility.Diagnostics.Abstractions;
using CardUtility.Diagnostics.Resources;
using CardUtility.Model.Diagnostics;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics.Providers
{
    /// <summary>
    /// Works out what kind of session the program runs in and stores the flags in the shared
    /// diagnostics store.
    /// </summary>
    public class SessionTypeDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IWindowsManagementAdapter _windowsManagementAdapter;
        private readonly IUser32 _user32;

        public SessionTypeDataProvider(IWindowsManagementAdapter windowsManagementAdapter, IUser32 user32)
        {
            _windowsManagementAdapter = windowsManagementAdapter;
            _user32 = user32;
        }

        public void GetData()
        {
            try
            {
                var sessionType = new Session_Type();
                // Stored before it is filled; the flags that need no Windows API are set first, so
                // they are kept when a later query fails.
                CentralData.CentralData.DiagnosticsData.Session_Type = sessionType;

                // Windows names the session in SESSIONNAME: "Console", "RDP-Tcp#n" or, under
                // Citrix, "ICA-...".
                var sessionName = Environment.GetEnvironmentVariable("SESSIONNAME") ?? string.Empty;
                sessionType.WindowsSession_Type = sessionName;
                // Console: the session is the machine's own console session.
                sessionType.Running_On_ConsoleSession = sessionName.Equals("Console", StringComparison.OrdinalIgnoreCase);
                // Citrix: the session name is a Citrix ICA one.
                sessionType.Running_Under_Citrix = sessionName.StartsWith("ICA", StringComparison.OrdinalIgnoreCase);
                // Azure Virtual Desktop: the session host's agent key is present.
                using (var agentKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\RDInfraAgent"))
                {
                    sessionType.Is_AzureVirtualDesktop = agentKey != null;
                }
                // Ivanti Workspace: its workspace manager process is running.
                sessionType.Is_IvantiWorkspace = Process.GetProcessesByName("pfwsmgr").Length > 0;
                // RDP: Windows reports a remote session.
                sessionType.Running_Under_RDP = _user32.GetSystemMetrics(User32Constants.SystemMetrics.SM_REMOTESESSION);
                // Server OS: the operating system's name says Server.
                sessionType.Is_Server_OS = _windowsManagementAdapter.GetManagementValue(Constants.ManagementOS_Name).IndexOf("Server", StringComparison.OrdinalIgnoreCase) >= 0;
                // Terminal server: a server OS serving a session other than its console.
                sessionType.Running_Under_Terminal_Server = sessionType.Is_Server_OS && !sessionType.Running_On_ConsoleSession;
                // Virtual machine and VMware: as the management adapter finds the hypervisor.
                sessionType.Is_VirtualMachine = _windowsManagementAdapter.IsVirtualMachine();
                sessionType.Is_VMWare = _windowsManagementAdapter.IsVMWare();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
