/*
 * Loading states: ready, receiving, loaded, or failed, valued zero to three.
 */
namespace BelriLin.Communication
{
    public enum StateLoading
    {
        Ready,
        Receiving,
        Loaded,
        Failure,
    }
}
