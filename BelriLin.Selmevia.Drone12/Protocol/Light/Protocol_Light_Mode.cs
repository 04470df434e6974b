/*
 * Holds a mode byte and a 16-bit interval; its size of 3 is their combined width.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Light
{
    public class Mode
    {
        public static int size = 3;

        public byte mode;
        public ushort interval;

        public Mode()
        {
        }
    }
}
