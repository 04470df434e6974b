/*
 * Combines a command, a light event and an RGB color into one fixed-size payload. parse checks the
 * length against the sum of the three part sizes, then reads every field one by one into the parts
 * the constructor creates. ToArray writes the same fields in the same order.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Command
{
    //-------------------------------------------------------------------------
    // Protocol
    //-------------------------------------------------------------------------
    using BelriLin.Communication;
    using Light = Selmevia.Drone12.Protocol.Light;

    //-------------------------------------------------------------------------
    // LightEventColor
    //-------------------------------------------------------------------------
    public class LightEventColor : ISerializable
    {
        /// <summary>
        /// This total must equal the bytes parse actually reads: two command bytes, a mode byte, a
        /// 16-bit interval, a repeat byte and three color bytes, nine in all.
        /// </summary>
        public static int size = Command.size + Light.Event.size + Light.Color.size;

        public Command command;
        public Light.Event lightEvent;
        public Light.Color color;

        /// <summary>
        /// All three parts are created here so that parse can assign their fields directly.
        /// </summary>
        public LightEventColor()
        {
            command = new Command();
            lightEvent = new Light.Event();
            color = new Light.Color();
        }

        public int getSize()
        {
            return size;
        }

        public static LightEventColor parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
                return null;

            LightEventColor payload = new LightEventColor();
            Extractor extractor = new Extractor(dataArray);
            payload.command.commandType = (CommandType)extractor.getByte();
            payload.command.option = extractor.getByte();
            payload.lightEvent.mode = extractor.getByte();
            // The interval takes two bytes (offsets 3 and 4). That puts repeat at offset 5 and r,
            // g and b at offsets 6 through 8.
            payload.lightEvent.interval = extractor.getUInt16();
            payload.lightEvent.repeat = extractor.getByte();
            payload.color.r = extractor.getByte();
            payload.color.g = extractor.getByte();
            payload.color.b = extractor.getByte();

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
            serializer.add(ref payload, color.r);
            serializer.add(ref payload, color.g);
            serializer.add(ref payload, color.b);
            return payload;
        }
    }
}
