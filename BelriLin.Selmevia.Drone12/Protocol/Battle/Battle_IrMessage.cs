/*
 * Holds a single-byte payload that is parsed from and written to exactly one byte. parse returns
 * null for a null array or for any length other than size, so callers must check for null before
 * reading irMessage.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Battle
{
    using BelriLin.Communication;

    public class BattleIrMessage : ISerializable
    {
        public static int size = 1;

        public byte irMessage;

        public int getSize()
        {
            return size;
        }

        public static BattleIrMessage parse(byte[] dataArray)
        {
            if ((dataArray == null) || (dataArray.Length != size))
                return null;

            BattleIrMessage payload = new BattleIrMessage();

            Extractor extractor = new Extractor(dataArray);
            payload.irMessage = extractor.getByte();
            return payload;
        }

        public byte[] ToArray()
        {
            byte[] payload = new byte[size];
            Serializer serializer = new Serializer();
            serializer.add(ref payload, irMessage);
            return payload;
        }
    }
}
