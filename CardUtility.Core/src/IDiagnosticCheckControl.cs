/*
 * Contract for a control that can be cleared and can have its diagnostic check button enabled.
 */
namespace CardUtility.Core
{
    public interface IDiagnosticCheckControl
    {
        void Clear();

        void EnableDiagnosticCheckButton();
    }
}
