/*
 * Turns an X509 certificate into display data: a PEM-style text block, an ASN.1 dump of the raw
 * bytes, and a name-to-value table of its fields and extensions. All three are packed into a
 * CertificateDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using CardUtility.Model;
using HSASN1DERUtils;

namespace CardUtility.Core
{
    public class CertificateHandler
    {
        // Constants --------------------
        public const string MS_SCARD_PROV_A = "Microsoft Base Smart Card Crypto Provider";

        // Public functions -------------

        public CertificateDetails GetCertificateInformation(X509Certificate2 cert)
        {
            string encodedRawData = "";
            // The decoder writes its text dump of the DER bytes into encodedRawData through the
            // ref parameter.
            ASN1Decoder.ConvertASN1ToStringDump(cert.RawData, cert.RawData.Length, ref encodedRawData);


            StringBuilder sb = new StringBuilder();
            sb.Append("-----BEGIN CERTIFICATE-----\n");

            string base64 = Convert.ToBase64String(cert.RawData);
            // Breaks the base64 text after every 65 characters, so a 100-character string becomes
            // a 65-character line, a newline, then 35 characters.
            base64 = Regex.Replace(base64, @".{65}", "$0\n");
            sb.Append(base64 + "\n");
            sb.Append("-----END CERTIFICATE-----");

            // Splits the public key's hex string the same way, after every 62 characters.
            string publicKey = Regex.Replace(cert.GetPublicKeyString(), @".{62}", "$0\n");

            // Dates use the current culture's long date and time formats. SimpleName with false
            // reads the subject name, and with true the issuer name.
            Dictionary<string, string> certProps = new Dictionary<string, string>()
            {
                { "Issued To", cert.GetNameInfo(X509NameType.SimpleName, false) },
                { "Issued By", cert.GetNameInfo(X509NameType.SimpleName, true)},
                { "Version", "V" + cert.Version.ToString() },
                { "Serial Number", cert.GetSerialNumberString() },
                { "Signature Algorithm", cert.SignatureAlgorithm.FriendlyName },
                { "Issuer", cert.Issuer },
                { "Valid From", cert.NotBefore.ToLongDateString() + " " + cert.NotBefore.ToLongTimeString()},
                { "Valid To", cert.NotAfter.ToLongDateString() + " " + cert.NotAfter.ToLongTimeString() },
                { "Subject", cert.Subject },
                { "Public Key", publicKey },
                { "Public Key Parameters", cert.GetKeyAlgorithmParametersString() },
                { "Thumbprint", cert.Thumbprint },
            };

            foreach (X509Extension ext in cert.Extensions)
            {
                // Only extensions that have a friendly name are listed, keyed by that name and
                // shown in the multi-line format.
                if (!String.IsNullOrEmpty(ext.Oid.FriendlyName))
                {
                    certProps.Add(ext.Oid.FriendlyName ?? ext.Oid.Value ?? Guid.NewGuid().ToString(), ext.Format(true));
                }
            }

            return new CertificateDetails(certProps, sb.ToString(), encodedRawData);
        }
    }
}
