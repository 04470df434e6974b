/*
 * Converts six signed 16-bit readings, three accelerometer axes then three gyro axes, to and from
 * a 12-byte array (6 × 2 bytes). parse returns null unless the length is exactly 12. Both
 * directions follow the same field order, so reordering the fields in one method breaks the other.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    /// <summary>
    /// Has the same getSize, parse and ToArray shape as the other payload classes but does not
    /// declare Communication.ISerializable.
    /// </summary>
    public class Bias
    {
        public Int16 accelX;
        public Int16 accelY;
        public Int16 accelZ;
        public Int16 gyroRoll;
        public Int16 gyroPitch;
        public Int16 gyroYaw;

        public const int size = 12;

        public int getSize()
        {
            return size;
        }

        public static Bias parse(byte[] dataArray)
        {
            if(dataArray.Length != size) return null;

            Bias retVal = new Bias();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            retVal.accelX = extractor.getInt16();
            retVal.accelY = extractor.getInt16();
            retVal.accelZ = extractor.getInt16();
            retVal.gyroRoll = extractor.getInt16();
            retVal.gyroPitch = extractor.getInt16();
            retVal.gyroYaw = extractor.getInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Bias.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.accelX);
            serializer.add(ref retVal, this.accelY);
            serializer.add(ref retVal, this.accelZ);
            serializer.add(ref retVal, this.gyroRoll);
            serializer.add(ref retVal, this.gyroPitch);
            serializer.add(ref retVal, this.gyroYaw);

            return retVal;
        }
    }
}
