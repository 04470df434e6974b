/*
 * Body light modes run one after another from 32 to 41, with EndOfType at 42. Flags are single
 * bits, so BodyRed and BodyBlue combine to 5.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Light.Controller
{
    using System;

    public enum Mode
    {
        None = 0,
        BodyNone = 32,
        BodyManual,
        BodyHold,
        BodyFlicker,
        BodyFlickerDouble,
        BodyDimming,
        BodySunrise,
        BodySunset,
        BodyRainbow,
        BodyRainbow2,
        EndOfType,
    }

    public enum Flags
    {
        None = 0,
        BodyRed = 1,
        BodyGreen = 2,
        BodyBlue = 4,
    }
}
