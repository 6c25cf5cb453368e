// Stand-in for the outside smart-card API's provider namespaces: the processor (interface
// provider) kinds and the card content validity.
namespace SmartCardAccessProviders
{
    public enum SCardInterfaceProviderType
    {
        Unknown = 0,
        CONTACTED_GEMALTO_SMARTCAFE = 1,
        CONTACTED_NXP_AUTHENTIC = 2,
        CONTACTED_NXP_NCI = 3,
        CONTACTED_SERIES_8 = 4,
        CT_API = 5,
        SCardInterfaceProviderType_MicrosoftPKCS11 = 6
    }
}

namespace HSSmartCardAccessProviders
{
    /// <summary>Negative values are errors of the check itself.</summary>
    public enum SmartCardContentValidity
    {
        Error = -1,
        Invalid = 0,
        Valid = 1
    }
}
