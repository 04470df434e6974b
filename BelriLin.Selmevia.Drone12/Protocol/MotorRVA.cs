/*
 * Extends the per-motor record with a signed 16-bit adc reading, giving 5 bytes per motor
 * (direction, value, adc) and 20 bytes for four motors. parse checks for null and exact length
 * before reading, then fills the blocks the constructor created in the order front left, front
 * right, rear right, rear left. ToArray writes them back in that order.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class MotorBlockRVA
    {
        /// <summary>
        /// 1 direction byte + 2 value bytes + 2 adc bytes.
        /// </summary>
        public const int size = 5;

        public System.Rotation direction { get; set; }
        public Int16 value { get; set; }
        public Int16 adc { get; set; }
    }
    public class MotorRVA : Communication.ISerializable
    {
        public const int size = 20;

        public MotorBlockRVA[] motor { get; set; }

        public int getSize()
        {
            return size;
        }

        public MotorRVA()
        {
            // A new block is placed in each slot so that parse can assign fields without first
            // creating blocks.
            motor = new MotorBlockRVA[(int)INFO_MOTOR._NUMBER_OF_MOTOR];
            for( int i = 0; i < (int)INFO_MOTOR._NUMBER_OF_MOTOR; i++ ) motor[i] = new MotorBlockRVA();
        }

        public static MotorRVA parse(byte[] bytes)
        {
            // Null and wrong-length input both give null rather than an exception.
            if( bytes == null ) return null;
            if( bytes.Length != MotorRVA.size ) return null;

            MotorRVA retVal = new MotorRVA();
            Communication.Extractor extractor = new Communication.Extractor(bytes);

            // Each motor's three reads sit together, so front right starts at offset 5, rear right
            // at 10 and rear left at 15.
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_LEFT].adc = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.FRONT_RIGHT].adc = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_RIGHT].adc = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].direction = (System.Rotation)extractor.getByte();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].value = extractor.getInt16();
            retVal.motor[(int)INFO_MOTOR.REAR_LEFT].adc = extractor.getInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[MotorRVA.size];
            Communication.Serializer serializer = new Communication.Serializer();

            // Direction is cast to a byte so it takes one byte, matching the single getByte in
            // parse. If motor has been replaced by a shorter array, these indexed reads throw.
            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.FRONT_LEFT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_LEFT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_LEFT].adc);
            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.FRONT_RIGHT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_RIGHT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.FRONT_RIGHT].adc);
            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.REAR_RIGHT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_RIGHT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_RIGHT].adc);
            serializer.add(ref retVal, (byte)this.motor[(int)INFO_MOTOR.REAR_LEFT].direction);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_LEFT].value);
            serializer.add(ref retVal, this.motor[(int)INFO_MOTOR.REAR_LEFT].adc);

            return retVal;
        }
    }
}
