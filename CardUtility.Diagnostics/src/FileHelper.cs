/*
 * Returns the version string from a file's version resource through FileVersionInfo, with no error
 * handling of its own.
 */
using System.Diagnostics;

namespace CardUtility.Diagnostics
{
    internal static class FileHelper
    {
        internal static string GetFileVersion(string fileName)
        {
            return FileVersionInfo.GetVersionInfo(fileName).FileVersion;
        }
    }
}
