/*
 * Discovers smart card readers through WinSCard and keeps a card service for each reader whose
 * card initialises. GetCardReaders runs two reader queries, one passing false and one passing true
 * as the last argument. It treats the second result as the readers holding cards and builds an
 * AgnosticSmartCard, a CardAdapter and a CardService for each of them. The services live in a
 * dictionary keyed by device instance ID, which each scan clears and rebuilds, so CardServices
 * reflects only the latest GetCardReaders call. Errors are logged and swallowed rather than thrown
 * to the caller.
 */
using CardUtility.CrossCutter;
using CardUtility.Model.Device;
using HSSmartCardAPI;
using HSUtils;
using HSWinSCard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardUtility.Core
{
    public class CardManager : ICardManager
    {
        /// <summary>
        /// Keyed by SCardReaderAttribs.StrDevInstID, not by reader name, so a lookup must use the
        /// device instance ID.
        /// </summary>
        private readonly Dictionary<string, CardService> _cardServices = new Dictionary<string, CardService>();

        /// <summary>
        /// Returns the live dictionary, so whatever a caller sees through it changes when
        /// GetCardReaders runs again.
        /// </summary>
        public IDictionary<string, CardService> CardServices => _cardServices;

        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public CardManager()
        {
           
        }

        /// <summary>
        /// Returns the readers holding cards first, then every other reader. Returns null when the
        /// all-readers query yields nothing, and by then the services have already been cleared. If
        /// an exception escapes the loops, the readers added before it are still returned.
        /// </summary>
        public List<CardReader> GetCardReaders()
        {
            var cardReaders = new List<CardReader>();

            try
            {
                // Cleared before the queries, so a card removed since the previous scan loses its
                // service even if this scan then fails.
                _cardServices.Clear();

                var readerIdsWithCards = new List<string>();

                // all the readers are presented to the user (no card, unsupported card, or supported card)
                var allReaders = GetAllReaders();
                var readersWithCards = GetReadersWithCards();

                if (allReaders == null || !allReaders.Any())
                {
                    return null;
                }

                /* set up cardService for each reader with a supported card
                 * return that list to MainForm presenter
                 */
                if (readersWithCards != null && readersWithCards.Any())
                {
                    foreach (var reader in readersWithCards)
                    {
                        cardReaders.Add(reader);
                        // Keep track of the readers with cards so we don't display them twice to the user.
                        readerIdsWithCards.Add(reader.Name);

                        // A card that fails to initialise or throws still appears in the reader list
                        // but gets no service entry, so it later counts as having no card.
                        try
                        {
                            // Create SmartCard instance
                            var card = new AgnosticSmartCard(reader.Attributes);
                            // Initialize must return OK before the card is wrapped; any other code
                            // is logged and that reader gets no service.
                            var returnCode = card.Initialize();

                            if (returnCode != CommonReturnCode.OK)
                            {
                                Logger.Info(string.Format(
                                    "Failed to initialize Agnostic Smart Card instance.  Return code is: {0}", returnCode));
                            }
                            else
                            {
                                var cardAdapter = new CardAdapter(card);
                                var cardService = new CardService(card, cardAdapter);
                                // Uses indexer assignment, so a repeated device ID overwrites the
                                // earlier service instead of throwing as Add would.
                                _cardServices[reader.Attributes.StrDevInstID] = cardService;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex.Message);
                        }
                    }
                }

                foreach (var reader in allReaders)
                {
                    // Matching is by Name, so a reader from the all-readers list is skipped when a
                    // reader with the same Name was already added above.
                    if (!readerIdsWithCards.Contains(reader.Name))
                    {
                        cardReaders.Add(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            return cardReaders;
        }

        /// <summary>
        /// Lists the readers returned by GetListOfSupportedSmartCardReaders with false as its last
        /// argument. NoCardReaderAvailable and any other failure both return an empty list and
        /// differ only in the log message, so the caller cannot tell a failure from an absence of
        /// readers.
        /// </summary>
        private List<CardReader> GetAllReaders()
        {
            var cardReaders = new List<CardReader>();

            Dictionary<string, SCardReaderAttribs> connectableReaders = null;
            SCardFunctionReturnCodes returnCode = SCardFunctionReturnCodes.Success;
            returnCode = WinSCard.GetListOfSupportedSmartCardReaders(ref connectableReaders, false);

            if (returnCode == SCardFunctionReturnCodes.Success)
            {
                foreach (KeyValuePair<string, SCardReaderAttribs> kvp in connectableReaders)
                {
                    var cardReader = new CardReader(kvp.Value);
                    cardReaders.Add(cardReader);
                }
            }
            else if (returnCode == SCardFunctionReturnCodes.NoCardReaderAvailable)
            {
                Logger.Info("No supported card readers containing cards available");
            }
            else
            {
                Logger.Info($"WinSCard.GetListOfSupportedSmartCardReaders failed.  Error is: {returnCode}");
            }

            return cardReaders;
        }

        /// <summary>
        /// Identical to GetAllReaders except that it passes true, and GetCardReaders treats every
        /// reader returned here as holding a card.
        /// </summary>
        private List<CardReader> GetReadersWithCards()
        {
            var cardReaders = new List<CardReader>();

            Dictionary<string, SCardReaderAttribs> connectableReaders = null;
            SCardFunctionReturnCodes returnCode = SCardFunctionReturnCodes.Success;
            returnCode = WinSCard.GetListOfSupportedSmartCardReaders(ref connectableReaders, true);

            if (returnCode == SCardFunctionReturnCodes.Success)
            {
                foreach (KeyValuePair<string, SCardReaderAttribs> kvp in connectableReaders)
                {
                    var cardReader = new CardReader(kvp.Value);
                    cardReaders.Add(cardReader);
                }
            }
            else if (returnCode == SCardFunctionReturnCodes.NoCardReaderAvailable)
            {
                Logger.Info("No supported card readers containing cards available");
            }
            else
            {
                Logger.Info($"WinSCard.GetListOfSupportedSmartCardReaders failed.  Error is: {returnCode}");
            }

            return cardReaders;
        }

        /// <summary>
        /// A non-success code is thrown and then caught within this method, so failures are only
        /// logged. The method returns isCardPresent as the call left it, which is false unless the
        /// call set it.
        /// </summary>
        private bool IsCardPresent(string readerName)
        {
            var isCardPresent = false;
            var returnCode = SCardFunctionReturnCodes.Success;
            try
            {
                returnCode = WinSCard.IsSmartCardPresent(readerName, ref isCardPresent);

                if (returnCode != SCardFunctionReturnCodes.Success)
                {
                    throw new Exception(
                        string.Format("Failed to detect if card present.  IsSmartCardPresent returned : {0}", returnCode));
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Occurred - " + ex.Message);
            }
            return isCardPresent;
        }
    }
}
