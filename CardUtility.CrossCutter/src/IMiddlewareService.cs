using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SmartCardAccessProviders;
using CardUtility.Model.Platform;
using CardUtility.Model.Responses;
using CardUtility.Model.Types;

namespace CardUtility.CrossCutter
{
    /// <summary>
    /// Tracks which smart-card middleware packages are present and which one handles each card
    /// series.
    /// </summary>
    public interface IMiddlewareService
    {
        /// <summary>
        /// Tells if Gem PKI middleware is installed.
        /// </summary>
        bool IsGemMiddlewareInstalled { get; set; }

        /// <summary>
        /// Tells if Oberthur PKI middleware is installed.
        /// </summary>
        bool IsOTMiddlewareInstalled { get; set; }
        /// <summary>
        /// Tells if Oberthur PKI middleware is up to date.
        /// </summary>
        bool IsOTLatestMiddlewareVersion { get; set; }

        /// <summary>
        /// Tell if S09 PIV CIV Middleware is installed
        /// </summary>
        bool IsS09PIVCIVMiddlewareInstalled { get; set; }

        /// <summary>
        /// Tells if S10 PIV CIV Middleware is installed
        /// </summary>
        bool IsS10PIVCIVMiddlewareInstalled { get; set; }
        
        /// <summary>
        /// List of detected middlewares.
        /// </summary>
        Dictionary<string, MiddlewareInfo> DetectedMiddlewares { get; set; }
        
        /// <summary>
        /// Selects specified middleware for the specified card series.
        /// </summary>
        /// <param name="cardSeries">Card series code.</param>
        /// <param name="processorType">Upstream processor type.</param>
        Response SetActiveProcessor(uint cardSeries, SCardInterfaceProviderType processorType);
        /// <summary>
        /// Selects specified middleware for specified card series.
        /// </summary>
        /// <param name="cardSeries">Card series code.</param>
        /// <param name="processorType">Upstream processor type.</param>
        Task<Response> SetActiveProcessorAsync(uint cardSeries, SCardInterfaceProviderType processorType);
        /// <summary>
        /// Retrieves type of the upstream processor for specified card series.
        /// </summary>
        /// <param name="cardSeries">Card series code.</param>
        DataResponse<SCardInterfaceProviderType> GetActiveProcessor(uint cardSeries);


        /// <summary>
        /// Raised when the middleware detection state changes, so listeners can re-read the
        /// properties above.
        /// </summary>
        event EventHandler MiddlewareInfoUpdated;
        /// <summary>
        /// Sets active middleware for Series 8.
        /// </summary>
        /// <param name="series8MiddlewareType"></param>
        /// <returns>Response async</returns>
        Task<Response> SetSeries8ActiveMiddlewareAsync(Series8MiddlewareType series8MiddlewareType);
        /// <summary>
        /// Gets active middleware for Series 8
        /// </summary>
        /// <returns>DataResponse which includes Series8MiddlewareType</returns>
        DataResponse<Series8MiddlewareType> GetSeries8ActiveMiddleware();
        /// <summary>
        /// Gets enrollment mode (Series8Applet) for Series 8.
        /// </summary>
        /// <returns>DataResponse which includes Series8AppletType</returns>
        DataResponse<Series8AppletType> GetSeries8EnrollmentMode();
        /// <summary>
        /// Sets enrollment mode (Series8Applet) for Series 8.
        /// </summary>
        /// <param name="series8Applet"></param>
        /// <returns>Response async</returns>
        
        Task<Response> SetSeries8EnrollmentModeAsync(Series8AppletType series8Applet);
         /// <summary>
         /// Gets list of all middlewares.
         /// </summary>
         /// <returns>Response includes List of MiddlewareInfo</returns>
        Response GetAllMiddlewareDetails();

        
    }
}
