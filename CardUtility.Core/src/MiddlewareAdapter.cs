/*
 * Wraps the shared CMS platform instance and the static SmartCardConfig calls, turning each
 * CommonReturnCode into a Response or DataResponse and logging the outcome through NLog. Every
 * public method starts with IsSuccess true and sets it to false when the call returns anything
 * other than the code it accepts. None of them catches exceptions, so an exception reaches the
 * caller; MiddlewareService wraps each call in try/catch. The constructor fixes the platform log
 * path once, and only the detection call in GetOTMiddlewareDetails uses it; the other platform
 * calls pass null for that argument.
 */
using System.IO;
using CardUtility.CrossCutter;
using CardUtility.Model.Responses;
using HSSmartCardAPI;
using HSUtils;
using NLog;
using SmartCardAccessProviders;
using SmartCardPlatformConfig;
using CardUtility.Model.Types;

namespace CardUtility.Core
{
    public class MiddlewareAdapter : IMiddlewareAdapter
    {

        #region Private data Members
        
        /// <summary>
        /// Obtained once from CMSPlatform.GetInstance in the constructor. The same object receives
        /// the event subscription made in SetSeries8ActiveMiddleware.
        /// </summary>
        private CMSPlatformMethods.CMSPlatform _cmsPlatform;
        /// <summary>
        /// Full path of Platform.log, kept in the same directory as the application log. It is
        /// passed only to the detection call in GetOTMiddlewareDetails.
        /// </summary>
        private string _logPath;
        
        #endregion

        public MiddlewareAdapter()
        {
            _cmsPlatform = CMSPlatformMethods.CMSPlatform.GetInstance;

            // Directory.GetParent drops the last path segment, so a log path of X\app.log gives
            // X\Platform.log on the next line.
            DirectoryInfo directoryOfLog = Directory.GetParent(Log.LogPath);
            _logPath = directoryOfLog.FullName + "\\" + "Platform.log";
        }

        #region Public Methods

        #region Middleware Methods

        /// <summary>
        /// Returns the detection output as raw JSON text without parsing it. Both S_FALSE and S_OK
        /// count as success, so a machine without this middleware still yields IsSuccess true
        /// together with whatever JSON came back. Any other code gives IsSuccess false and leaves
        /// Data unassigned.
        /// </summary>
        public DataResponse<string> GetOTMiddlewareDetails()
        {
            CommonReturnCode commonReturnCode = CommonReturnCode.S_OK;
            DataResponse<string> dr = new DataResponse<string> { IsSuccess = true };
            string jsonOut = string.Empty;

            // get OT middleware info, if present
            commonReturnCode = _cmsPlatform.OberthurMiddlewareDetection(out jsonOut, _logPath);
            if (commonReturnCode == CommonReturnCode.S_FALSE)
            {
                Logger.Info("OT Middleware is not on the machine.  JSON returned is:\n" + jsonOut);
                dr.Data = jsonOut;
            }
            else if (commonReturnCode == CommonReturnCode.S_OK)
            {
                Logger.Info("OT Middleware Detection JSON returned is:\n" + jsonOut);
                dr.Data = jsonOut;
            }
            else
            {
                // This failure is logged at Info level, unlike the failures in the other methods
                // here, which use Error.
                Logger.Info(string.Format("OberthurMiddlewareDetection method call failed - response is: {0}", commonReturnCode));
                dr.IsSuccess = false;
            }

            return dr;
        }

        #endregion

        #region Active Processors

        /// <summary>
        /// Reads the preferred interface provider that SmartCardConfig stores for one card series.
        /// On any code other than S_OK, Data is not assigned and IsSuccess is false, so callers
        /// must check IsSuccess before using Data.
        /// </summary>
        public DataResponse<SCardInterfaceProviderType> GetActiveProcessor(uint cardSeries)
        {
            DataResponse<SCardInterfaceProviderType> dr = new DataResponse<SCardInterfaceProviderType> { IsSuccess = true };

            CommonReturnCode ret = CommonReturnCode.S_OK;
            SCardInterfaceProviderType activeProcessor = SCardInterfaceProviderType.Unknown;
            ret = SmartCardConfig.GetPrefferedSmartCardProcessorByCardSeries(cardSeries, out activeProcessor);

            if (ret == CommonReturnCode.S_OK)
            {
                Logger.Info(string.Format("GetPreferredSmartCardProcessorByCardSeries for series: {0} success.", cardSeries));
                dr.Data = activeProcessor;
            }
            else
            {
                // The code is cast to int for hex formatting, so a return value of -1 prints as
                // 0xFFFFFFFF, followed by the name that ToStringValue gives.
                Logger.Error(string.Format("GetPreferredSmartCardProcessorByCardSeries for series: {0} failed.  " +
                                            "Error Code: (0x{1:X8}) {2}", cardSeries, (int)ret, ret.ToStringValue()));
                dr.IsSuccess = false;
            }

            return dr;
        }

