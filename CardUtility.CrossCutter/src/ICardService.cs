using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using CardUtility.Model;
using CardUtility.Model.Responses;
using CardUtility.Model.Types;
using SmartCardInfo;



namespace CardUtility.CrossCutter
{
    /// <summary>
    /// Universal smart-card service which is capable of checking card and reader capabilities, selecting necessary applet
    /// for enrollment/maintenance operation, getting base info about various applet/provider
    /// characteristics, retrieving certificates, performing mathematical operations via mentioned
    /// certificates.
    /// </summary>
    public interface ICardService
    {
        /// <summary>
        /// Returns the smart card currently in context.
        /// </summary>
        HSSmartCardAPI.SmartCard Card {get;set;}    
        /// <summary>
        /// Get the card details
        /// </summary>
        /// <returns></returns>
        CardDetails GetCardDetails();
        /// <summary>
        /// Gets the card details in advanced mode. This takes a few seconds to return due to many tests being done on the card.
        /// </summary>
        /// <returns></returns>
        string GetAdvancedCardDetails();
        /// <summary>
        /// Gets the card reader details.
        /// </summary>
        /// <returns></returns>
        string GetAdvancedCardReaderDetails();
        /// <summary>
        /// Returns the list of supported certificate types.
        /// </summary>
        List<CertificateType> CertificateTypes { get; }
        /// <summary>
        /// Validates card contents to ensure its content were not modified
        /// </summary>
        /// <returns></returns>
        Task<DataResponse<bool>> IsCardContentValidAsync();
        /// <summary>
        /// Checks if card is blank
        /// </summary>
        /// <returns></returns>
        Task<DataResponse<bool>> IsCardBlankAsync();
        /// <summary>
        /// Defines a list of cards available in an order in which they are invoked upon issuance.
        /// </summary>
        DataResponse<List<IAppletInfo>> GetAppletsInIssuanceOrder();

        /// <summary>
        /// Defines a list of cards available in a card-specific order how they are supposed to be listed for browsing certificates.
        /// </summary>
        DataResponse<List<IAppletInfo>> GetAppletsInViewingOrder();

        /// <summary>
        /// Gets list of key containers
        /// </summary>
        /// <returns></returns>
        Task<DataResponse<List<string>>> GetKeyContainersAsync();
        /// <summary>
        /// Gets the certificate by association label
        /// </summary>
        /// <param name="associationLabel"></param>
        /// <returns></returns>
        Task<DataResponse<X509Certificate2>> GetCertificateAsync(string associationLabel);
        /// <summary>
        /// Gets the authentication certificate using PIV WebAuth Plugin
        /// </summary>
        /// <returns></returns>
        Task<DataResponse<AuthCertData>> GetAuthCertificateAsync();
        /// <summary>
        /// Selects specified applet on the card.
        /// </summary>        
        /// <param name="appletType">Applet type.</param>
        Task<Response> SetActiveAppletAsync(IAppletInfo appletType);

    }
}
