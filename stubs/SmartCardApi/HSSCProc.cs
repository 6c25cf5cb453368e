// Stand-in for the outside smart-card API's processor host (HSSCProc): the base a PIV/CIV
// processor plug-in derives from. Each public operation opens a session on the named reader,
// runs the plug-in's hook and closes the session; the card is the simulated one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using HSASN1DERUtils;
using HSPIVAPIWrapper;
using HSPIVCIVUtils;
using HSUtils;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Pkcs;

namespace HSSCProc
{
    [Flags]
    public enum PIVProcessorSessionMode
    {
        SessionMode_None = 0,
        SessionMode_SerialNumber = 1,
        SessionMode_SecureMessaging = 2,
        SessionMode_SerialNumber_SecureMessaging = 3
    }

    public enum PIVCardContentValidity
    {
        PersonalizableCard,
        ClientCertificate
    }

    /// <summary>The PIV library's side of a session: its card handle and whether secure messaging is on.</summary>
    public class PIVAPISession
    {
        public uint CardHandle { get; set; }
        public bool SecureMessagingEnabled { get; set; }
    }

    public class SCardSession
    {
        public string CardReaderName { get; set; }
        public PIVProcessorSessionMode Mode { get; set; }
        public PIVAPISession PIVAPI { get; set; }
    }

    public abstract class PIVAPISmartCardProcessorCore
    {
        /// <summary>The PIV certificate containers of the four PIV slots.</summary>
        private static readonly Dictionary<CIVKeyType, string> PIVCertificateOIDs = new Dictionary<CIVKeyType, string>
        {
            { CIVKeyType.CIVKeyTypeSlot9A, "2.16.840.1.101.3.7.2.1.1" },
            { CIVKeyType.CIVKeyTypeSlot9C, "2.16.840.1.101.3.7.2.1.0" },
            { CIVKeyType.CIVKeyTypeSlot9D, "2.16.840.1.101.3.7.2.1.2" },
            { CIVKeyType.CIVKeyTypeSlot9E, "2.16.840.1.101.3.7.2.5.0" }
        };

        private readonly PIVProcessorSessionMode _sessionMode;
        protected PIVAPIWrapper _activeWrapper;

        protected PIVAPISmartCardProcessorCore(PIVProcessorSessionMode sessionMode)
        {
            _sessionMode = sessionMode;
        }

        #region Set-up

        public CommonReturnCode InitializeProcessor(Dictionary<string, string> initializeArguments)
        {
            return PIVCIVUtils.PIVAPIReturnCodeToCommonReturnCode(OnInitializeWrapper(initializeArguments["PIVCIVLibraryPath"], out _activeWrapper));
        }

        public CommonReturnCode UninitializeProcessor()
        {
            var returnCode = OnUninitializeWrapper(ref _activeWrapper);
            if (returnCode == PIVAPIReturnCode.ErrorNoError)
                _activeWrapper = null;
            return PIVCIVUtils.PIVAPIReturnCodeToCommonReturnCode(returnCode);
        }

        #endregion

        #region Hooks of the plug-in

        protected abstract PIVAPIReturnCode OnInitializeWrapper(string DLLPath, out PIVAPIWrapper outWrapper);
        protected abstract PIVAPIReturnCode OnUninitializeWrapper(ref PIVAPIWrapper wrapper);
        protected abstract PIVAPIReturnCode OnGetCardContext(SCardSession session, out byte[] outContext);
        protected abstract PIVAPIReturnCode OnGetCardSerialNumber(SCardSession session, out byte[] outSerialNumber);
        protected abstract PIVAPIReturnCode OnGetCardSerialNumber(SCardSession session, byte[] serialNumber, out string outSerialNumber);
        protected abstract PIVAPIReturnCode OnChangeAdminPin(SCardSession session, byte[] currentPin, byte[] newPin);
        protected abstract PIVAPIReturnCode OnUnblockUserPin(SCardSession session, byte[] adminPin, byte[] newUserPin);
        protected abstract PIVAPIReturnCode OnChangeUserPin(SCardSession session, byte[] currentPin, byte[] newPin);
        protected abstract PIVAPIReturnCode OnVerifyAdminPin(SCardSession session, byte[] currentAdminPin, out int outRemainingRetries, out int outMaxRetries);
        protected abstract PIVAPIReturnCode OnVerifyUserPin(SCardSession session, byte[] currentUserPin, out int outRemainingRetries, out int outMaxRetries);
        protected abstract PIVAPIReturnCode OnCreateAuthenticationTLV(byte[] pin, PIVPinType pinType, out byte[] outAuthTLV);
        protected abstract PIVAPIReturnCode OnGetAllX509Certificates(SCardSession session, out Dictionary<string, byte[]> outCertificates);
        protected abstract PIVAPIReturnCode OnGetAllX509Certificates(SCardSession session, out Dictionary<string, X509Certificate2> outCertificates);
        protected abstract PIVAPIReturnCode OnGetDiscoveryObject(SCardSession session, out PIVDiscoveryObject outDiscoveryObject);
        protected abstract PIVAPIReturnCode OnSetDiscoveryObjectPinPolicy(SCardSession session, ushort pinPolicy);
        protected abstract PIVAPIReturnCode OnDeleteKeyAndAssociatedContent(SCardSession session, CIVKeyType keyType);
        protected abstract PIVAPIReturnCode OnDeleteAllCardContent(SCardSession session);
        protected abstract PIVAPIReturnCode OnMoveKeyContainer(SCardSession session, CIVKeyType source, CIVKeyType destination);
        protected abstract PIVAPIReturnCode OnValidateCardContent(SCardSession session, out PIVCardContentValidity validity);

