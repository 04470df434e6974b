/*
 * Holds two unsigned 32-bit values, crc32Header and crc32Body, followed by an 8-byte additional
 * key, in a 16-byte frame. The constructor allocates the key buffer so that parse can fill it byte
 * by byte. ToArray writes the same fields in the same order.
 */
using System.Security.Cryptography;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Update
{
    public class Verification : ISerializable
    {
        public const int sizeKey = 8;

        private uint _crc32Header;
        public uint crc32Header { set { _crc32Header = value; } get { return _crc32Header; } }

        private uint _crc32Body;
        public uint crc32Body { set { _crc32Body = value; } get { return _crc32Body; } }

        private byte[] _additionalKey;
        public byte[] additionalKey { set { _additionalKey = value; } get { return _additionalKey; } }

        /// <summary>
        /// 4 + 4 + sizeKey (8) = 16.
        /// </summary>
        public static int size = 16;
        public int getSize()
        {
            return size;
        }

        public Verification()
        {
            additionalKey = new byte[sizeKey];
        }

        public static Verification parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            Verification verification = new Verification();

            Extractor ext = new Extractor(bytes);

            verification.crc32Header = ext.getUInt32();
            verification.crc32Body = ext.getUInt32();
            // Reads exactly sizeKey bytes, at offsets 8 to 15, into the array the constructor
            // preallocated.
            for (int ii = 0; ii < sizeKey; ii++) verification.additionalKey[ii] = ext.getByte();

            return verification;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, crc32Header);
            ser.add(ref bytes, crc32Body);
            // Writes sizeKey bytes, so if additionalKey is replaced through its setter, the new
            // array must hold at least eight bytes.
            for (int ii = 0; ii < sizeKey; ii++) ser.add(ref bytes, additionalKey[ii]);

            return bytes;
        }
    }
}
