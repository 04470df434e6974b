using System;

namespace BelriLin.Communication
{
    /* CRC-32 (zlib crc32: 반사 다항식 0xEDB88320, 이어서 계산할 수 있습니다.) */
    public static class CRC32
    {
        public static UInt32 getCrc(byte data, UInt32 crc)
        {
            crc = ~crc ^ data;
            for (int i = 0; i < 8; i++)
            {
                crc = ((crc & 1) != 0) ? ((crc >> 1) ^ 0xEDB88320) : (crc >> 1);
            }
            return ~crc;
        }

        public static UInt32 getCrc(byte[] data, UInt32 crc)
        {
            foreach (byte b in data) crc = getCrc(b, crc);
            return crc;
        }
    }
}
