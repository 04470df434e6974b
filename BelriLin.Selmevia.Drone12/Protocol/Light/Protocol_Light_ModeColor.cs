/*
 * Combines a three-byte Mode and a three-byte Color into a six-byte frame. The constructor
 * allocates both parts so that parse can assign their fields. Both directions use the byte order
 * mode, interval, r, g, b.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Light
{
    public class ModeColor : ISerializable
    {
        /// <summary>
        /// Computed from the part sizes, 3 + 3 = 6, so resizing either part changes this frame.
        /// </summary>
        public static int size = Mode.size + Color.size;

        public Mode mode;
        public Color color;

        public ModeColor()
        {
            mode = new Mode();
            color = new Color();
        }

        public int getSize()
        {
            return size;
        }

        public static ModeColor parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            ModeColor modeColor = new ModeColor();

            Extractor ext = new Extractor(bytes);

            modeColor.mode.mode = ext.getByte();
            modeColor.mode.interval = ext.getUInt16();

            // The colour bytes start at offset 3, right after the two-byte interval.
            modeColor.color.r = ext.getByte();
            modeColor.color.g = ext.getByte();
            modeColor.color.b = ext.getByte();

            return modeColor;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[size];

            Serializer ser = new Serializer();

            ser.add(ref bytes, mode.mode);
            ser.add(ref bytes, mode.interval);

            ser.add(ref bytes, color.r);
            ser.add(ref bytes, color.g);
            ser.add(ref bytes, color.b);

            return bytes;
        }
    }
}