        /// <summary>Writes the certificate, in a PIV certificate container, to the slot's data object.</summary>
        protected virtual PIVAPIReturnCode OnImportX509Certificate(SCardSession session, byte[] userPin, CIVKeyType keyType, CertFormat format, byte[] certData)
        {
            var oid = KeyTypeToOID(keyType);
            var der = format == CertFormat.PEM ? Convert.FromBase64String(string.Concat(Encoding.ASCII.GetString(certData)
                .Split('\n').Select(line => line.Trim()).Where(line => !line.StartsWith("-----")))) : certData;
            var container = new byte[] { 0x70 }.Concat(DerLength(der.Length)).Concat(der).Concat(new byte[] { 0x71, 0x01, 0x00, 0xFE, 0x00 }).ToArray();
            return LoggedIn(session, userPin, () =>
                _activeWrapper.PutData(session.PIVAPI.CardHandle, Encoding.ASCII.GetBytes(oid), (uint)oid.Length, container, (uint)container.Length));
        }

        protected virtual bool IsSupportedKeyType(CIVKeyType keyType)
        {
            return PIVCertificateOIDs.ContainsKey(keyType);
        }

        protected virtual string KeyTypeToOID(CIVKeyType keyType)
        {
            return PIVCertificateOIDs.TryGetValue(keyType, out var oid) ? oid : string.Empty;
        }

        #endregion

        #region Helpers for the plug-in

        /// <summary>The certificate in a slot's PIV certificate container.</summary>
        protected PIVAPIReturnCode OnGetX509Certificate(SCardSession session, CIVKeyType keyType, out byte[] outCertificate)
        {
            outCertificate = null;
            var oid = KeyTypeToOID(keyType);
            if (string.IsNullOrEmpty(oid))
                return PIVAPIReturnCode.ErrorInvalidParameter;
            uint length = 0;
            var returnCode = _activeWrapper.GetData(session.PIVAPI.CardHandle, Encoding.ASCII.GetBytes(oid), (uint)oid.Length, null, ref length);
            if (returnCode != PIVAPIReturnCode.ErrorInvalidBufferSize)
                return returnCode;
            var container = new byte[length];
            returnCode = _activeWrapper.GetData(session.PIVAPI.CardHandle, Encoding.ASCII.GetBytes(oid), (uint)oid.Length, container, ref length);
            if (returnCode != PIVAPIReturnCode.ErrorNoError)
                return returnCode;
            List<KeyValuePair<byte, byte[]>> entries = null;
            ASN1Utilities.ExtractDERTLVEntries(container, (int)length, ref entries);
            outCertificate = entries.FirstOrDefault(entry => entry.Key == 0x70).Value;
            return outCertificate == null || outCertificate.Length == 0 ? PIVAPIReturnCode.ErrorDataNotFound : PIVAPIReturnCode.ErrorNoError;
        }

        protected PIVAPIReturnCode LogIntoCardApplication(SCardSession session, byte[] pin, PIVPinType pinType)
        {
            var returnCode = OnCreateAuthenticationTLV(pin, pinType, out byte[] authenticator);
            if (returnCode != PIVAPIReturnCode.ErrorNoError)
                return returnCode;
            return _activeWrapper.LogIntoCardApplication(session.PIVAPI.CardHandle, authenticator, (uint)authenticator.Length);
        }

        private PIVAPIReturnCode LoggedIn(SCardSession session, byte[] userPin, Func<PIVAPIReturnCode> action)
        {
            var returnCode = LogIntoCardApplication(session, userPin, PIVPinType.User);
            if (returnCode != PIVAPIReturnCode.ErrorNoError)
                return returnCode;
            try
            {
                return action();
            }
            finally
            {
                var cardHandle = session.PIVAPI.CardHandle;
                _activeWrapper.LogoutOfCardApplication(ref cardHandle);
            }
        }

