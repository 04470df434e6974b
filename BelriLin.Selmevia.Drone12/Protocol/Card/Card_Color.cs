/*
 * Carries one 19-byte color reading: front and rear HSVL values as 16-bit integers, then front and
 * rear color codes and a card name byte. parse rejects any other length with null and reads the
 * fields in a fixed order, and ToArray writes them back in the same order. The final byte is
 * exposed through two enum views, card and cardFunction, and parse fills both from that same byte.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol.Card
{
    using BelriLin.Communication;

    public class Color : ISerializable
    {
        /// <summary>
        /// Eight Int16 values take 16 bytes and three single bytes follow, so 16 + 3 = 19.
        /// </summary>
        public static int size = 19;

        public Int16 hsvlFrontHue
        {
            get;
            set;
        }

        public Int16 hsvlFrontSaturation
        {
            get;
            set;
        }

        public Int16 hsvlFrontValue
        {
            get;
            set;
        }

        public Int16 hsvlFrontLightness
        {
            get;
            set;
        }

        public Int16 hsvlRearHue
        {
            get;
            set;
        }

        public Int16 hsvlRearSaturation
        {
            get;
            set;
        }

        public Int16 hsvlRearValue
        {
            get;
            set;
        }

        public Int16 hsvlRearLightness
        {
            get;
            set;
        }

        public CardColor colorFront
        {
            get;
            set;
        }

        public CardColor colorRear
        {
            get;
            set;
        }

        public CardNameColor card
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the same card byte as card, read through CardNameFunction instead of
        /// CardNameColor.
        /// </summary>
        public CardNameFunction cardFunction
        {
            get;
            set;
        }

        public int getSize()
        {
            return size;
        }

        public static Color parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            Color payload = new Color();
            Extractor extractor = new Extractor(bytes);
            payload.hsvlFrontHue = extractor.getInt16();
            payload.hsvlFrontSaturation = extractor.getInt16();
            payload.hsvlFrontValue = extractor.getInt16();
            payload.hsvlFrontLightness = extractor.getInt16();
            payload.hsvlRearHue = extractor.getInt16();
            payload.hsvlRearSaturation = extractor.getInt16();
            payload.hsvlRearValue = extractor.getInt16();
            payload.hsvlRearLightness = extractor.getInt16();
            payload.colorFront = (CardColor)extractor.getByte();
            payload.colorRear = (CardColor)extractor.getByte();

            // The byte is read once and cast to both enums, so card and cardFunction always carry
            // the same number after parse. No range check is done, so a byte outside either enum's
            // declared members is kept as an undeclared value.
            byte cardName = extractor.getByte();
            payload.card = (CardNameColor)cardName;
            payload.cardFunction = (CardNameFunction)cardName;

            return payload;
        }

        public byte[] ToArray()
        {
            byte[] payload = new byte[size];
            Serializer serializer = new Serializer();
            serializer.add(ref payload, hsvlFrontHue);
            serializer.add(ref payload, hsvlFrontSaturation);
            serializer.add(ref payload, hsvlFrontValue);
            serializer.add(ref payload, hsvlFrontLightness);
            serializer.add(ref payload, hsvlRearHue);
            serializer.add(ref payload, hsvlRearSaturation);
            serializer.add(ref payload, hsvlRearValue);
            serializer.add(ref payload, hsvlRearLightness);
            serializer.add(ref payload, (byte)colorFront);
            serializer.add(ref payload, (byte)colorRear);
            // Only card is written here. A value assigned to cardFunction is not serialized, so it
            // does not survive ToArray followed by parse.
            serializer.add(ref payload, (byte)card);
            return payload;
        }
    }
}
