/*
 * Gathers the machine's middleware and processor state from the middleware service into the static
 * CentralData store. CollectPlatformData first replaces PlatformData, DiagnosticsData and its
 * Middleware with new objects, so nothing from an earlier run survives. It then fills them in a
 * fixed order: installed middleware flags, the active processor for each card series, the series 8
 * active middleware, and the series 8 enrollment mode. Each step logs a failed service call and
 * still stores whatever Data the response carries. Code that reads CentralData.PlatformData, such
 * as the series 8 processor update at startup, must run after this.
 */
using CardUtility.CrossCutter;
using CardUtility.Model.Diagnostics;
using CardUtility.Model.Platform;
using CardUtility.CentralData;
using NLog;
using SmartCardAccessProviders;

namespace CardUtility.Core
{
    public class PlatformDataCollector : IPlatformDataCollector
    {
        private readonly IMiddlewareService _middlewareService;
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public PlatformDataCollector(IMiddlewareService middlewareService)
        {
            _middlewareService = middlewareService;
        }

        public void CollectPlatformData()
        {
            PlatformData platformData = new PlatformData();
            DiagnosticsData diagnosticsData = new DiagnosticsData();
            Middleware middleware = new Middleware();
            // These are assigned before any step runs, because every step writes through
            // CentralData rather than through these locals.
            CentralData.CentralData.PlatformData = platformData;
            CentralData.CentralData.DiagnosticsData = diagnosticsData;
            CentralData.CentralData.DiagnosticsData.Middleware = middleware;

            GetAllMiddlewareData();
            GetActiveProcessors();
            GetSeries8ActiveMiddleware();
            GetSeries8EnrollmentMode();
        }

        /// <summary>
        /// Queries series 6, 8, 9 and 10 in turn; a failure for one series is logged and the rest
        /// are still queried. All four results are converted with ToMyProcessorType and stored
        /// together at the end.
        /// </summary>
        private void GetActiveProcessors()
        {
            var series6ProcessorResponse = _middlewareService.GetActiveProcessor(6);

            if (!series6ProcessorResponse.IsSuccess)
            {
                Logger.Error("Failed to find active processor for series 6 card.");
            }

            var series8ProcessorResponse = _middlewareService.GetActiveProcessor(8);

            if (!series8ProcessorResponse.IsSuccess)
            {
                Logger.Error("Failed to find active processor for series 8 card.");
            }

            var series9ProcessorResponse = _middlewareService.GetActiveProcessor(9);

            if (!series9ProcessorResponse.IsSuccess)
            {
                Logger.Error("Failed to find active processor for series 9 card.");
            }

            var series10ProcessorResponse = _middlewareService.GetActiveProcessor(10);

            if (!series10ProcessorResponse.IsSuccess)
            {
                Logger.Error("Failed to find active processor for series 10 card.");
            }

            CentralData.CentralData.PlatformData.Series6ActiveProcessor = series6ProcessorResponse.Data.ToMyProcessorType();
            CentralData.CentralData.PlatformData.Series8ActiveProcessor = series8ProcessorResponse.Data.ToMyProcessorType();
            CentralData.CentralData.PlatformData.Series9ActiveProcessor = series9ProcessorResponse.Data.ToMyProcessorType();
            CentralData.CentralData.PlatformData.Series10ActiveProcessor = series10ProcessorResponse.Data.ToMyProcessorType();
        }

        /// <summary>
        /// Stores the response's Data even when IsSuccess is false; only the log records the
        /// failure.
        /// </summary>
        private void GetSeries8ActiveMiddleware()
        {
            var series8ActiveMiddlewareResponse = _middlewareService.GetSeries8ActiveMiddleware();

            if (!series8ActiveMiddlewareResponse.IsSuccess)
            {
                Logger.Error("Failed to find active middleware for series 8 card.");
            }

            CentralData.CentralData.PlatformData.Series8ActiveMiddleware = series8ActiveMiddlewareResponse.Data;
        }

        /// <summary>
        /// Follows the same store-and-log pattern as the series 8 middleware step, here for the
        /// enrollment mode.
        /// </summary>
        private void GetSeries8EnrollmentMode()
        {
            var series8EnrollmentModeResponse = _middlewareService.GetSeries8EnrollmentMode();

            if (!series8EnrollmentModeResponse.IsSuccess)
            {
                Logger.Error("Failed to find active applet for series 8 card.");
            }

            CentralData.CentralData.PlatformData.Series8EnrollmentMode = series8EnrollmentModeResponse.Data;
        }

        /// <summary>
        /// Calls GetAllMiddlewareDetails first, then copies the service's installed-middleware
        /// flags and detected middleware list whether or not that call succeeded. A failure here is
        /// logged at Info level, while the other steps log at Error level. The flags are then
        /// written to the log one per line.
        /// </summary>
        private void GetAllMiddlewareData()
        {
            var allMiddlewareDetailResponse = _middlewareService.GetAllMiddlewareDetails();

            if (!allMiddlewareDetailResponse.IsSuccess)
            {
                Logger.Info("GetAllMiddlewareDetails method failed.");
            }

            CentralData.CentralData.PlatformData.IsGemaltoMiddlewareInstalled = _middlewareService.IsGemMiddlewareInstalled;
            // The two OT flags set here decide the series 8 processor chosen later at startup:
            // latest installed, none installed, or an older install.
            CentralData.CentralData.PlatformData.IsAnyOTMiddlewareInstalled = _middlewareService.IsOTMiddlewareInstalled;
            CentralData.CentralData.PlatformData.IsLatestOTMiddlewareInstalled = _middlewareService.IsOTLatestMiddlewareVersion;
            CentralData.CentralData.PlatformData.IsS09PIVCIVMiddlewareInstalled = _middlewareService.IsS09PIVCIVMiddlewareInstalled;
            CentralData.CentralData.PlatformData.IsS10PIVCIVMiddlewareInstalled = _middlewareService.IsS10PIVCIVMiddlewareInstalled;
            CentralData.CentralData.DiagnosticsData.Middleware.DetectedMiddlewares = _middlewareService.DetectedMiddlewares;
            Logger.Info($"Gem middleware installed? {CentralData.CentralData.PlatformData.IsGemaltoMiddlewareInstalled}");
            Logger.Info($"PIV/CIV S09 middleware installed? {CentralData.CentralData.PlatformData.IsS09PIVCIVMiddlewareInstalled}");
            Logger.Info($"PIV/CIV S10 middleware installed? {CentralData.CentralData.PlatformData.IsS10PIVCIVMiddlewareInstalled}");
            Logger.Info($"Any OT middleware installed? {CentralData.CentralData.PlatformData.IsAnyOTMiddlewareInstalled}");
            Logger.Info($"Latest OT middleware installed? {CentralData.CentralData.PlatformData.IsLatestOTMiddlewareInstalled}");
        }
    }
}