        /// <summary>
        /// Stores the preferred interface provider for a card series; the result carries only
        /// IsSuccess. Recording the new choice in CentralData is left to
        /// MiddlewareService.SetActiveProcessor.
        /// </summary>
        public Response SetActiveProcessor(uint cardSeries, SCardInterfaceProviderType processorType)
        {
            Response response = new Response { IsSuccess = true };

            CommonReturnCode ret = CommonReturnCode.S_OK;
            ret = SmartCardConfig.UpdateSmartCardPreferredInterfaceProviderByCardSeries(cardSeries, processorType);

            if (ret != CommonReturnCode.S_OK)
            {
                Logger.Error(string.Format("UpdateSmartCardPreferredInterfaceProviderByCardSeries for series: {0} failed. Error Code: (0x{1:X8}) {2}", cardSeries, (int)ret, ret.ToStringValue()));
                response.IsSuccess = false;
            }
            else
            {
                Logger.Info(string.Format("UpdateSmartCardPreferredInterfaceProviderByCardSeries for series: {0} method call successful.", cardSeries));
            }

            return response;
        }

        #endregion

        #region Series 8 Middleware Type

        /// <summary>
        /// Data starts as the PIVAndCIV mode converted through ToMySeries8MiddlewareType. That
        /// value stays in Data when the platform call fails, so a failed read still carries a value
        /// alongside IsSuccess false.
        /// </summary>
        public DataResponse<Series8MiddlewareType> GetSeries8ActiveMiddleware()
        {
            DataResponse<Series8MiddlewareType> dr = new DataResponse<Series8MiddlewareType> 
                { IsSuccess = true, Data = ATRMode.PIVAndCIV.ToMySeries8MiddlewareType() };

            CommonReturnCode ret = CommonReturnCode.S_OK;
            ATRMode atrMode;
            ret = _cmsPlatform.GetATRMiddlewareDetection(out atrMode, null);

            if (ret == CommonReturnCode.S_OK)
            {
                Logger.Info(string.Format("GetATRMiddlewareDetection sucess.  Currently series 8 middleware type is: {0}", atrMode));
                dr.Data = atrMode.ToMySeries8MiddlewareType();
            }
            else
            {
                Logger.Error(string.Format("GetATRMiddlewareDetection failed. Error Code: (0x{0:X8}) {1}", (int)ret, ret.ToStringValue()));
                dr.IsSuccess = false;
            }

            return dr;
        }

        /// <summary>
        /// Applies a series 8 middleware type through the platform, then asks SmartCardConfig to
        /// refresh the active smart cards.
        /// </summary>
        public Response SetSeries8ActiveMiddleware(Series8MiddlewareType series8MiddlewareType)
        {
            Response response = new Response { IsSuccess = true };

            // Removed before it is added, so the shared platform instance holds the handler once
            // however often this is called.
            _cmsPlatform.OnATRModeChanged -= OnATRModeChanged;
            // OnATRModeChanged is static, so its delegate compares equal no matter which
            // MiddlewareAdapter instance added it. The removal above therefore still finds a
            // subscription made by another instance.
            _cmsPlatform.OnATRModeChanged += OnATRModeChanged;

            // The handler is attached before this call changes the mode.
            // ToApiSeries8MiddlewareType converts the application value into the platform's type.
            CommonReturnCode ret = _cmsPlatform.SetATRMiddlewareDetection(series8MiddlewareType.ToApiSeries8MiddlewareType(), null);
            // This runs whether or not the set call succeeded, so the active cards are refreshed
            // even after a failed change.
            SmartCardConfig.RaiseUpdateActiveSmartCards();

            if (ret == CommonReturnCode.S_OK)
            {
                Logger.Info(string.Format("SetATRMiddlewareDetection success.  Series 8 middleware type is now: {0}", series8MiddlewareType));
            }
            else
            {
                Logger.Error(string.Format("GetATRMiddlewareDetection failed. Error Code: (0x{0:X8}) {1}", (int)ret, ret.ToStringValue()));
                response.IsSuccess = false;
            }

            return response;
        }

