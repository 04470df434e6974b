/*
 * Decodes and encodes a 15-byte card list: three header bytes (index, length and cardIndex)
 * followed by exactly twelve card slots of one byte each.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Card
{
    using BelriLin.Communication;

    public class List : ISerializable
    {
        /// <summary>
        /// Three header bytes plus twelve slots give 15.
        /// </summary>
        public static int size = 15;

        public byte index;
        public byte length;
        public byte cardIndex;
        public CardNameColor[] card;

        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// Every slot starts as CardNameColor.None, so a list built directly and then serialized
        /// sends twelve None entries unless the caller fills them.
        /// </summary>
        public List()
        {
            card = new CardNameColor[12];
            for (int i = 0; i < 12; ++i)
            {
                card[i] = CardNameColor.None;
            }
        }

        public static List parse(byte[] bytes)
        {
            if (bytes.Length != size)
            {
                return null;
            }

            List list = new List();

            Extractor extractor = new Extractor(bytes);
            list.index = extractor.getByte();
            list.length = extractor.getByte();
            list.cardIndex = extractor.getByte();
            // All twelve slots are read whatever the length byte says. length is stored but never
            // limits this loop.
            for (int i = 0; i < 12; ++i)
            {
                list.card[i] = (CardNameColor)extractor.getByte();
            }

            return list;
        }

        public byte[] ToArray() {
            
            byte[] payload = new byte[size];
            Serializer serializer = new Serializer();
            serializer.add(ref payload, index);
            serializer.add(ref payload, length);
            serializer.add(ref payload, cardIndex);
            for (int i = 0; i < 12; ++i)
            {
                serializer.add(ref payload, (byte)card[i]);
            }
            return payload;
        }
    }
}
