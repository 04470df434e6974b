/*
 * Packs a model number, a 16-byte address and a year/month/day date into a 24-byte array and back,
 * and reports whether the address is all zeros. parse and ToArray walk the same field order, so a
 * change to one needs the same change in the other.
 */
using System;



using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class AddressInjection : ISerializable
    {
        public System.ModelNumber modelNumber { get; set; }

        public byte[] address;

        public UInt16 year { get; set; }
        public byte month { get; set; }
        public byte day { get; set; }

        /// <summary>
        /// 4 bytes of model number, 16 of address, 2 of year and 1 each of month and day: 4 + 16 +
        /// 2 + 1 + 1 = 24.
        /// </summary>
        public const int size = 24;

        public int getSize()
        {
            return size;
        }
        public AddressInjection()
        {
            // The address length 16 is repeated as a literal in parse, ToArray and checkEmpty, so
            // all four places must agree.
            address = new byte[16];
        }

        public static AddressInjection parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
            {
                return null;
            }

            AddressInjection address = new AddressInjection();
            Extractor extractor = new Extractor(dataArray);

            // Any 32-bit value is cast to the enum as it is, including values the enum does not
            // name.
            address.modelNumber = (System.ModelNumber)extractor.getUInt32();
            for (int i = 0; i < 16; i++)
            {
                address.address[i] = extractor.getByte();
            }
            address.year = extractor.getUInt16();
            address.month = extractor.getByte();
            address.day = extractor.getByte();

            return address;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (UInt32)modelNumber);
            for (int i = 0; i < 16; i++)
            {
                serializer.add(ref dataArray, address[i]);
            }
            serializer.add(ref dataArray, year);
            serializer.add(ref dataArray, month);
            serializer.add(ref dataArray, day);

            return dataArray;
        }

        /// <summary>
        /// True only when all 16 address bytes are zero; the model number and the date are not
        /// looked at.
        /// </summary>
        public bool checkEmpty()
        {
            for(int i=0;i<16;i++)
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
