/*
 * Defines two small frames: State, which holds a ModeSystem byte followed by an unsigned 16-bit
 * fps value, and Command, which holds a single command-type byte. Both parse only arrays of
 * exactly their own size and write their fields in the same order they read them, matching the
 * camera frames in layout.
 */
using System;

using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol.External.System
{
    public class State : ISerializable
    {
        /// <summary>
        /// One mode byte plus two fps bytes make 3.
        /// </summary>
        public const int size = 3;

        public ModeSystem modeSystem;
        public UInt16 fps;

        public int getSize()
        {
            return size;
        }

        public static State parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
                return null;

            State state = new State();

            Extractor extractor = new Extractor(dataArray);

            // The mode occupies offset 0 and fps occupies offsets 1 and 2.
            state.modeSystem = (ModeSystem)extractor.getByte();
            state.fps = extractor.getUInt16();

            return state;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)modeSystem);
            serializer.add(ref dataArray, fps);

            return dataArray;
        }
    }

    /// <summary>
    /// A one-byte frame holding only the command type; unlike the two-byte
    /// Protocol.Command.Command, it has no option byte.
    /// </summary>
    public class Command : ISerializable
    {
        public const int size = 1;

        public CommandType commandType;

        public int getSize()
        {
            return size;
        }

        public static Command parse(byte[] dataArray)
        {
            // Any array other than a single byte returns null.
            if (dataArray.Length != size)
                return null;

            Command command = new Command();

            Extractor extractor = new Extractor(dataArray);

            command.commandType = (CommandType)extractor.getByte();

            return command;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];

            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)commandType);

            return dataArray;
        }
    }
}
