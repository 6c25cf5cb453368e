/*
 * Contract for a hideable outcome view that takes an error message, a success flag and a
 * ControlToReturnTo string.
 */
namespace CardUtility.Core
{
    public interface IOperationOutcomeControl : ICardUtilityControl
    {
        void ShowControl();
        void SetErrorMessage(string errorMessage);
        void SetOutcome(bool success);

        string ControlToReturnTo { get; set; }
    }
}
