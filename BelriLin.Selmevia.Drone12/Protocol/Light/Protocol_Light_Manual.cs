/*
 * Serializes an unsigned 16-bit flags value and a brightness byte into a three-byte frame, parsing
 * only arrays of exactly that length.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Light
{
    public class Manual : ISerializable
    {
        public static int size = 3;

        public ushort flags;
        public byte brightness;

        public Manual()
        {
        }

        public int getSize()
        {
            return size;
        }

        public static Manual parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            Manual manual = new Manual();

            Extractor ext = new Extractor(bytes);

            // The flags come first, at offsets 0 and 1, and the brightness follows at offset 2,
            // matching ToArray's write order.
            manual.flags = ext.getUInt16();
            manual.brightness = ext.getByte();

            return manual;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[size];

            Serializer ser = new Serializer();

            ser.add(ref bytes, flags);
            ser.add(ref bytes, brightness);

            return bytes;
        }
    }
}
