/*
 * Base contract for hideable controls; IMainForm.HideOtherControlsOnCardTab accepts any of them.
 */
namespace CardUtility.Core
{
    public interface ICardUtilityControl
    {
        void HideControl();
    }
}
