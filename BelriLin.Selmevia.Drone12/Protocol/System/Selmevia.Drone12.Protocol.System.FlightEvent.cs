/*
 * Flight event codes: 0x10 to 0x18 run from Stop to Return, and ResetHeading jumps to 0xA0.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum FlightEvent
    {
        None = 0x00,

        Stop = 0x10,            // 16

        TakeOff,                // 17
        Landing,                // 18
        Reverse,                // 19

        FlipFront,              // 20
        FlipRear,               // 21
        FlipLeft,               // 22
        FlipRight,              // 23

        Return,                 // 24

        /// <summary>
        /// The explicit 0xA0 keeps this code clear of the 0x10 group.
        /// </summary>
        ResetHeading = 0xA0,    // 160

        EndOfType,              // 161
    }
}
