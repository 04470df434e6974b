/*
 * Packs a three-part version into one 32-bit value and maps a 16-byte update header to and from
 * bytes. It also computes a CRC over the serialized header and range-checks the header's fields.
 * Header.parse unpacks the version word through Version.parse, and ToArray packs it back with
 * getValue, so those two must stay inverse.
 */
using System;
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Update
{
    public class Version
    {
        public UInt16 build;
        public byte minor;
        public byte major;
        
        /// <summary>
        /// Splits the word by byte position: 0x01020003 gives major 1, minor 2 and build 3, which
        /// getString shows as 1.2.3.
        /// </summary>
        public static Version parse(UInt32 value)
        {
            Version data = new Version();

            data.build = (UInt16)((value & 0x0000ffff) >> (8 * 0));
            data.minor = (byte)((value & 0x00ff0000) >> (8 * 2));
            data.major = (byte)((value & 0xff000000) >> (8 * 3));

            return data;
        }
        public UInt32 getValue()
        {
            UInt32 value = (UInt32)major << 24 | (UInt32)minor << 16 | (UInt32)build;

            return value;
        }
        public string getString()
        {
            return String.Format("{0}.{1}.{2}", major, minor, build);
        }
    }

    public class Header : ISerializable
    {
        /// <summary>
        /// modelNumber 4 + version 4 + length 4 + year 2 + month 1 + day 1 = 16; static, not const.
        /// </summary>
        public static int size = 16;

        public System.ModelNumber modelNumber { get; set; }
        public Version version { get; set; }
        public uint length { get; set; }
        public UInt16 year { get; set; }
        public byte month { get; set; }
        public byte day { get; set; }

        public int getSize()
        {
            return size;
        }

        public Header()
        {
        }
        public static Header parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            Header data = new Header();
            Extractor extractor = new Extractor(bytes);

            data.modelNumber = (System.ModelNumber)extractor.getUInt32();
            data.version = Version.parse(extractor.getUInt32());
            data.length = extractor.getUInt32();

            data.year = extractor.getUInt16();
            data.month = extractor.getByte();
            data.day = extractor.getByte();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[getSize()];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (uint)modelNumber);
            // Throws NullReferenceException when version was never set, as with a Header built by
            // the parameterless constructor.
            serializer.add(ref dataArray, version.getValue());
            serializer.add(ref dataArray, length);

            serializer.add(ref dataArray, year);
            serializer.add(ref dataArray, month);
            serializer.add(ref dataArray, day);

            return dataArray;
        }

        public UInt32 calculateCRC32()
        {
            // The CRC covers the 16 bytes that ToArray produces, so it changes when any field
            // changes.
            UInt32 crc32 = CRC32.getCrc(ToArray(), 0x00);
            return crc32;
        }

        public bool checkValidHeader()
        {
            // Accepts a length from 1000 to 524288 (512 × 1024) inclusive; day is checked only
            // against 1–31, so month 2 with day 31 passes.
            if (length < 1000 || length > 512 * 1024)
                return false;

            if (year < 2000 || year > 3000)
                return false;

            if (month < 1 || month > 12)
                return false;

            if (day < 1 || day > 31)
                return false;

            return true;
        }
    }
}
