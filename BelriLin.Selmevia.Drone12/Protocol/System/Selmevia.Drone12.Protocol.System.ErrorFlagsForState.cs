/*
 * State error bits for a mask in which several can be set together.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum ErrorFlagsForState
    {
        None                                = 0x0000,

        NotRegistered                       = 0x0001,   // XXXX.XXXX.XXXX.XXX1
        FlashReadLock_UnLocked              = 0x0002,   // XXXX.XXXX.XXXX.XX1X
        BootloaderWriteLock_UnLocked        = 0x0004,   // XXXX.XXXX.XXXX.X1XX

        /// <summary>
        /// Takes 0x0010; combined with NotRegistered, the mask reads 0x0011.
        /// </summary>
        TakeoffFailure_CheckPropellerAndMotor
                                            = 0x0010,   // XXXX.XXXX.XXX1.XXXX
    }
}
