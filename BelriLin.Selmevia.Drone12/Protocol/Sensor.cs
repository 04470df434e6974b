/*
 * Fixed-length sensor records, each a flat run of Int16 or 32-bit float fields, so each size is
 * the field count times 2 or 4. Every parse returns null for a wrong length and otherwise reads
 * the fields through Extractor in declaration order. Every ToArray allocates exactly that many
 * bytes and writes the same fields in the same order through Serializer. Only
 * MagnetometerOffset.parse also checks for a null array; the others read bytes.Length directly, so
 * a null array throws NullReferenceException there.
 */
using System;
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    /// <summary>
    /// parse is a static factory, so decoding goes through the type name, while getSize and ToArray
    /// work on an instance.
    /// </summary>
    public class Motion : ISerializable
    {
        /// <summary>
        /// Nine Int16 values in three groups of three (acc, gyro, angle), so 9 × 2 = 18.
        /// </summary>
        public const int size = 18;

        /// <summary>
        /// Each property is an Int16, so every value is limited to -32768..32767 before it is
        /// written.
        /// </summary>
        public Int16 accX { get; set; }
        public Int16 accY { get; set; }
        public Int16 accZ { get; set; }
        public Int16 gyroR { get; set; }
        public Int16 gyroP { get; set; }
        public Int16 gyroY { get; set; }
        public Int16 angleR { get; set; }
        public Int16 angleP { get; set; }
        public Int16 angleY { get; set; }

        public int getSize()
        {
            return size;
        }

        public Motion()
        {

        }
        /// <summary>
        /// Returns null when the length is not 18.
        /// </summary>
        public static Motion parse(byte[] bytes)
        {
            if (bytes.Length != Motion.size)
                return null;

            Motion data = new Motion();

            Extractor extractor = new Extractor(bytes);

            data.accX = extractor.getInt16();
            data.accY = extractor.getInt16();
            data.accZ = extractor.getInt16();
            data.gyroR = extractor.getInt16();
            data.gyroP = extractor.getInt16();
            data.gyroY = extractor.getInt16();

            // The three angle values follow the six acc and gyro values, at byte offsets 12, 14
            // and 16.
            data.angleR = extractor.getInt16();
            data.angleP = extractor.getInt16();
            data.angleY = extractor.getInt16();

            return data;
        }
        public byte[] ToArray()
        {
            // The array is sized to 18 up front, and the nine Int16 writes fill it exactly.
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, accX);
            serializer.add(ref dataArray, accY);
            serializer.add(ref dataArray, accZ);
            serializer.add(ref dataArray, gyroR);
            serializer.add(ref dataArray, gyroP);
            serializer.add(ref dataArray, gyroY);
            serializer.add(ref dataArray, angleR);
            serializer.add(ref dataArray, angleP);
            serializer.add(ref dataArray, angleY);

            return dataArray;
        }
    }
    public class Altitude : ISerializable
    {
        /// <summary>
        /// Four floats, so 4 × 4 = 16.
        /// </summary>
        public const int size = 16;

        /// <summary>
        /// The setters are public, so ToArray serializes whatever values are current when it is
        /// called.
        /// </summary>
        public float temperature { get; set; }
        public float pressure { get; set; }
        public float altitude { get; set; }
        public float rangeHeight { get; set; }

        public int getSize()
        {
            return size;
        }

        public Altitude()
        {

        }
        public static Altitude parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            Altitude data = new Altitude();

            Extractor extractor = new Extractor(bytes);

            // Read order is temperature, pressure, altitude, rangeHeight, at offsets 0, 4, 8 and
            // 12.
            data.temperature = extractor.getFloat32();
            data.pressure = extractor.getFloat32();
            data.altitude = extractor.getFloat32();
            data.rangeHeight = extractor.getFloat32();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, temperature);
            serializer.add(ref dataArray, pressure);
            serializer.add(ref dataArray, altitude);
            serializer.add(ref dataArray, rangeHeight);

            return dataArray;
        }
    }
    public class Range : ISerializable
    {
        /// <summary>
        /// Six Int16 values, so 6 × 2 = 12. Range, RawMotion and Position all take 12 bytes, so the
        /// length check alone cannot tell them apart; the caller must know which type the bytes
        /// hold.
        /// </summary>
        public const int size = 12;

        public Int16 left { get; set; }
        public Int16 front { get; set; }
        public Int16 right { get; set; }
        public Int16 rear { get; set; }
        public Int16 top { get; set; }
        public Int16 bottom { get; set; }

        public int getSize()
        {
            return size;
        }

        public Range()
        {

        }
        public static Range parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            Range data = new Range();

            Extractor extractor = new Extractor(bytes);

            // left occupies bytes 0–1 and bottom bytes 10–11.
            data.left = extractor.getInt16();
            data.front = extractor.getInt16();
            data.right = extractor.getInt16();
            data.rear = extractor.getInt16();
            data.top = extractor.getInt16();
            data.bottom = extractor.getInt16();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, left);
            serializer.add(ref dataArray, front);
            serializer.add(ref dataArray, right);
            serializer.add(ref dataArray, rear);
            serializer.add(ref dataArray, top);
            serializer.add(ref dataArray, bottom);

            return dataArray;
        }

    }
    /// <summary>
    /// The layout matches the first 12 bytes of Motion, but parse still requires exactly 12 bytes,
    /// so an 18-byte Motion payload is rejected here.
    /// </summary>
    public class RawMotion : ISerializable
    {
        public const int size = 12;

        public Int16 accX { get; set; }
        public Int16 accY { get; set; }
        public Int16 accZ { get; set; }
        public Int16 gyroR { get; set; }
        public Int16 gyroP { get; set; }
        public Int16 gyroY { get; set; }

        public int getSize()
        {
            return size;
        }

        public RawMotion()
        {

        }
        public static RawMotion parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            RawMotion data = new RawMotion();

            Extractor extractor = new Extractor(bytes);

            // Reads the same six Int16 values in the same order as the start of Motion.parse.
            data.accX = extractor.getInt16();
            data.accY = extractor.getInt16();
            data.accZ = extractor.getInt16();
            data.gyroR = extractor.getInt16();
            data.gyroP = extractor.getInt16();
            data.gyroY = extractor.getInt16();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, accX);
            serializer.add(ref dataArray, accY);
            serializer.add(ref dataArray, accZ);
            serializer.add(ref dataArray, gyroR);
            serializer.add(ref dataArray, gyroP);
            serializer.add(ref dataArray, gyroY);

            return dataArray;
        }

    }
    public class RawFlow : ISerializable
    {
        /// <summary>
        /// Two floats, so 2 × 4 = 8. getSize, parse and ToArray use the literal 8 rather than this
        /// constant, so a change here must be repeated there.
        /// </summary>
        public const int size = 8;

        public float x { get; set; }
        public float y { get; set; }

        public int getSize()
        {
            return 8;
        }

        public RawFlow()
        {

        }
        public static RawFlow parse(byte[] bytes)
        {
            if (bytes.Length != 8)
                return null;

            RawFlow data = new RawFlow();

            Extractor extractor = new Extractor(bytes);

            // x is bytes 0–3 and y is bytes 4–7.
            data.x = extractor.getFloat32();
            data.y = extractor.getFloat32();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[8];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, x);
            serializer.add(ref dataArray, y);

            return dataArray;
        }
    }
    public class RawMagnetometer : ISerializable
    {
        /// <summary>
        /// Three Int16 axes plus an Int16 temperature, so 4 × 2 = 8. The methods below repeat 8 as
        /// a literal, and RawFlow has the same length.
        /// </summary>
        public const int size = 8;

        public Int16 x { get; set; }
        public Int16 y { get; set; }
        public Int16 z { get; set; }
        public Int16 temperature { get; set; }

        public int getSize()
        {
            return 8;
        }

        public RawMagnetometer()
        {

        }
        public static RawMagnetometer parse(byte[] bytes)
        {
            if (bytes.Length != 8)
                return null;

            RawMagnetometer data = new RawMagnetometer();

            Extractor extractor = new Extractor(bytes);

            // temperature is stored as a raw Int16 like the three axes, with no scaling here.
            data.x = extractor.getInt16();
            data.y = extractor.getInt16();
            data.z = extractor.getInt16();
            data.temperature = extractor.getInt16();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[8];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, x);
            serializer.add(ref dataArray, y);
            serializer.add(ref dataArray, z);
            serializer.add(ref dataArray, temperature);

            return dataArray;
        }
    }
    public class Position : ISerializable
    {
        public const int size = 12;

        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }

        public int getSize()
        {
            return size;
        }

        public Position()
        {

        }
        /// <summary>
        /// Any length other than 12 gives null.
        /// </summary>
        public static Position parse(byte[] bytes)
        {
            if (bytes.Length != size)
                return null;

            Position data = new Position();

            Extractor extractor = new Extractor(bytes);

            // x, y and z sit at offsets 0, 4 and 8.
            data.x = extractor.getFloat32();
            data.y = extractor.getFloat32();
            data.z = extractor.getFloat32();
            
            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();
            
            serializer.add(ref dataArray, x);
            serializer.add(ref dataArray, y);
            serializer.add(ref dataArray, z);
            
            return dataArray;
        }
    }
    public class PositionVelocity : ISerializable
    {
        /// <summary>
        /// Position's three floats followed by vx, vy and vz, so 6 × 4 = 24; the first 12 bytes
        /// share Position's layout.
        /// </summary>
        public const int size = 24;

        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
        public float vx { get; set; }
        public float vy { get; set; }
        public float vz { get; set; }

        public int getSize()
        {
            return size;
        }

        public PositionVelocity()
        {

        }
        public static PositionVelocity parse(byte[] bytes)
        {
            if (bytes.Length != PositionVelocity.size)
                return null;

            PositionVelocity data = new PositionVelocity();

            Extractor extractor = new Extractor(bytes);

            // Position fills offsets 0–11 and velocity fills 12–23.
            data.x = extractor.getFloat32();
            data.y = extractor.getFloat32();
            data.z = extractor.getFloat32();
            data.vx = extractor.getFloat32();
            data.vy = extractor.getFloat32();
            data.vz = extractor.getFloat32();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();
            
            serializer.add(ref dataArray, x);
            serializer.add(ref dataArray, y);
            serializer.add(ref dataArray, z);
            serializer.add(ref dataArray, vx);
            serializer.add(ref dataArray, vy);
            serializer.add(ref dataArray, vz);
            
            return dataArray;
        }
    }
    public class MagnetometerOffset : ISerializable
    {
        /// <summary>
        /// One Int16; the methods below use the literal 2.
        /// </summary>
        public const int size = 2;

        /// <summary>
        /// Signed, so the offset ranges from -32768 to 32767.
        /// </summary>
        public Int16 offset { get; set; }

        public int getSize()
        {
            return 2;
        }

        public MagnetometerOffset()
        {
        }
        public static MagnetometerOffset parse(byte[] bytes)
        {
            // The only parse among the sensor records that also returns null for a null array.
            if (bytes == null || bytes.Length != 2)
                return null;

            MagnetometerOffset data = new MagnetometerOffset();

            Extractor extractor = new Extractor(bytes);

            // The single Int16 fills both bytes, so nothing is left unread.
            data.offset = extractor.getInt16();
            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[2];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, offset);
            
            return dataArray;
        }
    }
}
