/*
 * Decodes a monitor packet whose first three bytes are a skipped target byte, a data type and a
 * start index, followed by a run of values of that type. The values are converted to double and
 * stored, from the index onward, into a static 18-slot list shared by every Monitor0 parse call,
 * so successive packets can fill different slots. Slots that a packet does not reach keep whatever
 * an earlier call wrote.
 */
using System.Collections.Generic;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Monitor0
    {
        /// <summary>
        /// Counts only the type and index bytes; parse adds one more for the leading target byte,
        /// so the header is 3 bytes.
        /// </summary>
        public const int size = 2;

        public MonitorDataType dataType { get; set; }
        public byte index { get; set; }
        /// <summary>
        /// Static, so it belongs to the class rather than to the returned instance and outlives
        /// each call; it is null until the first parse creates it.
        /// </summary>
        public static List<double> listData { get; set; }

        public int getSize()
        {
            return size;
        }

        public static Monitor0 parse(byte[] dataArray)
        {
            // At least one payload byte must follow the 3-byte header; a null array throws here.
            if (dataArray.Length < size + 1) return null;

            Monitor0 retVal = new Monitor0();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            extractor.getByte();    //  Target
            retVal.dataType = (MonitorDataType)extractor.getByte();
            retVal.index = extractor.getByte();

            int dataSize = dataArray.Length - size - 1;
            // Created on first use with 18 zeros so that the indexed writes below hit existing
            // slots instead of failing on an empty list.
            if( listData == null )
            {
                listData = new List<double>(18);

                for( int i = 0; i < 18; i++ )
                {
                    listData.Add(0);
                }
            }
            // A data type outside these cases writes nothing, yet the instance with its header
            // fields is still returned.
            switch( retVal.dataType )
            {
                case MonitorDataType.U8:
                    for( int max = dataSize, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getByte();
                    }
                    break;

                case MonitorDataType.S8:
                    for( int max = dataSize, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getSByte();
                    }
                    break;

                case MonitorDataType.U16:
                    // Integer division drops a trailing partial value. For example, an 11-byte
                    // array gives dataSize 11 − 2 − 1 = 8, so with index 2 max is 4 and slots 2 to
                    // 5 are filled; 7 payload bytes would give only 3 values. The i < 18 bound
                    // stops writes past the last slot.
                    for( int max = dataSize / 2, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getUInt16();
                    }
                    break;

                case MonitorDataType.S16:
                    for( int max = dataSize / 2, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getInt16();
                    }
                    break;

                case MonitorDataType.U32:
                    for( int max = dataSize / 4, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getUInt32();
                    }
                    break;

                case MonitorDataType.S32:
                    for( int max = dataSize / 4, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getInt32();
                    }
                    break;

                case MonitorDataType.U64:
                    for( int max = dataSize / 8, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getUInt64();
                    }
                    break;

                case MonitorDataType.S64:
                    for( int max = dataSize / 8, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getInt64();
                    }
                    break;

                case MonitorDataType.F32:
                    for( int max = dataSize / 4, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getFloat32();
                    }
                    break;

                case MonitorDataType.F64:
                    for( int max = dataSize / 8, i = retVal.index; i < retVal.index + max && i < 18; i++ )
                    {
                        listData[i] = extractor.getDouble64();
                    }
                    break;
            }

            return retVal;
        }
    }
}
