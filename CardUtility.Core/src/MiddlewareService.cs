/*
 * Sits between the UI side and MiddlewareAdapter: each call goes to the adapter inside a
 * try/catch, so an exception becomes IsSuccess false plus a log line instead of escaping.
 * Successful setters also copy the new value into the static CentralData.CentralData.PlatformData,
 * then raise MiddlewareInfoUpdated so listeners can re-read that shared state.
 * GetAllMiddlewareDetails fills DetectedMiddlewares and the installed flags from the platform's
 * detection dictionary, and those properties keep their last values until it runs again. The Async
 * variants move the blocking adapter call onto the thread pool with Task.Run.
 */
using CardUtility.CentralData;
using CardUtility.CrossCutter;
using CardUtility.Model.Platform;
using CardUtility.Model.Responses;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CardUtility.Model.Types;
using SmartCardAccessProviders;

namespace CardUtility.Core
{
    public class MiddlewareService : IMiddlewareService
    {
        #region Events
        /// <summary>
        /// Raised only after a setter succeeds and CentralData has been updated;
        /// GetAllMiddlewareDetails never raises it. Which thread the handlers run on depends on the
        /// setter; see SetActiveProcessorAsync and SetSeries8ActiveMiddlewareAsync.
        /// </summary>
        public event EventHandler MiddlewareInfoUpdated;
        #endregion

        #region Fields
        /// <summary>
        /// Supplied by the constructor; every platform call in this class goes through it.
        /// </summary>
        private readonly IMiddlewareAdapter _middlewareAdapter;
        #endregion

        public MiddlewareService(IMiddlewareAdapter middlewareAdapter)
        {
            _middlewareAdapter = middlewareAdapter;
        }

        #region Public Properties

        /// <summary>
        /// Written by GetAllMiddlewareDetails. Like the other flags here, it is false until a run
        /// sets it.
        /// </summary>
        public bool IsGemMiddlewareInstalled { get; set; }

        public bool IsOTMiddlewareInstalled { get; set; }

        /// <summary>
        /// Meaningful only while IsOTMiddlewareInstalled is true. GetAllMiddlewareDetails returns
        /// before touching it when that flag is false, so it can keep a value from an earlier run.
        /// </summary>
        public bool IsOTLatestMiddlewareVersion { get; set; }

        /// <summary>
        /// True when either of its two detection entries reports Detected as true; see
        /// GetAllMiddlewareDetails.
        /// </summary>
        public bool IsS09PIVCIVMiddlewareInstalled { get; set; }

        public bool IsS10PIVCIVMiddlewareInstalled { get; set; }

