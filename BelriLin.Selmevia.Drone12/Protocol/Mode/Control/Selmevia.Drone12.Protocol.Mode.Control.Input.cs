/*
 * Four input modes, Mode1 to Mode4, valued zero to three.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Mode.Control
{
    public enum Input
    {
        Mode1,
        Mode2,
        Mode3,
        Mode4,
    }
}
