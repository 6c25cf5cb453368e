/*
 * Contract for a text sink that appends strings and can be cleared.
 */
namespace CardUtility.Core
{
    public interface IDiagnosticCheckOutputControl
    {
        void AddText(string text);

        void Clear();
    }
}
