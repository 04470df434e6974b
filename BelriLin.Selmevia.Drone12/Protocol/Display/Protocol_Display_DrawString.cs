/*
 * Encodes a text draw request as a six-byte header followed by the message. The header holds x and
 * y as signed 16-bit values, then font and pixel bytes. The text has no length field, so parse
 * takes every byte after the header as ASCII message text.
 */
using System;
using System.Text;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class DrawString : ISerializable
    {
        public static int size = 6;

        public Int16 x { set; get; }
        public Int16 y { set; get; }

        public Font  font { set; get; }
        public Pixel pixel { set; get; }

        public string message { set; get; }

        public int getSize()
        {
            return size;
        }

        public int getLengthAll()
        {
            // A null or empty message counts as the header alone, six bytes; otherwise the result
            // is the header plus the character count, so "Hi" gives 8.
            if (message == null || message.Length == 0) return getSize();

            return getSize() + message.Length;
        }

        public static DrawString parse(byte[] bytes)
        {
            // At least one message byte is required, so a six-byte header on its own returns null.
            if (bytes.Length <= size) return null;

            DrawString drawString = new DrawString();

            Extractor ext = new Extractor(bytes);

            drawString.x = ext.getInt16();
            drawString.y = ext.getInt16();

            drawString.font = (Font)ext.getByte();
            drawString.pixel = (Pixel)ext.getByte();
            // Decodes the tail from offset 6 to the end of the array as ASCII.
            drawString.message = Encoding.ASCII.GetString(bytes, size, bytes.Length - size);

            return drawString;
        }

        public byte[] ToArray()
        {
            // A null or empty message produces null instead of a header-only frame, so callers
            // must handle a null result.
            if (message == null || message.Length == 0) return null;

            // The buffer is sized as the header plus one byte per character of the message.
            byte[] bytes = new byte[getSize() + message.Length];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x);
            ser.add(ref bytes, y);

            ser.add(ref bytes, (byte)font);
            ser.add(ref bytes, (byte)pixel);

            ser.add(ref bytes, message);

            return bytes;
        }
    }
}
