/*
 * Holds a 16-byte key and converts it to and from a wire array of exactly that length. parse
 * copies the input bytes in order into the key the constructor allocated, ToArray writes them back
 * in the same order, and checkEmpty scans the key for a nonzero byte.
 */
namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class Administrator : Communication.ISerializable
    {
        public byte[] key;

        public const int size = 16;

        public int getSize()
        {
            return size;
        }

        public static Administrator parse(byte[] dataArray)
        {
            if( dataArray.Length != size ) return null;

            Administrator retVal = new Administrator();
            Communication.Extractor extractor = new Communication.Extractor(dataArray);

            // One byte is read per slot, so key[i] matches dataArray[i], and the array made by the
            // constructor is filled in place.
            for( int i = 0; i < Administrator.size; i++ )
            {
                retVal.key[i] = extractor.getByte();
            }

            return retVal;
        }

        public byte[] ToArray()
        {
            byte[] retVal = new byte[Administrator.size];
            Communication.Serializer serializer = new Communication.Serializer();

            for( int i = 0; i < Administrator.size; i++ )
            {
                serializer.add(ref retVal, this.key[i]);
            }

            return retVal;
        }

        public Administrator()
        {
            this.key = new byte[size];
        }

        public bool checkEmpty()
        {
            for( int i = 0; i < size; i++ )
            {
                if( this.key[i] != 0 )
                    return false;
            }

            return true;
        }
    }
}
