/*
 * Packs a command into a fixed two-byte frame and reads it back: the first byte is the command
 * type and the second is its option. parse reads the fields in the order ToArray writes them, so a
 * frame written by one is read unchanged by the other.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.Command
{
    public class Command : ISerializable
    {
        public static int size = 2;

        public CommandType commandType;
        public byte option;

        public int getSize()
        {
            return size;
        }

        public static Command parse(byte[] dataArray)
        {
            // Any array that is not exactly two bytes yields null rather than a partially filled
            // command.
            if (dataArray.Length != size) return null;

            Command command = new Command();

            Extractor extractor = new Extractor(dataArray);

            // The byte is cast to CommandType without a range check, so values outside the enum's
            // named members are kept as they are.
            command.commandType = (CommandType)extractor.getByte();
            command.option = extractor.getByte();

            return command;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)commandType);
            serializer.add(ref dataArray, option);

            return dataArray;
        }
    }
}
