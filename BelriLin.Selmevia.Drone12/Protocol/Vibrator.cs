/*
 * Encodes a vibrator command in 7 bytes: a mode byte followed by three unsigned 16-bit values (on,
 * off and total), in that order for both parse and ToArray.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Vibrator : Communication.ISerializable
    {
        public const int size = 7;

        public System.Vibrator.Mode mode { get; set; }

        public UInt16 on { get; set; }

        public UInt16 off { get; set; }

        public UInt16 total { get; set; }

        public int getSize()
        {
            return size;
        }

        public Vibrator()
        {
        }

        public static Vibrator parse(byte[] bytes)
        {
            // Any length other than 7 returns null before reading.
            if( bytes.Length != Vibrator.size ) return null;

            Vibrator retVal = new Vibrator();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // The mode byte is cast directly, so values without a named member pass through
            // unchanged.
            retVal.mode = (System.Vibrator.Mode)extractor.getByte();
            retVal.on = extractor.getUInt16();
            retVal.off = extractor.getUInt16();
            retVal.total = extractor.getUInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Vibrator.size];
            Communication.Serializer serializer = new Communication.Serializer();

            // Mode is narrowed to one byte, so the array stays at 1 + 3 × 2 = 7 bytes.
            serializer.add(ref retVal, (byte)this.mode);
            serializer.add(ref retVal, this.on);
            serializer.add(ref retVal, this.off);
            serializer.add(ref retVal, this.total);

            return retVal;
        }
    }
}
