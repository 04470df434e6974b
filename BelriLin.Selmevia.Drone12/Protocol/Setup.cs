/*
 * Setup keeps six float settings in static lists shared by every instance. It fills them from
 * messages that give a start index followed by any number of floats, and records which slots have
 * arrived at least once. State, StateDrone7, StateController and StateLink are fixed-length
 * records whose parse returns null on a length mismatch and whose ToArray writes the fields back
 * in the same order. Header is the four-byte frame header, and DataModel only groups a header, a
 * payload and a CRC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelriLin.Communication;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    /// <summary>
    /// Not an ISerializable: ToArray is static and takes an index and one value, and a parsed
    /// instance carries only index while the values go into the static lists.
    /// </summary>
    public class Setup
    {
        /// <summary>
        /// Start slot of the values in the message it was parsed from.
        /// </summary>
        public System.SetupIndex index;

        /// <summary>
        /// Static and shared by all instances; null until the first parse or after clear, and six
        /// entries otherwise.
        /// </summary>
        public static List<float> listData { get; set; }
        /// <summary>
        /// Parallel to listData: entry i becomes true once slot i has been received.
        /// </summary>
        public static List<bool> listFlagUpdated;
        /// <summary>
        /// Becomes true once all six slots have been received; clear resets it, and so does
        /// constructing a Setup.
        /// </summary>
        public static bool flagUpdateComplete;

        /// <summary>
        /// Only the two-byte index is fixed; each value after it takes four more bytes.
        /// </summary>
        public const int size = 2;

        public int getSize()
        {
            return size;
        }

        /// <summary>
        /// parse relies on this reset: the Setup created inside parse clears the shared flag before
        /// the check below recomputes it from listFlagUpdated.
        /// </summary>
        public Setup()
        {
            flagUpdateComplete = false;
        }
        public static Setup parse(byte[] dataArray)
        {
            // Fewer than two bytes gives null; a null array throws at the Length check.
            if (dataArray.Length < size)
                return null;

            Setup data = new Setup();
            
            Extractor extractor = new Extractor(dataArray);

            data.index = (System.SetupIndex)extractor.getUInt16();

            // Bytes beyond a multiple of four are ignored; for example, a 13-byte message gives
            // (13 − 2) / 4 = 2 values and leaves 3 bytes unread.
            int numData = (dataArray.Length - size) / 4;

            // Creates six zero slots on first use or after clear; the count of six bounds every
            // index used below.
            if (listData == null)
            {
                listData = new List<float>(6);
                for (int i = 0; i < 6; i++)
                {
                    listData.Add(0);
                }
            }

            if (listFlagUpdated == null)
            {
                listFlagUpdated = new List<bool>(6);
                for (int i = 0; i < 6; i++)
                {
                    listFlagUpdated.Add(false);
                }
            }

            // The index, cast to int, is the first slot written, and the values then go to
            // consecutive slots.
            int indexStart = (int)data.index;

            // Example: index 4 with three values writes slots 4 and 5; the third value hits 6 >= 6
            // and the loop stops before reading it.
            for (int i = 0; i < numData; i++)
            {
                // Breaking here, before getFloat32, leaves any remaining values unread; an index
                // of 6 or more writes nothing.
                if (indexStart + i < 0 || indexStart + i >= listData.Count || indexStart + i >= listFlagUpdated.Count)
                    break;

                float value = extractor.getFloat32();

                if (listData[indexStart + i] != value)
                {
                    listData[indexStart + i] = value;
                }

                // Marks the slot as received while the flag is false; the Setup constructed above
                // has just set it false.
                if (flagUpdateComplete == false)
                {
                    listFlagUpdated[indexStart + i] = true;
                }                
            }

            // Recomputes completion from all six flags: one false flag keeps it false, otherwise
            // it becomes true. Flags are only set true in parse and dropped by clear, so once all
            // six have arrived, each later parse ends with the flag true again.
            if (flagUpdateComplete == false)
            {
                bool flagComplete = true;
                for (int i = 0; i < 6; i++)
                {
                    if (listFlagUpdated[i] == false)
                    {
                        flagComplete = false;
                        break;
                    }
                }

                if (flagComplete == true)
                {
                    flagUpdateComplete = true;
                }
            }

            return data;
        }
        /// <summary>
        /// Builds a six-byte message for one slot: the index as a UInt16 followed by the 4-byte
        /// float. It does not touch the shared lists.
        /// </summary>
        public static byte[] ToArray(System.SetupIndex setupIndex, float value)
        {
            byte[] dataArray = new byte[size + 4];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (UInt16)setupIndex);
            serializer.add(ref dataArray, value);

            return dataArray;
        }

        /// <summary>
        /// Drops all shared state; the next parse recreates six zero slots with no flags set, so
        /// completion must be reached again.
        /// </summary>
        public static void clear()
        {
            flagUpdateComplete = false;
            listData = null;
            listFlagUpdated = null;
        }
    }
    /// <summary>
    /// Eight one-byte fields, with each enum cast to and from byte, for 8 bytes in total.
    /// </summary>
    public class State : ISerializable
    {
        public Mode.System modeSystem;
        public Mode.Flight modeFlight;
        public Mode.Control.Flight modeControlFlight;
        public Mode.Movement modeMovement;

        public System.Headless headless;

        public byte controlSpeed;

        public System.SensorOrientation sensorOrientation;

        public byte battery;

        public const int size = 8;

        public int getSize()
        {
            return size;
        }
        public static State parse(byte[] dataArray)
        {
            // Any length other than 8 gives null; the enum casts do not check whether a byte names
            // a defined member.
            if (dataArray.Length != size)
                return null;

            State data = new State();
            Extractor extractor = new Extractor(dataArray);

            data.modeSystem = (Mode.System)extractor.getByte();
            data.modeFlight = (Mode.Flight)extractor.getByte();
            data.modeControlFlight = (Mode.Control.Flight)extractor.getByte();
            data.modeMovement = (Mode.Movement)extractor.getByte();
            data.headless = (System.Headless)extractor.getByte();
            data.controlSpeed = extractor.getByte();

            data.sensorOrientation = (System.SensorOrientation)extractor.getByte();

            data.battery = extractor.getByte();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)modeSystem);
            serializer.add(ref dataArray, (byte)modeFlight);
            serializer.add(ref dataArray, (byte)modeControlFlight);
            serializer.add(ref dataArray, (byte)modeMovement);
            serializer.add(ref dataArray, (byte)headless);
            serializer.add(ref dataArray, controlSpeed);

            serializer.add(ref dataArray, (byte)sensorOrientation);

            serializer.add(ref dataArray, battery);

            return dataArray;
        }
    }
    public class StateDrone7 : ISerializable
    {
        public byte modeDrone;
        public byte modeDrive;

        public UInt16 irFrontLeft;
        public UInt16 irFrontRight;

        public Card.CardColor colorFront;
        public Card.CardColor colorRear;

        public Card.CardNameColor card;

        public byte battery;

        /// <summary>
        /// A signed byte, read with getSByte and written as sbyte, so it spans -128 to 127.
        /// </summary>
        public sbyte rssi;

        /// <summary>
        /// Two mode bytes (1 + 1), two UInt16 values (2 + 2), three byte-sized card fields, then
        /// battery 1 and rssi 1: 11.
        /// </summary>
        public const int size = 11;

        public int getSize()
        {
            return size;
        }
        public static StateDrone7 parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
                return null;

            StateDrone7 data = new StateDrone7();
            Extractor extractor = new Extractor(dataArray);

            data.modeDrone = extractor.getByte();
            data.modeDrive = extractor.getByte();

            data.irFrontLeft = extractor.getUInt16();
            data.irFrontRight = extractor.getUInt16();

            data.colorFront = (Card.CardColor)extractor.getByte();
            data.colorRear = (Card.CardColor)extractor.getByte();

            data.card = (Card.CardNameColor)extractor.getByte();

            data.battery = extractor.getByte();

            data.rssi = extractor.getSByte();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, modeDrone);
            serializer.add(ref dataArray, modeDrive);
            
            serializer.add(ref dataArray, irFrontLeft);
            serializer.add(ref dataArray, irFrontRight);

            serializer.add(ref dataArray, (byte)colorFront);
            serializer.add(ref dataArray, (byte)colorRear);
            serializer.add(ref dataArray, (byte)card);

            serializer.add(ref dataArray, battery);

            serializer.add(ref dataArray, rssi);

            return dataArray;
        }
    }
    public class StateController : ISerializable
    {
        public Mode.System modeSystem;
        public Mode.Controller modeController;
        public Mode.Connection modeConnection;

        public System.DeviceType deviceType;

        public sbyte rssi;

        public UInt32 systemTime;   // ms
        public UInt32 timeConnected;               // ms
        public UInt32 timeLostConnection;          // ms

        public byte countCycleTransferRF;
        public byte countCycleReceiverRF;

        public byte countCycleTransferExternal;
        public byte countCycleReceiverExternal;

        public byte countCycleTransferUSB;
        public byte countCycleReceiverUSB;

        /// <summary>
        /// Five one-byte fields, three UInt32 times at 4 each and six byte counters: 5 + 12 + 6 =
        /// 23.
        /// </summary>
        public const int size = 23;

        public int getSize()
        {
            return size;
        }
        public static StateController parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
                return null;

            StateController data = new StateController();
            Extractor extractor = new Extractor(dataArray);

            data.modeSystem = (Mode.System)extractor.getByte();
            data.modeController = (Mode.Controller)extractor.getByte();
            data.modeConnection = (Mode.Connection)extractor.getByte();
            
            data.deviceType = (System.DeviceType)extractor.getByte();

            data.rssi = extractor.getSByte();

            data.systemTime = extractor.getUInt32();
            data.timeConnected = extractor.getUInt32();
            data.timeLostConnection = extractor.getUInt32();

            data.countCycleTransferRF = extractor.getByte();
            data.countCycleReceiverRF = extractor.getByte();

            data.countCycleTransferExternal = extractor.getByte();
            data.countCycleReceiverExternal = extractor.getByte();
            
            data.countCycleTransferUSB = extractor.getByte();
            data.countCycleReceiverUSB = extractor.getByte();

            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)modeSystem);
            serializer.add(ref dataArray, (byte)modeController);
            serializer.add(ref dataArray, (byte)modeConnection);

            serializer.add(ref dataArray, (byte)deviceType);

            serializer.add(ref dataArray, rssi);

            serializer.add(ref dataArray, systemTime);
            serializer.add(ref dataArray, timeConnected);
            serializer.add(ref dataArray, timeLostConnection);

            serializer.add(ref dataArray, countCycleTransferRF);
            serializer.add(ref dataArray, countCycleReceiverRF);

            serializer.add(ref dataArray, countCycleTransferExternal);
            serializer.add(ref dataArray, countCycleReceiverExternal);

            serializer.add(ref dataArray, countCycleTransferUSB);
            serializer.add(ref dataArray, countCycleReceiverUSB);

            return dataArray;
        }
    }
    public class StateLink : ISerializable
    {
        public Mode.System modeSystem;
        public Mode.Connection modeConnection;

        public System.DeviceType deviceType;

        public sbyte rssi;

        public UInt32 systemTime;   // ms
        public UInt32 timeConnected;               // ms
        public UInt32 timeLostConnection;          // ms

        public byte countCycleTransferRF;
        public byte countCycleReceiverRF;

        public byte countCycleTransferExternal;
        public byte countCycleReceiverExternal;

        public byte countCycleTransferUSB;
        public byte countCycleReceiverUSB;

        /// <summary>
        /// Same layout as StateController without modeController, so one byte shorter: 4 + 12 + 6 =
        /// 22.
        /// </summary>
        public const int size = 22;

        public int getSize()
        {
            return size;
        }
        public static StateLink parse(byte[] dataArray)
        {
            if (dataArray.Length != size)
                return null;

            StateLink data = new StateLink();
            Extractor extractor = new Extractor(dataArray);

            data.modeSystem = (Mode.System)extractor.getByte();
            data.modeConnection = (Mode.Connection)extractor.getByte();

            data.deviceType = (System.DeviceType)extractor.getByte();

            data.rssi = extractor.getSByte();
           
            data.systemTime = extractor.getUInt32();
            data.timeConnected = extractor.getUInt32();
            data.timeLostConnection = extractor.getUInt32();

            data.countCycleTransferRF = extractor.getByte();
            data.countCycleReceiverRF = extractor.getByte();

            data.countCycleTransferExternal = extractor.getByte();
            data.countCycleReceiverExternal = extractor.getByte();

            data.countCycleTransferUSB = extractor.getByte();
            data.countCycleReceiverUSB = extractor.getByte();
            
            return data;
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)modeSystem);
            serializer.add(ref dataArray, (byte)modeConnection);

            serializer.add(ref dataArray, (byte)deviceType);

            serializer.add(ref dataArray, rssi);

            serializer.add(ref dataArray, systemTime);
            serializer.add(ref dataArray, timeConnected);
            serializer.add(ref dataArray, timeLostConnection);

            serializer.add(ref dataArray, countCycleTransferRF);
            serializer.add(ref dataArray, countCycleReceiverRF);

            serializer.add(ref dataArray, countCycleTransferExternal);
            serializer.add(ref dataArray, countCycleReceiverExternal);

            serializer.add(ref dataArray, countCycleTransferUSB);
            serializer.add(ref dataArray, countCycleReceiverUSB);

            return dataArray;
        }
    }

    /// <summary>
    /// Only groups the parts of one frame; the two start codes are constants, and nothing here
    /// encodes or checks them.
    /// </summary>
    public class DataModel
    {
        public const byte startCode1 = 0x0A;        // \n
        public const byte startCode2 = 0x55;        // U

        public Header header;
        public byte[] data;
        public UInt16 crc16;
        
        public DataModel()
        {

        }
    }
    /// <summary>
    /// Four one-byte fields on the wire; dataType, from and to are enums cast through byte.
    /// </summary>
    public class Header : ISerializable
    {
        public DataType dataType { get; set;  }
        /// <summary>
        /// One byte, so 0–255.
        /// </summary>
        public byte length { get; set; }
        public System.DeviceType from { get; set; }
        public System.DeviceType to { get; set; }

        /// <summary>
        /// Static and not const, so assigning it changes the size that every Header uses in
        /// getSize, in the byte-array constructor check and in ToArray.
        /// </summary>
        public static int size = 4;

        public int getSize()
        {
            return size;
        }

        public Header()
        {

        }
        /// <summary>
        /// Sets the route to Base as sender and Broadcasting as receiver, with length 0.
        /// </summary>
        public Header(DataType dataType)
        {
            this.dataType = dataType;
            this.length = 0;
            this.from = System.DeviceType.Base;
            this.to = System.DeviceType.Broadcasting;
        }
        public Header(DataType dataType, byte length)
        {
            this.dataType = dataType;
            this.length = length;
            this.from = System.DeviceType.Base;
            this.to = System.DeviceType.Broadcasting;
        }
        public Header(DataType dataType, byte length, System.DeviceType from, System.DeviceType to)
        {
            this.dataType = dataType;
            this.length = length;
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// An array of any length other than 4 leaves every property at its default, so a rejected
        /// array yields a Header of default values rather than null or an exception.
        /// </summary>
        public Header(byte[] bytes)
        {
            if (bytes.Length != size)
                return;

            Extractor extractor = new Extractor(bytes);

            // The field order is dataType, length, from, to, which matches ToArray.
            dataType = (DataType)extractor.getByte();
            length = extractor.getByte();
            from = (System.DeviceType)extractor.getByte();
            to = (System.DeviceType)extractor.getByte();
        }
        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            serializer.add(ref dataArray, (byte)dataType);
            serializer.add(ref dataArray, length);
            serializer.add(ref dataArray, (byte)from);
            serializer.add(ref dataArray, (byte)to);

            return dataArray;
        }
    }
}
