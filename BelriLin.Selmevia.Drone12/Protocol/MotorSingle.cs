/*
 * Encodes a command for one motor as 4 bytes: a target byte, a direction byte and an unsigned
 * 16-bit value, read and written in that order.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class MotorSingle : Communication.ISerializable
    {
        public const int size = 4;

        public byte target { get; set; }
        public System.Rotation direction { get; set; }
        public UInt16 value { get; set; }

        public int getSize()
        {
            return size;
        }

        public MotorSingle()
        {

        }

        public static MotorSingle parse(byte[] bytes)
        {
            // Only an exact 4-byte array is parsed; other lengths give null, and a null array
            // throws on Length.
            if( bytes.Length != MotorSingle.size ) return null;

            MotorSingle retVal = new MotorSingle();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            retVal.target = extractor.getByte();
            // Casting the byte to System.Rotation accepts values that have no named member.
            retVal.direction = (System.Rotation)extractor.getByte();
            retVal.value = extractor.getUInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[MotorSingle.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.target);
            serializer.add(ref retVal, (byte)this.direction);
            serializer.add(ref retVal, this.value);

            return retVal;
        }
    }
}
