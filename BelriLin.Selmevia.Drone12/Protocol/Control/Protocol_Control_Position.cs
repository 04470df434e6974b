/*
 * Carries a position target as four 32-bit floats followed by two signed 16-bit values, in a fixed
 * 20-byte frame. parse and ToArray walk the fields in identical order: x, y, z, velocity, heading,
 * rotationalVelocity. Reordering a field in one method but not the other would misread every value
 * after it.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Control
{
    public class Position : ISerializable
    {
        /// <summary>
        /// Four floats of four bytes each plus two Int16 values of two bytes each: 16 + 4 = 20.
        /// </summary>
        public const int size = 20;

        public float x;
        public float y;
        public float z;
        public float velocity;
        public Int16 heading;
        public Int16 rotationalVelocity;

        public int getSize()
        {
            return size;
        }

        public static Position parse(byte[] dataArray)
        {
            // Short or long arrays return null, so nothing is read past the end and extra bytes
            // are never silently ignored.
            if (dataArray.Length != size)
                return null;

            Position position = new Position();

            Extractor extractor = new Extractor(dataArray);

            position.x = extractor.getFloat32();
            position.y = extractor.getFloat32();
            position.z = extractor.getFloat32();
            position.velocity = extractor.getFloat32();
            position.heading = extractor.getInt16();
            position.rotationalVelocity = extractor.getInt16();

            return position;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, x);
            serializer.add(ref dataArray, y);
            serializer.add(ref dataArray, z);
            serializer.add(ref dataArray, velocity);
            serializer.add(ref dataArray, heading);
            serializer.add(ref dataArray, rotationalVelocity);

            return dataArray;
        }
    }
}
