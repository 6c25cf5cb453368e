/*
 * Contract for a hideable progress view with settable title, error text and status text, plus a
 * ControlToReturnTo string.
 */
namespace CardUtility.Core
{
    public interface IProgressControl : ICardUtilityControl
    {
        void ShowControl();
        void SetTitle(string title);
        void SetErrorMessage(string errorMessage);

        void SetStatusMessage(string statusMessage);

        string ControlToReturnTo { get; set; }
    }
}
