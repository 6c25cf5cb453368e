using CardUtility.Model.Diagnostics;
using CardUtility.Model.Platform;

namespace CardUtility.CentralData
{
    /// <summary>
    /// Central data stewardship for the Card Utilities classes.
    /// </summary>
    public static class CentralData
    {
        /// <summary>
        /// Platform properties
        /// </summary>
        public static PlatformData PlatformData { get; set; }

        /// <summary>
        /// Diagnostics properties
        /// </summary>
        public static DiagnosticsData DiagnosticsData { get; set; }
    }
}
