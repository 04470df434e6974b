/*
 * Serializes a rectangular region as four signed 16-bit values, x, y, width and height, into an
 * eight-byte frame with no further fields, and parses it back in the same order.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class Invert : ISerializable
    {
        public static int size = 8;

        public Int16 x { set; get; }
        public Int16 y { set; get; }
        public Int16 width { set; get; }
        public Int16 height { set; get; }

        public int getSize()
        {
            return size;
        }

        public static Invert parse(byte[] bytes)
        {
            // Exactly 4 × 2 = 8 bytes are accepted; any other length returns null before any field
            // is read.
            if (bytes.Length != size) return null;

            Invert invert = new Invert();

            Extractor ext = new Extractor(bytes);

            invert.x = ext.getInt16();
            invert.y = ext.getInt16();
            invert.width = ext.getInt16();
            invert.height = ext.getInt16();

            return invert;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x);
            ser.add(ref bytes, y);
            ser.add(ref bytes, width);
            ser.add(ref bytes, height);

            return bytes;
        }
    }
}
