/*
 * Headless settings: None 0, Headless 1, Normal 2, EndOfType 3.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum Headless
    {
        None,

        Headless,
        Normal,

        EndOfType,
    }
}
