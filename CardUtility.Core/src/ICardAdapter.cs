/*
 * Contract for card queries: each member returns a DataResponse carrying a value or a plain
 * Response, so callers check IsSuccess before using Data. SetActiveApplet takes an IAppletInfo and
 * reports only success or failure.
 */
using CardUtility.Model;
using CardUtility.Model.Responses;
using SmartCardInfo;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace CardUtility.Core
{
    public interface ICardAdapter 
    {
        DataResponse<bool> IsCardBlank();
        DataResponse<bool> IsCardContentValid();
        DataResponse<List<string>> GetKeyContainers();
        DataResponse<X509Certificate2> GetCertificate(string associationLabel);
        DataResponse<AuthCertData> GetAuthCertificate(string distinguishedName);
        Response SetActiveApplet(IAppletInfo appletType);
    }
}
