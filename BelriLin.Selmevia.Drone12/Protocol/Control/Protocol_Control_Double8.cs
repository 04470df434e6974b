/*
 * Uses the same two-field layout as the 16-bit pair but with signed bytes, so wheel and accel each
 * take one byte of a two-byte frame.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Control
{
    public class Double8 : ISerializable
    {
        public const int size = 2;

        public sbyte wheel;
        public sbyte accel;

        public int getSize()
        {
            return size;
        }

        public static Double8 parse(byte[] dataArray)
        {
            // A length other than two returns null; because both fields are signed bytes, each
            // value ranges from -128 to 127.
            if (dataArray.Length != size)
                return null;

            Double8 double8 = new Double8();

            Extractor extractor = new Extractor(dataArray);

            double8.wheel = extractor.getSByte();
            double8.accel = extractor.getSByte();

            return double8;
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
