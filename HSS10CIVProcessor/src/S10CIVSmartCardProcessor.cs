/*
 * Drives a smart card's PIV-style applet for key, certificate, PIN and identity operations by
 * overriding the On* hooks of PIVAPISmartCardProcessorCore and forwarding the
 * ICIVAPISmartCardProcessor calls to the base class. Each hook works on an SCardSession, whose
 * card handle, mode flags and secure-messaging setting decide how raw APDUs go through the
 * S10CIVAPIWrapper held in _activeWrapper, which OnInitializeWrapper creates. The card serial is
 * the CHUID UUID followed by a six-byte BAP number read on a separate logical channel, and a
 * second overload formats those bytes as text. PIN operations validate and pad PINs, log in where
 * needed, read retry counters with APDUPinStatus (which checks the card's ATR against _ATRs), and
 * log out in a finally block when a login happened. Most hooks catch their own exceptions, log
 * them through NLog and report failure as a PIVAPIReturnCode; import, delete and move operations
 * end by sending the cache-clear command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using HSASN1DERUtils;
using HSPIVAPIWrapper;
using HSPIVCIVUtils;
using HSSCProc;
using HSUtils;
using HSWinSCard;
using NLog;

namespace HSS10CIVProcessor
{
    /// <summary>
    /// Adds card-specific behaviour on top of PIVAPISmartCardProcessorCore: the interface methods
    /// forward to the base operations, while the protected overrides supply applet setup, APDU
    /// exchanges and key-slot mappings. Many methods cast _activeWrapper with 'as' to
    /// S10CIVAPIWrapper to reach SendApdu, KeyZeroization, MoveContainer, ChangeAuthenticator and
    /// UnblockAuthenticator, so the wrapper must be of that type.
    /// </summary>
    public class S10CIVSmartCardProcessor : PIVAPISmartCardProcessorCore, ICIVAPISmartCardProcessor
    {
        /// <summary>
        /// Never assigned, so it keeps the default 0, the position of the first entry in _ATRs.
        /// </summary>
        private readonly int ATRIDX_CONTACTED;
        /// <summary>
        /// Known answer-to-reset values for two card interfaces. Only the entry at
        /// ATRIDX_CONTACTLESS is compared, in APDUPinStatus, with a byte-for-byte SequenceEqual, so
        /// every other ATR, including the first entry, takes the non-contactless branch there.
        /// </summary>
        private List<byte[]> _ATRs = new List<byte[]>
        {
            new byte[]
            {
                0x3B, 0xD8, 0x97, 0xFF, 0x81, 0xB1, 0xFE, 0x45, 0x1F, 0x87, 0x80, 0x31, 0xC1, 0x54, 0x60, 0x24, 0x32,
                0x00, 0xF1
            },
            new byte[]
                { 0x3B, 0x88, 0x80, 0x01, 0x80, 0x31, 0xC1, 0x54, 0x60, 0x24, 0x32, 0x00, 0x5b }
        };
        
        /// <summary>
        /// The eight key slots this processor enumerates. OnGetAllX509Certificates walks them in
        /// this order to collect certificates, and OnDeleteAllCardContent walks them in this order
        /// to wipe them, so the order decides which slots are already cleared when a wipe stops at
        /// a failing slot.
        /// </summary>
        private CIVKeyType[] _supportedKeyTypes = new CIVKeyType[]
        {
            CIVKeyType.CIVKeyTypeSlot9A, CIVKeyType.CIVKeyTypeSlot9C, CIVKeyType.CIVKeyTypeSlot9D,
            CIVKeyType.CIVKeyTypeSlot9E, CIVKeyType.CIVKeyTypeSlot82, CIVKeyType.CIVKeyTypeSlot84,
            CIVKeyType.CIVKeyTypeSlot85, CIVKeyType.CIVKeyTypeSlot86
        };
        
        /// <summary>
        /// Position in _ATRs of the contactless ATR; APDUPinStatus uses it to decide whether the
        /// retry counters get the contactless adjustment.
        /// </summary>
        private readonly int ATRIDX_CONTACTLESS = 1;

        /// <summary>
        /// Passes the serial-number-plus-secure-messaging session mode to the base; the hooks later
        /// test session.Mode.HasFlag for secure messaging before opening a secure channel or
        /// wrapping APDUs.
        /// </summary>
        public S10CIVSmartCardProcessor() : base(PIVProcessorSessionMode.SessionMode_SerialNumber_SecureMessaging)
        {
        }

        /// <summary>
        /// Forwards unchanged to the base implementation with the CIVKeyType as given; outCSR is
        /// set to null first so it has a defined value before the base call assigns it.
        /// </summary>
        public PIVAPIReturnCode GenerateKeyPairAndCSR(string cardReaderName,
            byte[] userPin, CIVKeyType keyType,
            AlgoId cryptoGraphicMechanism,
            string commonDomainName, out byte[] outCSR)
        {
            outCSR = null;
            return base.GenerateKeyPairAndCSR(cardReaderName, userPin, keyType, cryptoGraphicMechanism,
                commonDomainName, out outCSR);
        }

        /// <summary>
        /// Forwards to the base overload that returns the slot's certificate as an
        /// X509Certificate2; the out value starts as null.
        /// </summary>
        public PIVAPIReturnCode GetX509Certificate(string cardReaderName, CIVKeyType keyType, out X509Certificate2 outCertificate)
        {
            outCertificate = null;
            return base.GetX509Certificate(cardReaderName, keyType, out outCertificate);
        }

        /// <summary>
        /// Forwards to the base overload that returns the slot's certificate as raw bytes; the out
        /// value starts as null.
        /// </summary>
        public PIVAPIReturnCode GetX509Certificate(string cardReaderName, CIVKeyType keyType, out byte[] outCertificateData)
        {
            outCertificateData = null;
            return base.GetX509Certificate(cardReaderName, keyType, out outCertificateData);
        }

        /// <summary>
        /// Forwards a certificate given as a string, in the stated CertFormat, to the base import
        /// together with the user PIN.
        /// </summary>
        public PIVAPIReturnCode ImportX509Certificate(string cardReaderName, byte[] userPin, CIVKeyType keyType, HSPIVCIVUtils.CertFormat format,
            string certData)
        {
            return base.ImportX509Certificate(cardReaderName, userPin, keyType, format, certData);
        }
        
        /// <summary>
        /// Forwards a certificate given as bytes, in the stated CertFormat, to the base import
        /// together with the user PIN.
        /// </summary>
        public PIVAPIReturnCode ImportX509Certificate(string cardReaderName, byte[] userPin, CIVKeyType keyType, HSPIVCIVUtils.CertFormat format,
            byte[] certData)
        {
            return base.ImportX509Certificate(cardReaderName, userPin, keyType, format, certData);
        }

        /// <summary>
        /// Forwards the slot wipe to the base with the user PIN.
        /// </summary>
        public PIVAPIReturnCode DeleteKeyAndAssociatedContent(string cardReaderName, byte[] userPin, CIVKeyType keyType)
        {
            return base.DeleteKeyAndAssociatedContent(cardReaderName,
                userPin, keyType);
        }

        /// <summary>
        /// Forwards the slot move to the base with the user PIN and both slot identifiers.
        /// </summary>
        public PIVAPIReturnCode MoveKeyAndAssociatedContent(string cardReaderName, byte[] userPin, CIVKeyType source,
            CIVKeyType destination)
        {
            return base.MoveKeyAndAssociatedContent(cardReaderName, userPin,
                source, destination);
        }

        // Start of PIVAPISmartCardProcessorCore virtual members
        protected override PIVAPIReturnCode OnInitializeWrapper(string DLLPath, out PIVAPIWrapper outWrapper)
        {
            // Creates the wrapper and loads the native library at DLLPath. On any failure the
            // local wrapper is dropped, so outWrapper, assigned in the finally block on both
            // paths, is either an initialised wrapper or null, and the return code says which.
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            PIVAPIWrapper localWrapper = null;
            try
            {
                // The concrete type matters, because later methods cast _activeWrapper to
                // S10CIVAPIWrapper to reach its extra commands.
                localWrapper = new S10CIVAPIWrapper();
                retCode = localWrapper.InitPIVAPILibrary(DLLPath);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException(
                        string.Format(
                            "OnInitializeWrapper failed to initialize Series 9 CIV API Wrapper for library '{0}'",
                            DLLPath), retCode);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                localWrapper = null;
                // The exact type test means only a PIVAPIException itself supplies its return
                // code. Any other exception, including a derived one, keeps the current retCode,
                // and if that is still ErrorNoError it becomes ErrorUnknown below, so a failure is
                // not reported as success. The same pattern appears in every catch block of this
                // class.
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outWrapper = localWrapper;
            }


            return retCode;
        }

        /// <summary>
        /// Releases the native library through the wrapper with no exception handling, so wrapper
        /// must be non-null here or a NullReferenceException reaches the caller.
        /// </summary>
        protected override PIVAPIReturnCode OnUninitializeWrapper(ref PIVAPIWrapper wrapper)
        {
            return wrapper.UninitPIVAPILibrary();
        }

        /// <summary>
        /// Reads the card UID that serves as the card context. The applet is initialised and, when
        /// the session mode includes secure messaging, a secure channel is opened before the read,
        /// because the same flag makes SendApdu send the command over that channel. On success
        /// outContext holds the UID bytes; on any failure it is null and the error code is
        /// returned.
        /// </summary>
        protected override PIVAPIReturnCode OnGetCardContext(SCardSession session, out byte[] outContext)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            byte[] cardUid = null;

            try
            {
                // Runs before secure messaging and before any APDU in this method; a failure
                // aborts with the initialiser's own code.
                retCode = PIVCIVUtils.InitializePIVApplet(_activeWrapper, session.PIVAPI.CardHandle);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("Failed to Initialize the PIV applet", retCode);
                
                // Secure messaging is opened only when the mode carries that flag, and the same
                // flag is passed to SendApdu below, so the channel state and the wrapping of the
                // command match.
                if ((session.Mode.HasFlag(PIVProcessorSessionMode.SessionMode_SecureMessaging)))
                {
                    retCode = _activeWrapper.EstablishSecureMessaging(session.PIVAPI.CardHandle);
                    if (retCode != PIVAPIReturnCode.ErrorNoError)
                        throw new PIVAPIException("EstablishSecureMessaging failed", retCode);
                }
                
                Console.WriteLine("PIV applet Initialized and secure messaging established post sesssion connection");

                // Send APDU - Get Data for Card UID for contactless card interface
                byte[] getDataReqCmd = new byte[] { 0x00, 0xCB, 0x3F, 0xFF, 0x03, 0x5C, 0x01, 0xCF, 0x0A };
                // Twelve bytes leave room for a tag, a length byte, an eight-byte UID and the two
                // status bytes, for example CF 08 u1..u8 90 00.
                byte[] getDataRespCmd = new byte[12];
                uint cmdRespLen = (uint)getDataRespCmd.Length;

                // If _activeWrapper is not an S10CIVAPIWrapper the 'as' cast gives null and this
                // call throws NullReferenceException, which the catch reports as ErrorUnknown.
                retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, getDataReqCmd,
                    (uint)getDataReqCmd.Length, ref getDataRespCmd, ref cmdRespLen,
                    session.Mode.HasFlag(PIVProcessorSessionMode.SessionMode_SecureMessaging));
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("Send APDU failed", retCode);
                // The last two bytes within the returned length are the status word, and only 90
                // 00 is accepted. retCode is still ErrorNoError when this throws, so the catch
                // reports ErrorUnknown rather than a card-specific code.
                if ((getDataRespCmd[cmdRespLen - 2] != 0x90) || (getDataRespCmd[cmdRespLen - 1] != 0x00))
                    throw new PIVAPIException(
                        string.Format("APDU Response states failure condition. SW1 0x{0:X2} SW2 0x{1:X2}",
                            getDataRespCmd[cmdRespLen - 2], getDataRespCmd[cmdRespLen - 1]), retCode);
                // Requires tag 0xCF and a length byte of at least 8, then copies that many bytes
                // from offset 2; a wrong tag or a shorter length gives ErrorInvalidCardContext. A
                // length above 10 would run past the 12-byte buffer, Array.Copy then throws, and
                // the catch reports ErrorUnknown.
                if (getDataRespCmd[0] == 0xCF && getDataRespCmd[1] >= 0x08)
                {
                    cardUid = new byte[getDataRespCmd[1]];
                    Array.Copy(getDataRespCmd, 2, cardUid, 0, getDataRespCmd[1]);
                }
                else
                    throw new PIVAPIException("Card context is invalid", PIVAPIReturnCode.ErrorInvalidCardContext);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                cardUid = null;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outContext = cardUid;
            }

            return retCode;
        }
        
        /// <summary>
        /// Builds the binary serial as the CHUID UUID followed by the BAP number, after the same
        /// applet and optional secure-messaging setup as OnGetCardContext. A 16-byte UUID and the
        /// 6-byte BAP number give 22 bytes, the minimum the string overload accepts. Any failure
        /// leaves outSerialNumber null.
        /// </summary>
        protected override PIVAPIReturnCode OnGetCardSerialNumber(SCardSession session, out byte[] outSerialNumber)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            byte[] cardSerial = null;

            try
            {
                retCode = PIVCIVUtils.InitializePIVApplet(_activeWrapper, session.PIVAPI.CardHandle);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("Failed to Initialize the PIV applet", retCode);
                
                if ((session.Mode.HasFlag(PIVProcessorSessionMode.SessionMode_SecureMessaging)))
                {
                    retCode = _activeWrapper.EstablishSecureMessaging(session.PIVAPI.CardHandle);
                    if (retCode != PIVAPIReturnCode.ErrorNoError)
                        throw new PIVAPIException("EstablishSecureMessaging failed", retCode);
                }
                
                Console.WriteLine("PIV applet Initialized and secure messaging established post sesssion connection");
                
                // Query the CIV Applet GetData APDU for the UUID from the CHUID object (CIV Spec Ver. 1.0 Table A-15)
                byte[] UUID;
                // The UUID is read first and forms the leading bytes of the serial; the BAP read
                // that follows selects its own applet on a logical channel and closes that channel
                // when done.
                retCode = GetUUIDFromCHUID(session, out UUID);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("GetUUIDFromCHUID failed", retCode);
                
                // Query the CIV Applet GetData APDU for the BAP Number
                byte[] BAPNumber;
                // A failed BAP read discards the UUID already read and returns the BAP error code.
                retCode = GetBAPNumber(session, out BAPNumber);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("GetBAPNumber failed", retCode);
                // The order is fixed, UUID bytes then BAP bytes, which is the layout the string
                // overload splits at offset 16.
                cardSerial = new byte[UUID.Length + BAPNumber.Length];
                Array.Copy(UUID, 0, cardSerial, 0, UUID.Length);
                Array.Copy(BAPNumber, 0, cardSerial, UUID.Length, BAPNumber.Length);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                cardSerial = null;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outSerialNumber = cardSerial;
            }

            return retCode;
        }
        
        /// <summary>
        /// Formats a binary serial from the other overload as text: the first 16 bytes become a
        /// hyphenated hexadecimal UUID, and every byte from offset 16 on is decoded as ASCII after
        /// a slash. On failure outSerialNumber is null and the error code is returned.
        /// </summary>
        protected override PIVAPIReturnCode OnGetCardSerialNumber(SCardSession session, byte[] serialNumber, out string outSerialNumber)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            string serial = string.Empty;

            try
            {
                // Null or empty input gives ErrorInvalidParameter; 1 to 21 bytes gives
                // ErrorInvalidDataLength; 22 bytes or more is accepted.
                if ((serialNumber == null) || (serialNumber.Length == 0))
                    throw new PIVAPIException("Serial number byte array argument is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                else if (serialNumber.Length < 22)
                    throw new PIVAPIException("Serial number byte array is less than the expected 22 bytes", PIVAPIReturnCode.ErrorInvalidDataLength);
                
                // Take and Skip split at a fixed offset, so any bytes beyond 22 stay in the BAP
                // part and appear in the text.
                byte[] uuid = serialNumber.Take(16).ToArray();
                byte[] bapNumber = serialNumber.Skip(16).ToArray();

                // From CIV Spec Ver. 1.0 Table A-19
                // Convert the 16 bytes raw 128bit identifier into the 8-4-4-4-12 hexadecimal character format
                StringBuilder strBldr = new StringBuilder();
                foreach (byte b in uuid)
                    strBldr.AppendFormat("{0:X02}", b);
                // Insert positions count the hyphens already added: 32 hex digits get a hyphen at
                // 8, then at 13 (8 digits, hyphen, 4 digits), 18 and 23, giving 8-4-4-4-12 and 36
                // characters; 00112233445566778899AABBCCDDEEFF becomes
                // 00112233-4455-6677-8899-AABBCCDDEEFF.
                strBldr.Insert(8, "-");
                strBldr.Insert(13, "-");
                strBldr.Insert(18, "-");
                strBldr.Insert(23, "-");
                
                // With the UUID above and BAP bytes 41 42 43 31 32 33 the result is
                // 00112233-4455-6677-8899-AABBCCDDEEFF/ABC123.
                serial = strBldr.ToString() + "/" + Encoding.ASCII.GetString(bapNumber);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                serial = null;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outSerialNumber = serial;
            }

            return retCode;
        }

        /// <summary>
        /// Changes the administrator PIN through PinChange, which catches its own exceptions. The
        /// throw here only adds a second log entry: every code PinChange returns, including the
        /// lock codes, reaches the caller unchanged.
        /// </summary>
        protected override PIVAPIReturnCode OnChangeAdminPin(SCardSession session, byte[] currentPin, byte[] newPin)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            try
            {
                retCode = PinChange(session, currentPin, PIVPinType.Administrator, newPin);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("PivChange failed for Application Admin Pin (SO_PIN)", retCode);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            return retCode;
        }

        /// <summary>
        /// Verifies the administrator PIN and sets newUserPin as the user PIN, both inside
        /// PinUnblock, which also logs out afterwards. As in OnChangeAdminPin, a non-success code
        /// is logged again and returned unchanged.
        /// </summary>
        protected override PIVAPIReturnCode OnUnblockUserPin(SCardSession session, byte[] adminPin, byte[] newUserPin)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            try
            {
                retCode = PinUnblock(session, adminPin, PIVPinType.Administrator, newUserPin, PIVPinType.User);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("PivUnblock failed to unblock user pin", retCode);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }

        /// <summary>
        /// Same as OnChangeAdminPin but for the user PIN; the code from PinChange is returned
        /// unchanged and only logged when it is not success.
        /// </summary>
        protected override PIVAPIReturnCode OnChangeUserPin(SCardSession session, byte[] currentPin, byte[] newPin)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            try
            {
                retCode = PinChange(session, currentPin, PIVPinType.User, newPin);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("PivChange failed for Application User Pin", retCode);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }

        /// <summary>
        /// Wraps VerifyPin for the administrator PIN. The four listed codes return silently; any
        /// other code is thrown, caught and returned as well, so the switch only decides whether an
        /// error is logged. The retry counts from VerifyPin are passed out either way, as -1 when
        /// VerifyPin hit an error of its own.
        /// </summary>
        protected override PIVAPIReturnCode OnVerifyAdminPin(SCardSession session, byte[] currentAdminPin,
            out int outRemainingRetries, out int outMaxRetries)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            int remainingRetries = -1;
            int maxRetries = -1;
            try
            {
                retCode = VerifyPin(session, currentAdminPin, PIVPinType.Administrator, out remainingRetries,
                    out maxRetries);
                switch (retCode)
                {
                    case PIVAPIReturnCode.ErrorNoError: // Successful verification
                    case PIVAPIReturnCode.ErrorPinAuthenticationFailed: // Incorrect PIN
                    case PIVAPIReturnCode.ErrorPhysicalCardStatusChanged: // Pin locked
                    case PIVAPIReturnCode.ErrorPinBlocked: //    so just return the code 
                        break;
                    default:
                        throw new PIVAPIException("VerifyPin failed", retCode);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outRemainingRetries = remainingRetries;
                outMaxRetries = maxRetries;
            }

            return retCode;
        }

        /// <summary>
        /// Same as OnVerifyAdminPin for the user PIN. ErrorPinBlocked is among the silent codes
        /// because APDUPinStatus reports a zero retry count that way on the contactless ATR.
        /// </summary>
        protected override PIVAPIReturnCode OnVerifyUserPin(SCardSession session, byte[] currentUserPin,
            out int outRemainingRetries, out int outMaxRetries)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            int remainingRetries = -1;
            int maxRetries = -1;
            try
            {

                retCode = VerifyPin(session, currentUserPin, PIVPinType.User, out remainingRetries, out maxRetries);
                switch (retCode)
                {
                    case PIVAPIReturnCode.ErrorNoError: // Successful verification
                    case PIVAPIReturnCode.ErrorPinAuthenticationFailed: // Incorrect PIN
                    case PIVAPIReturnCode.ErrorPhysicalCardStatusChanged: // Pin locked
                    case PIVAPIReturnCode.ErrorPinBlocked: //      so just return the code 
                        break;
                    default:
                        throw new PIVAPIException("VerifyPin failed", retCode);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outRemainingRetries = remainingRetries;
                outMaxRetries = maxRetries;
            }

            return retCode;
        }

        /// <summary>
        /// Builds the authenticator TLV from the PIN exactly as given, with one byte holding the
        /// numeric PIN type; unlike PinChange it does not pad the PIN to eight bytes.
        /// </summary>
        protected override PIVAPIReturnCode OnCreateAuthenticationTLV(byte[] pin, PIVPinType pinType,
            out byte[] outAuthTLV)
        {
            return PIVCIVUtils.CreateAuthenticatorTLV(pin, new byte[] { (byte)pinType }, out outAuthTLV);
        }

        /// <summary>
        /// Collects the raw certificate of every supported slot that returns one. A failing slot is
        /// skipped without logging, and the dictionary is created only on the first success, so a
        /// null dictionary means no slot gave a certificate and is reported as ErrorProcessEnded.
        /// Any exception, such as a duplicate key from Dictionary.Add, discards every entry
        /// gathered so far.
        /// </summary>
        protected override PIVAPIReturnCode OnGetAllX509Certificates(SCardSession session,
            out Dictionary<string, byte[]> outCertificates)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            Dictionary<string, byte[]> localDictionary = null;

            try
            {
                foreach (CIVKeyType keyType in _supportedKeyTypes)
                {
                    byte[] certBuffer;
                    // Calls the hook directly with the session; each slot's result overwrites
                    // retCode, so a failure on one slot is forgotten when the next one is read.
                    retCode = OnGetX509Certificate(session, keyType, out certBuffer);
                    if (retCode == PIVAPIReturnCode.ErrorNoError)
                    {
                        if (localDictionary == null)
                            localDictionary = new Dictionary<string, byte[]>();

                        // call into the ToStringValue extension to transform the enum value,
                        // if there is no string value then use the 2 digit hex representation
                        // of the key type enum value
                        string keyName = keyType.ToStringValue();
                        // The key is the enum's ToStringValue text or, when that is blank, the
                        // two-digit hex of its numeric value; a key type whose value is 0x9A would
                        // be keyed "9A".
                        localDictionary.Add(string.IsNullOrWhiteSpace(keyName) ? $"{(byte)keyType:X2}" : keyName,
                            certBuffer);
                    }
                }

                // retCode here reflects only the last slot, so it is replaced: success if any slot
                // was read, otherwise ErrorProcessEnded.
                if (localDictionary != null)
                    retCode = PIVAPIReturnCode.ErrorNoError;
                else
                    retCode = PIVAPIReturnCode.ErrorProcessEnded;
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (localDictionary != null)
                    localDictionary.Clear();
                localDictionary = null;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outCertificates = localDictionary;
            }

            return retCode;
        }

        /// <summary>
        /// Same walk as the byte[] overload, but each buffer is parsed into an X509Certificate2 and
        /// keys are always the two-digit hex form, never the ToStringValue text. A buffer that
        /// X509Certificate2 cannot parse throws CryptographicException, which discards every
        /// certificate gathered so far and yields ErrorUnknown, because retCode is still
        /// ErrorNoError at that point.
        /// </summary>
        protected override PIVAPIReturnCode OnGetAllX509Certificates(SCardSession session,
            out Dictionary<string, X509Certificate2> outCertificates)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            Dictionary<string, X509Certificate2> localDictionary = null;

            try
            {
                foreach (CIVKeyType keyType in _supportedKeyTypes)
                {
                    byte[] certBuffer;
                    retCode = OnGetX509Certificate(session, keyType, out certBuffer);
                    if (retCode == PIVAPIReturnCode.ErrorNoError)
                    {
                        if (localDictionary == null)
                            localDictionary = new Dictionary<string, X509Certificate2>();
                        localDictionary.Add($"{(byte)keyType:X2}", new X509Certificate2(certBuffer));
                    }
                }

                if (localDictionary != null)
                    retCode = PIVAPIReturnCode.ErrorNoError;
                else
                    retCode = PIVAPIReturnCode.ErrorProcessEnded;
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (localDictionary != null)
                    localDictionary.Clear();
                localDictionary = null;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outCertificates = localDictionary;
            }

            return retCode;
        }

        /// <summary>
        /// Delegates the import to the base and sends the cache-clear command only when the import
        /// succeeded; the clear's own result is ignored, so a failed clear still returns success.
        /// </summary>
        protected override PIVAPIReturnCode OnImportX509Certificate(SCardSession session, byte[] userPin,
            PIVKeyType keyType,
            CertFormat format, byte[] certData)
        {
            PIVAPIReturnCode retCode = base.OnImportX509Certificate(session, userPin, keyType, format, certData);
            if (retCode == PIVAPIReturnCode.ErrorNoError)
                SmartCardCacheClear(session);
            return retCode;
        }

        /// <summary>
        /// Reads the discovery object with a raw GET DATA command and parses the value with
        /// PIVCIVUtils.ExtractDiscoveryObject. Secure messaging here follows
        /// session.PIVAPI.SecureMessagingEnabled rather than the session mode flag used in
        /// OnGetCardContext. outDiscoveryObject is null on any failure.
        /// </summary>
        protected override PIVAPIReturnCode OnGetDiscoveryObject(SCardSession session,
            out PIVDiscoveryObject outDiscoveryObject)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            PIVDiscoveryObject discoveryObject = null;

            try
            {
                byte[] getDataReqCmd = new byte[] { 0x00, 0xCB, 0x3F, 0xFF, 0x03, 0x5C, 0x01, 0x7E, 0x00 };
                // Starts with a 22-byte buffer; if SendApdu answers ErrorInvalidBufferSize, the
                // branch below reallocates at the responseLength the first call left and sends the
                // same command once more.
                uint responseLength = 0x16;
                byte[] responseBuffer = new byte[responseLength];
                retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, getDataReqCmd,
                    (uint)getDataReqCmd.Length, ref responseBuffer, ref responseLength,
                    session.PIVAPI.SecureMessagingEnabled);
                switch (retCode)
                {
                    case PIVAPIReturnCode.ErrorNoError:
                    case PIVAPIReturnCode.ErrorInvalidBufferSize:
                        // After this check both paths continue with a buffer filled by a
                        // successful call; a failing retry is thrown with its own code.
                        if (retCode == PIVAPIReturnCode.ErrorInvalidBufferSize)
                        {
                            responseBuffer = new byte[responseLength];
                            retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle,
                                getDataReqCmd, (uint)getDataReqCmd.Length, ref responseBuffer, ref responseLength,
                                session.PIVAPI.SecureMessagingEnabled);
                            if (retCode != PIVAPIReturnCode.ErrorNoError)
                                throw new PIVAPIException("SendApdu Failed", retCode);
                        }

                        // The reply must start with tag 0x7E; its next byte is the value length,
                        // and Skip(2).Take(length) keeps only the value and drops the status
                        // bytes, so 7E 12 followed by 18 value bytes and 90 00 keeps the 18 value
                        // bytes. Any other first byte is reported as a status-word failure read
                        // from the last two buffer bytes, with retCode still ErrorNoError, so the
                        // catch gives ErrorUnknown.
                        if (responseBuffer[0] == 0x7e)
                        {
                            int extractedValueLength = responseBuffer[1];
                            responseBuffer = responseBuffer.Skip(2).Take(extractedValueLength).ToArray();
                        }
                        else
                            throw new PIVAPIException(
                                "APDU Response states failure condition." + string.Format(" SW1 0x{0:X2} SW2 0x{1:X2}",
                                    responseBuffer[responseBuffer.Length - 2],
                                    responseBuffer[responseBuffer.Length - 1]), retCode);

                        // Receives only the value bytes of the 0x7E template; its failure code is
                        // returned as is.
                        retCode = PIVCIVUtils.ExtractDiscoveryObject(responseBuffer, out discoveryObject);
                        if (retCode != PIVAPIReturnCode.ErrorNoError)
                            throw new PIVAPIException("Failed to successfully extract Discovery Object", retCode);

                        break;
                    default:
                        throw new PIVAPIException("SendApdu Failed", retCode);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outDiscoveryObject = discoveryObject;
            }

            return retCode;
        }

        /// <summary>
        /// Writes the discovery object back using a fixed PUT DATA template whose last two bytes
        /// are overwritten with the PIN policy, most significant byte first. The call uses the
        /// session's secure-messaging setting, and a status word other than 90 00 is reported as
        /// ErrorProcessSpecific.
        /// </summary>
        protected override PIVAPIReturnCode OnSetDiscoveryObjectPinPolicy(SCardSession session, ushort pinPolicy)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;

            try
            {
                byte[] putDataReqCmd = new byte[]
                {
                    0x00, 0xDB, 0x3F, 0xFF, 0x14, 0x7E, 0x12, 0x4F, 0x0B, 0xA0, 0x00, 0x00, 0x03, 0x08, 0x00, 0x00, 0x10,
                    0x00, 0x01, 0x00, 0x5F, 0x2F, 0x02, 0x00, 0x00
                };
                // Two bytes hold only the status word checked below.
                byte[] putDataRespCmd = new byte[2];
                uint cmdRespLen = (uint)putDataRespCmd.Length;

                // BitConverter.GetBytes uses host byte order; on a little-endian host pinPolicy
                // 0x4010 gives {0x10, 0x40}, so taking index 1 then index 0 writes 40 10 at the
                // end of the template.
                byte[] pinPolicyData = BitConverter.GetBytes(pinPolicy);
                putDataReqCmd[putDataReqCmd.Length - 2] = pinPolicyData[1];
                putDataReqCmd[putDataReqCmd.Length - 1] = pinPolicyData[0];

                retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, putDataReqCmd,
                    (uint)putDataReqCmd.Length, ref putDataRespCmd, ref cmdRespLen,
                    session.PIVAPI.SecureMessagingEnabled);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("SendApdu failed", retCode);
                // A transport failure keeps the wrapper's code, while a rejected status word
                // becomes ErrorProcessSpecific.
                if ((putDataRespCmd[cmdRespLen - 2] != 0x90) || (putDataRespCmd[cmdRespLen - 1] != 0x00))
                    throw new PIVAPIException(
                        string.Format("APDU Response states failure condition. SW1 0x{0:X2} SW2 0x{1:X2}",
                            putDataRespCmd[cmdRespLen - 2], putDataRespCmd[cmdRespLen - 1]),
                        PIVAPIReturnCode.ErrorProcessSpecific);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }

        /// <summary>
        /// Empties a slot in two steps: zeroize the key, then write an empty value to the
        /// certificate object named by the slot's OID, and finally send the cache-clear command. A
        /// failed zeroization leaves the certificate object untouched; a failed PutData leaves the
        /// key already erased; either failure skips the cache clear.
        /// </summary>
        protected override PIVAPIReturnCode OnDeleteKeyAndAssociatedContent(SCardSession session, PIVKeyType keyType)
        {
            // Note: this interface forces us to clear both the data container and cert container
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            try
            {
                string asn1OID = KeyTypeToOID(keyType);
                // The 'as' cast gives null for any other wrapper type, and the resulting
                // NullReferenceException is reported as ErrorUnknown.
                retCode = (_activeWrapper as S10CIVAPIWrapper).KeyZeroization(session.PIVAPI.CardHandle, keyType);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("KeyZeroization failed", retCode);

                // The OID travels as ASCII bytes, so asn1OID.Length equals the byte count; a null
                // buffer with length 0 is written as the object's content.
                retCode = _activeWrapper.PutData(session.PIVAPI.CardHandle, Encoding.ASCII.GetBytes(asn1OID),
                    (uint)asn1OID.Length, null, 0);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("PutData failed", retCode);

                // Reached only after both steps succeeded; its own result is not checked.
                SmartCardCacheClear(session);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }

        /// <summary>
        /// Applies the same zeroize-then-empty sequence to each of the eight supported slots in
        /// array order. The first failure stops the loop, leaving earlier slots wiped and later
        /// ones untouched, and the cache-clear command is then not sent.
        /// </summary>
        protected override PIVAPIReturnCode OnDeleteAllCardContent(SCardSession session)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            try
            {
                // Zeroization comes before the OID lookup here, the reverse of
                // OnDeleteKeyAndAssociatedContent; both steps must succeed before the loop moves
                // to the next slot.
                foreach (CIVKeyType keyType in _supportedKeyTypes)
                {
                    retCode = (_activeWrapper as S10CIVAPIWrapper).KeyZeroization(session.PIVAPI.CardHandle, keyType);
                    if (retCode != PIVAPIReturnCode.ErrorNoError)
                        throw new PIVAPIException("KeyZeroization failed", retCode);

                    string asn1OID = KeyTypeToOID(keyType);
                    retCode = _activeWrapper.PutData(session.PIVAPI.CardHandle, Encoding.ASCII.GetBytes(asn1OID),
                        (uint)asn1OID.Length, null, 0);
                    if (retCode != PIVAPIReturnCode.ErrorNoError)
                        throw new PIVAPIException("PutData failed", retCode);
                }

                SmartCardCacheClear(session);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }

        /// <summary>
        /// Moves a slot's key and content to another slot in one wrapper call, with the
        /// MoveContainer flag fixed to true, then sends the cache-clear command.
        /// </summary>
        protected override PIVAPIReturnCode OnMoveKeyContainer(SCardSession session, PIVKeyType source,
            PIVKeyType destination)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;

            try
            {
                // No need to execute and PutData statements prior to calling MoveContainer()
                retCode = (_activeWrapper as S10CIVAPIWrapper).MoveContainer(session.PIVAPI.CardHandle, source,
                    destination, true);
                // A failed move skips the cache clear and returns the wrapper's code.
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("MoveContainer failed", retCode);

                SmartCardCacheClear(session);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }

        // PIVCardContentValidity
        protected override PIVAPIReturnCode OnValidateCardContent(SCardSession session,
            out PIVCardContentValidity validity)
        {
            // Classifies the card by whether slots 9A and 9C both return a certificate: both
            // present gives ClientCertificate, anything else PersonalizableCard. 9C is read only
            // after 9A succeeded, the certificate bytes are not inspected, and the method returns
            // ErrorNoError in every case, so a read failure shows only in validity.
            PIVAPIReturnCode retCode;

            // test just the slot 9a and 9c certs
            byte[] slot9aCertData;
            retCode = OnGetX509Certificate(session, PIVKeyType.PIVKeyTypeSlot9A, out slot9aCertData);
            if (retCode == PIVAPIReturnCode.ErrorNoError)
            {
                // Testing the 9c cert we get
                byte[] slot9cCertData;
                // The 9C result replaces the 9A result, so retCode below is success only when both
                // reads succeeded.
                retCode = OnGetX509Certificate(session, PIVKeyType.PIVKeyTypeSlot9C, out slot9cCertData);
            }

            if (retCode == PIVAPIReturnCode.ErrorNoError)
                validity = PIVCardContentValidity.ClientCertificate;
            else
                validity = PIVCardContentValidity.PersonalizableCard;
            return PIVAPIReturnCode.ErrorNoError;
        }
        
        // End of PIVAPISmartCardProcessorCore virtual members

        #region smartcardprocesor overrides

        protected override bool IsSupportedKeyType(PIVKeyType keyType)
        {
            // Accepts whatever the base accepts, plus slot 82 and every value from slot 84 through
            // slot 86; the range test relies on the numeric order of the key type values, which is
            // how slot 85 is covered.
            bool isSupported = false;
            if (!(isSupported = base.IsSupportedKeyType(keyType)))
            {
                // Additional supported key types
                if ((keyType == PIVKeyType.CIVKeyTypeSlot82) || ((keyType >= PIVKeyType.CIVKeyTypeSlot84) && (keyType <= PIVKeyType.CIVKeyTypeSlot86)))
                {
                    isSupported = true;
                }
            }
            return isSupported;
        }

        protected override string KeyTypeToOID(PIVKeyType keyType)
        {
            // Asks the base first and maps the four extra slots only when the base returns a blank
            // OID; any other unmapped slot gives an empty string, which the delete methods pass on
            // to PutData as is.
            string oid = base.KeyTypeToOID(keyType);
            if (string.IsNullOrWhiteSpace(oid))
            {
                switch (keyType)
                {
                    case CIVKeyType.CIVKeyTypeSlot82:
                        oid = S10CIVAPI.OID_X509_SPARE_PIV_AUTHENTICATION;
                        break;
                    case CIVKeyType.CIVKeyTypeSlot84:
                        oid = S10CIVAPI.OID_X509_SPARE_DIGITAL_SIGNATURE;
                        break;
                    case CIVKeyType.CIVKeyTypeSlot85:
                        oid = S10CIVAPI.OID_X509_SPARE_KEY_MANAGEMENT;
                        break;
                    case CIVKeyType.CIVKeyTypeSlot86:
                        oid = S10CIVAPI.OID_X509_SPARE_CARD_AUTHENTICATION;
                        break;
                    default:
                        oid = string.Empty;
                        break;
                }
            }

            return oid;
        }

        #endregion

        // Start of S10CIVProcessor protected Helper Methods
        protected PIVAPIReturnCode PinChange(SCardSession session, byte[] inCurrentPin, PIVPinType pinType, byte[] inNewPin)
        {
            // Changes a PIN with ChangeAuthenticator. Both PINs must be 1 to 8 bytes and are
            // padded to 8 bytes with 0xFF; the current PIN travels inside an authenticator TLV,
            // the new PIN as the raw padded block. A wrong current PIN returns
            // ErrorPinAuthenticationFailed unless the status query shows a locked PIN, in which
            // case the lock code replaces it.
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            try
            {
                // Change reference PIN: the current and new PIN values are each padded to 8 bytes with FFH.
                if (inCurrentPin == null || (inCurrentPin != null && (inCurrentPin.Length == 0 || inCurrentPin.Length > 8)))
                {
                    if (inCurrentPin == null)
                        throw new PIVAPIException("The current pin value data is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inCurrentPin.Length == 0)
                        throw new PIVAPIException("The current pin size is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inCurrentPin.Length > 8)
                        throw new PIVAPIException("The current pin Length is too large", PIVAPIReturnCode.ErrorInvalidParameter);
                }
                
                if (inNewPin == null || (inNewPin != null && (inNewPin.Length == 0 || inNewPin.Length > 8)))
                {
                    if (inNewPin == null)
                        throw new PIVAPIException("The new pin value data is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inNewPin.Length == 0)
                        throw new PIVAPIException("The new pin size is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inNewPin.Length > 8)
                        throw new PIVAPIException("The new pin Length is too large", PIVAPIReturnCode.ErrorInvalidParameter);
                }
                
                // FFH Padding
                byte[] currentPin = new byte[8];  // Zero fills up array
                byte[] newPin = new byte[8];      // Zero fills up array
                byte[] authTLV = null;
                
                // Fill replaces the zero default with 0xFF before the PIN is copied over the
                // front, so "1234" (31 32 33 34) becomes 31 32 33 34 FF FF FF FF.
                currentPin.Fill(0xFF);
                newPin.Fill(0xFF);
                Array.Copy(inCurrentPin, 0, currentPin, 0, inCurrentPin.Length);
                Array.Copy(inNewPin, 0, newPin, 0, inNewPin.Length);
                
                // The TLV wraps the padded current PIN with one byte holding the numeric PIN type.
                retCode = PIVCIVUtils.CreateAuthenticatorTLV(currentPin, new byte[]{(byte)pinType}, out authTLV);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException(string.Format("CreateAuthenticatorTLV failed for {0}", pinType), retCode);

                // Send APDU - PIV applet ChangeAuthenticator
                retCode = (_activeWrapper as S10CIVAPIWrapper).ChangeAuthenticator(session.PIVAPI.CardHandle, authTLV, (uint)authTLV.Length, newPin, (uint)newPin.Length);
                // Any code other than success or wrong PIN is thrown, logged and returned
                // unchanged by the catch.
                switch (retCode)
                {
                    case PIVAPIReturnCode.ErrorNoError: // Successful Change
                    case PIVAPIReturnCode.ErrorPinAuthenticationFailed: // Incorrect PIN (caught in SW1 / SW2 response)
                        // Only a wrong PIN triggers the status query. Its retry counts are
                        // discarded and only ErrorPhysicalCardStatusChanged or ErrorPinBlocked is
                        // carried out; if the query fails for another reason, the wrong-PIN code
                        // stands.
                        if (retCode == PIVAPIReturnCode.ErrorPinAuthenticationFailed)
                        {
                            int remainingRetries;
                            int maxRetries;
                            // Determine if we are locked or not.
                            PIVAPIReturnCode retPinCode = APDUPinStatus(session, pinType, out remainingRetries, out maxRetries);
                            if (retPinCode == PIVAPIReturnCode.ErrorPhysicalCardStatusChanged ||
                                retPinCode == PIVAPIReturnCode.ErrorPinBlocked)
                            {
                                retCode = retPinCode;   // lets emit the card locked code out.
                            }
                        }

                        break;
                    default:
                        throw new PIVAPIException(string.Format("ChangeAuthenticator failed for {0}", pinType), retCode);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }

        /// <summary>
        /// Resets a PIN by logging in with the security PIN, then sending UnblockAuthenticator for
        /// newPinType with no reference data and the padded new PIN. Both PINs must be 1 to 8
        /// bytes, but only the new PIN is padded; the security PIN goes to LogIntoCardApplication
        /// as given. loggedIn records a successful login so the finally block logs out exactly when
        /// a login happened, on success and on error alike.
        /// </summary>
        protected PIVAPIReturnCode PinUnblock(SCardSession session, byte[] inSecurityPin,
            PIVPinType securityPinType, byte[] inNewPin, PIVPinType newPinType)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            bool loggedIn = false;
            try
            {
                if (inSecurityPin == null || (inSecurityPin != null && (inSecurityPin.Length == 0 || inSecurityPin.Length > 8)))
                {
                    if (inSecurityPin == null)
                        throw new PIVAPIException("The security pin to unblock {} value data is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inSecurityPin.Length == 0)
                        throw new PIVAPIException("The current pin size is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inSecurityPin.Length > 8)
                        throw new PIVAPIException("The current pin Length is too large", PIVAPIReturnCode.ErrorInvalidParameter);
                }
                
                if (inNewPin == null || (inNewPin != null && (inNewPin.Length == 0 || inNewPin.Length > 8)))
                {
                    if (inNewPin == null)
                        throw new PIVAPIException("The new pin value data is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inNewPin.Length == 0)
                        throw new PIVAPIException("The new pin size is invalid", PIVAPIReturnCode.ErrorInvalidParameter);
                    else if (inNewPin.Length > 8)
                        throw new PIVAPIException("The new pin Length is too large", PIVAPIReturnCode.ErrorInvalidParameter);
                }
                
                // FFH Padding
                byte[] newPin = new byte[8];      // Zero fills up array
                // Only the new PIN is padded: "ab" (61 62) becomes 61 62 FF FF FF FF FF FF.
                newPin.Fill(0xFF);
                Array.Copy(inNewPin, 0, newPin, 0, inNewPin.Length);
                
                // Verify the security PIN to begin the Unblock operation
                retCode = LogIntoCardApplication(session, inSecurityPin, securityPinType);
                switch (retCode)
                {
                    case PIVAPIReturnCode.ErrorNoError:
                    case PIVAPIReturnCode.ErrorPinAuthenticationFailed: // Incorrect PIN or Pin Locked
                        // A wrong security PIN stops here without the unblock command. A locked
                        // state from the status query is reported as
                        // ErrorPhysicalCardStatusChanged even when the query returned
                        // ErrorPinBlocked, whereas PinChange passes on the query's own code.
                        if (retCode == PIVAPIReturnCode.ErrorPinAuthenticationFailed)
                        {
                            int remainingRetries;
                            int maxRetries;
                            // Determine if we are locked or not.
                            PIVAPIReturnCode retPinCode = APDUPinStatus(session, securityPinType, out remainingRetries, out maxRetries);
                            if (retPinCode == PIVAPIReturnCode.ErrorPhysicalCardStatusChanged ||
                                retPinCode == PIVAPIReturnCode.ErrorPinBlocked)
                            {
                                retCode = PIVAPIReturnCode.ErrorPhysicalCardStatusChanged; // lets emit the card locked code out.
                            }
                        }
                        else if (retCode == PIVAPIReturnCode.ErrorNoError)
                        {
                            loggedIn = true;
                        }

                        // Reached with loggedIn false after a wrong security PIN, so the unblock
                        // command is skipped and the login result is returned.
                        if (loggedIn)
                        {
                            // encode the new pin type i.e., User PIN in the unblock pin request command (will be one
                            // of the Admin pin codes).
                            retCode = (_activeWrapper as S10CIVAPIWrapper).UnblockAuthenticator(session.PIVAPI.CardHandle,
                                newPinType, null, 0, newPin, (uint)newPin.Length);
                            // ErrorPinAuthenticationFailed from the unblock call is returned
                            // without a status query; every other failure is thrown and logged.
                            switch (retCode)
                            {
                                case PIVAPIReturnCode.ErrorNoError:
                                case PIVAPIReturnCode.ErrorPinAuthenticationFailed:
                                    break;
                                default:
                                    throw new PIVAPIException(
                                        string.Format("UnblockAuthenticator failed for {0}", newPinType), retCode);
                            }
                        }
                        break;
                    default:
                        throw new PIVAPIException(
                            string.Format("LogIntoCardApplication failed for {0}", newPinType),
                            retCode);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                if (loggedIn)
                {
                    // LogoutOfCardApplication takes the handle by ref, so it gets a local copy;
                    // any change it makes is not written back to the session.
                    uint cardHandle = session.PIVAPI.CardHandle;
                    _activeWrapper.LogoutOfCardApplication(ref cardHandle);
                }
            }

            return retCode;
        }

        /// <summary>
        /// Checks a user or administrator PIN by logging in with it, then queries the PIN status
        /// whether the login succeeded or the PIN was wrong, and logs out in the finally block if
        /// the login succeeded. The remaining and maximum retry counts are passed out, both -1
        /// after any error.
        /// </summary>
        protected PIVAPIReturnCode VerifyPin(SCardSession session, byte[] inPin, PIVPinType pinType,
            out int outRemainingRetries, out int outMaxRetries)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            bool loggedIn = false;
            int outRetries = -1;
            int maxRetries = -1;
            try
            {
                // Only User and Administrator reach the login; any other type returns
                // ErrorInvalidParameter before the card is touched.
                switch (pinType)
                {
                    case PIVPinType.User:
                    case PIVPinType.Administrator:
                        retCode = LogIntoCardApplication(session, inPin, pinType);
                        switch (retCode)
                        {
                            case PIVAPIReturnCode.ErrorNoError:
                            case PIVAPIReturnCode.ErrorPinAuthenticationFailed:
                                if (retCode == PIVAPIReturnCode.ErrorNoError)
                                    loggedIn = true;
                                // After a correct PIN the status query runs while still logged in.
                                PIVAPIReturnCode retPinStatus = APDUPinStatus(session, pinType, out outRetries,
                                    out maxRetries);
                                // A failing status query is thrown with the login result as its
                                // code, so the caller sees ErrorUnknown (after a correct PIN) or
                                // ErrorPinAuthenticationFailed (after a wrong one) rather than the
                                // query's own code.
                                switch (retPinStatus)
                                {
                                    case PIVAPIReturnCode.ErrorNoError: // successful status
                                    case PIVAPIReturnCode.ErrorPhysicalCardStatusChanged: // Pin locked
                                    case PIVAPIReturnCode.ErrorPinBlocked: // Pin locked on the contactless interface
                                        break;
                                    default:
                                        throw new PIVAPIException(
                                            string.Format("SendAPDU failed for {0}", pinType),
                                            retCode);
                                }

                                // A lock state overrides the login result, so a wrong PIN that
                                // used up the last retry is reported as locked.
                                if (retPinStatus == PIVAPIReturnCode.ErrorPhysicalCardStatusChanged ||
                                    retPinStatus == PIVAPIReturnCode.ErrorPinBlocked)
                                {
                                    retCode = retPinStatus; // lets emit the card locked code out.
                                }

                                // After a successful login and status read the remaining count is
                                // set to the maximum, so a status of 2 remaining out of 10 is
                                // passed out as 10 of 10.
                                if (loggedIn && retPinStatus == PIVAPIReturnCode.ErrorNoError)
                                {
                                    // populate out retries with number remaining (no error condition).
                                    outRetries = maxRetries;
                                }

                                break;
                            default:
                                throw new PIVAPIException(
                                    string.Format("LogIntoCardApplication failed for {0}", pinType),
                                    retCode);
                        }

                        break;
                    default:
                        throw new PIVAPIException("Unsupported pin type", PIVAPIReturnCode.ErrorInvalidParameter);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                // Both counts go back to -1 on any error, even if the status query had already
                // filled them.
                outRetries = -1;
                maxRetries = -1;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0}) - {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);

                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outRemainingRetries = outRetries;
                outMaxRetries = maxRetries;
                if (loggedIn)
                {
                    uint cardHandle = session.PIVAPI.CardHandle;
                    _activeWrapper.LogoutOfCardApplication(ref cardHandle);
                }
            }

            return retCode;
        }

        /// <summary>
        /// Reads the six-byte BAP number in three exchanges sent without secure messaging: select
        /// the BAP applet, read its data, then close the logical channel. Each reply must end in 90
        /// 00, otherwise the result is ErrorProcessSpecific with outBAPNumber null. Because the
        /// close comes last, a failing select or read leaves the channel open, and a failing close
        /// discards a BAP number already read.
        /// </summary>
        protected PIVAPIReturnCode GetBAPNumber(SCardSession session, out byte[] outBAPNumber)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            byte[] bapNumber = null;
            try
            {
                // S10CIV Spec - 7.4.2 BAP SELECT (0xA4) command
                // First, send APDU - select bap applet.
                uint cmdRespLen = 128;
                byte[] cmdResp = new byte[cmdRespLen];
                byte[] bapSelectCmd = new byte[] { 0x01, 0xA4, 0x04, 0x00, 0x00 };
                // The last argument false disables secure messaging for this command whatever the
                // session mode; the read and close below do the same.
                retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, bapSelectCmd, (uint)bapSelectCmd.Length, ref cmdResp, ref cmdRespLen, false);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("SendApdu failed", retCode);
                
                if ((cmdResp[cmdRespLen - 2] != 0x90) || (cmdResp[cmdRespLen - 1] != 0x00))
                    throw new PIVAPIException(string.Format("APDU Response states failure condition. SW1 0x{0:X2} SW2 0x{1:X2}", cmdResp[cmdRespLen - 2], cmdResp[cmdRespLen - 1]), PIVAPIReturnCode.ErrorProcessSpecific);
        
                // Query the CIV Applet BAP GetData APDU 
                cmdRespLen = 22;
                // A fresh 22-byte buffer and length for the data read; the status word is checked
                // at the length SendApdu reports.
                cmdResp = new byte[cmdRespLen];
                byte[] bapGetDataCmd = new byte[] { 0x01, 0xCA, 0x00, 0x45, 0x00 };
                retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, bapGetDataCmd, (uint)bapGetDataCmd.Length, ref cmdResp, ref cmdRespLen, false);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("SendApdu failed", retCode);
                
                if ((cmdResp[cmdRespLen - 2] != 0x90) || (cmdResp[cmdRespLen - 1] != 0x00))
                    throw new PIVAPIException(string.Format("APDU Response states failure condition. SW1 0x{0:X2} SW2 0x{1:X2}", cmdResp[cmdRespLen - 2], cmdResp[cmdRespLen - 1]), PIVAPIReturnCode.ErrorProcessSpecific);
                
                // The BAP number is the first six reply bytes, taken with no tag or length checks;
                // these are the bytes the string serial overload later decodes as ASCII.
                bapNumber = new byte[6];
                Array.Copy(cmdResp, 0, bapNumber, 0, 6);
                
                // Finally, close the logical channel.
                cmdRespLen = 128;
                // A fresh 128-byte buffer and length for the channel-close reply.
                cmdResp = new byte[cmdRespLen];
                byte[] closeChannelCmd = new byte[] { 0x00, 0x70, 0x80, 0x01, 0x00 };
                retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, closeChannelCmd, (uint)closeChannelCmd.Length, ref cmdResp, ref cmdRespLen, false);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("SendApdu failed", retCode);
                
                // Only after this status check does the method keep the BAP number; a rejected
                // close clears it in the catch.
                if ((cmdResp[cmdRespLen - 2] != 0x90) || (cmdResp[cmdRespLen - 1] != 0x00))
                    throw new PIVAPIException(string.Format("APDU Response states failure condition. SW1 0x{0:X2} SW2 0x{1:X2}", cmdResp[cmdRespLen - 2], cmdResp[cmdRespLen - 1]), PIVAPIReturnCode.ErrorProcessSpecific);
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                bapNumber = null;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0}) - {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);

                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outBAPNumber = bapNumber;
            }

            return retCode;
        }

        /// <summary>
        /// Reads the CHUID object by its OID string in two calls: GetData with a null buffer to
        /// learn the length, then GetData into a buffer of that size. The reply is split into DER
        /// TLV entries and the value of the first entry tagged 0x34 becomes the UUID; no such entry
        /// gives ErrorSerialData. ErrorInvalidBufferSize is accepted from both calls.
        /// </summary>
        protected PIVAPIReturnCode GetUUIDFromCHUID(SCardSession session, out byte[] outUUID)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            uint responseLength = 0;
            byte[] responseData = null;
            string chuidOID = "2.16.840.1.101.3.7.2.48.0";
            try
            {
                // The OID length is the string length, which equals the ASCII byte count.
                retCode = _activeWrapper.GetData(session.PIVAPI.CardHandle, Encoding.ASCII.GetBytes(chuidOID),(uint)chuidOID.Length, null, ref responseLength);
                switch(retCode)
                {
                    case PIVAPIReturnCode.ErrorNoError:
                    case PIVAPIReturnCode.ErrorInvalidBufferSize:
                        // Sized from the length the first call reported; the second call passes
                        // the same responseLength by ref, and that length bounds how much of the
                        // buffer the TLV parser reads.
                        responseData = new byte[responseLength];
                        retCode = _activeWrapper.GetData(session.PIVAPI.CardHandle, Encoding.ASCII.GetBytes(chuidOID),(uint)chuidOID.Length, responseData, ref responseLength);
                        switch (retCode)
                        {
                            case PIVAPIReturnCode.ErrorNoError:
                            case PIVAPIReturnCode.ErrorInvalidBufferSize:
                                List<KeyValuePair<byte, byte[]>> extractedASN1Entries = null;
                                ASN1Utilities.ExtractDERTLVEntries(responseData, (int)responseLength, ref extractedASN1Entries);
                                // FindAll may return several entries, but only the first is used,
                                // and its value becomes the UUID with no length check;
                                // OnGetCardSerialNumber appends the BAP bytes straight after it.
                                List<KeyValuePair<byte, byte[]>> asn1UUIDTLVEntry = extractedASN1Entries.FindAll(e => e.Key == 0x34);
                                if ((asn1UUIDTLVEntry == null) || (asn1UUIDTLVEntry.Count == 0))
                                    throw new PIVAPIException("couldn't extract serial data", PIVAPIReturnCode.ErrorSerialData);
                                responseData = asn1UUIDTLVEntry[0].Value;
                                break;
                            default:
                                throw new PIVAPIException("GetData failed(2)", retCode);
                        }
                        break;
                    default:
                        throw new PIVAPIException("GetData failed(1)", retCode);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                responseData = null;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0}) - {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);

                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outUUID = responseData;
            }

            return retCode;
        }

        /// <summary>
        /// Reads the retry counters of the user or administrator PIN with a GET DATA command and
        /// parses the reply by fixed positions. The ATR, fetched through WinSCard, identifies the
        /// contactless card, whose counters are reduced by 3. A remaining count of 0 gives
        /// ErrorPinBlocked on that ATR and ErrorPhysicalCardStatusChanged otherwise; any transport
        /// or parsing error sets both counts to -1.
        /// </summary>
        protected PIVAPIReturnCode APDUPinStatus(SCardSession session, PIVPinType pinType,
            out int outRemainingRetries, out int outMaxRetries)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;

            byte[] keyRef = null;
            byte[] cmdResp = new byte[16]; // Response length
            uint cmdRespLen = 16;
            int remainingRetries = -1;
            int maxRetries = -1;
            try
            {
                switch (pinType)
                {
                    case PIVPinType.User:
                    case PIVPinType.Administrator:
                        // Transmit Get Data command
                        byte[] cmdReq =
                        {
                            0x00, 0xCB, 0x3F, 0xFF, 0x04, 0x5C, 0x02, 0x00, 0x00, 0x00
                        };
                        // The first byte becomes 0x0C when the session mode includes secure
                        // messaging and 0x00 otherwise, matching the secure-messaging flag passed
                        // to SendApdu below.
                        cmdReq[0] = session.Mode.HasFlag(PIVProcessorSessionMode.SessionMode_SecureMessaging) ? (byte)0x0C : (byte)0x00;

                        if (pinType == PIVPinType.User)
                        {
                            // The two-byte reference is written at offsets 7 and 8 of the request
                            // and must also open the reply, checked below.
                            keyRef = new byte[] { 0x7F, 0x72 };
                            Array.Copy(keyRef, 0, cmdReq, 7, 2);
                        }
                        else if (pinType == PIVPinType.Administrator)
                        {
                            keyRef = new byte[] { 0x7F, 0x74 };
                            Array.Copy(keyRef, 0, cmdReq, 7, 2);
                        }

                        retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, cmdReq,
                            (uint)cmdReq.Length, ref cmdResp, ref cmdRespLen,
                            session.Mode.HasFlag(PIVProcessorSessionMode.SessionMode_SecureMessaging));
                        if (retCode != PIVAPIReturnCode.ErrorNoError)
                            throw new PIVAPIException("SendApdu Failed", retCode);
                        // A rejected status word throws with retCode still ErrorNoError, which the
                        // catch turns into ErrorUnknown.
                        if (cmdResp[cmdRespLen - 2] != 0x90 || cmdResp[cmdRespLen - 1] != 0x00)
                            throw new PIVAPIException(
                                string.Format("APDU Response states failure condition. SW1 0x{0:X2} SW2 0x{1:X2}",
                                    cmdResp[cmdRespLen - 2], cmdResp[cmdRespLen - 1]),
                                retCode);

                        // The reply must echo the requested reference in its first two bytes;
                        // otherwise ErrorProcessEnded.
                        if (!cmdResp.Take(2).SequenceEqual(keyRef))
                            throw new PIVAPIException("Request and Response mismatch", PIVAPIReturnCode.ErrorProcessEnded);

                        // Positions walked: bytes 3-4 must be 5F 01, bytes 7-8 must be 9F 17, byte
                        // 10 is the remaining count, byte 11 must be 93 and byte 13 is the
                        // maximum; bytes 2, 5, 6, 9 and 12 are skipped unchecked. A mismatch gives
                        // ErrorProcessEnded.
                        int index = 3; // Ignore the '02 04' from FISMA and extract remaining contents
                        if (!cmdResp.Skip(index).Take(2).SequenceEqual(new byte[] { 0x5F, 0x01 }))
                            throw new PIVAPIException("Failed to find LField", PIVAPIReturnCode.ErrorProcessEnded);

                        index += 4;
                        if (!cmdResp.Skip(index).Take(2).SequenceEqual(new byte[] { 0x9F, 0x17 }))
                            throw new PIVAPIException("Failed to find CField", PIVAPIReturnCode.ErrorProcessEnded);

                        index += 3;
                        remainingRetries = cmdResp[index];

                        index++;
                        if (cmdResp[index] != 0x93)
                            throw new PIVAPIException("Failed to find TField", PIVAPIReturnCode.ErrorProcessEnded);

                        index += 2;
                        byte[] atr = null;
                        uint atrLen;
                        maxRetries = cmdResp[index];
                        // The card handle is widened to an IntPtr for the WinSCard attribute call;
                        // a failure raises SCardException, which the catch reports as ErrorUnknown
                        // because it is not exactly a PIVAPIException.
                        SCardFunctionReturnCodes retGetAttrib = WinSCard.GetAttribArray(
                            new IntPtr((int)session.PIVAPI.CardHandle),
                            SCardAtrributes.SCARD_ATTR_ATR_STRING, out atr, out atrLen);
                        if (retGetAttrib != SCardFunctionReturnCodes.SCARD_S_SUCCESS)
                            throw new SCardException("Failed to get the active Smart Card ATR", retGetAttrib);

                        // On the contactless ATR a raw remaining count of 3 and maximum of 13
                        // become 0 and 10, and the zero gives ErrorPinBlocked; on any other ATR
                        // the same values stay 3 and 13 and the result is ErrorNoError.
                        if (_ATRs[ATRIDX_CONTACTLESS].SequenceEqual(atr))
                        {
                            // CAVEAT: hence this adjustment because of differences in the card edge
                            maxRetries = maxRetries - 3;
                            remainingRetries = remainingRetries - 3;

                            // VerifyPin, PinChange and PinUnblock all treat both ErrorPinBlocked
                            // and ErrorPhysicalCardStatusChanged as a locked PIN.
                            if (remainingRetries == 0)
                                retCode = PIVAPIReturnCode.ErrorPinBlocked;
                        }
                        else
                        {
                            if (remainingRetries == 0)
                                retCode = PIVAPIReturnCode.ErrorPhysicalCardStatusChanged;
                        }

                        break;
                    default:
                        throw new PIVAPIException("Unsupported pin type", PIVAPIReturnCode.ErrorInvalidParameter);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                remainingRetries = -1;
                maxRetries = -1;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }
            finally
            {
                outRemainingRetries = remainingRetries;
                outMaxRetries = maxRetries;
            }

            return retCode;
        }

        /// <summary>
        /// Sends one command made of a fixed five-byte header and six random bytes, using the
        /// session's secure-messaging setting. Only a transport error from SendApdu counts as
        /// failure; the reply in the 1024-byte buffer, pre-filled with 0xFF, is never examined.
        /// Callers in this class ignore the returned code.
        /// </summary>
        protected PIVAPIReturnCode SmartCardCacheClear(SCardSession session)
        {
            PIVAPIReturnCode retCode = PIVAPIReturnCode.ErrorNoError;
            try
            {
                // A null session, a null PIVAPI or a zero card handle is rejected with
                // ErrorInvalidParameter before anything is sent.
                if (session == null || (session?.PIVAPI == null) || (session?.PIVAPI?.CardHandle == 0))
                    throw new PIVAPIException("Session is invalid", PIVAPIReturnCode.ErrorInvalidParameter);

                byte[] cachedClearBytes = new byte[6];
                // Seeding from a new Guid's hash gives each call its own random sequence.
                Random r = new Random(Guid.NewGuid().GetHashCode());
                for( int i = 0 ; i < cachedClearBytes.Length ; i++ )
                {
                    // Next(-128, 127) returns -128 through 126; the byte cast maps these to
                    // 0x80-0xFF and 0x00-0x7E.
                    cachedClearBytes[i] = (byte)r.Next(-128, 127);
                }
                
                // Header and payload give 5 + 6 = 11 bytes; the header's last byte 0x06 equals the
                // number of random bytes appended.
                byte[] appletCmd = new byte[5 + cachedClearBytes.Length];
                Array.Copy(new byte[] { 0x00, 0xD6, 0x82, 0x00, 0x06 }, 0, appletCmd, 0, 5);
                Array.Copy(cachedClearBytes, 0, appletCmd, 5, cachedClearBytes.Length);
                
                byte[] outcome = new byte[1024];
                uint outcomeLen = (uint)outcome.Length;
                outcome.Fill(0xFF);
                
                // Send the request for processing
                retCode = (_activeWrapper as S10CIVAPIWrapper).SendApdu(session.PIVAPI.CardHandle, appletCmd, (uint)appletCmd.Length, ref outcome, ref outcomeLen, session.PIVAPI.SecureMessagingEnabled);
                if (retCode != PIVAPIReturnCode.ErrorNoError)
                    throw new PIVAPIException("SendApdu failed", retCode);
                Console.WriteLine("Cache Cleared");
            }
            catch (Exception ex)
            {
                string msg = string.Empty;
                if (ex.GetType() == typeof(PIVAPIException))
                {
                    retCode = ((PIVAPIException)ex).ReturnCode;
                    msg = "PIV API Exception occurred - " + ex.Message;
                }
                else
                    msg = string.Format("Exception occurred (${0})- {1}", ex.GetType(), ex.Message);
                LogManager.GetCurrentClassLogger().Error(msg);
                if (retCode == PIVAPIReturnCode.ErrorNoError)
                    retCode = PIVAPIReturnCode.ErrorUnknown;
            }

            return retCode;
        }
        // End of S10CIVProcessor protected Helper Methods
    }
}
