/*
 * Device type codes grouped by high nibble, with two codes placed at the top of the byte range.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum DeviceType
    {
        None                = 0x00,

        Drone               = 0x10,
        Controller          = 0x20,

        LinkClient          = 0x30,
        LinkServer          = 0x31,

        BleClient           = 0x32,
        BleServer           = 0x33,

        Range               = 0x40,
        Analyzer,

        Base                = 0x70,

        ByScratch           = 0x80,
        Scratch,
        Entry,

        Tester              = 0xA0,
        Monitor,
        Updater,
        Encrypter,

        /// <summary>
        /// Follows Encrypter as 0xA4, so Whispering at 0xFE and Broadcasting at 0xFF sit above it.
        /// </summary>
        EndOfType,

        Whispering          = 0xFE,
        Broadcasting        = 0xFF
    }
}
