/*
 * System modes: Start 0x11, Running 0x12, ReadyToReset 0x13, EndOfType 0xA1.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode
{
    public enum System
    {
        None = 0x00,

        Boot = 0x10,

        Start,
        Running,

        ReadyToReset,

        Error = 0xA0,

        EndOfType,
    }
}
