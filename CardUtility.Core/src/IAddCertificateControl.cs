/*
 * Contract for a hideable control that adds ShowControl to the HideControl inherited from
 * ICardUtilityControl.
 */
namespace CardUtility.Core
{
    public interface IAddCertificateControl : ICardUtilityControl
    {
        void ShowControl();
    }
}
