/*
 * Parses a single signed byte holding an RSSI value from a one-byte array; it has no ToArray.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Rssi
    {
        public sbyte rssi;

        public const int size = 1;     // sizeof(sbyte)

        public int getSize()
        {
            return size;
        }

        public static Rssi parse(byte[] bytes)
        {
            if (bytes.Length != size)
            {
                return null;
            }
            Rssi status = new Rssi();
            Extractor extractor = new Extractor(bytes);

            // Read as signed, so values range from -128 to 127.
            status.rssi = extractor.getSByte();

            return status;
        }
    }
}
