/*
 * Connection states, from None through waiting and connected to disconnected.
 */
namespace BelriLin.Communication
{
    public enum StateConnection
    {
        None,
        WaitingForConnection,
        Connected,
        Disconnected,
    }
}
