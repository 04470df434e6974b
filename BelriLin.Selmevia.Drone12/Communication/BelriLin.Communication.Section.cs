/*
 * Names four sections, Start through End, valued zero to three in order.
 */
namespace BelriLin.Communication
{
    public enum Section
    {
        Start,  // 0
        Header, // 1
        Data,   // 2
        End,    // 3
    }
}
