/*
 * Brings up the smart card stack at startup, then sets the series 8 card processor to match the
 * middleware found on the machine. StartCardEnvironment runs three steps in a fixed order. First
 * it configures and initialises the smart card API from config values. Next the platform collector
 * fills the shared CentralData.PlatformData. Last it reads those flags back to choose the series 8
 * processor, so the collector must have run before that step. A failed API initialisation is only
 * logged, so collection still runs; any exception stops the remaining steps and is logged.
 */
using CardUtility.CrossCutter;
using CardUtility.Model.Types;
using HSSmartCardRegistryXML;
using HSUtils;
using HSWinSCard;
using HSSmartCardAPI;
using SmartCardPlatformCFG;
using SmartCardAccessProviders;
using System;
using System.Collections.Generic;
using System.Linq;
using CardUtility.CentralData;

namespace CardUtility.Core
{
    public class CardEnvironmentStarter : ICardEnvironmentStarter
    {
        private readonly IPlatformDataCollector _platformDataCollector;
        private readonly IMiddlewareService _middlewareService;
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        // Constructors -----------
        public CardEnvironmentStarter(IPlatformDataCollector platformDataCollector, IMiddlewareService middlewareService)
        {
            _platformDataCollector = platformDataCollector;
            _middlewareService = middlewareService;
        }

        /// <summary>
        /// Never throws: an exception from any step is caught and its message logged, and the steps
        /// after it are skipped.
        /// </summary>
        public void StartCardEnvironment()
        {
            try
            {
                Logger.Debug("StartCardEnvironment()");
                InitializeSmartcardApi();
                _platformDataCollector.CollectPlatformData();
                UpdateSeries8ActiveProcessor();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Turns a non-OK return code into an error log entry and nothing more; the caller carries
        /// on either way.
        /// </summary>
        private void InitializeSmartcardApi()
        {
            if (InitializeSmartCardEnvironment() != CommonReturnCode.OK)
            {
                Logger.Error("InitializeSmartCardEnvironment failed.");
            }
        }

        /// <summary>
        /// Registers the ATR mode callback, copies the reader settings from configuration into
        /// WinSCardConfig, then initialises the environment from the registry XML file. Returns the
        /// initialisation's code, which is OK on success.
        /// </summary>
        private HSUtils.CommonReturnCode InitializeSmartCardEnvironment()
        {
            #region Initialise processors
            //Setup utility functions to help SmartcardApi determine the middleware being used
            SmartCardConfigXMLUtils.OnGetActiveATRMode = () =>
            {
                SmartCardPlatformConfig.ATRMode atrMode;
                // Runs only when the API invokes the callback. If the platform query does not
                // return OK, ATRMode.None is reported instead of the out value.
                return CMSPlatformMethods.CMSPlatform.GetInstance.GetATRMiddlewareDetection(out atrMode) == CommonReturnCode.OK ? atrMode : SmartCardPlatformConfig.ATRMode.None;
            };
            #endregion Initialise processors


            #region Initialise SmartCardAPI
            var configReader = new ConfigReader();

            // Setup readers to ignore
            string readerList = configReader.GetString(ConfigurationKeys.DeniedReaderList);
            bool skipSupportedReaderHardwareChecks = configReader.GetBool(ConfigurationKeys.SkipSupportedReaderHardwareChecks);
            bool disableUpdateDeviceInfoChecks = configReader.GetBool(ConfigurationKeys.DisableUpdateDeviceInfoChecks);
            List<string> deniedReaderList = null;

            // An empty or whitespace-only setting leaves the list null. Otherwise the value is
            // split on semicolons without trimming, so "A;B" gives ["A", "B"] and "A; B" gives
            // ["A", " B"].
            if (!string.IsNullOrWhiteSpace(readerList))
            {
                deniedReaderList = readerList.Split(';').ToList();
            }

            // These static settings are written before the initialisation call below, so that call
            // runs with them in place.
            WinSCardConfig.DeniedReaderList = deniedReaderList;
            WinSCardConfig.SkipSupportedReaderHardwareChecks = skipSupportedReaderHardwareChecks;
            WinSCardConfig.DisableUpdateDeviceInfoChecks = disableUpdateDeviceInfoChecks;

            var initResponse = CommonReturnCode.OK;

            // Initialize the smartcard environment
            initResponse = SmartCardConfig.InitialiseSmartCardEnvironment("SmartCardRegistry.XML", SmartCardConfigOptions.AllowReaderStateChangeExceptions);
            if (initResponse != CommonReturnCode.OK)
            {
                // The code is printed as eight hex digits followed by its text form, so a value of
                // 5 shows as 0x00000005.
                Logger.Info($"InitialiseSmartCardEnvironment failed. Error Code: (0x{((int)initResponse):X8}) {initResponse.ToStringValue()}");
                return initResponse;
            }
            #endregion

            return CommonReturnCode.OK;
        }

        /// <summary>
        /// Picks the series 8 processor from the installed middleware flags. If the latest OT
        /// middleware is installed it wants CT_API; if no OT middleware is installed it wants
        /// Microsoft PKCS11; an older OT install is only logged. SetActiveProcessor is called only
        /// when the current processor differs. CentralData is not updated afterwards, so it still
        /// holds the value read at collection time.
        /// </summary>
        private void UpdateSeries8ActiveProcessor()
        {
            // Converts the stored processor value back to the API's type so it can be compared
            // with the enum members below.
            SCardInterfaceProviderType activeProcessor = CentralData.CentralData.PlatformData.Series8ActiveProcessor.ToApiProcessorType();
            bool isLatestOtMiddlewareInstalled = CentralData.CentralData.PlatformData.IsLatestOTMiddlewareInstalled;
            bool isAnyOtMiddlewareInstalled = CentralData.CentralData.PlatformData.IsAnyOTMiddlewareInstalled;


            if (isLatestOtMiddlewareInstalled)
            {
                if (activeProcessor != SCardInterfaceProviderType.CT_API)
                {
                    var updateApiResponse = _middlewareService.SetActiveProcessor(8, SCardInterfaceProviderType.CT_API);
                    if (!updateApiResponse.IsSuccess)
                    {
                        Logger.Error("Failed to update the series 8 card processor to middleware.");
                        return;
                    }
                }
            }
            else if (!isAnyOtMiddlewareInstalled)
            {
                if (activeProcessor != SCardInterfaceProviderType.SCardInterfaceProviderType_MicrosoftPKCS11)
                {
                    var updateApiResponse = _middlewareService.SetActiveProcessor(8, SCardInterfaceProviderType.SCardInterfaceProviderType_MicrosoftPKCS11);
                    if (!updateApiResponse.IsSuccess)
                    {
                        Logger.Error("Failed to update the series 8 card processor to P11.");
                        return;
                    }
                }
            }
            else
            {
                Logger.Error("Old Oberthur middleware installed.");
            }
        }
    }
}
