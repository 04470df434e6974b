/*
 * Serializes a line from (x1, y1) to (x2, y2) as four signed 16-bit values followed by a pixel
 * byte and a Line byte, ten bytes in all. parse reads the fields in the order ToArray writes them.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class DrawLine : ISerializable
    {
        /// <summary>
        /// Four Int16 endpoint values (8 bytes) plus one pixel byte and one Line byte make 10.
        /// </summary>
        public static int size = 10;

        public Int16 x1 { set; get; }
        public Int16 y1 { set; get; }
        public Int16 x2 { set; get; }
        public Int16 y2 { set; get; }
        
        public Pixel pixel { set; get; }
        public Line  line  { set; get; }
        
        public int getSize()
        {
            return size;
        }

        public static DrawLine parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            DrawLine drawLine = new DrawLine();

            Extractor ext = new Extractor(bytes);

            drawLine.x1 = ext.getInt16();
            drawLine.y1 = ext.getInt16();
            drawLine.x2 = ext.getInt16();
            drawLine.y2 = ext.getInt16();
            
            drawLine.pixel = (Pixel)ext.getByte();
            // Both enum bytes are cast without a range check, so unnamed values pass through
            // unchanged; the Line byte sits at the last offset, 9.
            drawLine.line  = (Line)ext.getByte();
            
            return drawLine;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x1);
            ser.add(ref bytes, y1);
            ser.add(ref bytes, x2);
            ser.add(ref bytes, y2);

            ser.add(ref bytes, (byte)pixel);
            ser.add(ref bytes, (byte)line);
            
            return bytes;
        }
    }
}
