// Stand-in for the outside smart-card API's HSWinSCard namespace: the reader list, reader
// attributes and dump, answered from the simulated readers (see Simulation.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SmartCardSimulation;

namespace HSWinSCard
{
    public enum SCardReaderType
    {
        Unknown = 0,
        Contact = 1,
        Contactless = 2,
        DualInterface = 3
    }

    public enum SCardFunctionReturnCodes
    {
        Success = 0,
        SCARD_S_SUCCESS = 0,
        NoCardReaderAvailable = 1,
        SCARD_E_INVALID_HANDLE = 2,
        SCARD_E_UNKNOWN_READER = 3
    }

    public enum SCardAtrributes
    {
        SCARD_ATTR_ATR_STRING = 0x00090303
    }

    public enum DumpWinSCardDetailsOptions
    {
        All
    }

    public class SCardException : Exception
    {
        public SCardException(string message, SCardFunctionReturnCodes returnCode) : base(message + " (" + returnCode + ")")
        {
        }
    }

    public class SCardReaderAttribs
    {
        public string CardReaderName { get; set; }
        public uint CrdRdrTypeID { get; set; }
        public string StrDevInstID { get; set; }
    }

    /// <summary>Reader settings handed on by the program before the reader list is asked for.</summary>
    public static class WinSCardConfig
    {
        public static List<string> DeniedReaderList { get; set; }
        public static bool SkipSupportedReaderHardwareChecks { get; set; }
        public static bool DisableUpdateDeviceInfoChecks { get; set; }
    }

    public static class WinSCard
    {
        private static readonly Dictionary<uint, string> _connections = new Dictionary<uint, string>();
        private static uint _nextHandle = 0x100;

        /// <summary>
        /// Readers keyed by name, leaving out those on the denied list (whole name, any case) and,
        /// when asked, those without a card.
        /// </summary>
        public static SCardFunctionReturnCodes GetListOfSupportedSmartCardReaders(ref Dictionary<string, SCardReaderAttribs> readers, bool onlyReadersWithCards)
        {
            var denied = WinSCardConfig.DeniedReaderList ?? new List<string>();
            readers = Simulation.Readers()
                .Where(r => !denied.Any(d => string.Equals(d.Trim(), r.Name, StringComparison.OrdinalIgnoreCase)))
                .Where(r => !onlyReadersWithCards || r.Card != null)
                .ToDictionary(r => r.Name, r => new SCardReaderAttribs { CardReaderName = r.Name, CrdRdrTypeID = r.TypeId, StrDevInstID = r.DeviceInstanceId });
            return readers.Count == 0 ? SCardFunctionReturnCodes.NoCardReaderAvailable : SCardFunctionReturnCodes.Success;
        }

        public static SCardFunctionReturnCodes IsSmartCardPresent(string readerName, ref bool isCardPresent)
        {
            var reader = Simulation.Reader(readerName);
            if (reader == null)
                return SCardFunctionReturnCodes.SCARD_E_UNKNOWN_READER;
            isCardPresent = reader.Card != null;
            return SCardFunctionReturnCodes.Success;
        }

        /// <summary>Connects to the card in the named reader; the handle names the connection.</summary>
        internal static uint Connect(string readerName)
        {
            lock (_connections)
            {
                _connections[_nextHandle] = readerName;
                return _nextHandle++;
            }
        }

        internal static void Disconnect(uint handle)
        {
            lock (_connections)
                _connections.Remove(handle);
        }

        internal static string ConnectedReader(uint handle)
        {
            lock (_connections)
                return _connections.TryGetValue(handle, out var name) ? name : null;
        }

        public static SCardFunctionReturnCodes GetAttribArray(IntPtr cardHandle, SCardAtrributes attribute, out byte[] value, out uint valueLength)
        {
            value = null;
            valueLength = 0;
            var card = Simulation.Reader(ConnectedReader((uint)cardHandle.ToInt64()) ?? string.Empty)?.Card;
            if (card == null || attribute != SCardAtrributes.SCARD_ATTR_ATR_STRING)
                return SCardFunctionReturnCodes.SCARD_E_INVALID_HANDLE;
            value = Simulation.Hex(card.Atr);
            valueLength = (uint)value.Length;
            return SCardFunctionReturnCodes.SCARD_S_SUCCESS;
        }
    }

    public static class DumpInfo
    {
        public static string DumpSCardReaderAttribsToString(SCardReaderAttribs attributes, DumpWinSCardDetailsOptions options)
        {
            var dump = new StringBuilder();
            dump.AppendLine("Card Reader Name: " + attributes.CardReaderName);
            dump.AppendLine("Card Reader Type: " + (SCardReaderType)(int)attributes.CrdRdrTypeID + " (" + attributes.CrdRdrTypeID + ")");
            dump.AppendLine("Device Instance Id: " + attributes.StrDevInstID);
            return dump.ToString();
        }
    }
}