        /// <summary>
        /// Replaced with a new dictionary on each read that gets past the platform call, rather
        /// than changed in place. A reference taken earlier therefore keeps the older snapshot. It
        /// is null until the first such read.
        /// </summary>
        public Dictionary<string, MiddlewareInfo> DetectedMiddlewares { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Forwards to the adapter and, on success, records the processor in CentralData for the
        /// matching series. Card series 0 through 6 all go to Series6ActiveProcessor, and 8, 9 and
        /// 10 each have their own slot. Series 7, or any series above 10, updates nothing but still
        /// raises MiddlewareInfoUpdated. For example, cardSeries 3 with a successful call sets
        /// Series6ActiveProcessor.
        /// </summary>
        public Response SetActiveProcessor(uint cardSeries, SCardInterfaceProviderType processorType)
        {
            Response response = new Response {IsSuccess = true};

            try
            {
                // The adapter's response replaces the default one. Only when the adapter throws
                // does the default come back, now marked as failed.
                response = _middlewareAdapter.SetActiveProcessor(cardSeries, processorType);
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                // Exceptions are logged at Info level with their message only, not the stack
                // trace.
                Logger.Info("Exception: " + "SetCardProcessor" + " method failed.  Error message is: " + ex.Message);
            }

            if (response.IsSuccess)
            {
                if (cardSeries <= 6)
                {
                    // ToMyProcessorType converts the platform enum into the type that CentralData
                    // stores.
                    CentralData.CentralData.PlatformData.Series6ActiveProcessor = processorType.ToMyProcessorType();
                }
                else if (cardSeries == 8)
                {
                    CentralData.CentralData.PlatformData.Series8ActiveProcessor = processorType.ToMyProcessorType();
                }
                else if (cardSeries == 9)
                {
                    CentralData.CentralData.PlatformData.Series9ActiveProcessor = processorType.ToMyProcessorType();
                }
                else if (cardSeries == 10)
                {
                    CentralData.CentralData.PlatformData.Series10ActiveProcessor = processorType.ToMyProcessorType();
                }

                OnMiddlewareInfoUpdated(EventArgs.Empty);
            }

            return response;
        }

        /// <summary>
        /// Runs the whole synchronous SetActiveProcessor on a thread-pool thread, including the
        /// CentralData update and the event. MiddlewareInfoUpdated handlers are therefore called
        /// off the caller's thread and must marshal to the UI themselves.
        /// </summary>
        public async Task<Response> SetActiveProcessorAsync(uint cardSeries, SCardInterfaceProviderType processorType)
        {
            Response response = new Response { IsSuccess = true };

            try
            {
                response = await Task.Run(() => this.SetActiveProcessor(cardSeries, processorType));
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info("Exception: SetActiveProcessor method failed.  Error message is: " + ex.Message);
            }

            return response;
        }

        /// <summary>
        /// A pass-through read; when the adapter throws, Data is left at its default rather than
        /// given a fallback value.
        /// </summary>
        public DataResponse<SCardInterfaceProviderType> GetActiveProcessor(uint cardSeries)
        {
            DataResponse<SCardInterfaceProviderType> response = new DataResponse<SCardInterfaceProviderType> { IsSuccess = true };

            try
            {
                response = _middlewareAdapter.GetActiveProcessor(cardSeries);
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info("Exception: " + "GetActiveProcessor" + " method failed.  Error message is: " + ex.Message);
            }

            return response;
        }

        /// <summary>
        /// When the adapter throws, Data is forced to Series8MiddlewareType.Piv. When the adapter
        /// itself reports failure, Data holds the adapter's own default instead.
        /// </summary>
        public DataResponse<Series8MiddlewareType> GetSeries8ActiveMiddleware()
        {
            DataResponse<Series8MiddlewareType> response = new DataResponse<Series8MiddlewareType> { IsSuccess = true };

            try
            {
                response = _middlewareAdapter.GetSeries8ActiveMiddleware();
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                response.Data = Series8MiddlewareType.Piv;
                Logger.Info("Exception: " + "GetSeries8ActiveMiddleware" + " method failed.  Error message is: " + ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Only the adapter call runs on the thread pool. The CentralData write and the event come
        /// after the await, so they run on the caller's synchronization context when one was
        /// captured, unlike in SetActiveProcessorAsync.
        /// </summary>
        public async Task<Response> SetSeries8ActiveMiddlewareAsync(Series8MiddlewareType series8MiddlewareType)
        {
            Response response = new Response { IsSuccess = true };

            try
            {
                response = await Task.Run(() => _middlewareAdapter.SetSeries8ActiveMiddleware(series8MiddlewareType));
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info("Exception: " + "SetSeries8ActiveMiddleware" + " method failed.  Error message is: " + ex.Message);
            }

            if (response.IsSuccess)
            {
                CentralData.CentralData.PlatformData.Series8ActiveMiddleware = series8MiddlewareType;
                OnMiddlewareInfoUpdated(EventArgs.Empty);
            }

            return response;
        }

        /// <summary>
        /// When the adapter throws, Data becomes Series8AppletType.Piv. When the adapter reports
        /// failure, its CIV-derived value comes back unchanged.
        /// </summary>
        public DataResponse<Series8AppletType> GetSeries8EnrollmentMode()
        {
            DataResponse<Series8AppletType> response = new DataResponse<Series8AppletType> { IsSuccess = true };

            try
            {
                response = _middlewareAdapter.GetSeries8EnrollmentMode();
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                response.Data = Series8AppletType.Piv;
                Logger.Info("Exception: " + "GetSeries8EnrollmentMode" + " method failed.  Error message is: " + ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Same shape as SetSeries8ActiveMiddlewareAsync: the adapter call runs on the thread pool,
        /// then CentralData's Series8EnrollmentMode and the event are updated after the await.
        /// </summary>
        public async Task<Response> SetSeries8EnrollmentModeAsync(Series8AppletType series8Applet)
        {
            Response response = new Response { IsSuccess = true };

            try
            {
                response = await Task.Run(() => _middlewareAdapter.SetSeries8EnrollmentMode(series8Applet));
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info("Exception: " + "SetSeries8EnrollmentMode" + " method failed.  Error message is: " + ex.Message);
            }

            if (response.IsSuccess)
            {
                CentralData.CentralData.PlatformData.Series8EnrollmentMode = series8Applet;
                OnMiddlewareInfoUpdated(EventArgs.Empty);
            }

            return response;
        }
        /// <summary>
        /// Protected virtual, so a subclass can change how the event is raised. The
        /// null-conditional call skips raising it when nobody has subscribed.
        /// </summary>
        protected virtual void OnMiddlewareInfoUpdated(EventArgs e)
        {
            MiddlewareInfoUpdated?.Invoke(this, e);
        }

        #region Get Middleware Info

        /// <summary>
        /// Refreshes DetectedMiddlewares and the installed flags from one detection call. A
        /// reported failure returns early and leaves every property as it was. Any exception
        /// inside, such as a null dictionary or a Detected value that bool.Parse rejects, lands in
        /// the catch as IsSuccess false, but properties assigned before it stay set.
        /// </summary>
        public Response GetAllMiddlewareDetails()
        {
            Response response = new Response { IsSuccess = true };

            try
            {
                DataResponse<CMSPlatformMethods.DetectedMiddlewares> middlewaresResponse = _middlewareAdapter.GetAllMiddlewareDetails();

                if (!middlewaresResponse.IsSuccess)
                {
                    response.IsSuccess = false;
                    return response;
                }

                // The null-conditionals only keep a null Data from throwing here. A null
                // dictionary still fails inside SetMiddlewareDiagnosticInfo and ends in the catch.
                Dictionary<string, CMSPlatformMethods.MiddlewareDetails> middlewareDetails =
                    middlewaresResponse?.Data?.Middlewares;

                // Runs before the flags are computed, so DetectedMiddlewares is updated even if a
                // later parse throws.
                SetMiddlewareDiagnosticInfo(middlewareDetails);

                // A missing key counts as not installed. A present key needs Detected to be text
                // that bool.Parse accepts, such as "True" or "false" in any casing, or it throws.
                IsGemMiddlewareInstalled = middlewareDetails.ContainsKey("GemaltoMiddleware")
                ? bool.Parse(middlewareDetails["GemaltoMiddleware"].Detected)
                : false;

                var s09Installed = middlewareDetails.ContainsKey("Idemia09Middleware")
                ? bool.Parse(middlewareDetails["Idemia09Middleware"].Detected)
                : false;
                var s09MSInstalled = middlewareDetails.ContainsKey("Idemia09MSUpdate")
                ? bool.Parse(middlewareDetails["Idemia09MSUpdate"].Detected)
                : false;
                // Either the base middleware entry or its update entry is enough, so false with
                // true gives true.
                IsS09PIVCIVMiddlewareInstalled = s09Installed || s09MSInstalled;

                var s10Installed = middlewareDetails.ContainsKey("Idemia10Middleware")
                ? bool.Parse(middlewareDetails["Idemia10Middleware"].Detected)
                : false;
                var s10MSInstalled = middlewareDetails.ContainsKey("Idemia10MSUpdate")
                ? bool.Parse(middlewareDetails["Idemia10MSUpdate"].Detected)
                : false;
                IsS10PIVCIVMiddlewareInstalled = s10Installed || s10MSInstalled;

                IsOTMiddlewareInstalled = middlewareDetails.ContainsKey("OTMiddleware")
                ? bool.Parse(middlewareDetails["OTMiddleware"].Detected)
                : false;

                // Stops here when the middleware is not installed, so BuildNo is read only for an
                // entry whose Detected is true. In that case IsOTLatestMiddlewareVersion keeps its
                // previous value.
                if (!IsOTMiddlewareInstalled)
                {
                    return response;
                }

                // BuildNo must parse as an int, or the catch reports failure. The comparison is
                // strict, so a build of 296 sets the flag and 295 clears it.
                if (int.Parse(middlewareDetails["OTMiddleware"].BuildNo) > 295)
                {
                    IsOTLatestMiddlewareVersion = true;
                }
                else
                {
                    IsOTLatestMiddlewareVersion = false;
                }
            }
            catch (Exception e)
            {
                response.IsSuccess = false;
                Logger.Info("Exception: GetAllMiddlewareDetails method failed.  Error message is: " + e.Message);
            }

            return response;
        }

        /// <summary>
        /// Copies each platform MiddlewareDetails into a MiddlewareInfo by serialising it to JSON
        /// with Newtonsoft.Json and reading it back. Values therefore move across by matching
        /// property names, and anything without a counterpart is dropped or left at its default.
        /// The keys come from a dictionary and cannot repeat, so Add does not meet a duplicate.
        /// </summary>
        private void SetMiddlewareDiagnosticInfo(Dictionary<string, CMSPlatformMethods.MiddlewareDetails> middlewareDetails)
        {
            Dictionary<string, MiddlewareInfo> newDictionary = new Dictionary<string, MiddlewareInfo>();

            foreach (var middleware in middlewareDetails)
            {
                MiddlewareInfo middlewareInfo = JsonConvert.DeserializeObject<MiddlewareInfo>(JsonConvert.SerializeObject(middleware.Value));

                newDictionary.Add(middleware.Key, middlewareInfo);
            }

            // Assigned only after the whole loop completes, so a failure partway through leaves
            // the previous dictionary in place.
            DetectedMiddlewares = newDictionary;
        }

        #endregion


        #endregion


        #region Logger 
        /// <summary>
        /// The same per-class NLog logger pattern as MiddlewareAdapter, written with fully
        /// qualified names.
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion
    }
}
