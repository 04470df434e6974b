/*
 * Asks for a kind of data by holding one DataType value, sent as a single byte and parsed back
 * from a one-byte array.
 */
using BelriLin.Communication;


namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Request : ISerializable
    {
        public DataType dataType;

        public const int size = 1;   // sizeof(DataType)

        public int getSize()
        {
            return size;
        }

        public static Request parse(byte[] dataArray)
        {
            // Any other length gives null.
            if (dataArray.Length != size)
            {
                return null;
            }

            Request request = new Request();
            Extractor extractor = new Extractor(dataArray);

            request.dataType = (DataType)extractor.getByte();

            return request;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            // The enum is narrowed to a byte, so only values from 0 to 255 travel unchanged.
            serializer.add(ref dataArray, (byte)dataType);

            return dataArray;
        }
    }
}
