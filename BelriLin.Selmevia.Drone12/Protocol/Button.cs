/*
 * Converts a button state, a 16-bit button value followed by a one-byte event, to and from a
 * 3-byte array.
 */
using System;
using BelriLin.Selmevia.Drone12.Protocol.System;
using BelriLin.Communication;


namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Button : ISerializable
    {
        public UInt16 button { get; set; }
        public Protocol.System.Button.Event buttonEvent { get; set; }

        /// <summary>
        /// 2 bytes for the button value plus 1 byte for the event.
        /// </summary>
        public const int size = 3;

        public int getSize()
        {
            return size;
        }

        public Button()
        {

        }

        public static Button parse(byte[] bytes)
        {
            // Input of any other length gives null.
            if (bytes.Length != size)
            {
                return null;
            }
            Button status = new Button();
            Extractor extractor = new Extractor(bytes);

            status.button = extractor.getUInt16();
            // The event byte is cast to the enum unchanged, so values the enum does not name pass
            // through.
            status.buttonEvent = (Protocol.System.Button.Event)extractor.getByte();

            return status;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, button);
            serializer.add(ref dataArray, (byte)buttonEvent);

            return dataArray;
        }
    }
}
