/*
 * Enums for applet, certificate, processor and Series 8 middleware or applet kinds, each member
 * given an explicit integer value.
 */
namespace CardUtility.Model.Types
{
    public enum AppletType
    {
        Gemalto = 0,
        Compatibility = 1,
        Agile = 2,
        PIV = 3
    }

    public enum CertificateType
    {
        UNKNOWN = -1,
        CCCA = 0,
        AUTHCA = 1
    }

    public enum ProcessorType
    {
        Middleware = 0,
        PKCS11 = 1,
        PIVAPI = 2,
        CIVAPI = 3,
        Unknown = 4,
        Gemalto = 5,
        NXP = 6,
        NCI = 7,
        Series8 = 8
    }

    /// <summary>
    /// Numbers differ from AppletType, so an int cast between them mismatches: Agile is 1 here,
    /// which is AppletType.Compatibility, and AppletType.Agile (2) is Unknown here.
    /// </summary>
    public enum Series8AppletType
    {
        Compatibility = 0,
        Agile = 1,
        Unknown = 2,
        Piv = 3
    }

    public enum Series8MiddlewareType
    {
        Gemalto = 0,
        Oberthur = 1,
        Unknown = 2,
        NCI = 3,
        Authentic = 4,
        Auto = 5,
        GemaltoOberthur = 6,
        Piv = 7
    }
}
