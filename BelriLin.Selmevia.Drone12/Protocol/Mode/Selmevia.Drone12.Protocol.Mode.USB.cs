/*
 * USB modes: None 0, HID 1, CDC 2, EndOfType 3.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode
{
    public enum USB
    {
        None = 0x00,
        HID,
        CDC,

        EndOfType,
    }
}