        /// <summary>
        /// Static, so it holds no adapter state; it only forwards e.AtrModeSet to SmartCardConfig.
        /// </summary>
        private static void OnATRModeChanged(object sender, CMSPlatformMethods.ATRModeChangedEventArgs e) =>
            SmartCardConfig.UpdateAllSCardInfoObjectsWithNewATRMode(e.AtrModeSet);

        #endregion

        #region Series 8 Enrollment Mode

        /// <summary>
        /// Reads the series 8 enrollment mode, with two different fallback values. Data starts as
        /// Series8AppletType.Piv, but a failed platform call overwrites it with the CIV mode
        /// converted through ToMySeries8AppletType. On failure, Data therefore holds that
        /// CIV-derived value rather than Piv.
        /// </summary>
        public DataResponse<Series8AppletType> GetSeries8EnrollmentMode()
        {
            DataResponse<Series8AppletType> dr = new DataResponse<Series8AppletType> { IsSuccess = true, Data = Series8AppletType.Piv };

            // series 8 enrollment mode
            CommonReturnCode ret = CommonReturnCode.S_OK;
            CMSPlatformMethods.PlatformEnrollmentMode enrollmentMode;
            ret = _cmsPlatform.GetEnrollmentMode(out enrollmentMode, null);

            if (ret == CommonReturnCode.S_OK)
            {
                Logger.Info(string.Format("GetSeries8EnrollmentMode sucess.  Currently series 8 enrollmentMode is: {0}", enrollmentMode));
                dr.Data = enrollmentMode.ToMySeries8AppletType();
            }
            else
            {
                Logger.Error(string.Format("GetSeries8EnrollmentMode failed. Error Code: (0x{0:X8}) {1}", (int)ret, ret.ToStringValue()));
                dr.IsSuccess = false;
                dr.Data = CMSPlatformMethods.PlatformEnrollmentMode.CIV.ToMySeries8AppletType();
            }

            return dr;
        }

        /// <summary>
        /// Switches the series 8 enrollment mode. Unlike SetSeries8ActiveMiddleware, it attaches no
        /// handler and triggers no card refresh.
        /// </summary>
        public Response SetSeries8EnrollmentMode(Series8AppletType series8EnrollmentMode)
        {
            Response response = new Response { IsSuccess = true };

            CommonReturnCode ret = CommonReturnCode.S_OK;
            ret = _cmsPlatform.SwitchEnrollmentMode(series8EnrollmentMode.ToApiSeries8AppletType(), null);

            if (ret == CommonReturnCode.S_OK)
            {
                Logger.Info(string.Format("SetSeries8EnrollmentMode sucess.  Series 8 enrollmentMode is now: {0}", series8EnrollmentMode));
            }
            else
            {
                Logger.Error(string.Format("SetSeries8EnrollmentMode failed. Error Code: (0x{0:X8}) {1}", (int)ret, ret.ToStringValue()));
                response.IsSuccess = false;
            }

            return response;
        }

        #endregion

        #region Middleware Details

        /// <summary>
        /// Returns the platform's DetectedMiddlewares object unchanged;
        /// MiddlewareService.GetAllMiddlewareDetails reads its Middlewares dictionary. On failure,
        /// Data stays unassigned.
        /// </summary>
        public DataResponse<CMSPlatformMethods.DetectedMiddlewares> GetAllMiddlewareDetails()
        {
            CommonReturnCode commonReturnCode = CommonReturnCode.S_OK;
            DataResponse<CMSPlatformMethods.DetectedMiddlewares> dr = new DataResponse<CMSPlatformMethods.DetectedMiddlewares> { IsSuccess = true };
            CMSPlatformMethods.DetectedMiddlewares dm = null;

            commonReturnCode = _cmsPlatform.SupportedMiddlewareDetection(out dm, null);
            if (commonReturnCode == CommonReturnCode.S_OK)
            {
                Logger.Info("SupportedMiddlewareDetection success.");
                dr.Data = dm;
            }
            else
            {
                Logger.Error(string.Format("SupportedMiddlewareDetection failed. Error Code: (0x{0:X8}) {1}", (int)commonReturnCode, commonReturnCode.ToStringValue()));
                dr.IsSuccess = false;
            }

            return dr;
        }

        #endregion

        #endregion

        #region Logger 
        /// <summary>
        /// One NLog logger named after the class; being static readonly, it is shared by all
        /// instances.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion
    }
}
