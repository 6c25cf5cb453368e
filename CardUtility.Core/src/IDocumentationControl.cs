namespace CardUtility.Core
{
    /// <summary>
    /// The panel showing the program's documentation.
    /// </summary>
    public interface IDocumentationControl
    {
    }
}
