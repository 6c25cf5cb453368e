// Stand-in for the card readers and smart cards (devices): simulated from the JSON file named by
// the environment variable CARDUTILITY_READERS (unset: no readers). Read afresh on every call, so a
// run can insert or remove cards by rewriting the file; certificate files are PEM, beside the JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace SmartCardSimulation
{
    internal class SimulatedReaderFile
    {
        public List<SimulatedReader> Readers { get; set; } = new List<SimulatedReader>();
    }

    internal class SimulatedReader
    {
        public string Name { get; set; }
        public uint TypeId { get; set; }
        public string DeviceInstanceId { get; set; }
        public SimulatedCard Card { get; set; }
    }

    internal class SimulatedCard
    {
        public uint Series { get; set; }
        public string SeriesText { get; set; }
        public string Manufacturer { get; set; }
        public string Serial { get; set; }
        public string Atr { get; set; }
        public List<SimulatedApplet> Applets { get; set; } = new List<SimulatedApplet>();
        public string AuthenticationCertificate { get; set; }
        public bool ContentValid { get; set; } = true;
        public SimulatedCiv Civ { get; set; }
    }

    internal class SimulatedApplet
    {
        public string Name { get; set; }
        public List<SimulatedKeyContainer> KeyContainers { get; set; } = new List<SimulatedKeyContainer>();
    }

    internal class SimulatedKeyContainer
    {
        public string Name { get; set; }
        public string Certificate { get; set; }
    }

    /// <summary>The Series 10 CIV content of a card, as the CIV card simulation starts from it.</summary>
    internal class SimulatedCiv
    {
        public string Uid { get; set; }
        public string ChuidUuid { get; set; }
        public string BapNumber { get; set; }
        public string UserPin { get; set; }
        public int UserPinRetries { get; set; }
        public int UserPinMaxRetries { get; set; }
        public string AdminPin { get; set; }
        public int AdminPinRetries { get; set; }
        public int AdminPinMaxRetries { get; set; }
        public Dictionary<string, string> Slots { get; set; } = new Dictionary<string, string>();
        public string PinPolicy { get; set; } = "4010";
    }

    internal static class Simulation
    {
        public const string EnvironmentVariable = "CARDUTILITY_READERS";

        private static string FilePath => Environment.GetEnvironmentVariable(EnvironmentVariable);

        public static List<SimulatedReader> Readers()
        {
            var path = FilePath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return new List<SimulatedReader>();
            return JsonConvert.DeserializeObject<SimulatedReaderFile>(File.ReadAllText(path))?.Readers ?? new List<SimulatedReader>();
        }

        public static SimulatedReader Reader(string readerName)
        {
            return Readers().FirstOrDefault(r => r.Name == readerName);
        }

        /// <summary>DER bytes of a PEM (or DER) certificate file named relative to the readers file.</summary>
        public static byte[] CertificateFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            var path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FilePath)), fileName);
            var text = File.ReadAllText(path);
            var match = Regex.Match(text, "-----BEGIN CERTIFICATE-----(.*?)-----END CERTIFICATE-----", RegexOptions.Singleline);
            return match.Success ? Convert.FromBase64String(match.Groups[1].Value.Trim()) : File.ReadAllBytes(path);
        }

        public static byte[] Hex(string hex)
        {
            if (string.IsNullOrEmpty(hex))
                return new byte[0];
            var digits = Regex.Replace(hex, "[^0-9A-Fa-f]", "");
            return Enumerable.Range(0, digits.Length / 2).Select(i => Convert.ToByte(digits.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
