/*
 * Wraps one unsigned 32-bit baud rate as a 4-byte payload. parse returns null for other lengths,
 * and ToArray writes the value into a new 4-byte array.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class BaudRate : Communication.ISerializable
    {
        public UInt32 baudRate { get; set; }

        public const int size = 4;

        public int getSize()
        {
            return size;
        }

        public BaudRate()
        {
        }

        public static BaudRate parse(byte[] bytes)
        {
            if (bytes.Length != BaudRate.size ) return null;

            BaudRate retVal = new BaudRate();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // All four bytes go into this one field, so the length check above is what keeps the
            // read in range.
            retVal.baudRate = extractor.getUInt32();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[BaudRate.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.baudRate);

            return retVal;
        }
    }
}
