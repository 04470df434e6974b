/*
 * Serializes a single pixel value as a one-byte frame and parses it back; arrays of any other
 * length give null.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Display
{
    public class ClearAll : ISerializable
    {
        public static int size = 1;

        public Pixel pixel { set; get; }

        public int getSize()
        {
            return size;
        }

        public static ClearAll parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            ClearAll clearAll = new ClearAll();

            Extractor ext = new Extractor(bytes);

            // The pixel is the frame's only byte and is cast to Pixel without a range check.
            clearAll.pixel = (Pixel)ext.getByte();

            return clearAll;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, (byte)pixel);

            return bytes;
        }
    }
}
