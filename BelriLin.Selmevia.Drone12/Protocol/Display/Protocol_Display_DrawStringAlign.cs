/*
 * Encodes aligned text as a nine-byte header followed by the message as ASCII. The header holds
 * xStart, xEnd and y as signed 16-bit values, then align, font and pixel bytes. The message has no
 * length prefix, so parse treats all bytes after offset 9 as text, and ToArray sizes its buffer
 * from the message's character count.
 */
using System;
using System.Text;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class DrawStringAlign : ISerializable
    {
        /// <summary>
        /// Three Int16 fields (6 bytes) plus three enum bytes make 9.
        /// </summary>
        public static int size = 9;
        
        public Int16 xStart { set; get; }
        public Int16 xEnd { set; get; }
        public Int16 y { set; get; }

        public Align align { set; get; }
        public Font  font { set; get; }
        public Pixel pixel { set; get; }

        public string message { set; get; }

        public int getSize()
        {
            return size;
        }

        public int getLengthAll()
        {
            // Null or empty text gives just the header, 9 bytes; "OK" gives 11.
            if (message == null || message.Length == 0) return getSize();

            return getSize() + message.Length;
        }

        public static DrawStringAlign parse(byte[] bytes)
        {
            // At least one message byte is needed, so a bare nine-byte header returns null.
            if (bytes.Length <= size) return null;

            DrawStringAlign drawStringAlign = new DrawStringAlign();

            Extractor ext = new Extractor(bytes);

            drawStringAlign.xStart = ext.getInt16();
            drawStringAlign.xEnd = ext.getInt16();
            drawStringAlign.y = ext.getInt16();

            drawStringAlign.align = (Align)ext.getByte();
            drawStringAlign.font = (Font)ext.getByte();
            drawStringAlign.pixel = (Pixel)ext.getByte();
            drawStringAlign.message = Encoding.ASCII.GetString(bytes, size, bytes.Length - size);

            return drawStringAlign;
        }

        public byte[] ToArray()
        {
            // No frame is built for a null or empty message; null is returned instead.
            if (message == null || message.Length == 0) return null;

            byte[] bytes = new byte[getSize() + message.Length];

            Serializer ser = new Serializer();

            ser.add(ref bytes, xStart);
            ser.add(ref bytes, xEnd);
            ser.add(ref bytes, y);
            ser.add(ref bytes, (byte)align);
            ser.add(ref bytes, (byte)font);
            ser.add(ref bytes, (byte)pixel);
            ser.add(ref bytes, message);

            return bytes;
        }
    }
}
