/*
 * Directions valued None 0 through Center 7, with EndOfType as 8.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum Direction
    {
        None = 0x00,

        Left,
        Front,
        Right,
        Rear,

        Top,
        Bottom,

        Center,

        EndOfType,
    }
}
