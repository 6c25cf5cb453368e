using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CardUtility.Tests
{
    /// <summary>
    /// Simulated readers and cards for a test: the README's example readers file, changed as the
    /// test needs, written with its certificates to a folder of its own.
    /// </summary>
    public static class SimulatedReaders
    {
        public static readonly string ExampleFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "readers");

        public static JObject Example() => JObject.Parse(File.ReadAllText(Path.Combine(ExampleFolder, "readers.json")));

        /// <summary>Points CARDUTILITY_READERS at the example, after the change given.</summary>
        public static string Use(Action<JObject> change = null)
        {
            var readers = Example();
            change?.Invoke(readers);
            var folder = Path.Combine(Path.GetTempPath(), "cardutility-tests");
            Directory.CreateDirectory(folder);
            foreach (var certificate in Directory.GetFiles(ExampleFolder, "*.pem"))
                File.Copy(certificate, Path.Combine(folder, Path.GetFileName(certificate)), true);
            var file = Path.Combine(folder, "readers.json");
            Write(file, readers.ToString());
            Environment.SetEnvironmentVariable("CARDUTILITY_READERS", file);
            return file;
        }

        /// <summary>
        /// Writes the readers file by renaming a new one over it: Mono refuses a write while the
        /// running program reads the file in the background, but not a rename.
        /// </summary>
        public static void Write(string file, string text)
        {
            File.WriteAllText(file + ".new", text);
            if (File.Exists(file))
                File.Replace(file + ".new", file, null);
            else
                File.Move(file + ".new", file);
        }

        public static JToken Reader(JObject readers, int index) => readers["readers"][index];

        public static byte[] CertificateDer(string name)
        {
            var pem = File.ReadAllText(Path.Combine(ExampleFolder, name));
            return Convert.FromBase64String(pem.Replace("-----BEGIN CERTIFICATE-----", "").Replace("-----END CERTIFICATE-----", "").Trim());
        }
    }

    /// <summary>
    /// HKLM keys with their values for one test, removed again afterwards. Written through to the
    /// registry's files, so another application domain reads them too.
    /// </summary>
    public sealed class RegistrySeed : IDisposable
    {
        public const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private readonly List<string> _keys = new List<string>();

        public RegistrySeed Key(string path, params (string Name, object Value)[] values)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(path))
            {
                foreach (var value in values)
                    key.SetValue(value.Name, value.Value);
                key.Flush();
            }
            _keys.Add(path);
            return this;
        }

        public RegistrySeed Software(string id, string displayName, string version) =>
            Key(Uninstall + id, ("DisplayName", displayName), ("DisplayVersion", version), ("InstallDate", "20240105"), ("Publisher", "Tests"));

        public void Dispose()
        {
            foreach (var path in _keys)
                Registry.LocalMachine.DeleteSubKeyTree(path, false);
            using (var settings = Registry.LocalMachine.OpenSubKey(SmartCardPlatformSettings, true))
            {
                settings?.DeleteValue("ATRMode", false);
                settings?.DeleteValue("EnableNHSEnrollment", false);
                settings?.Flush();
            }
        }

        /// <summary>The smart-card API stand-in's own key for the series 8 settings.</summary>
        public const string SmartCardPlatformSettings = CMSPlatformMethods.CMSPlatform.SettingsKey;
    }

    public static class Wait
    {
        /// <summary>Waits until the condition holds, failing the test after the time allowed.</summary>
        public static void Until(Func<bool> condition, string what, int seconds = 60)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "Timed out waiting until " + what);
                Thread.Sleep(100);
            }
        }
    }
}
