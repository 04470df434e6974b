/*
 * Encodes one signed 16-bit value for each of four motors as an 8-byte array, in the order front
 * left, front right, rear right, rear left. The constructor creates the blocks that parse fills
 * and ToArray reads, so both methods rely on the motor array holding an entry at each of those
 * positions.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class MotorBlockV
    {
        /// <summary>
        /// Two bytes per motor; MotorV.size is 4 × 2.
        /// </summary>
        public const int size = 2;

        public Int16 value { get; set; }
    }
    public class MotorV : Communication.ISerializable
    {
        public const int size = 8;

        public MotorBlockV[] motor { get; set; }

        public int getSize()
        {
            return size;
        }

        public MotorV()
        {
            motor = new MotorBlockV[(int)INFO_MOTOR._NUMBER_OF_MOTOR];
            for( int i = 0; i < (int)INFO_MOTOR._NUMBER_OF_MOTOR; i++ ) motor[i] = new MotorBlockV();
        }

        public static MotorV parse(byte[] bytes)
        {
            // Null input and any length other than 8 return null before the extractor is created.
            if( bytes == null ) return null;
            if( bytes.Length != MotorV.size ) return null;

            MotorV retVal = new MotorV();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // Offsets follow from the read order: 0, 2, 4 and 6 for the four motors.
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].value = extractor.getInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[MotorV.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_LEFT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_RIGHT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_RIGHT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_LEFT].value);

            return retVal;
        }
    }
}
