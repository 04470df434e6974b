/*
 * Update modes valued 0 to 7, from None to NotRegistered, with EndOfType at 8.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Update
{
    public enum ModeUpdate
    {
        None = 0x00,

        Ready,
        Update,
        Complete,
        Failed,

        NotAvailable,
        RunApplication,
        NotRegistered,

        EndOfType,
    }
}
