/*
 * Wraps one signed 32-bit count as a 4-byte payload. parse returns null for a null array or any
 * other length, and ToArray writes the count into a new 4-byte array.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class RegistrationCount : Communication.ISerializable
    {
        public Int32 count;

        public const int size = 4;

        public int getSize()
        {
            return size;
        }

        public static RegistrationCount parse(byte[] dataArray)
        {
            if(dataArray == null || dataArray.Length != size) return null;

            RegistrationCount retVal = new RegistrationCount();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            // The whole payload is this one field, so the exact-length check is what bounds the
            // read.
            retVal.count = extractor.getInt32();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[RegistrationCount.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.count);

            return retVal;
        }
    }
}
