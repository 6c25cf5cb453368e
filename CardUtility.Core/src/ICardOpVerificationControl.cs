/*
 * Adds ShowControl to the HideControl inherited from ICardUtilityControl, for the operation
 * verification view.
 */
namespace CardUtility.Core
{
    public interface ICardOpVerificationControl : ICardUtilityControl
    {
        void ShowControl();
    }
}
