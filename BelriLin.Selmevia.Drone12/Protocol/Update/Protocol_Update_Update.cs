/*
 * Carries one update block as a two-byte index followed by a variable-length data payload. parse
 * requires room for the index plus at least one 16-byte block, then copies everything after the
 * index into data. getSize and ToArray size the frame from the actual length of data.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Update
{
    public class Update : ISerializable
    {
        public static int size = 2;
        public static int sizeOfBlock = 16;

        public ushort indexBlock { set; get; }
        public byte[] data { set; get; }

        public int getSize()
        {
            // Without data, only the two-byte index is counted.
            if (data == null) return size;

            return size + data.Length;
        }

        public static Update parse(byte[] bytes)
        {
            // The array needs 2 + 16 = 18 bytes or more; a 34-byte array yields the index plus 32
            // data bytes.
            if (bytes.Length < (size + sizeOfBlock)) return null;

            Update update = new Update();

            Extractor ext = new Extractor(bytes);

            update.indexBlock = ext.getUInt16();
            int origLen = bytes.Length - size;
            update.data = new byte[origLen];
            Array.ConstrainedCopy(bytes, size, update.data, 0, origLen);

            return update;
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[getSize()];

            Serializer ser = new Serializer();

            ser.add(ref bytes, indexBlock);
            // The payload goes right after the index, so data must be set before ToArray is
            // called.
            Array.ConstrainedCopy(data, 0, bytes, size, data.Length);

            return bytes;
        }
    }
}
