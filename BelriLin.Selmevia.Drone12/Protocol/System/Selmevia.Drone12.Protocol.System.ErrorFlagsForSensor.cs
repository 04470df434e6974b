/*
 * Sensor error bits in a 16-bit mask, one nibble per group: motion, pressure, ground range and
 * flow.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum ErrorFlagsForSensor
    {
        None                        = 0x0000,

        Motion_NoAnswer             = 0x0001,   // XXXX.XXXX.XXXX.XXX1
        Motion_WrongValue           = 0x0002,   // XXXX.XXXX.XXXX.XX1X
        Motion_NotCalibrated        = 0x0004,   // XXXX.XXXX.XXXX.X1XX
        Motion_Calibrating          = 0x0008,   // XXXX.XXXX.XXXX.1XXX

        Pressure_NoAnswer           = 0x0010,   // XXXX.XXXX.XXX1.XXXX
        Pressure_WrongValue         = 0x0020,   // XXXX.XXXX.XX1X.XXXX

        /// <summary>
        /// Bits 0x0040, 0x0080, 0x0400 and 0x0800 have no member.
        /// </summary>
        RangeGround_NoAnswer        = 0x0100,   // XXXX.XXX1.XXXX.XXXX
        RangeGround_WrongValue      = 0x0200,   // XXXX.XX1X.XXXX.XXXX

        Flow_NoAnswer               = 0x1000,   // XXX1.XXXX.XXXX.XXXX
        Flow_WrongValue             = 0x2000,   // XX1X.XXXX.XXXX.XXXX
        /// <summary>
        /// A mask can hold several errors; 0x0003 means Motion_NoAnswer and Motion_WrongValue
        /// together.
        /// </summary>
        Flow_CannotRecognizeGroundImage
                                    = 0x4000,   // X1XX.XXXX.XXXX.XXXX
    }
}
