/*
 * Flight mode codes; 0x10 to 0x16 cover Ready through Reverse.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode
{
    public enum Flight
    {
        None        = 0x00,

        Ready       = 0x10,

        Start       = 0x11,

        TakeOff     = 0x12,

        Flight      = 0x13,

        Landing     = 0x14,

        Flip        = 0x15,
        Reverse     = 0x16,

        Stop        = 0x20,

        Accident    = 0x30,
        /// <summary>
        /// Error is 0x31, and EndOfType after Test is 0x41.
        /// </summary>
        Error,

        Test        = 0x40,

        EndOfType,
    }
}
