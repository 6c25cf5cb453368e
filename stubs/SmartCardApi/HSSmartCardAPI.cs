// Stand-in for the outside smart-card API's HSSmartCardAPI namespace: a smart card in a reader,
// answered from the simulated card (see Simulation.cs), and the per-series processor settings.
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using HSSmartCardAccessProviders;
using HSUtils;
using HSWinSCard;
using SmartCardAccessProviders;
using SmartCardInfo;
using SmartCardPlatformCFG;
using SmartCardPlatformConfig;
using SmartCardSimulation;

namespace HSSmartCardAPI
{
    public interface ISmartCard
    {
        CommonReturnCode GetCardHolderAuthenticationCertificate(out X509Certificate2 certificate);
        CommonReturnCode EnumerateAssociatedAppletContent(out List<string> keyContainers);
        SmartCardContentValidity CheckContentValidity();
        CommonReturnCode GetCertificateByAssociationLabel(string associationLabel, out X509Certificate2 certificate);
        CommonReturnCode SetActiveApplet(IAppletInfo applet);
    }

    /// <summary>
    /// A card in a reader. Every call reads the reader again, so a card taken out answers
    /// ERR_NO_CARD and a card put in its place is a different card.
    /// </summary>
    public class SmartCard : ISmartCard
    {
        private string _serial;
        private string _activeApplet;

        protected SmartCard(SCardReaderAttribs attributes)
        {
            AssociatedCardReaderAttributes = attributes;
        }

        public SCardReaderAttribs AssociatedCardReaderAttributes { get; }

        public string SmartCardReaderName => AssociatedCardReaderAttributes.CardReaderName;

        public SCardInfo CardInfo { get; private set; }

        protected CommonReturnCode Connect()
        {
            var card = Simulation.Reader(SmartCardReaderName)?.Card;
            if (card == null)
                return CommonReturnCode.ERR_NO_CARD;
            // A card of no known series is one the API does not support.
            if (card.Series == 0)
                return CommonReturnCode.ERR_UNSUPPORTED;
            _serial = card.Serial;
            _activeApplet = card.Applets.FirstOrDefault()?.Name;
            CardInfo = new SCardInfo
            {
                CardSeries = card.Series,
                CardSeriesString = card.SeriesText,
                Manufacturer = card.Manufacturer,
                ATR = card.Atr,
                CardFeatures = new CardFeatures
                {
                    ActiveAppletDefinition = new AppletDefinition
                    {
                        Applets = card.Applets.Select(a => (IAppletInfo)new AppletInfo { Name = a.Name }).ToList()
                    }
                }
            };
            return CommonReturnCode.OK;
        }

        private SimulatedCard Card()
        {
            var card = Simulation.Reader(SmartCardReaderName)?.Card;
            return card != null && card.Serial == _serial ? card : null;
        }

        private SimulatedApplet ActiveApplet(SimulatedCard card)
        {
            return card.Applets.FirstOrDefault(a => a.Name == _activeApplet);
        }

        public CommonReturnCode GetSerialNumber(out string serialNumber)
        {
            serialNumber = Card()?.Serial;
            return serialNumber == null ? CommonReturnCode.ERR_NO_CARD : CommonReturnCode.OK;
        }

        public CommonReturnCode GetATR(out string atr)
        {
            atr = Card()?.Atr;
            return atr == null ? CommonReturnCode.ERR_NO_CARD : CommonReturnCode.OK;
        }

        public CommonReturnCode GetCardHolderAuthenticationCertificate(out X509Certificate2 certificate)
        {
            certificate = null;
            var card = Card();
            if (card == null)
                return CommonReturnCode.ERR_NO_CARD;
            if (string.IsNullOrEmpty(card.AuthenticationCertificate))
                return CommonReturnCode.NotFound;
            certificate = new X509Certificate2(Simulation.CertificateFile(card.AuthenticationCertificate));
            return CommonReturnCode.OK;
        }

