using System;

namespace BelriLin.Communication
{
    /* 바이트 배열을 앞에서부터 차례로 읽습니다. (little-endian) */
    public class Extractor
    {
        private byte[] dataArray;
        private int index;

        public Extractor(byte[] dataArray)
        {
            this.dataArray = dataArray;
            index = 0;
        }

        private int next(int size)
        {
            index += size;
            return index - size;
        }

        public byte getByte()
        {
            return dataArray[next(1)];
        }

        public sbyte getSByte()
        {
            return (sbyte)dataArray[next(1)];
        }

        public bool getBool()
        {
            return dataArray[next(1)] != 0;
        }

        public Int16 getInt16()
        {
            return BitConverter.ToInt16(dataArray, next(2));
        }

        public UInt16 getUInt16()
        {
            return BitConverter.ToUInt16(dataArray, next(2));
        }

        public Int32 getInt32()
        {
            return BitConverter.ToInt32(dataArray, next(4));
        }

        public UInt32 getUInt32()
        {
            return BitConverter.ToUInt32(dataArray, next(4));
        }

        public Int64 getInt64()
        {
            return BitConverter.ToInt64(dataArray, next(8));
        }

        public UInt64 getUInt64()
        {
            return BitConverter.ToUInt64(dataArray, next(8));
        }

        public float getFloat32()
        {
            return BitConverter.ToSingle(dataArray, next(4));
        }

        public double getDouble64()
        {
            return BitConverter.ToDouble(dataArray, next(8));
        }

        public void getBytes(ref byte[] target, int count)
        {
            Array.Copy(dataArray, next(count), target, 0, count);
        }
    }
}
