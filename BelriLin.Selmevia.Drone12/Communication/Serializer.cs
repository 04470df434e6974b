using System;
using System.Text;

namespace BelriLin.Communication
{
    /* 값을 바이트 배열에 앞에서부터 차례로 씁니다. (little-endian) */
    public class Serializer
    {
        private int index;

        public Serializer()
        {
            index = 0;
        }

        public void add(ref byte[] dataArray, byte[] value)
        {
            if (dataArray.Length < index + value.Length) Array.Resize(ref dataArray, index + value.Length);
            Array.Copy(value, 0, dataArray, index, value.Length);
            index += value.Length;
        }

        public void add(ref byte[] dataArray, byte value)   { add(ref dataArray, new byte[] { value }); }
        public void add(ref byte[] dataArray, sbyte value)  { add(ref dataArray, new byte[] { (byte)value }); }
        public void add(ref byte[] dataArray, bool value)   { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, Int16 value)  { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, UInt16 value) { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, Int32 value)  { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, UInt32 value) { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, Int64 value)  { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, UInt64 value) { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, float value)  { add(ref dataArray, BitConverter.GetBytes(value)); }
        public void add(ref byte[] dataArray, string value) { add(ref dataArray, Encoding.ASCII.GetBytes(value)); }
    }
}
