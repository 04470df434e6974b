/*
 * Holds two byte settings, one for pairing and one for the connected state, and converts them to
 * and from a 2-byte array with pairing first.
 */
using BelriLin.Selmevia.Drone12.Protocol.System;
using BelriLin.Communication;


namespace BelriLin.Selmevia.Drone12.Protocol
{
    public class TransmissionPower : ISerializable
    {
        public byte pairing;
        public byte connected;

        // 통신 데이터 규격을 위해 size 만큼 data를 설정해 주어야 함.
        public const int size = 2;

        public int getSize()
        {
            return size;
        }

        public static TransmissionPower parse(byte[] dataArray)
        {
            // Only exactly 2 bytes are parsed; other lengths give null.
            if (dataArray.Length != size)
            {
                return null;
            }
            TransmissionPower transmissionPower = new TransmissionPower();
            Extractor extractor = new Extractor(dataArray);

            transmissionPower.pairing = extractor.getByte();
            transmissionPower.connected = extractor.getByte();

            return transmissionPower;
        }

        public byte[] ToArray()
        {
            byte[] dataArray = new byte[size];
            Serializer serializer = new Serializer();

            // Written in the same order that parse reads them; swapping these lines would swap the
            // two values at the other end.
            serializer.add(ref dataArray, pairing);
            serializer.add(ref dataArray, connected);

            return dataArray;
        }
    }
}
