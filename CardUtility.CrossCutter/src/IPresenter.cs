namespace CardUtility.CrossCutter
{
    /// <summary>
    /// Marks a presenter, so presenter helpers such as RunOnUIThread apply to it.
    /// </summary>
    public interface IPresenter
    {
    }
}
