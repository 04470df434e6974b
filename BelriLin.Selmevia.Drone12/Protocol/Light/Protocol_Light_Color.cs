/*
 * Holds three colour bytes; its size of 3 is added into ModeColor's frame size.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Light
{
    public class Color
    {
        public static int size = 3;

        public byte r;
        public byte g;
        public byte b;

        public Color()
        {
        }
    }
}
