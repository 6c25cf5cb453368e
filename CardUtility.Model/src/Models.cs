/*
 * Data-transfer shapes for reader, card, certificate and certificate-request details; only
 * CertificateDetails has a constructor, and it assigns its three arguments as given, so the
 * dictionary stays shared with the caller.
 */
using System.Collections.Generic;
using CardUtility.Model.Types;

namespace CardUtility.Model
{
    public class ReaderDetails
    {
        public string ReaderDeviceId { get; set; }
        public bool HasCard { get; set; }
        public string ReaderName { get; set; }
        public string ReaderType { get; set; }
        public string AdvancedCardReaderDetails { get; set; }
    }

    public class CardDetails
    {
        public string CardReaderName { get; set; }
        public string ReaderId { get; set; }
        public string Manufacturer { get; set; }
        public string Series { get; set; }
        public string ATR { get; set; }
        public string SerialNumber { get; set; }
    }

    public class CertificateDetails
    {
        public CertificateDetails(Dictionary<string, string> details, string base64, string asn1)
        {
            this.Details = details;
            this.Base64 = base64;
            this.Asn1 = asn1;
        }
        public Dictionary<string, string> Details { get; set; }
        public string Base64 { get; set; }
        public string Asn1 { get; set; }
    }

    public class Certificate
    {
        public string Content { get; set; }
        public string KeyContainerName { get; set; }
        /// <summary>
        /// Left unset, this holds 0, which is CertificateType.CCCA rather than UNKNOWN (-1); the
        /// same holds for CsrWrapper.CertificateType.
        /// </summary>
        public CertificateType CertificateType { get; set; }
    }

    /// <summary>
    /// Carries a CSR string with the key container name and certificate type it belongs to, plus CA
    /// name and subject UUID strings.
    /// </summary>
    public class CsrWrapper
    {
        public CertificateType CertificateType { get; set; }
        public string KeyContainerName { get; set; }
        public string Csr { get; set; }
        public string CaName { get; set; }
        public string SubjectUuid { get; set; }
    }
}
