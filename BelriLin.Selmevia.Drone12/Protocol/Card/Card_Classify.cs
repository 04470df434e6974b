/*
 * Decodes and encodes fixed 24-byte records, each made of six 16-bit values followed by three
 * 32-bit floats. parse accepts several records joined end to end and returns one Classify per 24
 * bytes. ToArray writes only the one record it is called on, so a multi-record buffer is built by
 * joining the arrays of each element in turn.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Card
{
    using BelriLin.Communication;

    public class Classify : ISerializable
    {
        /// <summary>
        /// Six Int16 fields take 12 bytes and three floats take 12 more, which gives 24. Changing
        /// any field's type means this sum must change too.
        /// </summary>
        public const int size = 24;

        public short hRY
        {
            get;
            set;
        }

        public short hYG
        {
            get;
            set;
        }

        public short hGC
        {
            get;
            set;
        }

        public short hCB
        {
            get;
            set;
        }

        public short hBM
        {
            get;
            set;
        }

        public short hMR
        {
            get;
            set;
        }

        public float lBlack
        {
            get;
            set;
        }

        public float lWhite
        {
            get;
            set;
        }

        public float sUnknown
        {
            get;
            set;
        }

        public int getSize()
        {
            return size;
        }

        public static Classify[] parse(byte[] bytes)
        {
            // An empty array passes this check and returns an empty array, not null. 48 bytes
            // returns two records, while 30 bytes fails because 30 % 24 is 6.
            if ((bytes.Length != 0) && ((bytes.Length % size) != 0))
                return null;

            int count = bytes.Length / size;
            Classify[] payload = new Classify[count];

            Extractor extractor = new Extractor(bytes);
            for (int i = 0; i < count; ++i)
            {
                payload[i] = new Classify();
                payload[i].hRY = extractor.getInt16();
                payload[i].hYG = extractor.getInt16();
                payload[i].hGC = extractor.getInt16();
                payload[i].hCB = extractor.getInt16();
                payload[i].hBM = extractor.getInt16();
                payload[i].hMR = extractor.getInt16();
                payload[i].lBlack = extractor.getFloat32();
                payload[i].lWhite = extractor.getFloat32();
                payload[i].sUnknown = extractor.getFloat32();
            }

            return payload;
        }

        /// <summary>
        /// Fields are written in exactly the order parse reads them, and reordering either side
        /// breaks the round trip.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] payload = new byte[size];
            Serializer serializer = new Serializer();
            serializer.add(ref payload, hRY);
            serializer.add(ref payload, hYG);
            serializer.add(ref payload, hGC);
            serializer.add(ref payload, hCB);
            serializer.add(ref payload, hBM);
            serializer.add(ref payload, hMR);
            serializer.add(ref payload, lBlack);
            serializer.add(ref payload, lWhite);
            serializer.add(ref payload, sUnknown);
            return payload;
        }
    }
}
