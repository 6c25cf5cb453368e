/*
 * Groups a certificate's raw bytes with a DN string and a UUID string.
 */
namespace CardUtility.Model
{
    public class AuthCertData
    {
        public string Dn { get; set; }
        public byte[] CertificateBytes { get; set; }
        public string Uuid { get; set; }
    }
}
