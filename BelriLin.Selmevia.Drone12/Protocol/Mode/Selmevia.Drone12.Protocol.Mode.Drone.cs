/*
 * Drone modes; Card is 0x11, Piano 0x12, and EndOfType follows Error as 0xA1.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode
{
    public enum Drone
    {
        None   = 0x00,

        Flight = 0x10,
        Card,
        Piano,

        Link   = 0x80,
        Error  = 0xA0,

        EndOfType,
    }
}
