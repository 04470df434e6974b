/*
 * Joystick direction codes built from high-nibble and low-nibble bits.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System.Joystick
{
    public enum Direction
    {
        None,

        VT  = 0x10,
        VM  = 0x20,
        VB  = 0x40,

        HL  = 0x01,
        HM  = 0x02,
        HR  = 0x04,

        /// <summary>
        /// Each combined code ORs one value from each set: TL 0x11 is VT | HL.
        /// </summary>
        TL  = 0x11,
        TM  = 0x12,
        TR  = 0x14,

        ML  = 0x21,
        CN  = 0x22,
        MR  = 0x24,

        BL  = 0x41,
        BM  = 0x42,
        BR  = 0x44,
    }
}
