/*
 * Sets the reader information a view shows from ReaderDetails, or clears it.
 */
using CardUtility.Model;

namespace CardUtility.Core
{
    public interface ICardReaderDetailsControl
    {
        void SetActiveReaderInfo(ReaderDetails readerDetails);

        void ClearActiveReaderInfo();
    }
}
