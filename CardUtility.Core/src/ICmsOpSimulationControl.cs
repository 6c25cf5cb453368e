/*
 * Contract for a hideable control that can also be shown and can have its buttons enabled.
 */
namespace CardUtility.Core
{
    public interface ICmsOpSimulationControl : ICardUtilityControl
    {
        void ShowControl();
        void EnableButtons();
    }
}
