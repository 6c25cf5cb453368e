/*
 * Wraps one ISmartCard and turns its return codes into response objects that the rest of the
 * application can test. The methods share one shape: build a response marked successful, make a
 * single call on the card, then either fill Data or clear IsSuccess and log. Data is meaningful
 * only when IsSuccess is true; on failure it keeps its default or starting value. A failing return
 * code never throws here; it only clears IsSuccess.
 */
using CardUtility.Model;
using CardUtility.Model.Responses;
using HSSmartCardAPI;
using HSSmartCardAccessProviders;
using HSUtils;
using HSWinSCard;
using SmartCardInfo;

using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using CardUtility.CrossCutter;

namespace CardUtility.Core
{
    public class CardAdapter : ICardAdapter
    {
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This is the only state. The constructor sets it once and every method uses it.
        /// </summary>
        private readonly ISmartCard _smartCard;

        public CardAdapter(ISmartCard smartCard)
        {
            _smartCard = smartCard;
        }

        /// <summary>
        /// Reads the cardholder authentication certificate and returns its subject as Dn, together
        /// with its encoded bytes from RawData. A non-OK code, a null certificate or an empty
        /// subject all count as failure, and in each of those cases Data stays null.
        /// </summary>
        public DataResponse<AuthCertData> GetAuthCertificate(string distinguishedName)
        {
            var response = new DataResponse<AuthCertData> { IsSuccess = true };
            var authCertData = new AuthCertData();

            CommonReturnCode operationReturn = CommonReturnCode.OK;
            X509Certificate2 cardAuthCertificate = null;
            operationReturn = _smartCard.GetCardHolderAuthenticationCertificate(out cardAuthCertificate);

            if (operationReturn != CommonReturnCode.OK)
            {
                Logger.Info("Failed to get the AUTH certificate via GetCardAuthenticationCertificate", operationReturn);
                response.IsSuccess = false;
            }
            else if (cardAuthCertificate == null || string.IsNullOrEmpty(cardAuthCertificate?.Subject))
            {
                Logger.Info("The certificate was not retrieved correctly");
                response.IsSuccess = false;
            }
            else
            {
                Logger.Info($"Certificate subject: {cardAuthCertificate.Subject}");

                authCertData.Dn = cardAuthCertificate.Subject;
                authCertData.CertificateBytes = cardAuthCertificate.RawData;
                response.Data = authCertData;
            }

            return response;
        }

        /// <summary>
        /// A NotFound code from the content enumeration is the blank signal, reported as success
        /// with Data true; OK means content exists and gives Data false. Any other code also leaves
        /// Data false but clears IsSuccess, so callers must test IsSuccess before reading false as
        /// "has content".
        /// </summary>
        public DataResponse<bool> IsCardBlank()
        {
            var response = new DataResponse<bool> { IsSuccess = true };
            bool isBlank = false;

            CommonReturnCode operationReturn = CommonReturnCode.OK;
            List<string> returnedKeyContainers = null;
            // The container list is discarded; only the return code matters here.
            operationReturn = _smartCard.EnumerateAssociatedAppletContent(out returnedKeyContainers);

            if (operationReturn == CommonReturnCode.NotFound)
            {
                isBlank = true;
                Logger.Info("EnumberateKeyContainers determined that the card is blank.");
            }
            else if (operationReturn == CommonReturnCode.OK)
            {
                Logger.Info("EnumberateKeyContainers found content on the card.");
            }
            else
            {
                response.IsSuccess = false;
                Logger.Info("EnumberateKeyContainers failed to determine the key containers on the applet.");
            }
            response.Data = isBlank;
            return response;
        }

