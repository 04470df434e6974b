/*
 * Light flags, each on a single bit, so they combine with bitwise OR.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Light.Drone
{
    public enum Flags
    {
        None = 0x00,
        Rear = 0x01,                            //   1 bit
        BodyRed = 0x02,                         //   1 bit
        BodyGreen = 0x04,                       //   1 bit
        BodyBlue = 0x08,                        //   1 bit
        A = 0x10,                               //   1 bit
        B = 0x20,                               //   1 bit
        CRed = 0x40,                            //   1 bit
        CGreen = 0x80,                          //   1 bit
        /// <summary>
        /// CBlue needs a ninth bit, so Rear | CBlue gives 0x101, which does not fit in one byte.
        /// </summary>
        CBlue = 0x100,                          //   1 bit
    }
}
