/*
 * Extends the four signed-byte axis layout with a fifth byte that names a data type, giving a
 * five-byte frame. The axis values occupy bytes 0 to 3 and the data type sits in byte 4, in the
 * same order for both parse and ToArray.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Control
{
    public class Quad8AndRequestData : ISerializable
    {
        public const int size = 5;

        public sbyte roll;
        public sbyte pitch;
        public sbyte yaw;
        public sbyte throttle;

        public DataType dataType;

        public int getSize()
        {
            return size;
        }

        public static Quad8AndRequestData parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
                return null;

            Quad8AndRequestData quad8AndRequestData = new Quad8AndRequestData();

            Extractor extractor = new Extractor(dataArray);

            quad8AndRequestData.roll = extractor.getSByte();
            quad8AndRequestData.pitch = extractor.getSByte();
            quad8AndRequestData.yaw = extractor.getSByte();
            quad8AndRequestData.throttle = extractor.getSByte();

            // The byte is cast to DataType without a range check, so a value outside the enum's
            // named members is kept as it is.
            quad8AndRequestData.dataType = (DataType)extractor.getByte();

            return quad8AndRequestData;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, roll);
            serializer.add(ref dataArray, pitch);
            serializer.add(ref dataArray, yaw);
            serializer.add(ref dataArray, throttle);

            // This is written after the axes so that it lands at offset 4, which is where parse
            // reads it.
            serializer.add(ref dataArray, (byte)dataType);

            return dataArray;
        }
    }
}
