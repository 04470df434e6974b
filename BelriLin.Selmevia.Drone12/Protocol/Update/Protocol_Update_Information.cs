/*
 * Encodes update information as a mode byte, a 32-bit model number, a 32-bit packed version, a
 * 16-bit year and one byte each for month and day, in a 13-byte frame. The version goes through
 * Version.parse on read and Version.getValue on write, so both must agree on the packed form.
 * GetDeviceType derives a device type from the model number.
 */
using System;

using BelriLin.Communication;

using BelriLin.Selmevia.Drone12.Protocol.System;

namespace BelriLin.Selmevia.Drone12.Protocol.Update
{
    public class Information : ISerializable
    {
        /// <summary>
        /// The field widths add up as 1 + 4 + 4 + 2 + 1 + 1 = 13.
        /// </summary>
        public static int size = 13;

        public ModeUpdate modeUpdate { set; get; }
        public ModelNumber modelNumber { set; get; }
        public Version version { set; get; }
        public ushort year { set; get; }
        public byte month { set; get; }
        public byte day { set; get; }

        public int getSize()
        {
            return size;
        }

        public Information()
        {
        }

        public static Information parse(byte[] dataArray)
        {
            if (dataArray.Length != size) return null;

            Information information = new Information();

            Extractor ext = new Extractor(dataArray);

            information.modeUpdate = (ModeUpdate)ext.getByte();
            information.modelNumber = (ModelNumber)ext.getUInt32();
            // The raw 32-bit value is handed to Version.parse rather than stored directly.
            information.version = Version.parse(ext.getUInt32());
            information.year = ext.getUInt16();
            information.month = ext.getByte();
            information.day = ext.getByte();

            return information;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[getSize()];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)modeUpdate);
            serializer.add(ref dataArray, (uint)modelNumber);
            // version must be set before ToArray is called, since getValue is called on it
            // directly.
            serializer.add(ref dataArray, version.getValue());
            serializer.add(ref dataArray, year);
            serializer.add(ref dataArray, month);
            serializer.add(ref dataArray, day);

            return dataArray;
        }

        public DeviceType GetDeviceType()
        {
            // Takes bits 8 to 15 of the model number. For 0x00001234, (0x1234 >> 8) & 0xff gives
            // 0x12.
            return (DeviceType)(((int)modelNumber >> 8) & 0xff);
        }
    }
}
