/*
 * Encrypts and decrypts one 16-byte block with a 128-bit key using the TEA round function,
 * treating the block as two independent 64-bit halves, (v0,v1) and (v2,v3), that share the key and
 * round sums. decryptBlock runs encryptBlock's 32 rounds backwards, so decrypting with the same
 * key returns the first 16 bytes of the original source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelriLin.Communication.Cryptography
{
    public static class TEA
    {
        /// <summary>
        /// 加密
        /// </summary>
        public static Byte[] encryptBlock( Byte[] source, Byte[] key )
        {
            int i;
            UInt32[] v = new UInt32[ 4 ];
            UInt32[] z = new UInt32[ 4 ];
            UInt32[] k = new UInt32[ 4 ];

            for ( i = 0; i < 4; i++ )
            {
                // Reads the first 16 bytes of each array as four words in machine byte order;
                // arrays shorter than 16 bytes throw, and extra bytes are ignored.
                v[ i ] = BitConverter.ToUInt32( source, i * 4 );
                k[ i ] = BitConverter.ToUInt32( key, i * 4 );
            }

            UInt32 v0 = v[ 0 ], v1 = v[ 1 ], v2 = v[ 2 ], v3 = v[ 3 ], sum = 0, delta = 0x9e3779b9;
            UInt32 k0 = k[ 0 ], k1 = k[ 1 ], k2 = k[ 2 ], k3 = k[ 3 ];

            for ( i = 0; i < 32; i++ )
            {
                sum += delta;
                // UInt32 arithmetic wraps modulo 2^32. Each line feeds the next, so v1 uses the v0
                // just updated.
                v0 += ( ( v1 << 4 ) + k0 ) ^ ( v1 + sum ) ^ ( ( v1 >> 5 ) + k1 );
                v1 += ( ( v0 << 4 ) + k2 ) ^ ( v0 + sum ) ^ ( ( v0 >> 5 ) + k3 );
                v2 += ( ( v3 << 4 ) + k0 ) ^ ( v3 + sum ) ^ ( ( v3 >> 5 ) + k1 );
                v3 += ( ( v2 << 4 ) + k2 ) ^ ( v2 + sum ) ^ ( ( v2 >> 5 ) + k3 );
            }

            z[ 0 ] = v0; z[ 1 ] = v1; z[ 2 ] = v2; z[ 3 ] = v3;

            List<Byte> encryptBytes = new List<Byte>();

            for ( i = 0; i < 4; i++ )
            {
                encryptBytes.AddRange( BitConverter.GetBytes( z[ i ] ) );
            }

            return encryptBytes.ToArray();
        }

        /// <summary>
        /// 解密
        /// </summary>
        public static byte[] decryptBlock( byte[] source, byte[] key )
        {
            int i;
            UInt32[] v = new UInt32[ 4 ];
            UInt32[] z = new UInt32[ 4 ];
            UInt32[] k = new UInt32[ 4 ];

            for ( i = 0; i < 4; i++ )
            {
                v[ i ] = BitConverter.ToUInt32( source, i * 4 );
                k[ i ] = BitConverter.ToUInt32( key, i * 4 );
            }

            // 0x9e3779b9 × 32 = 0x13C6EF3720, which truncates to 0xc6ef3720, the sum that
            // encryption ends on.
            UInt32 v0 = v[ 0 ], v1 = v[ 1 ], v2 = v[ 2 ], v3 = v[ 3 ], sum = 0xc6ef3720, delta = 0x9e3779b9;
            UInt32 k0 = k[ 0 ], k1 = k[ 1 ], k2 = k[ 2 ], k3 = k[ 3 ];

            for ( i = 0; i < 32; i++ )
            {
                // Inverse order: v1 is undone before v0 because v1's forward update used the
                // already updated v0.
                v1 -= ( ( v0 << 4 ) + k2 ) ^ ( v0 + sum ) ^ ( ( v0 >> 5 ) + k3 );
                v0 -= ( ( v1 << 4 ) + k0 ) ^ ( v1 + sum ) ^ ( ( v1 >> 5 ) + k1 );
                v3 -= ( ( v2 << 4 ) + k2 ) ^ ( v2 + sum ) ^ ( ( v2 >> 5 ) + k3 );
                v2 -= ( ( v3 << 4 ) + k0 ) ^ ( v3 + sum ) ^ ( ( v3 >> 5 ) + k1 );
                // Decremented after the round, mirroring encryption's increment before it.
                sum -= delta;
            }

            z[ 0 ] = v0; z[ 1 ] = v1; z[ 2 ] = v2; z[ 3 ] = v3;

            List<Byte> decryptBytes = new List<Byte>();

            for ( i = 0; i < 4; i++ )
            {
                // Always 16 bytes, in the same byte order used when reading.
                decryptBytes.AddRange( BitConverter.GetBytes( z[ i ] ) );
            }

            return decryptBytes.ToArray();
        }
    }
}
