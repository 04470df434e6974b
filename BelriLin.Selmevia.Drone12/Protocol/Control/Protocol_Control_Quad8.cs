/*
 * Packs roll, pitch, yaw and throttle as signed bytes into a four-byte frame, one byte per axis,
 * and parse reads them back in the order ToArray writes them.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Control
{
    public class Quad8 : ISerializable
    {
        /// <summary>
        /// With one byte per axis, each value is limited to the range -128 to 127.
        /// </summary>
        public const int size = 4;

        public sbyte roll;
        public sbyte pitch;
        public sbyte yaw;
        public sbyte throttle;

        public int getSize()
        {
            return size;
        }

        public static Quad8 parse(byte[] dataArray)
        {
            // Only a four-byte array is parsed; any other length returns null before an Extractor
            // is created.
            if (dataArray.Length != size)
                return null;

            Quad8 quad8 = new Quad8();

            Extractor extractor = new Extractor(dataArray);

            quad8.roll = extractor.getSByte();
            quad8.pitch = extractor.getSByte();
            quad8.yaw = extractor.getSByte();
            quad8.throttle = extractor.getSByte();

            return quad8;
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
