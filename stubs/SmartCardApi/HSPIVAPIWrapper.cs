// Stand-in for the outside smart-card API's PIV API wrapper (HSPIVAPIWrapper): return codes,
// PIN references and the wrapper's calls, passed to the simulated CIV card (SimulatedCivCard.cs).
using System;
using System.IO;
using HSWinSCard;
using SmartCardSimulation;

namespace HSPIVAPIWrapper
{
    public enum PIVAPIReturnCode
    {
        ErrorNoError = 0,
        ErrorUnknown,
        ErrorInvalidParameter,
        ErrorInvalidDataLength,
        ErrorInvalidBufferSize,
        ErrorInvalidCardContext,
        ErrorInvalidHandle,
        ErrorLibraryNotFound,
        ErrorDataNotFound,
        ErrorSecurityStatusNotSatisfied,
        ErrorPinAuthenticationFailed,
        ErrorPinBlocked,
        ErrorPhysicalCardStatusChanged,
        ErrorProcessEnded,
        ErrorProcessSpecific,
        ErrorSerialData
    }

    /// <summary>A PIN's value is its key reference on the card.</summary>
    public enum PIVPinType : byte
    {
        User = 0x80,
        Administrator = 0x81
    }

    /// <summary>PIV algorithm identifiers of the key pairs a card generates.</summary>
    public enum AlgoId : byte
    {
        RSA2048 = 0x07,
        ECCP256 = 0x11
    }

    public class PIVAPIException : Exception
    {
        public PIVAPIException(string message, PIVAPIReturnCode returnCode) : base(message)
        {
            ReturnCode = returnCode;
        }

        public PIVAPIReturnCode ReturnCode { get; }
    }

    public interface IPIVAPIWrapper
    {
        PIVAPIReturnCode ChangeAuthenticator(uint hCardHandle, byte[] pAuthenticators, uint authLength, byte[] newPinData, uint newPinDataLength);
        PIVAPIReturnCode UnblockAuthenticator(uint hCardHandle, PIVPinType pinReference, byte[] pAuthenticators, uint authLength, byte[] newPinData, uint newPinDataLength);
        PIVAPIReturnCode MoveContainer(uint hCardHandle, HSPIVCIVUtils.CIVKeyType keyReferenceSource, HSPIVCIVUtils.CIVKeyType keyReferenceTarget, bool moveAssociatedCertificate);
        PIVAPIReturnCode KeyZeroization(uint hCardHandle, HSPIVCIVUtils.CIVKeyType keyReference);
        PIVAPIReturnCode SendApdu(uint hCardHandle, byte[] pCommandAPDU, uint commandAPDULength, ref byte[] pData, ref uint pDataLength, bool useSM = false);
    }

    /// <summary>
    /// The PIV library's calls. The library is the simulated card: loading it needs only a file at
    /// the path given, as loading a missing library would fail.
    /// </summary>
    public class PIVAPIWrapper
    {
        private bool _loaded;

        public PIVAPIReturnCode InitPIVAPILibrary(string libraryPath)
        {
            if (!File.Exists(libraryPath))
                return PIVAPIReturnCode.ErrorLibraryNotFound;
            _loaded = true;
            return PIVAPIReturnCode.ErrorNoError;
        }

        public PIVAPIReturnCode UninitPIVAPILibrary()
        {
            _loaded = false;
            return PIVAPIReturnCode.ErrorNoError;
        }

        /// <summary>Connects to the CIV card in the named reader.</summary>
        internal PIVAPIReturnCode Connect(string readerName, out uint cardHandle)
        {
            cardHandle = 0;
            if (!_loaded)
                return PIVAPIReturnCode.ErrorInvalidCardContext;
            if (SimulatedCivCard.InReader(readerName) == null)
                return PIVAPIReturnCode.ErrorInvalidHandle;
            cardHandle = WinSCard.Connect(readerName);
            return PIVAPIReturnCode.ErrorNoError;
        }

        internal void Disconnect(uint cardHandle)
        {
            Card(cardHandle)?.Reset();
            WinSCard.Disconnect(cardHandle);
        }

