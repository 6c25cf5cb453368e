namespace CardUtility.Diagnostics.Abstractions
{
    /// <summary>
    /// The user32 system metrics call.
    /// </summary>
    public interface IUser32
    {
        bool GetSystemMetrics(int index);
    }
}
