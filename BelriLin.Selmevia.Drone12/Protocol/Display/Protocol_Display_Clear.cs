/*
 * Encodes a rectangular clear request as four signed 16-bit values for position and size plus one
 * pixel byte, nine bytes in all. parse and ToArray share the order x, y, width, height, pixel.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class Clear : ISerializable
    {
        /// <summary>
        /// Four Int16 fields of two bytes each plus one pixel byte: 8 + 1 = 9.
        /// </summary>
        public static int size = 9;

        public Int16 x { set; get; }
        public Int16 y { set; get; }

        public Int16 width { set; get; }
        public Int16 height { set; get; }
        public Pixel pixel { set; get; }

        public int getSize()
        {
            return size;
        }

        public static Clear parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            Clear clear = new Clear();

            Extractor ext = new Extractor(bytes);

            clear.x = ext.getInt16();
            clear.y = ext.getInt16();

            clear.width = ext.getInt16();
            clear.height = ext.getInt16();
            clear.pixel = (Pixel)ext.getByte();

            return clear;
        }

        public byte[] ToArray()
        {
            // Sizing the buffer through getSize keeps it equal to the only length parse accepts.
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x);
            ser.add(ref bytes, y);

            ser.add(ref bytes, width);
            ser.add(ref bytes, height);
            ser.add(ref bytes, (byte)pixel);

            return bytes;
        }
    }
}
