/*
 * Carries a modulus and an exponent as two signed 64-bit integers in a 16-byte array, modulus
 * first; parse returns null for a null array or any other length.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class RegistrationRsaPublicKey : Communication.ISerializable
    {
        public Int64 modulus;
		public Int64 exponent;

        public const int size = 16;

        public int getSize()
        {
            return size;
        }

        public static RegistrationRsaPublicKey parse(byte[] dataArray)
        {
            if(dataArray == null || dataArray.Length != size) return null;

            RegistrationRsaPublicKey retVal = new RegistrationRsaPublicKey();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            retVal.modulus = extractor.getInt64();
			retVal.exponent = extractor.getInt64();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[RegistrationRsaPublicKey.size];
            Communication.Serializer serializer = new Communication.Serializer();

            // Same order as parse: bytes 0 to 7 hold the modulus and bytes 8 to 15 the exponent.
            serializer.add(ref retVal, this.modulus);
			serializer.add(ref retVal, this.exponent);

            return retVal;
        }
    }
}