        /// <summary>
        /// Data starts true and only an Invalid result sets it to false, so a failed check still
        /// reports Data true alongside IsSuccess false.
        /// </summary>
        public DataResponse<bool> IsCardContentValid()
        {
            var response = new DataResponse<bool>() { IsSuccess = true };
            bool contentIsValid = true;

            SmartCardContentValidity validityResult = SmartCardContentValidity.Invalid;
            validityResult = _smartCard.CheckContentValidity();

            // Negative validity values are treated as errors from the check itself, not as a
            // verdict on the content.
            if (validityResult < 0)
            {
                Logger.Info($"Failed to check Smart Card content for validity.  Error code: {validityResult}");
                response.IsSuccess = false;
            }
            else if (validityResult == SmartCardContentValidity.Invalid)
            {
                Logger.Info("Smart card content is invalid.");
                contentIsValid = false;
            }

            response.Data = contentIsValid;

            return response;
        }

        /// <summary>
        /// Returns the containers listed for the associated applet. NotFound is not an error here:
        /// it gives IsSuccess true with Data null, so callers must expect a null list when an
        /// applet is empty.
        /// </summary>
        public DataResponse<List<string>> GetKeyContainers()
        {
            var response = new DataResponse<List<string>>() { IsSuccess = true };

            CommonReturnCode operationReturn = CommonReturnCode.OK;
            List<string> returnedKeyContainers = null;
            operationReturn = _smartCard.EnumerateAssociatedAppletContent(out returnedKeyContainers);

            if (operationReturn == CommonReturnCode.OK)
            {
                Logger.Info("EnumerateAssociatedAppletContent method successful.  Content found on this applet.");
                response.Data = returnedKeyContainers;
            }
            else if (operationReturn == CommonReturnCode.NotFound)
            {
                Logger.Info("EnumerateAssociatedAppletContent method successful.  No content on this applet.");
                response.Data = null;
            }
            else
            {
                response.IsSuccess = false;
                Logger.Info("EnumerateAssociatedAppletContent method failed. Error Code: " +
                    operationReturn.ToStringValue());
            }
            return response;
        }

        /// <summary>
        /// Every non-OK code, NotFound included, is reported as failure with Data left null. Unlike
        /// GetKeyContainers, a missing label is not treated as a successful empty result.
        /// </summary>
        public DataResponse<X509Certificate2> GetCertificate(string associationLabel)
        {
            var response = new DataResponse<X509Certificate2>() { IsSuccess = true };

            CommonReturnCode operationReturn = CommonReturnCode.OK;
            X509Certificate2 returnedCertificate;
            operationReturn = _smartCard.GetCertificateByAssociationLabel(
                associationLabel, out returnedCertificate);

            if (operationReturn == CommonReturnCode.OK)
            {
                Logger.Info("GetCertificateByAssociationLabel method successful.");
                response.Data = returnedCertificate;
            }
            else
            {
                Logger.Info("GetCertificateByAssociationLabel method failed.  Error Code: " +
                    operationReturn.ToStringValue());
                response.IsSuccess = false;
            }

            return response;
        }

        /// <summary>
        /// applet must be non-null, because its Name is read before anything else. The name
        /// comparisons below are exact and case-sensitive.
        /// </summary>
        public Response SetActiveApplet(IAppletInfo applet)
        {
            var response = new Response() { IsSuccess = true };

            // Applets named GEMALTO or PIV return success at once without calling the card, so the
            // card's active applet stays as it was.
            if (applet.Name == "GEMALTO")
            {
                return response;
            }

            if (applet.Name == "PIV")
            {
                return response;
            }

            CommonReturnCode operationReturn = CommonReturnCode.OK;
            Logger.Info($"Attempting to switch active applet to {applet.Name}");
            operationReturn = _smartCard.SetActiveApplet(applet);

            if (operationReturn != CommonReturnCode.OK)
            {
                Logger.Info(
                    $"Failed to set the active applet to: {applet.Name}.  Error code is: {operationReturn}");
                response.IsSuccess = false;
            }
            else
            {
                Logger.Info($"The active applet was successfully switched to {applet.Name}.");
            }
            return response;
            
        }
    }
}
