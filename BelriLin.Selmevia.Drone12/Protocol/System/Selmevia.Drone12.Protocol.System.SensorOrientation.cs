/*
 * Sensor orientation states; ReverseStart, at 2, comes before Reversed, at 3.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum SensorOrientation
    {
        None,

        Normal,

        ReverseStart,
        Reversed,

        EndOfType,
    }
}
