/*
 * Combines a command, a light event and a single-byte colors value into one payload. Its layout
 * matches LightEventColor up to the event's repeat byte, then carries one byte where
 * LightEventColor has three RGB bytes. The two payloads differ only in that tail and in their
 * total length.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Command
{
    //-------------------------------------------------------------------------
    // Protocol
    //-------------------------------------------------------------------------
    using BelriLin.Communication;
    using Light = Selmevia.Drone12.Protocol.Light;

    //-------------------------------------------------------------------------
    // LightEventColors
    //-------------------------------------------------------------------------
    public class LightEventColors : ISerializable
    {
        /// <summary>
        /// The trailing 1 is the single colors byte, so parse reads seven bytes in all, two fewer
        /// than the nine that LightEventColor reads.
        /// </summary>
        public static int size = Command.size + Light.Event.size + 1;

        public Command command;
        public Light.Event lightEvent;
        public Light.Colors colors;

        /// <summary>
        /// colors is not set here, so it keeps its default value until parse or the caller assigns
        /// it.
        /// </summary>
        public LightEventColors()
        {
            command = new Command();
            lightEvent = new Light.Event();
        }

        public int getSize()
        {
            return size;
        }

        public static LightEventColors parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
                return null;

            LightEventColors payload = new LightEventColors();
            Extractor extractor = new Extractor(dataArray);
            payload.command.commandType = (CommandType)extractor.getByte();
            payload.command.option = extractor.getByte();
            payload.lightEvent.mode = extractor.getByte();
            payload.lightEvent.interval = extractor.getUInt16();
            payload.lightEvent.repeat = extractor.getByte();
            // The byte is cast straight to Light.Colors with no range check.
            payload.colors = (Light.Colors)extractor.getByte();

            return payload;
        }

        public byte[] ToArray()
        {
            byte[] payload = new byte[size];
            Serializer serializer = new Serializer();
            serializer.add(ref payload, (byte)command.commandType);
            serializer.add(ref payload, command.option);
            serializer.add(ref payload, lightEvent.mode);
            serializer.add(ref payload, lightEvent.interval);
            serializer.add(ref payload, lightEvent.repeat);
            serializer.add(ref payload, (byte)colors);
            return payload;
        }
    }
}
