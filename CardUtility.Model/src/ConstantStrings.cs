namespace CardUtility.Model
{
    public class ConstantStrings
    {
        /// <summary>
        /// Upper- and lower-case spellings are kept as separate constants, so a comparison has to
        /// pick the one matching the source's casing.
        /// </summary>
        public static readonly string AGILE = "AGILE";
        public static readonly string COMPATIBILITY = "COMPATIBILITY";
        public static readonly string AUTH_LOWER = "auth";
        public static readonly string AUTHCA = "AUTHCA";
        public static readonly string AUTHCA_LOWER = "authca";
        public static readonly string CCCA = "CCCA";
        public static readonly string CCCA_LOWER = "ccca";
        public static readonly string CERT_REQ_END = "-----END NEW CERTIFICATE REQUEST-----";
        public static readonly string CERT_REQ_START = "-----BEGIN NEW CERTIFICATE REQUEST-----";
        public static readonly string CERTIFICATE_NAME = "'s garradex ID";
        /// <summary>
        /// CN_START, a name part and CN_END join into a subject DN ending in
        /// ",OU=People,O=garradex"; CN_SPACE supplies the underscore placed where a name has a
        /// space.
        /// </summary>
        public static readonly string CN_END = ",OU=People,O=garradex";
        public static readonly string CN_SPACE = "_";
        public static readonly string CN_SPINE = "spine_";
        public static readonly string CN_START = "CN=";
        /// <summary>
        /// Timestamp pattern used in key container names; 14 digits, e.g. 20240105093000 for
        /// 09:30:00 on 5 January 2024 in this format.
        /// </summary>
        public static readonly string KEY_CONTAINER_DATE_FORMAT = "yyyyMMddHHmmss";
        public static readonly string LOCKED_USER_PIN = "0000";
    }
}
