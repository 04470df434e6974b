/*
 * Bundles three signed 16-bit angles with five 32-bit floats (pressure temperature and altitude,
 * two flow values and ground range) into one 26-byte record: 3 × 2 + 5 × 4 = 26. parse reads and
 * ToArray writes the fields in declaration order. The two methods and the size constant must
 * therefore change together when a field is added.
 */
using System;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class InformationAssembledForEntry : Communication.ISerializable
    {
        public const int size = 26;

        public Int16 angleX { get; set; }
        public Int16 angleY { get; set; }
        public Int16 angleZ { get; set; }
        public float pressureTemperature { get; set; }
        public float pressureAltitude { get; set; }
        public float flowX { get; set; }
        public float flowY { get; set; }
        public float rangeGround { get; set; }

        public int getSize()
        {
            return size;
        }

        public static InformationAssembledForEntry parse(byte[] dataArray)
        {
            // Only an exact 26-byte array is accepted: shorter or longer input returns null before
            // any read, and a null array throws on Length.
            if(dataArray.Length != size) return null;

            InformationAssembledForEntry retVal = new InformationAssembledForEntry();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            retVal.angleX = extractor.getInt16();
            retVal.angleY = extractor.getInt16();
            retVal.angleZ = extractor.getInt16();
            // From here on each read takes four bytes, so the floats start at offset 6, after the
            // three angles.
            retVal.pressureTemperature = extractor.getFloat32();
            retVal.pressureAltitude = extractor.getFloat32();
            retVal.flowX = extractor.getFloat32();
            retVal.flowY = extractor.getFloat32();
            retVal.rangeGround = extractor.getFloat32();

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[InformationAssembledForEntry.size];
            Communication.Serializer serializer = new Communication.Serializer();

            serializer.add(ref retVal, this.angleX);
            serializer.add(ref retVal, this.angleY);
            serializer.add(ref retVal, this.angleZ);
            serializer.add(ref retVal, this.pressureTemperature);
            serializer.add(ref retVal, this.pressureAltitude);
            serializer.add(ref retVal, this.flowX);
            serializer.add(ref retVal, this.flowY);
            serializer.add(ref retVal, this.rangeGround);

            return retVal;
        }
    }
}
