/*
 * Vibrator modes: Stop 0, Instantally 1, Continually 2, EndOfType 3.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System.Vibrator
{
    public enum Mode
    {
        Stop,

        Instantally,
        Continually,

        EndOfType,
    }
}
