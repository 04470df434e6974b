/*
 * Carries one 37-byte card sensor reading in four groups. These are raw front and rear RGB as
 * 16-bit values, front and rear RGB as single bytes, front and rear HSVL values as 16-bit values,
 * and then front color, rear color and a card name byte. parse accepts only exactly size bytes and
 * reads the groups in that order, and ToArray writes them back in the same order. The last three
 * fields have the same layout as the trailing bytes of Color, and the card name byte is exposed as
 * both card and cardFunction.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol.Card
{
    using BelriLin.Communication;

    public class Raw : ISerializable
    {
        /// <summary>
        /// Six Int16 raw channels take 12 bytes, six byte channels take 6, eight Int16 HSVL values
        /// take 16 and three trailing bytes take 3, so 12 + 6 + 16 + 3 = 37.
        /// </summary>
        public static int size = 37;

        public Int16 rgbRawFrontRed
        {
            get;
            set;
        }

        public Int16 rgbRawFrontGreen
        {
            get;
            set;
        }

        public Int16 rgbRawFrontBlue
        {
            get;
            set;
        }

        public Int16 rgbRawRearRed
        {
            get;
            set;
        }

        public Int16 rgbRawRearGreen
        {
            get;
            set;
        }

        public Int16 rgbRawRearBlue
        {
            get;
            set;
        }

        /// <summary>
        /// The byte-wide RGB channels hold 0 to 255 each and are stored apart from the 16-bit raw
        /// channels that come before them in the layout.
        /// </summary>
        public byte rgbFrontRed
        {
            get;
            set;
        }

        public byte rgbFrontGreen
        {
            get;
            set;
        }

        public byte rgbFrontBlue
        {
            get;
            set;
        }

        public byte rgbRearRed
        {
            get;
            set;
        }

        public byte rgbRearGreen
        {
            get;
            set;
        }

        public byte rgbRearBlue
        {
            get;
            set;
        }

        /// <summary>
        /// HSVL values start at byte offset 18, after 12 bytes of raw RGB and 6 bytes of byte RGB.
        /// </summary>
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

        /// <summary>
        /// colorFront sits at offset 34 and colorRear at 35.
        /// </summary>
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

        public CardNameFunction cardFunction
        {
            get;
            set;
        }

        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// Any length other than 37 returns null. When the length matches, the reads use all 37
        /// bytes exactly, so no trailing data is left unread.
        /// </summary>
        public static Raw parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            Raw payload = new Raw();
            Extractor extractor = new Extractor(bytes);
            payload.rgbRawFrontRed = extractor.getInt16();
            payload.rgbRawFrontGreen = extractor.getInt16();
            payload.rgbRawFrontBlue = extractor.getInt16();
            payload.rgbRawRearRed = extractor.getInt16();
            payload.rgbRawRearGreen = extractor.getInt16();
            payload.rgbRawRearBlue = extractor.getInt16();
            // These six reads take one byte each, unlike the 16-bit reads before and after them.
            // Swapping a getByte for a getInt16 here would shift every later field.
            payload.rgbFrontRed = extractor.getByte();
            payload.rgbFrontGreen = extractor.getByte();
            payload.rgbFrontBlue = extractor.getByte();
            payload.rgbRearRed = extractor.getByte();
            payload.rgbRearGreen = extractor.getByte();
            payload.rgbRearBlue = extractor.getByte();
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

            // The card name byte is the last byte, at offset 36. It is cast to both enums without
            // a range check, so card and cardFunction hold the same number.
            byte cardName = extractor.getByte();
            payload.card = (CardNameColor)cardName;
            payload.cardFunction = (CardNameFunction)cardName;

            return payload;
        }

        public byte[] ToArray()
        {
            byte[] payload = new byte[size];
            Serializer serializer = new Serializer();
            serializer.add(ref payload, rgbRawFrontRed);
            serializer.add(ref payload, rgbRawFrontGreen);
            serializer.add(ref payload, rgbRawFrontBlue);
            serializer.add(ref payload, rgbRawRearRed);
            serializer.add(ref payload, rgbRawRearGreen);
            serializer.add(ref payload, rgbRawRearBlue);
            serializer.add(ref payload, rgbFrontRed);
            serializer.add(ref payload, rgbFrontGreen);
            serializer.add(ref payload, rgbFrontBlue);
            serializer.add(ref payload, rgbRearRed);
            serializer.add(ref payload, rgbRearGreen);
            serializer.add(ref payload, rgbRearBlue);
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
            // cardFunction is not written. On a round trip it is rebuilt from the card value.
            serializer.add(ref payload, (byte)card);
            return payload;
        }
    }
}
