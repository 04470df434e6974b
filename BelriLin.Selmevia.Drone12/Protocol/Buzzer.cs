/*
 * Encodes a buzzer command as 5 bytes: one mode byte followed by two unsigned 16-bit values, value
 * then time. parse and ToArray follow that same order.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Buzzer : Communication.ISerializable
    {
        public const int size = 5;

        public System.Buzzer.Mode mode { get; set; }

        public UInt16 value { get; set; }

        public UInt16 time { get; set; }

        public int getSize()
        {
            return size;
        }

        public Buzzer()
        {
        }

        public static Buzzer parse(byte[] bytes)
        {
            if( bytes.Length != Buzzer.size ) return null;

            Buzzer retVal = new Buzzer();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // The byte is cast straight to System.Buzzer.Mode, so a byte with no matching enum
            // member still yields a Mode value rather than failing.
            retVal.mode = (System.Buzzer.Mode)extractor.getByte();
            retVal.value = extractor.getUInt16();
            retVal.time = extractor.getUInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Buzzer.size];
            Communication.Serializer serializer = new Communication.Serializer();

            // Mode is narrowed to one byte, matching the single byte that parse reads.
            serializer.add(ref retVal, (byte)this.mode);
            serializer.add(ref retVal, this.value);
            serializer.add(ref retVal, this.time);

            return retVal;
        }
    }
}
