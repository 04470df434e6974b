/*
 * Rotation senses: None 0, Clockwise 1, Counterclockwise 2, EndOfType 3.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum Rotation
    {
        None,

        Clockwise,
        Counterclockwise,

        EndOfType,
    }
}
