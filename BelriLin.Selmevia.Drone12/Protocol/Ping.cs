/*
 * Carries one 64-bit system time, converted to and from an 8-byte array.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Ping : ISerializable
    {
        public UInt64 systemTime;

        public const int size = 8;   // sizeof(UInt64)

        public int getSize()
        {
            return size;
        }

        public static Ping parse(byte[] dataArray)
        {
            // Any length other than 8 returns null, so an array with extra bytes is rejected
            // rather than truncated.
            if (dataArray.Length != size)
            {
                return null;
            }

            Ping ping = new Ping();
            Extractor extractor = new Extractor(dataArray);

            ping.systemTime = extractor.getUInt64();

            return ping;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, systemTime);

            return dataArray;
        }
    }
}
