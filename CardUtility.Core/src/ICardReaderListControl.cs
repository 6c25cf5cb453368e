/*
 * Receives the full current reader list as a List of CardReader.
 */
using CardUtility.Model.Device;
using System.Collections.Generic;

namespace CardUtility.Core
{
    public interface ICardReaderListControl
    {
        void UpdateReaderList(List<CardReader> readers);
    }
}
