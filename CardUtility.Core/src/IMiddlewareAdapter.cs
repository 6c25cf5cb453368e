/*
 * Contract that MiddlewareService calls for platform middleware settings. Getters return a
 * DataResponse carrying the value plus IsSuccess, and setters return a plain Response. Card series
 * are passed as a uint. MiddlewareAdapter is the implementation in this document.
 */
using CardUtility.Model.Responses;
using SmartCardAccessProviders;
using CardUtility.Model.Types;
using CMSPlatformMethods;

namespace CardUtility.Core
{
    public interface IMiddlewareAdapter
    {
        DataResponse<string> GetOTMiddlewareDetails();

        Response SetActiveProcessor(uint cardSeries, SCardInterfaceProviderType processorType);

        DataResponse<SCardInterfaceProviderType> GetActiveProcessor(uint cardSeries);

        DataResponse<Series8MiddlewareType> GetSeries8ActiveMiddleware();

        Response SetSeries8ActiveMiddleware(Series8MiddlewareType series8MiddlewareType);

        DataResponse<Series8AppletType> GetSeries8EnrollmentMode();

        Response SetSeries8EnrollmentMode(Series8AppletType series8EnrollmentMode);

        DataResponse<DetectedMiddlewares> GetAllMiddlewareDetails();
    }
}
