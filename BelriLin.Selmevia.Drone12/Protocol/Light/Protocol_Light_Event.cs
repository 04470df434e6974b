/*
 * Holds light event fields; its size of 4 counts the mode byte, the two-byte interval and the
 * repeat byte.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Light
{
    public class Event
    {
        public static int size = 4;

        public byte mode;
        public ushort interval;
        public byte repeat;

        public Event()
        {
        }
    }
}
