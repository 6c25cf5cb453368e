/*
 * Contract for a hideable certificate view that takes a key container name and a
 * CertificateDetails to display.
 */
using CardUtility.Model;

namespace CardUtility.Core
{
    public interface ICertificateDetailsControl : ICardUtilityControl
    {
        void ShowControl();
        void SetKeyContainerName(string keyContainerName);
        void ShowCertificate(CertificateDetails certData);
    }
}
