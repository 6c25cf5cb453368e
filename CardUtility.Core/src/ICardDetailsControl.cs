/*
 * Contract for the card details view: an awaitable display of card data, switching the UI between
 * active and inactive card states, passcode state held as settable properties, and showing or
 * hiding the view.
 */
using System.Threading.Tasks;

namespace CardUtility.Core
{
    public interface ICardDetailsControl
    {
        Task DisplayCardDetails();

        void SetCardActiveInUI();

        void SetCardInactiveInUI();

        bool IsPasscodeSet { get; set; }

        string Passcode { get; set; }

        void ShowControl();
        void HideControl();

        void UpdateAfterPasscodeReset();

        void ClearActiveCardInfo();
        void ShowAppletLinks();
    }
}
