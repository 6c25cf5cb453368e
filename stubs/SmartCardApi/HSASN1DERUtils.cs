// Stand-in for the outside smart-card API's HSASN1DERUtils namespace: an ASN.1 dump (handed on
// to BouncyCastle's Asn1Dump) and a reader of simple one-byte-tag DER TLV lists.
using System.Collections.Generic;
using System.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Utilities;

namespace HSASN1DERUtils
{
    public static class ASN1Decoder
    {
        public static void ConvertASN1ToStringDump(byte[] data, int length, ref string dump)
        {
            dump = Asn1Dump.DumpAsString(Asn1Object.FromByteArray(data.Take(length).ToArray()), true);
        }
    }

    public static class ASN1Utilities
    {
        /// <summary>Splits data into (tag, value) pairs; lengths may be short or long form (81, 82).</summary>
        public static void ExtractDERTLVEntries(byte[] data, int length, ref List<KeyValuePair<byte, byte[]>> entries)
        {
            entries = new List<KeyValuePair<byte, byte[]>>();
            int index = 0;
            while (index + 1 < length)
            {
                byte tag = data[index++];
                int valueLength = data[index++];
                if (valueLength > 0x80)
                {
                    int lengthBytes = valueLength & 0x7F;
                    valueLength = 0;
                    for (int i = 0; i < lengthBytes; i++)
                        valueLength = (valueLength << 8) | data[index++];
                }
                entries.Add(new KeyValuePair<byte, byte[]>(tag, data.Skip(index).Take(valueLength).ToArray()));
                index += valueLength;
            }
        }
    }
}
