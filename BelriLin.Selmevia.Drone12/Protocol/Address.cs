/*
 * Wraps a 16-byte address that is copied byte by byte to and from a 16-byte array, and can report
 * whether every byte is zero.
 */
using System;






using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Address : ISerializable
    {
        public byte[] address;

        public const int size = 16;

        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// The array is allocated here so that parse can fill it and ToArray and checkEmpty can
        /// read it without null checks.
        /// </summary>
        public Address()
        {
            this.address = new byte[size];
        }

        public static Address parse(byte[] dataArray)
        {
            // Only input of exactly 16 bytes is accepted; any other length gives null.
            if (dataArray.Length != size)
            {
                return null;
            }

            Address address = new Address();
            Extractor extractor = new Extractor(dataArray);

            for (int i = 0; i < size; i++)
            {
                address.address[i] = extractor.getByte();
            }

            return address;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            for (int i = 0; i < size; i++)
            {
                serializer.add(ref dataArray, address[i]);
            }

            return dataArray;
        }

        /// <summary>
        /// Returns true only when all 16 bytes are 0, as in a freshly constructed instance; the
        /// first non-zero byte ends the scan.
        /// </summary>
        public Boolean checkEmpty()
        {
            for (int i = 0; i < size; i++)
            {
                if (address[i] != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
