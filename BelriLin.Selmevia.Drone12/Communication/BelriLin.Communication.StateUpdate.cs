/*
 * Update stages valued zero to six, from Ready through Transfer to Finish or Failed.
 */
namespace BelriLin.Communication
{
    public enum StateUpdate
    { 
        Ready,
        Start,
        Connect,
        CheckTarget,
        Transfer,
        Finish,
        Failed,
    }
}
