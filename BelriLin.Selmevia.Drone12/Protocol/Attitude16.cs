/*
 * Packs three signed 16-bit values named roll, pitch and yaw into a 6-byte array and back; parse
 * and ToArray use the same field order, so a round trip restores the values.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Attitude16 : Communication.ISerializable
    {
        public Int16 roll;
        public Int16 pitch;
        public Int16 yaw;

        public const int size = 6;

        public int getSize()
        {
            return size;
        }

        public static Attitude16 parse(byte[] dataArray)
        {
            // A null array throws when Length is read; any length other than 6 returns null
            // instead of a partial read.
            if(dataArray.Length != size) return null;

            Attitude16 retVal = new Attitude16();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            retVal.roll = extractor.getInt16();
            retVal.pitch = extractor.getInt16();
            retVal.yaw = extractor.getInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Attitude16.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.roll);
            serializer.add(ref retVal, this.pitch);
            serializer.add(ref retVal, this.yaw);

            return retVal;
        }
    }
}
