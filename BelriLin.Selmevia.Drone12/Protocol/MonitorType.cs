/*
 * Reads a one-byte monitor header type from the start of a byte array; it only parses and has no
 * ToArray.
 */
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class MonitorType 
    {
        public MonitorHeaderType monitorHeaderType;

        public const int size = 1;    // sizeof(MonitorHeaderType)

        public int getSize()
        {
            return size;
        }

        public static MonitorType parse(byte[] dataArray)
        {
            // Only a shorter array is rejected, so longer input is accepted and every byte after
            // the first is ignored.
            if (dataArray.Length < size)
            {
                return null;
            }

            MonitorType monitorType = new MonitorType();
            Extractor extractor = new Extractor(dataArray);

            monitorType.monitorHeaderType = (MonitorHeaderType)extractor.getByte();

            return monitorType;
        }
    }
}
