/*
 * Controller modes; Setup is 0x11 and EndOfType follows Error as 0xA1.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode
{
    public enum Controller
    {
        None    = 0x00,

        Control = 0x10,
        Setup,

        Link    = 0x80,
        Error   = 0xA0,

        EndOfType,
    }
}
