/*
 * Light modes grouped by high nibble: 0x1_ rear, 0x2_ body, 0x3_ A, 0x4_ B, 0x5_ C, each group
 * opening with its None value.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Light.Drone
{
    public enum Mode
    {
        None = 0x00,

        RearNone = 0x10,
        RearManual,
        RearHold,
        RearFlicker,
        RearFlickerDouble,
        RearDimming,
        RearSunrise,
        RearSunset,

        BodyNone = 0x20,
        BodyManual,
        BodyHold,
        BodyFlicker,
        BodyFlickerDouble,
        BodyDimming,
        BodySunrise,
        BodySunset,
        /// <summary>
        /// BodyRainbow is 0x28 and BodyRainbow2 is 0x29, so only the body and C groups run past
        /// Sunset.
        /// </summary>
        BodyRainbow,
        BodyRainbow2,

        ANone = 0x30,
        AManual,
        AHold,
        AFlicker,
        AFlickerDouble,
        ADimming,
        ASunrise,
        ASunset,

        BNone = 0x40,
        BManual,
        BHold,
        BFlicker,
        BFlickerDouble,
        BDimming,
        BSunrise,
        BSunset,

        CNone = 0x50,
        CManual,
        CHold,
        CFlicker,
        CFlickerDouble,
        CDimming,
        CSunrise,
        CSunset,
        CRainbow,
        CRainbow2,

        /// <summary>
        /// Follows CRainbow2 at 0x59, so it is 0x5A.
        /// </summary>
        EndOfType,
    }
}
