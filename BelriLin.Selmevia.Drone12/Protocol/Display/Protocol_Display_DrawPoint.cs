/*
 * Encodes a single point as signed 16-bit x and y values plus a pixel byte, five bytes in total,
 * and parses it back in the same order.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class DrawPoint : ISerializable
    {
        public static int size = 5;

        public Int16 x { set; get; }
        public Int16 y { set; get; }

        public Pixel pixel { set; get; }

        public int getSize()
        {
            return size;
        }

        public static DrawPoint parse(byte[] bytes)
        {
            // The frame is 2 + 2 + 1 = 5 bytes, and any other array length returns null.
            if (bytes.Length != size) return null;

            DrawPoint drawPoint = new DrawPoint();

            Extractor ext = new Extractor(bytes);

            drawPoint.x = ext.getInt16();
            drawPoint.y = ext.getInt16();

            drawPoint.pixel = (Pixel)ext.getByte();

            return drawPoint;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x);
            ser.add(ref bytes, y);

            ser.add(ref bytes, (byte)pixel);

            return bytes;
        }
    }
}
