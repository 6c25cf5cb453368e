/*
 * Copies middleware facts into the shared diagnostics data. The installed and latest flags come
 * from the platform data, while names and versions come from the detected-middleware dictionary,
 * looked up by fixed keys. Any exception is logged and ends the fill, so the fields set before it
 * keep their values and the rest stay as they were.
 */
using NLog;
using CardUtility.Model.Platform;
using System;
using System.Collections.Generic;
using CardUtility.CentralData;

namespace CardUtility.Diagnostics.Providers
{
    /// <summary>
    /// Fills the report's middleware section from what platform collection found: the installed
    /// and latest flags of the platform data, and the names and versions of the detected
    /// middlewares.
    /// </summary>
    public class MiddlewareDataProvider
    {
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public void GetData()
        {
            try
            {
                var platformData = CentralData.CentralData.PlatformData;
                var middleware = CentralData.CentralData.DiagnosticsData.Middleware;
                // With no detected dictionary, every lookup misses, so every name and version is
                // set to null and every flag that IsDetected computes is false.
                var detected = middleware.DetectedMiddlewares ?? new Dictionary<string, MiddlewareInfo>();

                middleware.IsGemInstalled = platformData.IsGemaltoMiddlewareInstalled;
                var gemalto = Find(detected, "GemaltoMiddleware");
                middleware.GemDisplayVersion = gemalto?.DisplayVersion;
                middleware.GemName = gemalto?.Name;

                // An OT middleware that is not the latest is an older one.
                middleware.IsAnyOTInstalled = platformData.IsAnyOTMiddlewareInstalled;
                middleware.IsLatestOTInstalled = platformData.IsLatestOTMiddlewareInstalled;
                middleware.IsOlderOTInstalled = platformData.IsAnyOTMiddlewareInstalled && !platformData.IsLatestOTMiddlewareInstalled;
                var ot = Find(detected, "OTMiddleware");
                middleware.OTDisplayVersion = ot?.DisplayVersion;
                middleware.OTName = ot?.Name;

                var s09 = Find(detected, "Idemia09Middleware");
                // The per-package S09 and S10 flags come from the entry's own Detected text, while
                // the IsAny flags come from the platform data, so the two can disagree.
                middleware.IsS09Installed = IsDetected(s09);
                middleware.S09DisplayVersion = s09?.DisplayVersion;
                middleware.S09Name = s09?.Name;
                var s09MS = Find(detected, "Idemia09MSUpdate");
                middleware.IsS09_MS_Installed = IsDetected(s09MS);
                middleware.S09_MS_DisplayVersion = s09MS?.DisplayVersion;
                middleware.S09_MS_Name = s09MS?.Name;
                middleware.IsAnyS09Installed = platformData.IsS09PIVCIVMiddlewareInstalled;

                var s10 = Find(detected, "Idemia10Middleware");
                middleware.IsS10Installed = IsDetected(s10);
                middleware.S10DisplayVersion = s10?.DisplayVersion;
                middleware.S10Name = s10?.Name;
                var s10MS = Find(detected, "Idemia10MSUpdate");
                middleware.IsS10_MS_Installed = IsDetected(s10MS);
                middleware.S10_MS_DisplayVersion = s10MS?.DisplayVersion;
                middleware.S10_MS_Name = s10MS?.Name;
                middleware.IsAnyS10Installed = platformData.IsS10PIVCIVMiddlewareInstalled;
            }
            catch (Exception ex)
            {
                // Only the message is logged, without the stack trace.
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Gives null for an absent key, which is why callers read the result with ?.
        /// </summary>
        private static MiddlewareInfo Find(Dictionary<string, MiddlewareInfo> detected, string key)
        {
            return detected.TryGetValue(key, out var info) ? info : null;
        }

        private static bool IsDetected(MiddlewareInfo info)
        {
            // Detected is text, so only a value that bool.TryParse reads as true counts, such as
            // "True" or "true". A value like "yes", "1", empty or null gives false.
            return info != null && bool.TryParse(info.Detected, out bool isDetected) && isDetected;
        }
    }
}
