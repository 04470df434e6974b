/*
 * Packs four signed 16-bit axis values, roll, pitch, yaw and throttle, into an eight-byte frame
 * and reads them back in the same order.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Control
{
    public class Quad16 : ISerializable
    {
        /// <summary>
        /// Four fields of two bytes each, 4 × 2 = 8; each field's offset is twice its position in
        /// the order above.
        /// </summary>
        public const int size = 8;

        public Int16 roll;
        public Int16 pitch;
        public Int16 yaw;
        public Int16 throttle;

        public int getSize()
        {
            return size;
        }

        public static Quad16 parse(byte[] dataArray)
        {
            // Any length other than eight yields null, and no partially filled object is returned.
            if (dataArray.Length != size)
                return null;

            Quad16 quad16 = new Quad16();

            Extractor extractor = new Extractor(dataArray);

            quad16.roll = extractor.getInt16();
            quad16.pitch = extractor.getInt16();
            quad16.yaw = extractor.getInt16();
            quad16.throttle = extractor.getInt16();

            return quad16;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, roll);
            serializer.add(ref dataArray, pitch);
            serializer.add(ref dataArray, yaw);
            serializer.add(ref dataArray, throttle);

            return dataArray;
        }
    }
}
