/*
 * Fixed-size records for registration unlock, information and lock messages. Each parse returns
 * null for a null array or any length but its size. Otherwise it creates a new object and copies
 * fields out of the given array through Extractor. Each ToArray builds a new array of exactly size
 * bytes and writes the same fields in the same order through Serializer, so that order is the
 * layout.
 */
using System;
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class RegistrationUnlock : ISerializable
    {
        public byte[] unlockKeyEncrypted;
        public byte[] addressTester;
        
        /// <summary>
        /// Two 16-byte arrays, so 16 + 16 = 32.
        /// </summary>
        public const int size = 32;
        public int getSize()
        {
            return size;
        }

        public RegistrationUnlock()
        {
            unlockKeyEncrypted = new byte[16];
            addressTester = new byte[16];
        }
        public static RegistrationUnlock parse(byte[] dataArray)
        {
            if (dataArray == null || dataArray.Length != size)
                return null;

            RegistrationUnlock data = new RegistrationUnlock();
            
            Extractor extractor = new Extractor(dataArray);

            // The constructor sized both target arrays to 16, so each getBytes call fills one of
            // them.
            extractor.getBytes(ref data.unlockKeyEncrypted, 16);
            extractor.getBytes(ref data.addressTester, 16);

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, unlockKeyEncrypted);
            serializer.add(ref dataArray, addressTester);
            
            return dataArray;
        }
    }
    public class RegistrationInformation : ISerializable
    {
        public byte[] address;
        public UInt16 year;
        public byte month;
        public byte key;

        public bool flagValid;

        /// <summary>
        /// A 16-byte address, a 2-byte year, and month and key at one byte each leave one byte for
        /// flagValid: 16 + 2 + 1 + 1 + 1 = 21.
        /// </summary>
        public const int size = 21;
        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// Only address needs allocating; the scalar fields start at zero and flagValid starts
        /// false.
        /// </summary>
        public RegistrationInformation()
        {
            address = new byte[16];
        }
        public static RegistrationInformation parse(byte[] dataArray)
        {
            if (dataArray == null || dataArray.Length != size)
                return null;

            RegistrationInformation data = new RegistrationInformation();

            Extractor extractor = new Extractor(dataArray);
            
            extractor.getBytes(ref data.address, 16);
            data.year  = extractor.getUInt16();
            data.month = extractor.getByte();
            data.key   = extractor.getByte();

            // The flag comes last, after the date fields, which matches the order ToArray writes.
            data.flagValid = extractor.getBool();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();
            
            serializer.add(ref dataArray, address);
            serializer.add(ref dataArray, year);
            serializer.add(ref dataArray, month);
            serializer.add(ref dataArray, key);

            serializer.add(ref dataArray, flagValid);

            return dataArray;
        }

    }
    /// <summary>
    /// A one-byte record that carries only flagLock; it has no explicit constructor, so a new
    /// instance starts with flagLock false.
    /// </summary>
    public class RegistrationInformationLock : ISerializable
    {
        public bool flagLock;

        public const int size = 1;
        public int getSize()
        {
            return size;
        }
        public static RegistrationInformationLock parse(byte[] dataArray)
        {
            if (dataArray == null || dataArray.Length != size)
                return null;

            RegistrationInformationLock data = new RegistrationInformationLock();
            Extractor extractor = new Extractor(dataArray);

            data.flagLock = extractor.getBool();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, flagLock);

            return dataArray;
        }

    }
}
