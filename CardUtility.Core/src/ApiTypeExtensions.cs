/*
 * Translates enums between the card API libraries and the application's own model types, in three
 * pairs of extension methods: processor type, Series 8 middleware mode and Series 8 applet type.
 * Each pair is two switch statements, one for each direction, and each switch has a default arm
 * that catches every value it does not list. An unmatched value never throws; it becomes an
 * Unknown or Auto fallback instead.
 */
using CardUtility.Model.Types;
using CMSPlatformMethods;
using HSSmartCardAPI;
using SmartCardAccessProviders;

namespace CardUtility.Core
{

    public static class ApiTypeExtensions
    {
        /// <summary>
        /// Six provider types have a match. Any other provider value becomes ProcessorType.Unknown,
        /// so converting that value back yields SCardInterfaceProviderType.Unknown rather than the
        /// value it started from.
        /// </summary>
        public static ProcessorType ToMyProcessorType(this SCardInterfaceProviderType value)
        {
            switch (value)
            {
                case SCardInterfaceProviderType.CONTACTED_GEMALTO_SMARTCAFE:
                    return ProcessorType.Gemalto;
                case SCardInterfaceProviderType.CONTACTED_NXP_AUTHENTIC:
                    return ProcessorType.NXP;
                case SCardInterfaceProviderType.CONTACTED_NXP_NCI:
                    return ProcessorType.NCI;
                case SCardInterfaceProviderType.CONTACTED_SERIES_8:
                    return ProcessorType.Series8;
                case SCardInterfaceProviderType.CT_API:
                    return ProcessorType.Middleware;
                case SCardInterfaceProviderType.SCardInterfaceProviderType_MicrosoftPKCS11:
                    return ProcessorType.PKCS11;

                default:
                    return ProcessorType.Unknown;
            }
        }

        /// <summary>
        /// The reverse of ToMyProcessorType, so converting there and back keeps every listed value.
        /// </summary>
        public static SCardInterfaceProviderType ToApiProcessorType(this ProcessorType value)
        {
            switch (value)
            {
                case ProcessorType.Gemalto:
                    return SCardInterfaceProviderType.CONTACTED_GEMALTO_SMARTCAFE;
                case ProcessorType.NXP:
                    return SCardInterfaceProviderType.CONTACTED_NXP_AUTHENTIC;
                case ProcessorType.NCI:
                    return SCardInterfaceProviderType.CONTACTED_NXP_NCI;
                case ProcessorType.Series8:
                    return SCardInterfaceProviderType.CONTACTED_SERIES_8;
                case ProcessorType.Middleware:
                    return SCardInterfaceProviderType.CT_API;
                case ProcessorType.PKCS11:
                    return SCardInterfaceProviderType.SCardInterfaceProviderType_MicrosoftPKCS11;
                // ProcessorType.Unknown and any unlisted value both end up here, so Unknown maps
                // to Unknown in either direction.
                default:
                    return SCardInterfaceProviderType.Unknown;
            }
        }

        /// <summary>
        /// The two Series 8 ATR modes map to NCI and Authentic. AUTO maps to Auto explicitly, and
        /// the default arm also gives Auto, so an unrecognised ATR mode comes back as Auto rather
        /// than as a separate unknown value. The reverse method cannot tell those two cases apart.
        /// </summary>
        public static Series8MiddlewareType ToMySeries8MiddlewareType(this SmartCardPlatformConfig.ATRMode value)
        {
            switch (value)
            {
                case SmartCardPlatformConfig.ATRMode.SERIES8_NXP_NCI_32K:
                    return Series8MiddlewareType.NCI;
                case SmartCardPlatformConfig.ATRMode.SERIES8_NXP_AUTHENTIC_40K:
                    return Series8MiddlewareType.Authentic;
                case SmartCardPlatformConfig.ATRMode.AUTO:
                    return Series8MiddlewareType.Auto;

                default:
                    return Series8MiddlewareType.Auto;
            }
        }

        public static SmartCardPlatformConfig.ATRMode ToApiSeries8MiddlewareType(this Series8MiddlewareType value)
        {
            switch (value)
            {
                case Series8MiddlewareType.NCI:
                    return SmartCardPlatformConfig.ATRMode.SERIES8_NXP_NCI_32K;
                case Series8MiddlewareType.Authentic:
                    return SmartCardPlatformConfig.ATRMode.SERIES8_NXP_AUTHENTIC_40K;
                case Series8MiddlewareType.Auto:
                    return SmartCardPlatformConfig.ATRMode.AUTO;

                // Unlisted model values also fall back to AUTO, which mirrors the forward
                // direction.
                default:
                    return SmartCardPlatformConfig.ATRMode.AUTO;
            }
        }

        /// <summary>
        /// The enrollment mode decides the applet type: enrolling without the NCI applet is Agile,
        /// and enrolling with it is Compatibility. Any other mode is Unknown, which the reverse
        /// method turns into PlatformEnrollmentMode.Unknown.
        /// </summary>
        public static Series8AppletType ToMySeries8AppletType(this CMSPlatformMethods.PlatformEnrollmentMode value)
        {
            switch (value)
            {
                case PlatformEnrollmentMode.CM_ENROLL_WITHOUT_NCIAPPLET:
                    return Series8AppletType.Agile;
                case PlatformEnrollmentMode.CM_ENROLL_WITH_NCIAPPLET:
                    return Series8AppletType.Compatibility;

                default:
                    return Series8AppletType.Unknown;
            }
        }

        public static CMSPlatformMethods.PlatformEnrollmentMode ToApiSeries8AppletType(this Series8AppletType value)
        {
            switch (value)
            {
                case Series8AppletType.Agile:
                    return PlatformEnrollmentMode.CM_ENROLL_WITHOUT_NCIAPPLET;
                case Series8AppletType.Compatibility:
                    return PlatformEnrollmentMode.CM_ENROLL_WITH_NCIAPPLET;

                // Series8AppletType.Unknown and any other unlisted value yield
                // PlatformEnrollmentMode.Unknown.
                default:
                    return PlatformEnrollmentMode.Unknown;
            }
        }
    }
}
