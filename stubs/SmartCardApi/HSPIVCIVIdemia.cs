// Stand-in for the outside smart-card API's CIV wrapper core (HSPIVCIVIdemia): the card calls the
// CIV library adds to the PIV ones, passed to the simulated CIV card (SimulatedCivCard.cs).
using System;
using HSPIVAPIWrapper;
using HSPIVCIVUtils;

namespace HSPIVCIVIdemia
{
    public enum IdemiaLoggingSeverity
    {
        Error,
        Warning,
        Information,
        Debug
    }

    public interface IdemiaCIVAPIWrapper
    {
        PIVAPIReturnCode InitializeLogger(IdemiaLoggingSeverity severity, string logPath);
    }

    /// <summary>The calls a CIV wrapper hands on to the library.</summary>
    public interface IdemiaCIVAPIWrapperDelegateContract
    {
        PIVAPIReturnCode OnPIVChangeAuthenticator(uint hCardHandle, byte[] pAuthenticators, uint authLength, byte[] newPinData, uint newPinDataLength);
        PIVAPIReturnCode OnPIVUnblockAuthenticator(uint hCardHandle, PIVPinType pinReference, byte[] pAuthenticators, uint authLength, byte[] newPinData, uint newPinDataLength);
        PIVAPIReturnCode OnPIVMoveContainer(uint hCardHandle, CIVKeyType keyReferenceSource, CIVKeyType keyReferenceTarget, bool moveAssociatedCertificate);
        PIVAPIReturnCode OnPIVKeyZeroization(uint hCardHandle, CIVKeyType keyReference);
        PIVAPIReturnCode OnPIVSendApdu(uint hCardHandle, byte[] pCommandAPDU, uint commandAPDULength, ref byte[] pData, ref uint pDataLength, bool useSM);
        PIVAPIReturnCode OnPIVInitializeLogger(IdemiaLoggingSeverity severity, string logPath);
    }

    public class IdemiaCIVAPIWrapperCore : PIVAPIWrapper, IdemiaCIVAPIWrapperDelegateContract
    {
        PIVAPIReturnCode IdemiaCIVAPIWrapperDelegateContract.OnPIVChangeAuthenticator(uint hCardHandle, byte[] pAuthenticators, uint authLength, byte[] newPinData, uint newPinDataLength)
        {
            return OnCard(hCardHandle, card => card.ChangePin(pAuthenticators, newPinData));
        }

        PIVAPIReturnCode IdemiaCIVAPIWrapperDelegateContract.OnPIVUnblockAuthenticator(uint hCardHandle, PIVPinType pinReference, byte[] pAuthenticators, uint authLength, byte[] newPinData, uint newPinDataLength)
        {
            return OnCard(hCardHandle, card => card.UnblockPin(pinReference, newPinData));
        }

        PIVAPIReturnCode IdemiaCIVAPIWrapperDelegateContract.OnPIVMoveContainer(uint hCardHandle, CIVKeyType keyReferenceSource, CIVKeyType keyReferenceTarget, bool moveAssociatedCertificate)
        {
            return OnCard(hCardHandle, card => card.MoveKey(keyReferenceSource, keyReferenceTarget, moveAssociatedCertificate));
        }

        PIVAPIReturnCode IdemiaCIVAPIWrapperDelegateContract.OnPIVKeyZeroization(uint hCardHandle, CIVKeyType keyReference)
        {
            return OnCard(hCardHandle, card => card.ZeroizeKey(keyReference));
        }

        /// <summary>The response, status word last, goes into pData.</summary>
        PIVAPIReturnCode IdemiaCIVAPIWrapperDelegateContract.OnPIVSendApdu(uint hCardHandle, byte[] pCommandAPDU, uint commandAPDULength, ref byte[] pData, ref uint pDataLength, bool useSM)
        {
            var command = new byte[commandAPDULength];
            Array.Copy(pCommandAPDU, command, commandAPDULength);
            var returnCode = Transmit(hCardHandle, command, out byte[] response);
            return returnCode == PIVAPIReturnCode.ErrorNoError ? CopyOut(response, pData, ref pDataLength) : returnCode;
        }

        /// <summary>The simulated library keeps no log of its own.</summary>
        PIVAPIReturnCode IdemiaCIVAPIWrapperDelegateContract.OnPIVInitializeLogger(IdemiaLoggingSeverity severity, string logPath)
        {
            return PIVAPIReturnCode.ErrorNoError;
        }
    }
}
