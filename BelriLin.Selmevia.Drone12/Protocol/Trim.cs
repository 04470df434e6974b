/*
 * Parses four signed 16-bit values (roll, pitch, yaw and throttle) into a Trim, which reuses the
 * fields of Control.Quad16.
 */
namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Trim : Control.Quad16
    {
        public static Trim parse(byte[] dataArray)
        {
            // The length must equal Control.Quad16.size; otherwise parse returns null.
            if( dataArray.Length != Control.Quad16.size ) return null;

            Trim retVal = new Trim();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            retVal.roll = extractor.getInt16();
            retVal.pitch = extractor.getInt16();
            retVal.yaw = extractor.getInt16();
            retVal.throttle = extractor.getInt16();

            return retVal;
        }
    }
}
