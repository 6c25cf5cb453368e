/*
 * Exposes six PIV operations (authenticator change and unblock, container move, key zeroization,
 * APDU exchange and logger setup) by forwarding each one, with its arguments unchanged, to the
 * matching On-prefixed handler reached through the IdemiaCIVAPIWrapperDelegateContract view of
 * this same object. No state is kept here, and each result code is returned exactly as the handler
 * gives it.
 */
using HSPIVAPIWrapper;
using HSPIVCIVIdemia;

namespace HSS10CIVProcessor
{
    public class S10CIVAPIWrapper : IdemiaCIVAPIWrapperCore, IdemiaCIVAPIWrapper, IPIVAPIWrapper
    {
    #region IPIVAPIWrapper

        public PIVAPIReturnCode ChangeAuthenticator(uint hCardHandle, byte[] pAuthenticators, uint authLength, byte[] newPinData, uint newPinDataLength)
        {
            return ((IdemiaCIVAPIWrapperDelegateContract)this).OnPIVChangeAuthenticator(hCardHandle, pAuthenticators, authLength, newPinData, newPinDataLength);
        }

        public PIVAPIReturnCode UnblockAuthenticator(uint hCardHandle, PIVPinType pinReference,
                                                        byte[] pAuthenticators, uint authLength,
                                                        byte[] newPinData, uint newPinDataLength)
        {
            return ((IdemiaCIVAPIWrapperDelegateContract)this).OnPIVUnblockAuthenticator(hCardHandle, pinReference, pAuthenticators, authLength, newPinData, newPinDataLength);
        }

        public PIVAPIReturnCode MoveContainer(uint hCardHandle, CIVKeyType keyReferenceSource, CIVKeyType keyReferenceTarget, bool moveAssociatedCertificate)
        {
            return ((IdemiaCIVAPIWrapperDelegateContract)this).OnPIVMoveContainer(hCardHandle, keyReferenceSource, keyReferenceTarget, moveAssociatedCertificate);
        }

        public PIVAPIReturnCode KeyZeroization(uint hCardHandle, CIVKeyType keyReference)
        {
            return ((IdemiaCIVAPIWrapperDelegateContract)this).OnPIVKeyZeroization(hCardHandle, keyReference);
        }

        /// <summary>
        /// pData and pDataLength are passed by ref so that the handler can replace the response
        /// buffer and its length for the caller. useSM is false when the caller omits it and is
        /// passed on as given.
        /// </summary>
        public PIVAPIReturnCode SendApdu(uint hCardHandle, byte[] pCommandAPDU, uint commandAPDULength, ref byte[] pData, ref uint pDataLength, bool useSM = false)
        {
            return ((IdemiaCIVAPIWrapperDelegateContract)this).OnPIVSendApdu(hCardHandle, pCommandAPDU, commandAPDULength, ref pData, ref pDataLength, useSM);
        }

        public PIVAPIReturnCode InitializeLogger(IdemiaLoggingSeverity severity, string logPath)
        {
            return ((IdemiaCIVAPIWrapperDelegateContract)this).OnPIVInitializeLogger(severity, logPath);
        }

        #endregion
    }
}
