// Stand-in for the outside smart-card API's PIV/CIV helpers (HSPIVCIVUtils): key slots, the
// discovery object, the authenticator TLV, the applet selection, and the interface through which
// the host calls a CIV processor plug-in.
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using HSPIVAPIWrapper;
using HSSCProc;
using HSUtils;

namespace HSPIVCIVUtils
{
    /// <summary>A key type's value is its slot byte; the PIV names are those of the same slots.</summary>
    public enum CIVKeyType : byte
    {
        CIVKeyTypeSlot82 = 0x82,
        CIVKeyTypeSlot84 = 0x84,
        CIVKeyTypeSlot85 = 0x85,
        CIVKeyTypeSlot86 = 0x86,
        CIVKeyTypeSlot9A = 0x9A,
        CIVKeyTypeSlot9C = 0x9C,
        CIVKeyTypeSlot9D = 0x9D,
        CIVKeyTypeSlot9E = 0x9E,
        PIVKeyTypeSlot9A = 0x9A,
        PIVKeyTypeSlot9C = 0x9C,
        PIVKeyTypeSlot9E = 0x9E
    }

    /// <summary>PEM: the certificate's PEM text; DER: its encoding (as base64 where given as text).</summary>
    public enum CertFormat
    {
        DER,
        PEM
    }

    public class PIVDiscoveryObject
    {
        public byte[] AID { get; set; }
        public ushort PinUsagePolicy { get; set; }
    }

    public interface ICIVAPISmartCardProcessor
    {
        CommonReturnCode UninitializeProcessor();
        PIVAPIReturnCode GetCardSerialNumber(string cardReaderName, out string outSerialNumber);
        PIVAPIReturnCode GetCardContext(string cardReaderName, out byte[] outContext);
        PIVAPIReturnCode VerifyUserPin(string cardReaderName, byte[] userPin, out int outRemainingRetries, out int outMaxRetries);
        PIVAPIReturnCode VerifyAdminPin(string cardReaderName, byte[] adminPin, out int outRemainingRetries, out int outMaxRetries);
        PIVAPIReturnCode ChangeUserPin(string cardReaderName, byte[] currentPin, byte[] newPin);
        PIVAPIReturnCode ChangeAdminPin(string cardReaderName, byte[] currentPin, byte[] newPin);
        PIVAPIReturnCode UnblockUserPin(string cardReaderName, byte[] adminPin, byte[] newUserPin);
        PIVAPIReturnCode GetAllX509Certificates(string cardReaderName, out Dictionary<string, byte[]> outCertificates);
        PIVAPIReturnCode GetAllX509Certificates(string cardReaderName, out Dictionary<string, X509Certificate2> outCertificates);
        PIVAPIReturnCode GetX509Certificate(string cardReaderName, CIVKeyType keyType, out X509Certificate2 outCertificate);
        PIVAPIReturnCode GetX509Certificate(string cardReaderName, CIVKeyType keyType, out byte[] outCertificateData);
        PIVAPIReturnCode ImportX509Certificate(string cardReaderName, byte[] userPin, CIVKeyType keyType, CertFormat format, string certData);
        PIVAPIReturnCode ImportX509Certificate(string cardReaderName, byte[] userPin, CIVKeyType keyType, CertFormat format, byte[] certData);
        PIVAPIReturnCode ValidateCardContent(string cardReaderName, out PIVCardContentValidity validity);
        PIVAPIReturnCode GetDiscoveryObject(string cardReaderName, out PIVDiscoveryObject outDiscoveryObject);
        PIVAPIReturnCode SetDiscoveryObjectPinPolicy(string cardReaderName, ushort pinPolicy);
        PIVAPIReturnCode DeleteKeyAndAssociatedContent(string cardReaderName, byte[] userPin, CIVKeyType keyType);
        PIVAPIReturnCode DeleteAllCardContent(string cardReaderName, byte[] userPin);
        PIVAPIReturnCode MoveKeyAndAssociatedContent(string cardReaderName, byte[] userPin, CIVKeyType source, CIVKeyType destination);
        PIVAPIReturnCode GenerateKeyPairAndCSR(string cardReaderName, byte[] userPin, CIVKeyType keyType, AlgoId cryptoGraphicMechanism, string commonDomainName, out byte[] outCSR);
    }

