/*
 * Serializes a circle as x, y and radius, each a signed 16-bit value, followed by a pixel byte and
 * a fill flag, giving an eight-byte frame that parse reads in the order ToArray writes it.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class DrawCircle : ISerializable
    {
        /// <summary>
        /// Three Int16 fields (6 bytes) plus the pixel byte and the fill flag make 8, so the flag
        /// takes exactly one byte in the frame.
        /// </summary>
        public static int size = 8;

        public Int16 x { set; get; }
        public Int16 y { set; get; }
        public Int16 radius { set; get; }

        public Pixel pixel { set; get; }
        public bool  flagFill { set; get; }

        public int getSize()
        {
            return size;
        }

        public static DrawCircle parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            DrawCircle drawCircle = new DrawCircle();

            Extractor ext = new Extractor(bytes);

            drawCircle.x = ext.getInt16();
            drawCircle.y = ext.getInt16();
            drawCircle.radius = ext.getInt16();

            drawCircle.pixel = (Pixel)ext.getByte();
            // The flag is read last, at offset 7, after the pixel byte; ToArray writes it in the
            // same final position.
            drawCircle.flagFill = ext.getBool();

            return drawCircle;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x);
            ser.add(ref bytes, y);
            ser.add(ref bytes, radius);
            ser.add(ref bytes, (byte)pixel);
            ser.add(ref bytes, flagFill);

            return bytes;
        }
    }
}
