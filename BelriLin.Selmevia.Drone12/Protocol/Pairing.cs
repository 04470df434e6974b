/*
 * Holds pairing settings: three 16-bit address words, a scramble byte and four channel bytes. They
 * are packed into an 11-byte array and parsed back in that order.
 */
using System;



using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Pairing : ISerializable
    {
        public UInt16[] address;
        public byte scramble;
        public byte[] channelArray;

        /// <summary>
        /// 3 × 2 bytes of address, 1 scramble byte and 4 channel bytes: 6 + 1 + 4 = 11.
        /// </summary>
        public const int size = 11;

        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// The arrays are sized here to the 3 and 4 entries that parse and ToArray index directly;
        /// the explicit zeroing matches the defaults that new arrays already have.
        /// </summary>
        public Pairing()
        {
            address = new ushort[3];
            channelArray = new byte[4];

            address[0] = 0;
            address[1] = 0;
            address[2] = 0;
            channelArray[0] = 0;
            channelArray[1] = 0;
            channelArray[2] = 0;
            channelArray[3] = 0;
            scramble = 0;
        }

        public static Pairing parse(byte[] dataArray)
        {
            // Input must be exactly 11 bytes, otherwise null is returned.
            if (dataArray.Length != size)
            {
                return null;
            }

            Pairing pairing = new Pairing();
            Extractor extractor = new Extractor(dataArray);

            pairing.address[0] = extractor.getUInt16();
            pairing.address[1] = extractor.getUInt16();
            pairing.address[2] = extractor.getUInt16();
            pairing.scramble = extractor.getByte();
            pairing.channelArray[0] = extractor.getByte();
            pairing.channelArray[1] = extractor.getByte();
            pairing.channelArray[2] = extractor.getByte();
            pairing.channelArray[3] = extractor.getByte();

            return pairing;
        }

        public byte[] ToArray()
        {
            // If address has been replaced with null, or either array with one of the wrong
            // length, the method returns null instead of writing a short packet, so callers check
            // the result.
            if (address == null || address.Length != 3 || channelArray.Length != 4)
            {
                return null;
            }
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, address[0]);
            serializer.add(ref dataArray, address[1]);
            serializer.add(ref dataArray, address[2]);
            serializer.add(ref dataArray, scramble);
            serializer.add(ref dataArray, channelArray[0]);
            serializer.add(ref dataArray, channelArray[1]);
            serializer.add(ref dataArray, channelArray[2]);
            serializer.add(ref dataArray, channelArray[3]);

            return dataArray;
        }
    }
}
