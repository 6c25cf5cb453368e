using HSWinSCard;

namespace CardUtility.Model.Device
{
    public class CardReader
    {
        /// <summary>
        /// Wraps the attributes as given; Name and CardReaderType read through them on each access,
        /// so a null argument fails there rather than here.
        /// </summary>
        public CardReader(SCardReaderAttribs attributes)
        {
            Attributes = attributes;
        }

        public string Name => Attributes.CardReaderName;

        /// <summary>
        /// Casts the reader type ID into the enum, so a value with no matching member still
        /// converts without error.
        /// </summary>
        public SCardReaderType CardReaderType => (SCardReaderType)Attributes.CrdRdrTypeID;

        public bool HasCard { get; set; }

        public SCardReaderAttribs Attributes { get; private set; }
    }
}
