/*
 * Adds ShowControl to the HideControl inherited from ICardUtilityControl, for the advanced card
 * view.
 */
namespace CardUtility.Core
{
    public interface ICardAdvancedInfoControl : ICardUtilityControl
    {
        void ShowControl();
    }
}
