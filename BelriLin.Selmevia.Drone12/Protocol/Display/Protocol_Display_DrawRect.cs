/*
 * Serializes a rectangle as x, y, width and height, each a signed 16-bit value, followed by three
 * single-byte fields: pixel, fill flag and Line value. This gives an eleven-byte frame. parse and
 * ToArray must keep these seven fields in the same order, since every offset depends on the fields
 * before it.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class DrawRect : ISerializable
    {
        /// <summary>
        /// 4 × 2 + 1 + 1 + 1 = 11; if any field's width changes, this value must change with it.
        /// </summary>
        public static int size = 11;

        public Int16 x { set; get; }
        public Int16 y { set; get; }
        public Int16 width { set; get; }
        public Int16 height { set; get; }

        public Pixel pixel { set; get; }
        public bool  flagFill { set; get; }
        public Line  line  { set; get; }
        
        public int getSize()
        {
            return size;
        }

        public static DrawRect parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            DrawRect drawRect = new DrawRect();

            Extractor ext = new Extractor(bytes);

            drawRect.x = ext.getInt16();
            drawRect.y = ext.getInt16();
            drawRect.width = ext.getInt16();
            drawRect.height = ext.getInt16();

            drawRect.pixel = (Pixel)ext.getByte();
            // The fill flag sits at offset 9, between the pixel byte at offset 8 and the Line byte
            // at offset 10.
            drawRect.flagFill = ext.getBool();
            drawRect.line = (Line)ext.getByte();
            
            return drawRect;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x);
            ser.add(ref bytes, y);
            ser.add(ref bytes, width);
            ser.add(ref bytes, height);

            ser.add(ref bytes, (byte)pixel);
            ser.add(ref bytes, flagFill);
            ser.add(ref bytes, (byte)line);
            
            return bytes;
        }
    }
}
