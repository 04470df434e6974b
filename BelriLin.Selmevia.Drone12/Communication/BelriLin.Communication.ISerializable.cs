/*
 * Contract for types that turn themselves into bytes and report a size.
 */
namespace BelriLin.Communication
{
    public interface ISerializable
    {
        byte[] ToArray();

        int getSize();
    }
}
