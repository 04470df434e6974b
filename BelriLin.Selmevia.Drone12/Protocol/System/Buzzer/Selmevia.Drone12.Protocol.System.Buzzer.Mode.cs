/*
 * Buzzer modes pair mute, scale and Hz with instant or continual play; Stop is zero.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.System.Buzzer
{
    public enum Mode
    {
        Stop,

        MuteInstantally,
        MuteContinually,

        ScaleInstantally,
        ScaleContinually,

        HzInstantally,
        HzContinually,

        EndOfType,
    }
}
