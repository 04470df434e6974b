/*
 * Joystick events; In is 1, Stay is set to 2, and Out is 3.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System.Joystick
{
    public enum Event
    {
        None,

        In,
        Stay = 0x02,
        Out,

        EndOfType,
    }
}
