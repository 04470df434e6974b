/*
 * Connection modes run from pairing through ready and connecting to lost or disconnected, valued 0
 * to 10 in declared order.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode
{
    public enum Connection
    {
        None = 0x00,

        PairingStart,
        PairingExchange,
        PairingComplete,

        Ready,

        ConnectingStart,
        Connecting,
        Connected,

        LostConnection,
        Disconnected,

        EndOfType,
    }
}
