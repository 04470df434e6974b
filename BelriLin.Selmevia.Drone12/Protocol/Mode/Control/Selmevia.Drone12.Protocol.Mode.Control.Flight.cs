/*
 * Control flight modes numbered from 0x10, with EndOfType at 0x13.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode.Control
{
    public enum Flight
    {
        None        = 0x00,

        Attitude    = 0x10,
        Position,
        Function,

        EndOfType,
    }
}
