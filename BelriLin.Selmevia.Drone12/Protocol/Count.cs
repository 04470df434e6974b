/*
 * Carries two unsigned 32-bit times and three unsigned 16-bit counters in a 14-byte array (4 + 4 +
 * 2 + 2 + 2). parse reads timeSystem and timeFlight, then the take-off, landing and accident
 * counts, and ToArray writes them in that same order.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Count : Communication.ISerializable
    {
        public UInt32 timeSystem;
        public UInt32 timeFlight;
        public UInt16 countTakeOff;
        public UInt16 countLanding;
        public UInt16 countAccident;

        public const int size = 14;

        public int getSize()
        {
            return size;
        }

        public static Count parse(byte[] dataArray)
        {
            // Any length other than 14 returns null; a null array throws when Length is read.
            if(dataArray.Length != size) return null;

            Count retVal = new Count();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            retVal.timeSystem = extractor.getUInt32();
            retVal.timeFlight = extractor.getUInt32();
            retVal.countTakeOff = extractor.getUInt16();
            retVal.countLanding = extractor.getUInt16();
            retVal.countAccident = extractor.getUInt16();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Count.size];
            Communication.Serializer serializer = new Communication.Serializer();

            // This order must match parse field for field, because the array has no tags, only
            // offsets.
            serializer.add(ref retVal, this.timeSystem);
            serializer.add(ref retVal, this.timeFlight);
            serializer.add(ref retVal, this.countTakeOff);
            serializer.add(ref retVal, this.countLanding);
            serializer.add(ref retVal, this.countAccident);

            return retVal;
        }
    }
}
