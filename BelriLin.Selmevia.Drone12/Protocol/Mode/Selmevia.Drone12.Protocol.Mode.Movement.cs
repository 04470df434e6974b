/*
 * Movement modes from None to ReturnHome, valued zero to four.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode
{
    public enum Movement
    {
        None = 0x00,

        Ready,
        Hovering,

        Moving,

        ReturnHome,
    }
}
