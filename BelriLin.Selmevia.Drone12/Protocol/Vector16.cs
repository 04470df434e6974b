/*
 * Converts a three-axis signed 16-bit vector (x, y and z) to and from a 6-byte array, with parse
 * and ToArray using the same x, y, z order.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Vector16 : Communication.ISerializable
    {
        public Int16 x;
        public Int16 y;
        public Int16 z;

        public const int size = 6;

        public int getSize()
        {
            return Vector16.size;
        }

        public static Vector16 parse(byte[] dataArray)
        {
            // Lengths other than 6 return null; a null array throws when Length is read.
            if(dataArray.Length != size) return null;

            Vector16 retVal = new Vector16();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            retVal.x = extractor.getInt16();
            retVal.y = extractor.getInt16();
            retVal.z = extractor.getInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Vector16.size];
            Communication.Serializer serializer = new Communication.Serializer();

            // x takes bytes 0 and 1, y bytes 2 and 3, and z bytes 4 and 5.
            serializer.add(ref retVal, this.x);
            serializer.add(ref retVal, this.y);
            serializer.add(ref retVal, this.z);

            return retVal;
        }
    }
}
