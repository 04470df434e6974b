/*
 * Decodes and encodes a fixed 24-byte block of twelve 16-bit values: a minimum and a maximum for
 * each of red, green and blue, first for the front and then for the rear. parse returns null for
 * any length other than size and otherwise fills the properties in declaration order. ToArray
 * writes them back in that same order, so the two methods must be edited together to keep the
 * layout.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol.Card
{
    using BelriLin.Communication;

    public class Range : ISerializable
    {
        /// <summary>
        /// Twelve Int16 values at two bytes each give 24.
        /// </summary>
        public static int size = 24;

        public Int16 rangeFrontRedMin
        {
            get;
            set;
        }

        public Int16 rangeFrontRedMax
        {
            get;
            set;
        }

        public Int16 rangeFrontGreenMin
        {
            get;
            set;
        }

        public Int16 rangeFrontGreenMax
        {
            get;
            set;
        }

        public Int16 rangeFrontBlueMin
        {
            get;
            set;
        }

        public Int16 rangeFrontBlueMax
        {
            get;
            set;
        }

        public Int16 rangeRearRedMin
        {
            get;
            set;
        }

        public Int16 rangeRearRedMax
        {
            get;
            set;
        }

        public Int16 rangeRearGreenMin
        {
            get;
            set;
        }

        public Int16 rangeRearGreenMax
        {
            get;
            set;
        }

        public Int16 rangeRearBlueMin
        {
            get;
            set;
        }

        public Int16 rangeRearBlueMax
        {
            get;
            set;
        }

        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// Length is the only check. Values are taken as read, so a minimum greater than its
        /// maximum is accepted.
        /// </summary>
        public static Range parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            Range payload = new Range();
            Extractor extractor = new Extractor(bytes);
            // Front values fill the first 12 bytes in the order red min, red max, green min, green
            // max, blue min, blue max.
            payload.rangeFrontRedMin = extractor.getInt16();
            payload.rangeFrontRedMax = extractor.getInt16();
            payload.rangeFrontGreenMin = extractor.getInt16();
            payload.rangeFrontGreenMax = extractor.getInt16();
            payload.rangeFrontBlueMin = extractor.getInt16();
            payload.rangeFrontBlueMax = extractor.getInt16();
            // Rear values repeat that pattern in bytes 12 through 23.
            payload.rangeRearRedMin = extractor.getInt16();
            payload.rangeRearRedMax = extractor.getInt16();
            payload.rangeRearGreenMin = extractor.getInt16();
            payload.rangeRearGreenMax = extractor.getInt16();
            payload.rangeRearBlueMin = extractor.getInt16();
            payload.rangeRearBlueMax = extractor.getInt16();
            return payload;
        }

        public byte[] ToArray()
        {
            // The buffer is sized from size, so adding a property without updating size leaves the
            // buffer too short for it.
            byte[] payload = new byte[size];
            Serializer serializer = new Serializer();
            serializer.add(ref payload, rangeFrontRedMin);
            serializer.add(ref payload, rangeFrontRedMax);
            serializer.add(ref payload, rangeFrontGreenMin);
            serializer.add(ref payload, rangeFrontGreenMax);
            serializer.add(ref payload, rangeFrontBlueMin);
            serializer.add(ref payload, rangeFrontBlueMax);
            serializer.add(ref payload, rangeRearRedMin);
            serializer.add(ref payload, rangeRearRedMax);
            serializer.add(ref payload, rangeRearGreenMin);
            serializer.add(ref payload, rangeRearGreenMax);
            serializer.add(ref payload, rangeRearBlueMin);
            serializer.add(ref payload, rangeRearBlueMax);
            return payload;
        }
    }
}
