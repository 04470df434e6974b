/*
 * Splits a 48-byte block into a header, a verification record and a 16-byte key. Header.size bytes
 * and then Verification.size bytes are copied out in turn and parsed by their own classes. The
 * final 16 bytes, offsets 32 to 47, become encryptionKey. The class only reads and has no ToArray.
 */
using System;
using System.Security.Cryptography;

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

            byte[] headerEncryptedData = new byte[Header.size];
            byte[] verificationEncryptedData = new byte[Verification.size];

            encrypt.encryptionKey = new byte[16];

            Array.ConstrainedCopy(dataArray, 0, headerEncryptedData, 0, Header.size);
            // The verification slice starts where the header slice ends, at offset Header.size.
            Array.ConstrainedCopy(dataArray, Header.size, verificationEncryptedData, 0, Verification.size);

            encrypt.header = Header.parse(headerEncryptedData);
            encrypt.verification = Verification.parse(verificationEncryptedData);

            // The key is copied from the fixed offset 32, not from an offset computed from the
            // part sizes.
            Array.ConstrainedCopy(dataArray, 32, encrypt.encryptionKey, 0, 16);

            return encrypt;
        }
    }
}
