using System;
using System.IO;
using System.Linq;
using BelriLin.Communication.Cryptography;
using BelriLin.Selmevia.Drone12.Protocol.System;
using BelriLin.Selmevia.Drone12.Protocol.Update;
using BelriLin.Selmevia.Drone12.Tools;
using Xunit;

namespace Drone12.Tests
{
    public class FirmwareTests
    {
        public static Header header(ModelNumber modelNumber, uint length)
        {
            // Version 0x01020304 reads as 1.2.772: major 0x01, minor 0x02, build 0x0304.
            return new Header { modelNumber = modelNumber, version = BelriLin.Selmevia.Drone12.Protocol.Update.Version.parse(0x01020304), length = length, year = 2026, month = 12, day = 10 };
        }

        // A .br image: the 16-byte header, 16 bytes of verification, then the body.
        public static string writeFirmware(ModelNumber modelNumber, byte[] body)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".br");
            File.WriteAllBytes(path, header(modelNumber, (uint)body.Length).ToArray().Concat(new byte[16]).Concat(body).ToArray());
            return path;
        }

        [Fact]
        public void binaryReadsHeaderCutsEmptyEndAndPadsTo32()
        {
            // A body of 1000 bytes ending in 50 bytes of 0xFF; its last real byte is 999 % 200 =
            // 199.
            byte[] body = Enumerable.Range(0, 1000).Select(i => (byte)(i % 200)).Concat(Enumerable.Repeat((byte)0xFF, 50)).ToArray();
            string path = writeFirmware(ModelNumber.Drone_12_Drone_P0, body);

            Binary binary = new Binary();
            Assert.True(binary.fileOpen(path, true, true));
            Assert.Equal(ModelNumber.Drone_12_Drone_P0, binary.header.modelNumber);
            Assert.Equal(1050u, binary.header.length);
            Assert.Equal("1.2.772", binary.header.version.getString());
            // With both flags the 0xFF tail is cut and the rest is padded to a multiple of 32, so
            // 32 + 1000 = 1032 becomes 1056 and byte 1031 is the last body byte.
            Assert.Equal(1056, binary.dataArray.Length);
            Assert.Equal(199, binary.dataArray[1031]);
            Assert.All(binary.dataArray.Skip(1032), b => Assert.Equal(0xFF, b));

            Updater updater = new Updater();
            Assert.True(updater.fileOpen(path));
            // fileOpen(path, false, false) keeps the whole file: 32 bytes ahead of the 1050-byte
            // body.
            Assert.Equal(32 + 1050, updater.firmware.dataArray.Length);

            File.Delete(path);
            // A missing file gives false rather than an exception.
            Assert.False(new Binary().fileOpen(path, true, true));
        }

        [Fact]
        public void headerVersionAndDeviceType()
        {
            Header value = header(ModelNumber.Drone_12_Drone_P0, 4096);
            Assert.Equal(1, value.version.major);
            Assert.Equal(2, value.version.minor);
            Assert.Equal(772, value.version.build);
            Assert.Equal(0x01020304u, value.version.getValue());
            Assert.Equal(Convert.FromHexString("00100c000403020100100000ea070c0a"), value.ToArray());
            Assert.Equal(0x9C755132u, value.calculateCRC32());
            Assert.Equal(ModelNumber.Drone_12_Drone_P0, Header.parse(value.ToArray()).modelNumber);

            Assert.True(value.checkValidHeader());
            value.length = 999;
            // Only one field is changed at a time, so each false result comes from that field
            // alone.
            Assert.False(value.checkValidHeader());
            value.length = 4096;
            value.month = 13;
            Assert.False(value.checkValidHeader());

            Assert.Equal(DeviceType.Controller, new Information { modelNumber = ModelNumber.Drone_12_Controller_P3 }.GetDeviceType());
            Assert.Equal(DeviceType.LinkClient, Updater.extractDeviceType(ModelNumber.Drone_13_Link_P1));
        }

        [Fact]
        public void teaKnownVectorAndBack()
        {
            byte[] cipher = TEA.encryptBlock(new byte[16], new byte[16]);
            Assert.Equal(Convert.FromHexString("0a3aea4140a9ba940a3aea4140a9ba94"), cipher);
            Assert.Equal(new byte[16], TEA.decryptBlock(cipher, new byte[16]));

            byte[] plain = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            byte[] key = Enumerable.Range(100, 16).Select(i => (byte)i).ToArray();
            Assert.Equal(plain, TEA.decryptBlock(TEA.encryptBlock(plain, key), key));
        }

        [Fact]
        public void encryptReadsHeaderVerificationAndKey()
        {
            // Verification is two little-endian uint32 CRCs, for the header and then the body,
            // followed by an 8-byte additional key.
            byte[] verification = { 1, 0, 0, 0, 2, 0, 0, 0, 3, 4, 5, 6, 7, 8, 9, 10 };
            byte[] key = Enumerable.Range(50, 16).Select(i => (byte)i).ToArray();
            byte[] data = header(ModelNumber.Drone_12_Link_P2, 2048).ToArray().Concat(verification).Concat(key).ToArray();

            Encrypt encrypt = Encrypt.parse(data);
            Assert.Equal(ModelNumber.Drone_12_Link_P2, encrypt.header.modelNumber);
            Assert.Equal(2048u, encrypt.header.length);
            Assert.Equal(1u, encrypt.verification.crc32Header);
            Assert.Equal(2u, encrypt.verification.crc32Body);
            Assert.Equal(verification[8..], encrypt.verification.additionalKey);
            Assert.Equal(key, encrypt.encryptionKey);
            // 47 bytes is one short of header, verification and key (16 + 16 + 16), so parse gives
            // null.
            Assert.Null(Encrypt.parse(new byte[47]));
        }
    }
}