        private static byte[] DerLength(int length)
        {
            return length < 0x80 ? new[] { (byte)length } : length < 0x100 ? new byte[] { 0x81, (byte)length } : new byte[] { 0x82, (byte)(length >> 8), (byte)length };
        }

        /// <summary>Opens a session on the reader's card, with the PIV applet selected and secure messaging as the mode asks.</summary>
        private PIVAPIReturnCode InSession(string cardReaderName, Func<SCardSession, PIVAPIReturnCode> operation)
        {
            if (_activeWrapper == null)
                return PIVAPIReturnCode.ErrorInvalidCardContext;
            var returnCode = _activeWrapper.Connect(cardReaderName, out uint cardHandle);
            if (returnCode != PIVAPIReturnCode.ErrorNoError)
                return returnCode;
            var session = new SCardSession { CardReaderName = cardReaderName, Mode = _sessionMode, PIVAPI = new PIVAPISession { CardHandle = cardHandle } };
            try
            {
                returnCode = PIVCIVUtils.InitializePIVApplet(_activeWrapper, cardHandle);
                if (returnCode == PIVAPIReturnCode.ErrorNoError && _sessionMode.HasFlag(PIVProcessorSessionMode.SessionMode_SecureMessaging))
                {
                    returnCode = _activeWrapper.EstablishSecureMessaging(cardHandle);
                    session.PIVAPI.SecureMessagingEnabled = returnCode == PIVAPIReturnCode.ErrorNoError;
                }
                return returnCode == PIVAPIReturnCode.ErrorNoError ? operation(session) : returnCode;
            }
            finally
            {
                _activeWrapper.Disconnect(cardHandle);
            }
        }

        private PIVAPIReturnCode ForKeyType(CIVKeyType keyType, string cardReaderName, Func<SCardSession, PIVAPIReturnCode> operation)
        {
            return IsSupportedKeyType(keyType) ? InSession(cardReaderName, operation) : PIVAPIReturnCode.ErrorInvalidParameter;
        }

        #endregion

        #region Operations the host calls

        public PIVAPIReturnCode GetCardSerialNumber(string cardReaderName, out string outSerialNumber)
        {
            string serial = null;
            var returnCode = InSession(cardReaderName, session =>
            {
                var read = OnGetCardSerialNumber(session, out byte[] serialBytes);
                return read == PIVAPIReturnCode.ErrorNoError ? OnGetCardSerialNumber(session, serialBytes, out serial) : read;
            });
            outSerialNumber = serial;
            return returnCode;
        }

        public PIVAPIReturnCode GetCardContext(string cardReaderName, out byte[] outContext)
        {
            byte[] context = null;
            var returnCode = InSession(cardReaderName, session => OnGetCardContext(session, out context));
            outContext = context;
            return returnCode;
        }

        public PIVAPIReturnCode VerifyUserPin(string cardReaderName, byte[] userPin, out int outRemainingRetries, out int outMaxRetries)
        {
            int remaining = -1, max = -1;
            var returnCode = InSession(cardReaderName, session => OnVerifyUserPin(session, userPin, out remaining, out max));
            outRemainingRetries = remaining;
            outMaxRetries = max;
            return returnCode;
        }

        public PIVAPIReturnCode VerifyAdminPin(string cardReaderName, byte[] adminPin, out int outRemainingRetries, out int outMaxRetries)
        {
            int remaining = -1, max = -1;
            var returnCode = InSession(cardReaderName, session => OnVerifyAdminPin(session, adminPin, out remaining, out max));
            outRemainingRetries = remaining;
            outMaxRetries = max;
            return returnCode;
        }

        public PIVAPIReturnCode ChangeUserPin(string cardReaderName, byte[] currentPin, byte[] newPin)
        {
            return InSession(cardReaderName, session => OnChangeUserPin(session, currentPin, newPin));
        }

        public PIVAPIReturnCode ChangeAdminPin(string cardReaderName, byte[] currentPin, byte[] newPin)
        {
            return InSession(cardReaderName, session => OnChangeAdminPin(session, currentPin, newPin));
        }

        public PIVAPIReturnCode UnblockUserPin(string cardReaderName, byte[] adminPin, byte[] newUserPin)
        {
            return InSession(cardReaderName, session => OnUnblockUserPin(session, adminPin, newUserPin));
        }

        public PIVAPIReturnCode GetAllX509Certificates(string cardReaderName, out Dictionary<string, byte[]> outCertificates)
        {
            Dictionary<string, byte[]> certificates = null;
            var returnCode = InSession(cardReaderName, session => OnGetAllX509Certificates(session, out certificates));
            outCertificates = certificates;
            return returnCode;
        }

