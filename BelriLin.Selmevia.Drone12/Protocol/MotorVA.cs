/*
 * Pairs a signed 16-bit value with a signed 16-bit adc reading for each motor and packs four
 * motors into 16 bytes, value before adc, in the order front left, front right, rear right, rear
 * left. parse fills the blocks the constructor created, and ToArray emits them in the same
 * sequence, so the two methods must stay in step.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class MotorBlockVA
    {
        /// <summary>
        /// value (2 bytes) plus adc (2 bytes); MotorVA.size is 4 × 4.
        /// </summary>
        public const int size = 4;

        public Int16 value { get; set; }
        public Int16 adc { get; set; }
    }
    public class MotorVA : Communication.ISerializable
    {
        public const int size = 16;

        public MotorBlockVA[] motor { get; set; }

        public int getSize()
        {
            return size;
        }

        public MotorVA()
        {
            motor = new MotorBlockVA[(int)INFO_MOTOR._NUMBER_OF_MOTOR];
            for( int i = 0; i < (int)INFO_MOTOR._NUMBER_OF_MOTOR; i++ ) motor[i] = new MotorBlockVA();
        }

        public static MotorVA parse(byte[] bytes)
        {
            // Null and wrong-length arrays give null; a 16-byte array is read without further
            // checks.
            if( bytes == null ) return null;
            if( bytes.Length != MotorVA.size ) return null;

            MotorVA retVal = new MotorVA();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // The value and adc of one motor are adjacent, so front right's value starts at offset
            // 4 and rear left's adc at offset 14.
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].adc = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].adc = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].adc = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].adc = extractor.getInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[MotorVA.size];
            Communication.Serializer serializer = new Communication.Serializer();

            // The writes must mirror the reads in parse exactly, because the array carries no
            // field markers.
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_LEFT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_LEFT].adc);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_RIGHT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_RIGHT].adc);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_RIGHT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_RIGHT].adc);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_LEFT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_LEFT].adc);

            return retVal;
        }
    }
}
