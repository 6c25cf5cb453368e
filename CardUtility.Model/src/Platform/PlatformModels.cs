/*
 * MiddlewareInfo describes one middleware entry through public fields rather than properties, and
 * PlatformData records install flags plus per-series processor choices and Series 8 middleware and
 * applet choices.
 */
using CardUtility.Model.Types;

namespace CardUtility.Model.Platform
{
    public class MiddlewareInfo
    {
        public string Detected;
        public string UUID;
        public string Name;
        public string Publisher;
        public string Platform;
        public string DisplayVersion;
        /// <summary>
        /// The version parts are ints that default to 0, while Revision and BuildNo are strings.
        /// </summary>
        public int VersionMajor;
        public int VersionMinor;
        public string Revision;
        public string BuildNo;
    }

    public class PlatformData
    {
        public bool IsAnyOTMiddlewareInstalled { get; set; }
        public bool IsLatestOTMiddlewareInstalled { get; set; }
        public bool IsGemaltoMiddlewareInstalled { get; set; }
        public bool IsS09PIVCIVMiddlewareInstalled { get; set; }
        public bool IsS10PIVCIVMiddlewareInstalled { get; set; }
        /// <summary>
        /// Unset enum properties default to their zero member: ProcessorType.Middleware,
        /// Series8MiddlewareType.Gemalto and Series8AppletType.Compatibility, not the Unknown
        /// members.
        /// </summary>
        public ProcessorType Series6ActiveProcessor { get; set; }
        public ProcessorType Series8ActiveProcessor { get; set; }
        public ProcessorType Series9ActiveProcessor { get; set; }
        public ProcessorType Series10ActiveProcessor { get; set; }
        public Series8MiddlewareType Series8ActiveMiddleware { get; set; }
        public Series8AppletType Series8EnrollmentMode { get; set; }
    }
}
