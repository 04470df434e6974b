/*
 * Sends an image region as an eight-byte header of x, y, width and height, followed by (width ×
 * height) / 8 bytes of image data. parse copies that many bytes from after the header into a
 * 128-byte buffer. ToArray sizes its output with getSizeTotal and copies the same count back out
 * of the buffer.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class DrawImage : ISerializable
    {
        public static int size = 8;

        public Int16 x { set; get; }
        public Int16 y { set; get; }
        public Int16 width { set; get; }
        public Int16 height { set; get; }

        public byte[] image { set; get; }

        public DrawImage()
        {
            image = new byte[128];
        }

        public int getSize()
        {
            return size;
        }

        public int getSizeTotal()
        {
            // Integer division drops any remainder. A 32 × 32 image gives 1024 / 8 = 128 data
            // bytes and 136 bytes in total, while 10 × 3 gives 30 / 8 = 3 data bytes.
            return getSize() + ((width * height) / 8);
        }

        public static DrawImage parse(byte[] bytes)
        {
            // At least one byte beyond the header is required, so an array of exactly eight bytes
            // returns null.
            if (bytes.Length <= size) return null;

            DrawImage drawImage = new DrawImage();

            Extractor ext = new Extractor(bytes);

            drawImage.x = ext.getInt16();
            drawImage.y = ext.getInt16();
            drawImage.width = ext.getInt16();
            drawImage.height = ext.getInt16();

            int length = (drawImage.width * drawImage.height) / 8;

            // This rejects a negative count (one negative dimension), a count above the 128-byte
            // buffer, or a count larger than the bytes after the header. Any bytes past the
            // counted data are ignored.
            if (length < 0 || length > drawImage.image.Length || length > bytes.Length - size) return null;

            Array.ConstrainedCopy(bytes, size, drawImage.image, 0, length);

            return drawImage;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSizeTotal()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, x);
            ser.add(ref bytes, y);
            ser.add(ref bytes, width);
            ser.add(ref bytes, height);

            int length = (width * height) / 8;

            Array.ConstrainedCopy(image, 0, bytes, size, length);

            return bytes;
        }
    }
}