        internal static SimulatedCivCard Card(uint cardHandle)
        {
            return SimulatedCivCard.InReader(WinSCard.ConnectedReader(cardHandle));
        }

        internal static PIVAPIReturnCode OnCard(uint cardHandle, Func<SimulatedCivCard, PIVAPIReturnCode> call)
        {
            var card = Card(cardHandle);
            return card == null ? PIVAPIReturnCode.ErrorInvalidHandle : call(card);
        }

        /// <summary>Sends a command APDU and gives the card's whole response, status word last.</summary>
        internal PIVAPIReturnCode Transmit(uint cardHandle, byte[] commandApdu, out byte[] responseApdu)
        {
            var card = Card(cardHandle);
            responseApdu = card?.Transmit(commandApdu);
            return card == null ? PIVAPIReturnCode.ErrorInvalidHandle : PIVAPIReturnCode.ErrorNoError;
        }

        public PIVAPIReturnCode EstablishSecureMessaging(uint cardHandle)
        {
            return OnCard(cardHandle, card => PIVAPIReturnCode.ErrorNoError);
        }

        /// <summary>Reads the data object named by its OID.</summary>
        public PIVAPIReturnCode GetData(uint cardHandle, byte[] oid, uint oidLength, byte[] data, ref uint dataLength)
        {
            byte[] value = null;
            var returnCode = OnCard(cardHandle, card => card.GetData(System.Text.Encoding.ASCII.GetString(oid, 0, (int)oidLength), out value));
            return returnCode == PIVAPIReturnCode.ErrorNoError ? CopyOut(value, data, ref dataLength) : returnCode;
        }

        /// <summary>Copies a result into the caller's buffer; a buffer too small (or none) is told the length needed.</summary>
        internal static PIVAPIReturnCode CopyOut(byte[] result, byte[] buffer, ref uint length)
        {
            var fits = buffer != null && buffer.Length >= result.Length;
            if (fits)
                Array.Copy(result, buffer, result.Length);
            length = (uint)result.Length;
            return fits ? PIVAPIReturnCode.ErrorNoError : PIVAPIReturnCode.ErrorInvalidBufferSize;
        }

        /// <summary>Writes the data object named by its OID; no data empties it.</summary>
        public PIVAPIReturnCode PutData(uint cardHandle, byte[] oid, uint oidLength, byte[] data, uint dataLength)
        {
            var value = data == null ? null : new byte[dataLength];
            if (data != null)
                Array.Copy(data, value, dataLength);
            return OnCard(cardHandle, card => card.PutData(System.Text.Encoding.ASCII.GetString(oid, 0, (int)oidLength), value));
        }

        /// <summary>Verifies the PIN an authenticator TLV carries; the card stays verified until logout.</summary>
        public PIVAPIReturnCode LogIntoCardApplication(uint cardHandle, byte[] authenticator, uint authenticatorLength)
        {
            return OnCard(cardHandle, card => card.Login(authenticator));
        }

        public PIVAPIReturnCode LogoutOfCardApplication(ref uint cardHandle)
        {
            return OnCard(cardHandle, card => card.Logout());
        }

        /// <summary>
        /// Has the card generate a key pair in a slot; the private key stays on the card, which
        /// signs for it through the signature factory handed back.
        /// </summary>
        internal PIVAPIReturnCode GenerateKeyPair(uint cardHandle, HSPIVCIVUtils.CIVKeyType keyType, AlgoId algorithm,
            out Org.BouncyCastle.Crypto.AsymmetricKeyParameter publicKey, out Org.BouncyCastle.Crypto.ISignatureFactory signatureFactory)
        {
            Org.BouncyCastle.Crypto.AsymmetricKeyParameter generated = null;
            Org.BouncyCastle.Crypto.ISignatureFactory signer = null;
            var returnCode = OnCard(cardHandle, card => card.GenerateKeyPair(keyType, algorithm, out generated, out signer));
            publicKey = generated;
            signatureFactory = signer;
            return returnCode;
        }
    }
}
