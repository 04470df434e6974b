/*
 * Maps an 80-byte registration record to and from its fields. parse fills a new object from an
 * array of exactly that length, and ToArray writes the same fields back in the same order. Both
 * methods must list the fields identically, because that order is the whole layout.
 */
using System;
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Registration : ISerializable
    {
        public byte[] encryptionKey;
        public byte[] additionalKey;
        public byte[] administratorLv1;
        public byte[] administratorLv2;
        public byte[] administratorLv3;

        public UInt16 year;
        public byte month;
        public byte key;

        public UInt32 crc32;

        /// <summary>
        /// 80 is the sum of the fields: five byte arrays of 16 + 8 + 16 + 16 + 16 = 72, then year
        /// 2, month 1, key 1 and crc32 4.
        /// </summary>
        public const int size = 80;
        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// Allocates each array at the length that parse later reads into it.
        /// </summary>
        public Registration()
        {
            encryptionKey    = new byte[16];
            additionalKey    = new byte[8];
            administratorLv1 = new byte[16];
            administratorLv2 = new byte[16];
            administratorLv3 = new byte[16];
        }
        public static Registration parse(byte[] dataArray)
        {
            // A null array, or any length other than 80, gives null rather than a partly filled
            // record.
            if (dataArray == null || dataArray.Length != size)
                return null;

            Registration data = new Registration();
            
            Extractor extractor = new Extractor(dataArray);
            
            extractor.getBytes(ref data.encryptionKey, 16);
            extractor.getBytes(ref data.additionalKey, 8);
            extractor.getBytes(ref data.administratorLv1, 16);
            extractor.getBytes(ref data.administratorLv2, 16);
            extractor.getBytes(ref data.administratorLv3, 16);
            
            data.year  = extractor.getUInt16();
            data.month = extractor.getByte();
            data.key   = extractor.getByte();

            data.crc32 = extractor.getUInt32();
            
            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, encryptionKey);
            serializer.add(ref dataArray, additionalKey);
            serializer.add(ref dataArray, administratorLv1);
            serializer.add(ref dataArray, administratorLv2);
            serializer.add(ref dataArray, administratorLv3);

            serializer.add(ref dataArray, year);
            serializer.add(ref dataArray, month);
            serializer.add(ref dataArray, key);

            serializer.add(ref dataArray, crc32);
            
            return dataArray;
        }

    }
}
