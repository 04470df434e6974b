/*
 * Moves a 128-byte block between a byte array and the key field. parse copies the whole input into
 * the array the constructor allocated, and ToArray hands key to the serializer as one block.
 */
namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class RegistrationSymmetricKeyEncrypted : Communication.ISerializable
    {
        public byte[] key;

        public const int size = 128;

        public int getSize()
        {
            return size;
        }

        public RegistrationSymmetricKeyEncrypted()
        {
            this.key = new byte[size];
        }

        public static RegistrationSymmetricKeyEncrypted parse(byte[] dataArray)
        {
            // Exactly 128 bytes are required; null or any other length returns null.
            if(dataArray == null || dataArray.Length != size) return null;

            RegistrationSymmetricKeyEncrypted retVal = new RegistrationSymmetricKeyEncrypted();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

			// retVal.key is passed by ref with a count of 128, so the extractor can fill or
			// replace it.
			extractor.getBytes(ref retVal.key, RegistrationSymmetricKeyEncrypted.size);

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[RegistrationSymmetricKeyEncrypted.size];
            Communication.Serializer serializer = new Communication.Serializer();

			serializer.add(ref retVal, this.key);

            return retVal;
        }
    }
}
