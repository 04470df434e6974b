/*
 * Contract for types that produce a byte block for transfer.
 */
namespace BelriLin.Communication
{
    public interface ITransferable
    {
        byte[] ToTransferDataBlock();
    }
}
