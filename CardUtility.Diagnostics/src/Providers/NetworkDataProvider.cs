using NLog;
using CardUtility.CrossCutter;
using CardUtility.Model.Diagnostics;
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics.Providers
{
    /// <summary>
    /// Checks that the CIM and CIS1 auth services can be reached, looks for proxy errors in the IA
    /// and CM logs, and reads this machine's address.
    /// </summary>
    public class NetworkDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private const string ProxyError = "(407) Proxy Authentication Required";

        public Network GetData()
        {
            var network = new Network();
            try
            {
                // Stored before it is filled, so a failed check leaves the rest at false.
                CentralData.CentralData.DiagnosticsData.Network = network;
                var configReader = new ConfigReader();
                var timeAllowed = configReader.GetTimeSpan(ConfigurationKeys.TimeAllowedForConnection);
                network.CanConnectToCIM = CanConnect(configReader.GetString(ConfigurationKeys.CIMAuthServiceHost), timeAllowed);
                network.CanConnectToCIS1Auth = CanConnect(configReader.GetString(ConfigurationKeys.CIS1AuthServiceHost), timeAllowed);

                var commonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                network.AreIALogsAvailable = ReadLogs(Path.Combine(commonData, "GARRADEX", "Identity Agent", "Logs"), out bool proxyErrorInIALogs);
                network.IsProxyErrorInIALogs = proxyErrorInIALogs;
                network.AreCMLogsAvailable = ReadLogs(Path.Combine(commonData, "GARRADEX", "Credential Management", "Logs"), out bool proxyErrorInCMLogs);
                network.IsProxyErrorInCMLogs = proxyErrorInCMLogs;

                // The first interface that is up and is not the loopback one.
                var networkInterface = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                if (networkInterface != null)
                {
                    network.IpAddress = networkInterface.GetIPProperties().UnicastAddresses
                        .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString();
                    network.MacAddress = BitConverter.ToString(networkInterface.GetPhysicalAddress().GetAddressBytes());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            return network;
        }

        /// <summary>
        /// True when a TCP connection to the host's HTTPS port opens within the time allowed.
        /// </summary>
        private bool CanConnect(string host, TimeSpan timeAllowed)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(host, 443).Wait(timeAllowed) && client.Connected;
                }
            }
            catch (Exception ex)
            {
                Logger.Info($"Could not connect to '{host}': {ex.GetBaseException().Message}");
                return false;
            }
        }

        /// <summary>
        /// True when the folder holds at least one log this program can read; proxyError tells
        /// whether any of them holds the proxy authentication error.
        /// </summary>
        private bool ReadLogs(string logFolder, out bool proxyError)
        {
            var available = false;
            proxyError = false;
            if (!Directory.Exists(logFolder))
            {
                return false;
            }
            foreach (var logFile in Directory.GetFiles(logFolder))
            {
                try
                {
                    // The owning program may hold the log open, so it is read with sharing.
                    using (var reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        proxyError |= reader.ReadToEnd().Contains(ProxyError);
                        available = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Info($"Could not read log '{logFile}': {ex.Message}");
                }
            }
            return available;
        }
    }
}
