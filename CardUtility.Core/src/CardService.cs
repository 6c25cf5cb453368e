/*
 * Wraps one SmartCard and its adapter behind calls that report failure instead of throwing. The
 * applet methods reorder a copy of the active applet definition's list for series 8 cards. The
 * certificate, blank-check, content-check, key container and active applet calls hand their work
 * to the adapter on a thread pool task. The detail methods read the card and reader through dump
 * helpers. Every method catches exceptions and logs them at Info level, then returns a response
 * with IsSuccess false, an empty string or null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CardUtility.CrossCutter;
using CardUtility.Model;
using CardUtility.Model.Responses;
using HSSmartCardAPI;
using SmartCardInfo;
using CardUtility.Model.Types;
using CardUtility.CentralData;
using HSWinSCard;


namespace CardUtility.Core
{
    public class CardService : ICardService
    {
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so every instance and every caller of CertificateTypes share this one list; a
        /// change made through the property is seen everywhere.
        /// </summary>
        private static readonly List<CertificateType> _certificateTypes = new List<CertificateType> { CertificateType.AUTHCA, CertificateType.CCCA };
        private ICardAdapter _cardAdapter;

        public CardService(SmartCard card, ICardAdapter cardAdapter)
        {
            _cardAdapter = cardAdapter;
            Card = card;
        }

        /// <summary>
        /// Settable, so the methods below act on whichever card is assigned at the time of each
        /// call.
        /// </summary>
        public SmartCard Card { get; set; }

        public List<CertificateType> CertificateTypes { get { return _certificateTypes; } }


        /// <summary>
        /// For series 8 the result holds only the compatibility applet followed by the agile one,
        /// and any other applet in the definition is left out. Other series get the definition's
        /// applets in their original order. Applet names are upper-cased before they are compared
        /// with the constants.
        /// </summary>
        public DataResponse<List<IAppletInfo>> GetAppletsInIssuanceOrder()
        {
            DataResponse<List<IAppletInfo>> response = new DataResponse<List<IAppletInfo>>()
            {
                IsSuccess = true
            };

            try
            {
                uint cardSeries = Card.CardInfo.CardSeries;
                // A copy of the card definition's own list, so the Clear and Add calls below leave
                // the definition whole for every later reader.
                List<IAppletInfo> applets = new List<IAppletInfo>(Card.CardInfo.CardFeatures.ActiveAppletDefinition.Applets);

                if (cardSeries == 8)
                {
                    var compatibilityApplet = applets.Find(applet => applet.Name.ToUpper() == ConstantStrings.COMPATIBILITY);
                    var agileApplet = applets.Find(applet => applet.Name.ToUpper() == ConstantStrings.AGILE);

                    applets.Clear();
                    applets.Add(compatibilityApplet);
                    applets.Add(agileApplet);
                }

                response.Data = applets;
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: GetAppletsInIssuanceOrder method failed.  Error message is: {ex.Message}");
            }

            return response;
        }

        /// <summary>
        /// Puts Agile before Compatibility, but only for series 8 with GemaltoOberthur middleware.
        /// A copy of the list is reordered, just as in GetAppletsInIssuanceOrder.
        /// </summary>
        public DataResponse<List<IAppletInfo>> GetAppletsInViewingOrder()
        {
            DataResponse<List<IAppletInfo>> response = new DataResponse<List<IAppletInfo>>()
            {
                IsSuccess = true
            };

            try
            {
                uint cardSeries = Card.CardInfo.CardSeries;
                List<IAppletInfo> applets = new List<IAppletInfo>(Card.CardInfo.CardFeatures.ActiveAppletDefinition.Applets);

                if (cardSeries == 8 && CentralData.CentralData.PlatformData.Series8ActiveMiddleware == Series8MiddlewareType.GemaltoOberthur)
                {
                    var compatibilityApplet = applets.Find(applet => applet.Name.ToUpper() == ConstantStrings.COMPATIBILITY);
                    var agileApplet = applets.Find(applet => applet.Name.ToUpper() == ConstantStrings.AGILE);

                    applets.Clear();
                    applets.Add(agileApplet);
                    applets.Add(compatibilityApplet);
                }

                response.Data = applets;
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: GetAppletsInViewingOrder method failed.  Error message is: {ex.Message}");
            }

            return response;
        }

        /// <summary>
        /// The default response survives only when the adapter call throws: its IsSuccess is then
        /// set to false and Data stays unset by this method. On a normal return the adapter's own
        /// response replaces it, with whatever IsSuccess the adapter set. Task.Run moves the
        /// blocking adapter call off the caller's thread. The async methods below follow the same
        /// pattern.
        /// </summary>
        public async Task<DataResponse<AuthCertData>> GetAuthCertificateAsync()
        {
            DataResponse<AuthCertData> response = new DataResponse<AuthCertData>()
            {
                IsSuccess = true
            };

            try
            {
                response = await Task.Run(() => _cardAdapter.GetAuthCertificate("O=garradex, OU=People"));
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: GetAuthCertificate method failed.  Error message is: {ex.Message}");
            }

            return response;
        }


        /// <summary>
        /// Same wrapping as GetAuthCertificateAsync. When an exception occurs, IsSuccess is false
        /// and this method sets no Data, so read IsSuccess before trusting the answer.
        /// </summary>
        public async Task<DataResponse<bool>> IsCardBlankAsync()
        {
            DataResponse<bool> response = new DataResponse<bool>()
            {
                IsSuccess = true
            };

            try
            {
                response = await Task.Run(() => _cardAdapter.IsCardBlank());
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: IsCardBlank method failed.  Error message is: {ex.Message}");
            }

            return response;
        }

        /// <summary>
        /// On failure this method sets no Data, so callers should check IsSuccess before reading
        /// the validity result.
        /// </summary>
        public async Task<DataResponse<bool>> IsCardContentValidAsync()
        {
            DataResponse<bool> response = new DataResponse<bool>()
            {
                IsSuccess = true
            };

            try
            {
                response = await Task.Run(() => _cardAdapter.IsCardContentValid());
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: IsCardContentValid method failed.  Error message is: {ex.Message}");
            }

            return response;
        }

        /// <summary>
        /// On exception IsSuccess is false and no container list is set here, so only IsSuccess
        /// shows that nothing was read.
        /// </summary>
        public async Task<DataResponse<List<string>>> GetKeyContainersAsync()
        {
            DataResponse<List<string>> response = new DataResponse<List<string>>()
            {
                IsSuccess = true
            };

            try
            {
                response = await Task.Run(() => _cardAdapter.GetKeyContainers());
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: GetKeyContainers method failed.  Error message is: {ex.Message}");
            }

            return response;
        }

        /// <summary>
        /// associationLabel goes to the adapter as given; an exception yields IsSuccess false with
        /// no certificate set by this method.
        /// </summary>
        public async Task<DataResponse<System.Security.Cryptography.X509Certificates.X509Certificate2>> GetCertificateAsync(string associationLabel)
        {
            DataResponse<System.Security.Cryptography.X509Certificates.X509Certificate2> response = new DataResponse<System.Security.Cryptography.X509Certificates.X509Certificate2>()
            {
                IsSuccess = true
            };

            try
            {
                response = await Task.Run(() => _cardAdapter.GetCertificate(associationLabel));
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: GetCertificate method failed.  Error message is: {ex.Message}");
            }

            return response;
        }

        /// <summary>
        /// Returns string.Empty when the dump throws before writing its out value.
        /// </summary>
        public string GetAdvancedCardDetails()
        {
            string advancedCardDetails = string.Empty;

            try
            {
                SmartCardInfo.DumpDetails.DumpSCardInfoToString(Card.CardInfo, out advancedCardDetails);
            }
            catch (Exception ex)
            {
                Logger.Info($"Exception: GetAdvancedCardDetails method failed.  Error message is: {ex.Message}");
            }

            return advancedCardDetails;
        }

        /// <summary>
        /// Dumps every reader attribute through the All option; an empty string is returned when
        /// the dump throws.
        /// </summary>
        public string GetAdvancedCardReaderDetails()
        {
            string readerDetails = string.Empty;

            try
            {
                readerDetails = DumpInfo.DumpSCardReaderAttribsToString(Card.AssociatedCardReaderAttributes, DumpWinSCardDetailsOptions.All);
            }
            catch (Exception ex)
            {
                Logger.Info($"Exception: GetAdvancedCardReaderDetails method failed.  Error message is: {ex.Message}");
            }

            return readerDetails;
        }

        /// <summary>
        /// Reads the serial number and ATR through out parameters, then builds the details from the
        /// card, its reader attributes and its card info. Returns null when any of these throws, so
        /// callers must check for null before use.
        /// </summary>
        public CardDetails GetCardDetails()
        {
            CardDetails cardDetails = null;

            try
            {
                Card.GetSerialNumber(out string serialNumber);
                Card.GetATR(out string atr);

                cardDetails = new CardDetails
                {
                    CardReaderName = Card.SmartCardReaderName,
                    ReaderId = Card.AssociatedCardReaderAttributes.StrDevInstID,
                    Manufacturer = Card.CardInfo.Manufacturer,
                    Series = Card.CardInfo.CardSeriesString,
                    ATR = atr,
                    SerialNumber = serialNumber
                };
            }
            catch (Exception ex)
            {
                Logger.Info($"Exception: GetCardDetails method failed.  Error message is: {ex.Message}");
            }

            return cardDetails;
        }

        /// <summary>
        /// Same wrapping as the other async methods: the applet passed in goes to the adapter
        /// unchanged, and only a thrown exception turns the default success into IsSuccess false.
        /// </summary>
        public async Task<Response> SetActiveAppletAsync(IAppletInfo appletType)
        {
            Response response = new Response
            {
                IsSuccess = true
            };

            try
            {
                response = await Task.Run(() => _cardAdapter.SetActiveApplet(appletType));
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                Logger.Info($"Exception: SetActiveApplet method failed.  Error message is: {ex.Message}");
            }

            return response;
        }
    }
}