    public static class PIVCIVUtils
    {
        public static readonly byte[] PIVApplicationId = { 0xA0, 0x00, 0x00, 0x03, 0x08, 0x00, 0x00, 0x10, 0x00 };

        /// <summary>Selects the PIV applet on the card.</summary>
        public static PIVAPIReturnCode InitializePIVApplet(PIVAPIWrapper wrapper, uint cardHandle)
        {
            var select = new byte[] { 0x00, 0xA4, 0x04, 0x00, (byte)PIVApplicationId.Length }.Concat(PIVApplicationId).Concat(new byte[] { 0x00 }).ToArray();
            var returnCode = wrapper.Transmit(cardHandle, select, out byte[] response);
            if (returnCode != PIVAPIReturnCode.ErrorNoError)
                return returnCode;
            return response.Skip(response.Length - 2).SequenceEqual(new byte[] { 0x90, 0x00 }) ? PIVAPIReturnCode.ErrorNoError : PIVAPIReturnCode.ErrorProcessSpecific;
        }

        /// <summary>The PIN and its key reference as the card verifies them: 83 (reference) and 81 (PIN).</summary>
        public static PIVAPIReturnCode CreateAuthenticatorTLV(byte[] pin, byte[] keyReference, out byte[] authenticatorTLV)
        {
            authenticatorTLV = null;
            if (pin == null || pin.Length == 0 || pin.Length > 8 || keyReference == null || keyReference.Length != 1)
                return PIVAPIReturnCode.ErrorInvalidParameter;
            authenticatorTLV = new byte[] { 0x83, 0x01, keyReference[0], 0x81, (byte)pin.Length }.Concat(pin).ToArray();
            return PIVAPIReturnCode.ErrorNoError;
        }

        /// <summary>Reads the application id (4F) and PIN usage policy (5F 2F) of a discovery object's value.</summary>
        public static PIVAPIReturnCode ExtractDiscoveryObject(byte[] value, out PIVDiscoveryObject discoveryObject)
        {
            discoveryObject = null;
            var found = new PIVDiscoveryObject();
            var policyFound = false;
            for (int index = 0; index + 1 < value.Length;)
            {
                var twoByteTag = value[index] == 0x5F;
                int tag = twoByteTag ? (value[index] << 8) | value[index + 1] : value[index];
                index += twoByteTag ? 2 : 1;
                int length = value[index++];
                if (index + length > value.Length)
                    return PIVAPIReturnCode.ErrorInvalidDataLength;
                var field = value.Skip(index).Take(length).ToArray();
                index += length;
                if (tag == 0x4F)
                    found.AID = field;
                else if (tag == 0x5F2F && length == 2)
                {
                    found.PinUsagePolicy = (ushort)((field[0] << 8) | field[1]);
                    policyFound = true;
                }
            }
            if (found.AID == null || !policyFound)
                return PIVAPIReturnCode.ErrorProcessSpecific;
            discoveryObject = found;
            return PIVAPIReturnCode.ErrorNoError;
        }

        public static CommonReturnCode PIVAPIReturnCodeToCommonReturnCode(PIVAPIReturnCode returnCode)
        {
            switch (returnCode)
            {
                case PIVAPIReturnCode.ErrorNoError:
                    return CommonReturnCode.OK;
                case PIVAPIReturnCode.ErrorDataNotFound:
                case PIVAPIReturnCode.ErrorLibraryNotFound:
                    return CommonReturnCode.NotFound;
                case PIVAPIReturnCode.ErrorInvalidHandle:
                    return CommonReturnCode.ERR_NO_CARD;
                default:
                    return CommonReturnCode.EXCEPTION;
            }
        }
    }
}
