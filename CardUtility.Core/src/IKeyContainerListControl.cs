/*
 * Contract for a hideable control whose ShowControl is awaitable; it also takes the active applet
 * and holds a settable key container count.
 */
using System.Threading.Tasks;
using SmartCardInfo;

namespace CardUtility.Core
{
    public interface IKeyContainerListControl : ICardUtilityControl
    {
        Task ShowControl();
        void SetActiveAppletInUi(IAppletInfo activeApplet);
        int KeyContainerCount { get; set; }
    }
}