        /// <summary>The key container names of the active applet; NotFound when it holds none.</summary>
        public CommonReturnCode EnumerateAssociatedAppletContent(out List<string> keyContainers)
        {
            keyContainers = null;
            var card = Card();
            if (card == null)
                return CommonReturnCode.ERR_NO_CARD;
            var applet = ActiveApplet(card);
            if (applet == null || applet.KeyContainers.Count == 0)
                return CommonReturnCode.NotFound;
            keyContainers = applet.KeyContainers.Select(k => k.Name).ToList();
            return CommonReturnCode.OK;
        }

        public SmartCardContentValidity CheckContentValidity()
        {
            var card = Card();
            if (card == null)
                return SmartCardContentValidity.Error;
            return card.ContentValid ? SmartCardContentValidity.Valid : SmartCardContentValidity.Invalid;
        }

        public CommonReturnCode GetCertificateByAssociationLabel(string associationLabel, out X509Certificate2 certificate)
        {
            certificate = null;
            var card = Card();
            if (card == null)
                return CommonReturnCode.ERR_NO_CARD;
            var container = ActiveApplet(card)?.KeyContainers.FirstOrDefault(k => k.Name == associationLabel);
            if (container == null || string.IsNullOrEmpty(container.Certificate))
                return CommonReturnCode.NotFound;
            certificate = new X509Certificate2(Simulation.CertificateFile(container.Certificate));
            return CommonReturnCode.OK;
        }

        public CommonReturnCode SetActiveApplet(IAppletInfo applet)
        {
            var card = Card();
            if (card == null)
                return CommonReturnCode.ERR_NO_CARD;
            if (!card.Applets.Any(a => a.Name == applet.Name))
                return CommonReturnCode.NotFound;
            _activeApplet = applet.Name;
            return CommonReturnCode.OK;
        }
    }

    /// <summary>A card of any series, recognised when it is initialised.</summary>
    public class AgnosticSmartCard : SmartCard
    {
        public AgnosticSmartCard(SCardReaderAttribs attributes) : base(attributes)
        {
        }

        public CommonReturnCode Initialize()
        {
            return Connect();
        }
    }

    /// <summary>The smart-card environment: the preferred processor per card series, kept in memory.</summary>
    public static class SmartCardConfig
    {
        private static readonly Dictionary<uint, SCardInterfaceProviderType> _preferredProcessors = new Dictionary<uint, SCardInterfaceProviderType>
        {
            { 6, SCardInterfaceProviderType.Unknown },
            { 8, SCardInterfaceProviderType.Unknown },
            { 9, SCardInterfaceProviderType.Unknown },
            { 10, SCardInterfaceProviderType.Unknown }
        };

        public static CommonReturnCode InitialiseSmartCardEnvironment(string registryFileName, SmartCardConfigOptions options)
        {
            return CommonReturnCode.OK;
        }

        public static CommonReturnCode GetPrefferedSmartCardProcessorByCardSeries(uint cardSeries, out SCardInterfaceProviderType processorType)
        {
            lock (_preferredProcessors)
                return _preferredProcessors.TryGetValue(cardSeries, out processorType) ? CommonReturnCode.OK : CommonReturnCode.ERR_UNSUPPORTED;
        }

        public static CommonReturnCode UpdateSmartCardPreferredInterfaceProviderByCardSeries(uint cardSeries, SCardInterfaceProviderType processorType)
        {
            lock (_preferredProcessors)
            {
                if (!_preferredProcessors.ContainsKey(cardSeries))
                    return CommonReturnCode.ERR_UNSUPPORTED;
                _preferredProcessors[cardSeries] = processorType;
                return CommonReturnCode.OK;
            }
        }

        /// <summary>The simulated cards do not depend on the series 8 ATR mode, so there is nothing to update.</summary>
        public static void UpdateAllSCardInfoObjectsWithNewATRMode(ATRMode atrMode)
        {
        }

        /// <summary>The simulated cards are read afresh on every call, so there is nothing to refresh.</summary>
        public static void RaiseUpdateActiveSmartCards()
        {
        }
    }
}
