/*
 * Holds a byte payload of any length in a list, so getSize reports the current element count
 * rather than a fixed size.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Echo : Communication.ISerializable
    {
        public List<byte> listData { get; set; }

        public Echo()
        {
            this.listData = new List<byte>();
        }

        public int getSize()
        {
            return listData.Count;
        }

        public static Echo parse(byte[] bytes)
        {
            Echo retVal = new Echo();
            retVal.listData = new List<byte>(bytes);
            return retVal;
        }

        public byte[] ToArray()
        {
            // An empty or null list gives null, not a zero-length array.
            if( this.listData == null || this.listData.Count == 0 ) return null; 

            return this.listData.ToArray();
        }
    }
}
