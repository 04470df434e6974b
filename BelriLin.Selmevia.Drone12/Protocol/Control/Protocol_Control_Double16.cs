/*
 * Serializes a pair of signed 16-bit values, wheel then accel, into a four-byte frame and parses
 * them back in the same order, so each value ranges from -32768 to 32767.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Control
{
    public class Double16 : ISerializable
    {
        public const int size = 4;

        public Int16 wheel;
        public Int16 accel;

        public int getSize()
        {
            return size;
        }

        public static Double16 parse(byte[] dataArray)
        {
            // Only exactly four bytes, two per value, are accepted; any other length returns null.
            if (dataArray.Length != size)
                return null;

            Double16 double16 = new Double16();

            Extractor extractor = new Extractor(dataArray);

            double16.wheel = extractor.getInt16();
            double16.accel = extractor.getInt16();

            return double16;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, wheel);
            serializer.add(ref dataArray, accel);

            return dataArray;
        }
    }
}
