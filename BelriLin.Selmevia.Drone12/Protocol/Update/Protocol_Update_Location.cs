/*
 * Carries a single unsigned 16-bit next-block index in a two-byte frame. It is parsed only from
 * arrays of exactly two bytes and written back the same way.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Update
{
    public class Location : ISerializable
    {
        public static int size = 2;

        /// <summary>
        /// Values range from 0 to 65535.
        /// </summary>
        public ushort indexBlockNext { set; get; }

        public int getSize()
        {
            return size;
        }

        public Location()
        {
        }

        public static Location parse(byte[] bytes)
        {
            if (bytes.Length != size) return null;

            Location location = new Location();

            Extractor ext = new Extractor(bytes);

            location.indexBlockNext = ext.getUInt16();

            return location;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, indexBlockNext);

            return bytes;
        }
    }
}
