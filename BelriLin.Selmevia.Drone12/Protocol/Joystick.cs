/*
 * Encodes the state of two sticks, left then right, as an 8-byte array with four bytes per stick:
 * signed x, signed y, a direction byte and an event byte. JoystickBlock holds one stick's values,
 * and Joystick owns both blocks. parse fills them from bytes 0–3 and 4–7, and ToArray writes them
 * back in that order.
 */
using System;


using BelriLin.Selmevia.Drone12.Protocol.System;
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    /// <summary>
    /// A plain holder with no size or serialization of its own; its four one-byte fields make up
    /// the 4 bytes per stick that Joystick.size counts twice.
    /// </summary>
    public class JoystickBlock
    {
        public SByte x;
        public SByte y;
        public Protocol.System.Joystick.Direction direction;
        public Protocol.System.Joystick.Event joystickEvent;
    }

    public class Joystick : ISerializable
    {
        public JoystickBlock joystickLeft;
        public JoystickBlock joystickRight;

        public const int size = 8;  // sizeof(JoystickBlock) + sizeof(JoystickBlock)

        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// Both blocks are created here, so parse and ToArray can assign and read their fields
        /// without null checks.
        /// </summary>
        public Joystick()
        {
            joystickLeft = new JoystickBlock();
            joystickRight = new JoystickBlock();
        }

        public static Joystick parse(byte[] bytes)
        {
            // Any length other than 8 gives null.
            if (bytes.Length != size)
            {
                return null;
            }
            Joystick status = new Joystick();
            Extractor extractor = new Extractor(bytes);

            // x and y are read as signed bytes, so positions range from -128 to 127; direction and
            // event are unsigned bytes cast to their enums.
            status.joystickLeft.x = extractor.getSByte();
            status.joystickLeft.y = extractor.getSByte();
            status.joystickLeft.direction = (Protocol.System.Joystick.Direction)extractor.getByte();
            status.joystickLeft.joystickEvent = (Protocol.System.Joystick.Event)extractor.getByte();
            status.joystickRight.x = extractor.getSByte();
            status.joystickRight.y = extractor.getSByte();
            status.joystickRight.direction = (Protocol.System.Joystick.Direction)extractor.getByte();
            status.joystickRight.joystickEvent = (Protocol.System.Joystick.Event)extractor.getByte();

            return status;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            // The order here must stay identical to parse, left stick first, or the two sticks and
            // their fields would be swapped at the receiving end.
            serializer.add(ref dataArray, joystickLeft.x);
            serializer.add(ref dataArray, joystickLeft.y);
            serializer.add(ref dataArray, (byte)joystickLeft.direction);
            serializer.add(ref dataArray, (byte)joystickLeft.joystickEvent);
            serializer.add(ref dataArray, joystickRight.x);
            serializer.add(ref dataArray, joystickRight.y);
            serializer.add(ref dataArray, (byte)joystickRight.direction);
            serializer.add(ref dataArray, (byte)joystickRight.joystickEvent);

            return dataArray;
        }
    }
}
