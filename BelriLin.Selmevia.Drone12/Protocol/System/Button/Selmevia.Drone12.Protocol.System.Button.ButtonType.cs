/*
 * Button identifiers, each a single bit from 0x001 to 0x800, so several pressed buttons combine
 * into one mask.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System.Button
{
    public enum ButtonType
    {
        None                        = 0x00000,

        FrontLeftTop                = 0x00001,
        FrontLeftBottom             = 0x00002,
        FrontRightTop               = 0x00004,
        FrontRightBottom            = 0x00008,
        TopLeft                     = 0x00010,
        TopRight                    = 0x00020,
        MidUp                       = 0x00040,
        MidLeft                     = 0x00080,
        MidRight                    = 0x00100,
        MidDown                     = 0x00200,
        BottomLeft                  = 0x00400,
        /// <summary>
        /// The twelve buttons fill the low 12 bits; MidUp | MidDown is 0x240.
        /// </summary>
        BottomRight                 = 0x00800,
    }
}
