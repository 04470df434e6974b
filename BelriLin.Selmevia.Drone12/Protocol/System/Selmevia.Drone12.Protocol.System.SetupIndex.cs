/*
 * Indexes six height setup entries, 0 to 5; EndOfType, at 6, equals their count.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System
{
    public enum SetupIndex
    {
        Height_Outer_P,
        Height_Outer_I,
        Height_Outer_D,
        Height_Inner_P,
        Height_Inner_I,
        Height_Inner_D,

        EndOfType,
    }
}
