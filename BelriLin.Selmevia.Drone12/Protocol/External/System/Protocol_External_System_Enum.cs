/*
 * System command codes and system modes, each ending with an EndOfType one above its last member.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.External.System
{
    public enum CommandType
    {
        None = 0,
        Shutdown = 1,
        Reboot = 2,
        EndOfType = 3,
    }

    public enum ModeSystem
    {
        None = 0,
        Stop = 1,
        Error = 2,
        Run = 16,
        EndOfType = 17,
    }
}
