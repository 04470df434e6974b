/*
 * Combines a two-byte command header with a four-byte light event into one six-byte frame. The
 * constructor creates both nested parts so parse can assign their fields directly. ToArray writes
 * command type, option, mode, interval and repeat, which is the same order parse reads them in.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Command
{
    public class LightEvent : ISerializable
    {
        /// <summary>
        /// Derived from the two part sizes, 2 + 4 = 6, so changing either part's size changes the
        /// length this frame accepts and produces.
        /// </summary>
        public static int size = Protocol.Command.Command.size + BelriLin.Selmevia.Drone12.Protocol.Light.Event.size;

        public Command command;
        public BelriLin.Selmevia.Drone12.Protocol.Light.Event lightEvent;

        public LightEvent()
        {
            command = new Command();
            lightEvent = new BelriLin.Selmevia.Drone12.Protocol.Light.Event();
        }

        public int getSize()
        {
            return size;
        }

        public static LightEvent parse(byte[] dataArray)
        {
            if (dataArray.Length != size) return null;

            LightEvent lightEvent = new LightEvent();

            Extractor extractor = new Extractor(dataArray);

            lightEvent.command.commandType = (CommandType)extractor.getByte();
            lightEvent.command.option = extractor.getByte();

            lightEvent.lightEvent.mode = extractor.getByte();
            // The interval is the only two-byte field, which is why the event part takes four
            // bytes for three fields.
            lightEvent.lightEvent.interval = extractor.getUInt16();
            lightEvent.lightEvent.repeat = extractor.getByte();

            return lightEvent;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)command.commandType);
            serializer.add(ref dataArray, command.option);

            serializer.add(ref dataArray, lightEvent.mode);
            serializer.add(ref dataArray, lightEvent.interval);
            serializer.add(ref dataArray, lightEvent.repeat);

            return dataArray;
        }
    }
}
