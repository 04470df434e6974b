/*
 * Button events, None through EndContinuePress, valued zero to four.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System.Button
{
    public enum Event
    {
        None,

        Down,
        Press,
        Up,
        EndContinuePress,
    }
}
