/*
 * Wraps one 32-bit float weight as a 4-byte payload. parse returns null unless the array is
 * exactly 4 bytes long, and ToArray writes the float into a new 4-byte array.
 */
namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Weight : Communication.ISerializable
    {
        public float weight { get; set; }

        public const int size = 4;

        public int getSize()
        {
            return size;
        }

        public Weight()
        {
        }

        public static Weight parse(byte[] bytes)
        {
            if (bytes.Length != Weight.size ) return null;

            Weight retVal = new Weight();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // Reads the single float that makes up the whole payload.
            retVal.weight = extractor.getFloat32();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Weight.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.weight);

            return retVal;
        }
    }
}
