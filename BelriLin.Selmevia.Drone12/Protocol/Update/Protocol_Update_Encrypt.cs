using System;
using System.Security.Cryptography;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Update
{
    public class Encrypt
    {
        public static int size = 48;

        public byte[] encryptionKey;

        public Header header { set; get; }
        public Verification verification { set; get; }

        public int getSize()
        {
            return size;
        }

        public Encrypt()
        {
        }

        public static Encrypt parse(byte[] dataArray)
        {
            if (dataArray.Length != size) return null;

            Encrypt encrypt = new Encrypt();

            Extractor ext = new Extractor(dataArray);

            byte[] headerEncryptedData = new byte[16];
            byte[] verificationEncryptedData = new byte[16];

            encrypt.encryptionKey = new byte[16];

            Array.ConstrainedCopy(dataArray, 0, headerEncryptedData, 0, 16);
            Array.ConstrainedCopy(dataArray, 16, verificationEncryptedData, 0, 16);

            encrypt.header = Header.parse(headerEncryptedData);
            encrypt.verification = Verification.parse(verificationEncryptedData);

            Array.ConstrainedCopy(dataArray, 32, encrypt.encryptionKey, 0, 16);

            return encrypt;
        }
    }
}
