/*
 * Encodes a direction and a signed 16-bit value for each of four motors as a 12-byte array. Each
 * motor takes 3 bytes, a direction byte then the value, in the order front left, front right, rear
 * right, rear left. The constructor allocates a MotorBlockRV per slot so parse can assign into the
 * blocks directly, and ToArray reads the same blocks back out in the same order.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class MotorBlockRV
    {
        /// <summary>
        /// Byte count of one motor block on the wire; MotorRV.size is four of these.
        /// </summary>
        public const int size = 3;

        public System.Rotation direction { get; set; }
        public Int16 value { get; set; }
    }
    public class MotorRV : Communication.ISerializable
    {
        public const int size = 12;

        public MotorBlockRV[] motor { get; set; }

        public int getSize()

        {
            return size;
        }

        public MotorRV()
        {
            // The array length comes from INFO_MOTOR._NUMBER_OF_MOTOR, and the indexed accesses in
            // parse and ToArray expect it to cover the four named positions.
            motor = new MotorBlockRV[(int)INFO_MOTOR._NUMBER_OF_MOTOR];
            for( int i = 0; i < (int)INFO_MOTOR._NUMBER_OF_MOTOR; i++ ) motor[i] = new MotorBlockRV();
        }

        public static MotorRV parse(byte[] bytes)
        {
            if( bytes.Length != MotorRV.size ) return null;

            MotorRV retVal = new MotorRV();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // The wire order is fixed by the order of these lines, not by the enum values, so
            // reordering them changes the byte layout.
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].value = extractor.getInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[MotorRV.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.FRONT_LEFT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_LEFT].value);
            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.FRONT_RIGHT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_RIGHT].value);
            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.REAR_RIGHT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_RIGHT].value);
            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.REAR_LEFT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_LEFT].value);

            return retVal;
        }
    }
}
