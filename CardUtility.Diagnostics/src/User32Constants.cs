/*
 * Holds the GetSystemMetrics index that asks whether this is a remote session.
 */
namespace CardUtility.Diagnostics
{
    public class User32Constants
    {
        public class SystemMetrics
        {
            public static readonly int SM_REMOTESESSION = 0x1000;
        }
    }
}
