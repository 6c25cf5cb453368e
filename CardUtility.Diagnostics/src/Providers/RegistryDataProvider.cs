using NLog;
using CardUtility.Diagnostics.Abstractions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics.Providers
{
    /// <summary>
    /// Reads the registry areas of the NHS smartcard software under HKLM. Each area comes back as
    /// a dictionary from key path to that key's values, holding only the keys that exist.
    /// </summary>
    public class RegistryDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IRegistryAdapter _registryAdapter;

        private const string CalaisSmartCardsKey = @"SOFTWARE\Microsoft\Cryptography\Calais\SmartCards";

        /// <summary>
        /// The software keys of the card printers used at RA workstations.
        /// </summary>
        private static readonly string[] CardPrinterKeys =
        {
            @"SOFTWARE\Magicard",
            @"SOFTWARE\DOH Card Printer"
        };

        /// <summary>
        /// The registry areas need nothing from the management adapter the caller hands in.
        /// </summary>
        public RegistryDataProvider(IRegistryAdapter registryAdapter, IWindowsManagementAdapter windowsManagementAdapter)
        {
            _registryAdapter = registryAdapter;
        }

        public Dictionary<string, Dictionary<string, string>> GetNHSIAData()
        {
            return GetKeysData(@"SOFTWARE\GARRADEX\Identity Agent");
        }

        public Dictionary<string, Dictionary<string, string>> GetCMData()
        {
            return GetKeysData(@"SOFTWARE\GARRADEX\Credential Management");
        }

        public Dictionary<string, Dictionary<string, string>> GetSRAData()
        {
            return GetKeysData(@"SOFTWARE\GARRADEX\Secure Robot Authentication");
        }

        public Dictionary<string, Dictionary<string, string>> GetSCardCryptoApiData()
        {
            return GetKeysData(@"SOFTWARE\GARRADEX\SCardCryptoApi");
        }

        /// <summary>
        /// One entry per card registered with the smart card subsystem.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetOTCalaisRegistryData()
        {
            var cardKeys = new string[0];
            try
            {
                using (var smartCards = Registry.LocalMachine.OpenSubKey(CalaisSmartCardsKey))
                {
                    cardKeys = (smartCards?.GetSubKeyNames() ?? cardKeys).Select(name => CalaisSmartCardsKey + @"\" + name).ToArray();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            return GetKeysData(cardKeys);
        }

        /// <summary>
        /// Marks the workstation as an RA one when a card printer's key exists. It never clears the
        /// flag, which other checks may also have raised.
        /// </summary>
        public void GetCardPrinterRegistryData()
        {
            try
            {
                if (CardPrinterKeys.Any(KeyExists))
                {
                    CentralData.CentralData.DiagnosticsData.IsRA = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private Dictionary<string, Dictionary<string, string>> GetKeysData(params string[] keys)
        {
            var keysData = new Dictionary<string, Dictionary<string, string>>();
            try
            {
                foreach (var key in keys.Where(KeyExists))
                {
                    keysData.Add(key, _registryAdapter.GetAllValues(Registry.LocalMachine, key));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            return keysData;
        }

        private static bool KeyExists(string key)
        {
            using (var regKey = Registry.LocalMachine.OpenSubKey(key))
            {
                return regKey != null;
            }
        }
    }
}
