/*
 * Holds an acknowledgement of a system time, a DataType and a 16-bit CRC, and converts it to and
 * from an 11-byte array. parse reads the fields in the same order that ToArray writes them.
 */
using System;




using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Ack : ISerializable
    {
        public UInt64 systemTime;
        public DataType dataType;
        public UInt16 crc16;    // CRC16 of Request Packet

        public const int size = 11; // sizeof(UInt64) + sizeof(DataType) + sizeof(UInt16)

        public int getSize()
        {
            return size;
        }

        public static Ack parse(byte[] dataArray)
        {
            // Any array that is not exactly 11 bytes gives null rather than a partial record, so
            // callers check the result; a null array fails on the Length read.
            if (dataArray.Length != size)
            {
                return null;
            }

            Ack ack = new Ack();
            Extractor extractor = new Extractor(dataArray);

            ack.systemTime = extractor.getUInt64();
            // DataType travels as one byte, so only enum values from 0 to 255 survive the round
            // trip through this cast and the (byte) cast in ToArray.
            ack.dataType = (DataType)extractor.getByte();
            ack.crc16 = extractor.getUInt16();

            return ack;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, systemTime);
            serializer.add(ref dataArray, (byte)dataType);
            serializer.add(ref dataArray, crc16);

            return dataArray;
        }
    }
}
