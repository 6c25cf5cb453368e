/*
 * Contract for a hideable control that adds only ShowControl to ICardUtilityControl.
 */
namespace CardUtility.Core
{
    public interface IPinManagementControl : ICardUtilityControl
    {
        void ShowControl();
    }
}