        public PIVAPIReturnCode GetAllX509Certificates(string cardReaderName, out Dictionary<string, X509Certificate2> outCertificates)
        {
            Dictionary<string, X509Certificate2> certificates = null;
            var returnCode = InSession(cardReaderName, session => OnGetAllX509Certificates(session, out certificates));
            outCertificates = certificates;
            return returnCode;
        }

        public PIVAPIReturnCode GetX509Certificate(string cardReaderName, CIVKeyType keyType, out byte[] outCertificateData)
        {
            byte[] certificate = null;
            var returnCode = ForKeyType(keyType, cardReaderName, session => OnGetX509Certificate(session, keyType, out certificate));
            outCertificateData = certificate;
            return returnCode;
        }

        public PIVAPIReturnCode GetX509Certificate(string cardReaderName, CIVKeyType keyType, out X509Certificate2 outCertificate)
        {
            var returnCode = GetX509Certificate(cardReaderName, keyType, out byte[] certificate);
            outCertificate = returnCode == PIVAPIReturnCode.ErrorNoError ? new X509Certificate2(certificate) : null;
            return returnCode;
        }

        public PIVAPIReturnCode ImportX509Certificate(string cardReaderName, byte[] userPin, CIVKeyType keyType, CertFormat format, byte[] certData)
        {
            return ForKeyType(keyType, cardReaderName, session => OnImportX509Certificate(session, userPin, keyType, format, certData));
        }

        public PIVAPIReturnCode ImportX509Certificate(string cardReaderName, byte[] userPin, CIVKeyType keyType, CertFormat format, string certData)
        {
            return ImportX509Certificate(cardReaderName, userPin, keyType, format,
                format == CertFormat.PEM ? Encoding.ASCII.GetBytes(certData) : Convert.FromBase64String(certData));
        }

        public PIVAPIReturnCode ValidateCardContent(string cardReaderName, out PIVCardContentValidity validity)
        {
            var found = PIVCardContentValidity.PersonalizableCard;
            var returnCode = InSession(cardReaderName, session => OnValidateCardContent(session, out found));
            validity = found;
            return returnCode;
        }

        public PIVAPIReturnCode GetDiscoveryObject(string cardReaderName, out PIVDiscoveryObject outDiscoveryObject)
        {
            PIVDiscoveryObject discoveryObject = null;
            var returnCode = InSession(cardReaderName, session => OnGetDiscoveryObject(session, out discoveryObject));
            outDiscoveryObject = discoveryObject;
            return returnCode;
        }

        public PIVAPIReturnCode SetDiscoveryObjectPinPolicy(string cardReaderName, ushort pinPolicy)
        {
            return InSession(cardReaderName, session => OnSetDiscoveryObjectPinPolicy(session, pinPolicy));
        }

        public PIVAPIReturnCode DeleteKeyAndAssociatedContent(string cardReaderName, byte[] userPin, CIVKeyType keyType)
        {
            return ForKeyType(keyType, cardReaderName, session => LoggedIn(session, userPin, () => OnDeleteKeyAndAssociatedContent(session, keyType)));
        }

        public PIVAPIReturnCode DeleteAllCardContent(string cardReaderName, byte[] userPin)
        {
            return InSession(cardReaderName, session => LoggedIn(session, userPin, () => OnDeleteAllCardContent(session)));
        }

        public PIVAPIReturnCode MoveKeyAndAssociatedContent(string cardReaderName, byte[] userPin, CIVKeyType source, CIVKeyType destination)
        {
            if (!IsSupportedKeyType(destination))
                return PIVAPIReturnCode.ErrorInvalidParameter;
            return ForKeyType(source, cardReaderName, session => LoggedIn(session, userPin, () => OnMoveKeyContainer(session, source, destination)));
        }

        /// <summary>The card generates the key pair; the request, for CN=commonDomainName, is signed on the card (DER).</summary>
        public PIVAPIReturnCode GenerateKeyPairAndCSR(string cardReaderName, byte[] userPin, CIVKeyType keyType, AlgoId cryptoGraphicMechanism, string commonDomainName, out byte[] outCSR)
        {
            byte[] csr = null;
            var returnCode = ForKeyType(keyType, cardReaderName, session => LoggedIn(session, userPin, () =>
            {
                var generated = _activeWrapper.GenerateKeyPair(session.PIVAPI.CardHandle, keyType, cryptoGraphicMechanism, out var publicKey, out var signer);
                if (generated == PIVAPIReturnCode.ErrorNoError)
                    csr = new Pkcs10CertificationRequest(signer, new X509Name("CN=" + commonDomainName), publicKey, null).GetEncoded();
                return generated;
            }));
            outCSR = csr;
            return returnCode;
        }

        #endregion
    }
}
