/*
 * Exposes the current list of card readers and a dictionary of CardService objects keyed by
 * string.
 */
using CardUtility.CrossCutter;
using CardUtility.Model.Device;
using System.Collections.Generic;

namespace CardUtility.Core
{
    public interface ICardManager
    {
        List<CardReader> GetCardReaders();
        IDictionary<string, CardService> CardServices { get; }
    }
}
