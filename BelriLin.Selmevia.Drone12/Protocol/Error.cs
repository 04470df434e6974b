/*
 * Carries a system time and two 32-bit error flag words, one for sensors and one for state, packed
 * into a 16-byte array and parsed back in the same field order.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Error : ISerializable
    {
        public UInt64 systemTime;
        public UInt32 errorFlagsForSensor;
        public UInt32 errorFlagsForState;

        public const int size = 16;   // sizeof(UInt64) + sizeof(UInt32) + sizeof(UInt32)

        public int getSize()
        {
            return size;
        }

        public static Error parse(byte[] dataArray)
        {
            // Only exactly 16 bytes are parsed; anything else returns null.
            if (dataArray.Length != size)
            {
                return null;
            }

            Error error = new Error();
            Extractor extractor = new Extractor(dataArray);

            error.systemTime = extractor.getUInt64();
            // The flag words are read sensor first, then state, matching ToArray; swapping them
            // would mix up the two sets of flags.
            error.errorFlagsForSensor = extractor.getUInt32();
            error.errorFlagsForState = extractor.getUInt32();

            return error;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, systemTime);
            serializer.add(ref dataArray, errorFlagsForSensor);
            serializer.add(ref dataArray, errorFlagsForState);

            return dataArray;
        }
    }
}
