/*
 * Holds raw readings for two sticks as four signed 16-bit values followed by four signed bytes,
 * and converts them to and from a 12-byte array in that order.
 */
using System;






using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class JoystickRaw : ISerializable
    {
        public Int16 rlx;
        public Int16 rly;
        public Int16 rrx;
        public Int16 rry;
        public SByte lx;
        public SByte ly;
        public SByte rx;
        public SByte ry;

        /// <summary>
        /// Four Int16 values take 8 bytes and four SByte values take 4, so 8 + 4 = 12.
        /// </summary>
        public const int size = 12;

        public int getSize()
        {
            return size;
        }

        public JoystickRaw()
        {

        }

        public static JoystickRaw parse(byte[] bytes)
        {
            // Unlike most parse methods here, this one also checks for a null array and returns
            // null for it, as it does for any length other than 12.
            if (bytes == null || bytes.Length != size)
            {
                return null;
            }

            JoystickRaw status = new JoystickRaw();
            Extractor extractor = new Extractor(bytes);

            status.rlx = extractor.getInt16();
            status.rly = extractor.getInt16();
            status.rrx = extractor.getInt16();
            status.rry = extractor.getInt16();
            status.lx = extractor.getSByte();
            status.ly = extractor.getSByte();
            status.rx = extractor.getSByte();
            status.ry = extractor.getSByte();

            return status;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            // The field order matches parse exactly: the four 16-bit values first, then the four
            // single bytes.
            serializer.add(ref dataArray, rlx);
            serializer.add(ref dataArray, rly);
            serializer.add(ref dataArray, rrx);
            serializer.add(ref dataArray, rry);
            serializer.add(ref dataArray, lx);
            serializer.add(ref dataArray, ly);
            serializer.add(ref dataArray, rx);
            serializer.add(ref dataArray, ry);

            return dataArray;
        }

    }
}
