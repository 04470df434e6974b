using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BelriLin.Communication;
using BelriLin.Selmevia.Drone12;
using BelriLin.Selmevia.Drone12.Protocol;
using BelriLin.Selmevia.Drone12.Protocol.System;
using Xunit;

// Setup and Monitor keep their values in static lists, and every new Drone clears Setup: run one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Drone12.Tests
{
    public class ProtocolTests
    {
        // What the program does with a received frame: bytes into a Drone's Receiver, then checkMessage.
        public static Drone receive(byte[] frame, out DataType dataType)
        {
            Drone drone = new Drone();
            drone.connector.receiver.call(frame);
            dataType = drone.checkMessage();
            return drone;
        }

        /// <summary>
        /// Hands its bytes over unchanged, so send(ITransferable) can be checked against a block
        /// cut from a known frame.
        /// </summary>
        private class Transferable : ITransferable
        {
            public byte[] block;
            public byte[] ToTransferDataBlock() { return block; }
        }

        [Fact]
        public void sendFramesHeaderDataAndCrcInAllFourForms()
        {
            Drone drone = new Drone();
            byte[] frame = drone.sendPing(DeviceType.Base, DeviceType.Drone);

            // Two start bytes, four header bytes (type, length, from, to), the 8-byte Ping body,
            // then the CRC bytes; all four send forms must give exactly these bytes.
            Assert.Equal(new byte[] { 0x0A, 0x55, 1, 8, 0x70, 0x10, 0, 0, 0, 0, 0, 0, 0, 0, 0x84, 0x2D, 0xFF }, frame);

            Header header = new Header(DataType.Ping, 8, DeviceType.Base, DeviceType.Drone);
            Ping ping = new Ping();
            Assert.Equal(frame, drone.send(header, ping));
            Assert.Equal(frame, drone.send(header, new ISerializable[] { ping }));
            Assert.Equal(frame, drone.send(header.ToArray(), ping.ToArray()));
            // frame[2..14] is the header and Ping body without the start bytes and the CRC; send
            // has to add those back.
            Assert.Equal(frame, drone.send(new Transferable { block = frame[2..14] }));
        }

        [Fact]
        public void crcCheckValues()
        {
            byte[] check = System.Text.Encoding.ASCII.GetBytes("123456789");
            // "123456789" is the usual CRC check string: 0x31C3 is the CRC-16/XMODEM check value
            // and 0xCBF43926 the CRC-32 one.
            Assert.Equal(0x31C3, CRC16.getCrc(check, 0));
            // The two-array overload runs on across both parts and gives the same CRC as one pass
            // over the joined bytes.
            Assert.Equal(0x31C3, CRC16.getCrc(check[..4], check[4..]));
            Assert.Equal(0xCBF43926u, CRC32.getCrc(check, 0));

            // AutoUpdate goes on byte by byte: the same as one call over the array
            UInt32 crc32 = 0;
            foreach (byte b in check) crc32 = CRC32.getCrc(b, crc32);
            Assert.Equal(0xCBF43926u, crc32);
        }

        [Fact]
        public void typedCommandsFrameTheirPayload()
        {
            Drone drone = new Drone();
            DeviceType from = DeviceType.Base, to = DeviceType.Drone;
            // Each entry is a typed send and the payload length it must put in the header; Control
            // packs its four values in one byte each, Motor in two bytes each.
            var frames = new List<(byte[] frame, DataType type, int length)>
            {
                (drone.sendPing(from, to), DataType.Ping, 8),
                (drone.sendRequest(from, to, DataType.Information), DataType.Request, 1),
                (drone.sendEcho(from, to, new byte[] { 1, 2, 3 }), DataType.Echo, 3),
                (drone.sendRequestEcho(from, to, DataType.Echo, 5), DataType.Echo, 5),
                (drone.sendControl(from, to, 1, -2, 3, -4), DataType.Control, 4),
                (drone.sendMotor(from, to, 1, -2, 3, 32767), DataType.Motor, 8),
                (drone.sendCommand(from, to, CommandType.Stop, 1), DataType.Command, 2),
                (drone.sendLightManual(from, to, 0x0102, 200), DataType.LightManual, 3),
                (drone.sendLightModeColor(from, to, 0x12, 500, 1, 2, 3), DataType.LightMode, 6),
                (drone.sendLightDefaultModeColor(from, to, 0x12, 500, 1, 2, 3), DataType.LightDefault, 6),
                (drone.sendExternalSystemCommand(from, to, BelriLin.Selmevia.Drone12.Protocol.External.System.CommandType.None), DataType.ExternalSystemCommand, 1),
                (drone.sendExternalCameraCommand(from, to, BelriLin.Selmevia.Drone12.Protocol.External.Camera.CommandType.None), DataType.ExternalCameraCommand, 1),
                (drone.sendBaudRate(from, to, 115200), DataType.BaudRate, 4),
            };
            foreach (var (frame, type, length) in frames)
            {
                Drone.Receiver receiver = new Drone.Receiver();
                receiver.call(frame);
                // The receiver must split each frame back into exactly the header it was sent with
                // and a data block of that length.
                Assert.True(receiver.getDataBlock(out byte[] headerBlock, out byte[] dataBlock), type.ToString());
                Assert.Equal(new Header(type, (byte)length, from, to).ToArray(), headerBlock);
                Assert.Equal(length, dataBlock.Length);
            }

            Drone received = receive(drone.sendMotor(from, to, 1, -2, 3, 32767), out DataType dataType);
            Assert.Equal(DataType.Motor, dataType);
            Assert.Equal(new short[] { 1, -2, 3, 32767 }, Array.ConvertAll(received.storage.motorV.motor, m => m.value));

            received = receive(drone.sendBaudRate(from, to, 115200), out dataType);
            Assert.Equal(115200u, received.storage.baudRate.baudRate);
        }

        [Fact]
        public void receiverKeepsGoodFramesAndDropsBadOnes()
        {
            byte[] frame = new Drone().sendEcho(DeviceType.Drone, DeviceType.Base, new byte[] { 9, 8, 7 });

            Drone drone = receive(frame, out DataType dataType);
            Assert.Equal(DataType.Echo, dataType);
            Assert.Equal(new byte[] { 9, 8, 7 }, drone.storage.echo.listData);
            Assert.Equal(1, drone.storage.countEcho);
            Assert.Equal(DeviceType.Drone, drone.storage.header.from);

            // Flipping one bit in any byte except the two start bytes and the last one must get
            // the frame dropped, not read as some other message.
            for (int i = 2; i < frame.Length - 1; i++)
            {
                byte[] changed = (byte[])frame.Clone();
                changed[i] ^= 0x10;
                receive(changed, out dataType);
                Assert.Equal(DataType.None, dataType);
            }

            // noise, a broken frame and two good ones in one stream: the good ones come out in order
            drone = new Drone();
            byte[] broken = (byte[])frame.Clone();
            broken[7] ^= 1;
            // Reversed start bytes and a frame with one bad byte must not swallow the good frames
            // after them; each checkMessage gives one message, then None once the queue is empty.
            drone.connector.receiver.call(new byte[] { 0x55, 0x0A, 0x00 });
            drone.connector.receiver.call(broken);
            drone.connector.receiver.call(frame);
            drone.connector.receiver.call(new Drone().sendPing(DeviceType.Drone, DeviceType.Base));
            Assert.Equal(DataType.Echo, drone.checkMessage());
            Assert.Equal(DataType.Ping, drone.checkMessage());
            Assert.Equal(DataType.None, drone.checkMessage());

            // the serial port's thread fills the queue while the main loop empties it
            drone = new Drone();
            // The loop runs until the thread has ended and the queue is drained; exactly 20000
            // Echo messages means no frame was lost or read twice while both threads used the
            // receiver.
            Thread serialPort = new Thread(() => { for (int i = 0; i < 20000; i++) drone.connector.receiver.call(frame); });
            serialPort.Start();
            int count = 0;
            while (serialPort.IsAlive || drone.connector.receiver.getRemainDataLength() > 0)
            {
                if (drone.checkMessage() == DataType.Echo) count++;
            }
            Assert.Equal(20000, count);
        }

        private static byte[] roundTrip(DataType type, ISerializable payload)
        {
            // The header length is taken from getSize, and the data block that comes back must
            // match ToArray byte for byte.
            Header header = new Header(type, (byte)payload.getSize(), DeviceType.Base, DeviceType.Drone);
            Drone.Receiver receiver = new Drone.Receiver();
            receiver.call(new Drone().send(header, payload));
            Assert.True(receiver.getDataBlock(out byte[] headerBlock, out byte[] dataBlock));
            Assert.Equal(payload.ToArray(), dataBlock);
            return dataBlock;
        }

        [Fact]
        public void payloadsRoundTripThroughFrames()
        {
            var lightEventColor = new BelriLin.Selmevia.Drone12.Protocol.Command.LightEventColor();
            lightEventColor.command.commandType = CommandType.FlightEvent;
            lightEventColor.command.option = 3;
            lightEventColor.lightEvent.mode = 0x22;
            lightEventColor.lightEvent.interval = 0x1234;
            lightEventColor.lightEvent.repeat = 5;
            lightEventColor.color.r = 10;
            lightEventColor.color.g = 20;
            lightEventColor.color.b = 30;
            byte[] data = roundTrip(DataType.Command, lightEventColor);
            // commandType and option come first, then mode, then the interval in little-endian
            // order (0x1234 as 0x34, 0x12), then repeat and the three colour bytes.
            Assert.Equal(new byte[] { 7, 3, 0x22, 0x34, 0x12, 5, 10, 20, 30 }, data);
            var lightEventColorBack = BelriLin.Selmevia.Drone12.Protocol.Command.LightEventColor.parse(data);
            Assert.Equal(0x1234, lightEventColorBack.lightEvent.interval);
            Assert.Equal(30, lightEventColorBack.color.b);
            Assert.NotNull(BelriLin.Selmevia.Drone12.Protocol.Command.LightEventColors.parse(new byte[7]).ToArray());

            var information = new BelriLin.Selmevia.Drone12.Protocol.Update.Information
            {
                modeUpdate = BelriLin.Selmevia.Drone12.Protocol.Update.ModeUpdate.Ready,
                modelNumber = ModelNumber.Drone_12_Drone_P5,
                version = BelriLin.Selmevia.Drone12.Protocol.Update.Version.parse(0x01020304),
                year = 2026, month = 12, day = 10,
            };
            var informationBack = BelriLin.Selmevia.Drone12.Protocol.Update.Information.parse(roundTrip(DataType.Information, information));
            Assert.Equal(ModelNumber.Drone_12_Drone_P5, informationBack.modelNumber);
            Assert.Equal("1.2.772", informationBack.version.getString());
            Assert.Equal(2026, informationBack.year);

            var color = new BelriLin.Selmevia.Drone12.Protocol.Card.Color { hsvlFrontHue = -300, hsvlRearValue = 1000 };
            var colorBack = BelriLin.Selmevia.Drone12.Protocol.Card.Color.parse(roundTrip(DataType.CardColor, color));
            Assert.Equal(-300, colorBack.hsvlFrontHue);
            Assert.Equal(1000, colorBack.hsvlRearValue);

            var key = new RegistrationSymmetricKeyEncrypted();
            for (int i = 0; i < key.key.Length; i++) key.key[i] = (byte)(i * 3);
            Assert.Equal(key.key, RegistrationSymmetricKeyEncrypted.parse(roundTrip(DataType.Registration, key)).key);

            var drawString = new BelriLin.Selmevia.Drone12.Protocol.Display.DrawString { x = 2, y = -1, message = "Hi" };
            // x and y are little-endian 16-bit values, with y = -1 as 0xFF 0xFF; the text ends the
            // array with no terminator.
            Assert.Equal(new byte[] { 2, 0, 0xFF, 0xFF, 0, 0, (byte)'H', (byte)'i' }, drawString.ToArray());
            Assert.Equal("Hi", BelriLin.Selmevia.Drone12.Protocol.Display.DrawString.parse(drawString.ToArray()).message);
            var drawStringAlign = new BelriLin.Selmevia.Drone12.Protocol.Display.DrawStringAlign { xEnd = 127, message = "Hello" };
            Assert.Equal("Hello", BelriLin.Selmevia.Drone12.Protocol.Display.DrawStringAlign.parse(drawStringAlign.ToArray()).message);

            // four motor blocks of a direction byte and a value
            var motorRV = new MotorRV();
            motorRV.motor[3].direction = Rotation.Clockwise;
            motorRV.motor[3].value = -500;
            Header motorHeader = new Header(DataType.Motor, (byte)motorRV.getSize(), DeviceType.Base, DeviceType.Drone);
            Drone received = receive(new Drone().send(motorHeader, motorRV), out DataType dataType);
            Assert.Equal(DataType.Motor, dataType);
            Assert.Equal(-500, received.storage.motorRV.motor[3].value);
            Assert.Equal(Rotation.Clockwise, received.storage.motorRV.motor[3].direction);
        }

        private static byte[] configuration(Drone drone, SetupIndex index, float value)
        {
            return drone.send(new Header(DataType.Configuration, 6).ToArray(), Setup.ToArray(index, value));
        }

        [Fact]
        public void setupGathersSixValuesBeforeItIsComplete()
        {
            Drone drone = new Drone();
            // Setup keeps its values in static fields, so flagUpdateComplete stays false until the
            // sixth different index is in.
            for (int i = 0; i < 6; i++)
            {
                Assert.False(Setup.flagUpdateComplete);
                drone.connector.receiver.call(configuration(drone, (SetupIndex)i, 0.5f + i));
                Assert.Equal(DataType.Configuration, drone.checkMessage());
            }
            Assert.True(Setup.flagUpdateComplete);
            Assert.Equal(new float[] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f }, Setup.listData);
            Assert.Equal(6, drone.storage.countSetup);

            // a value that came twice does not stand for a missing one
            drone.storage.clear();
            // storage.clear() also drops the static Setup.listData, so this part starts from
            // nothing.
            Assert.Null(Setup.listData);
            for (int i = 0; i < 5; i++) drone.connector.receiver.call(configuration(drone, SetupIndex.Height_Outer_P, 1));
            drone.connector.receiver.call(configuration(drone, SetupIndex.Height_Inner_D, 1));
            // Every queued frame is read before the flag is checked.
            while (drone.checkMessage() != DataType.None) { }
            Assert.False(Setup.flagUpdateComplete);
        }

        [Fact]
        public void monitorDataOfEachWidthGoesToItsIndex()
        {
            // The byte after the data type is the start index, so U8 values starting at 0 fill
            // indexes 0 to 2 of Monitor4.
            byte[] monitor4 = { 1, 0, 0, 0, 0, (byte)MonitorDataType.U8, 0, 10, 20, 30 };
            receive(new Drone().send(new Header(DataType.Monitor, (byte)monitor4.Length).ToArray(), monitor4), out DataType dataType);
            Assert.Equal(DataType.Monitor, dataType);
            Assert.Equal(new double[] { 10, 20, 30, 0 }, Monitor4.listData.GetRange(0, 4));

            // Here the start index is 4, so the two S16 values land at indexes 4 and 5 of
            // Monitor8, and indexes 3 and 6 read 0.
            List<byte> monitor8 = new List<byte> { 2, 0, 0, 0, 0, 0, 0, 0, 0, (byte)MonitorDataType.S16, 4 };
            monitor8.AddRange(BitConverter.GetBytes((short)-1234));
            monitor8.AddRange(BitConverter.GetBytes((short)5678));
            Drone drone = receive(new Drone().send(new Header(DataType.Monitor, (byte)monitor8.Count).ToArray(), monitor8.ToArray()), out dataType);
            Assert.Equal(1, drone.storage.countMonitor8);
            Assert.Equal(new double[] { 0, -1234, 5678, 0 }, Monitor8.listData.GetRange(3, 4));
        }

        [Fact]
        public void socketLinkReceivesItsOwnPing()
        {
            int port;
            // Binding port 0 lets the system pick a free loopback UDP port; the probe is closed
            // before the link uses that port.
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;

            Drone drone = new Drone();
            Assert.True(drone.connector.openSocket("127.0.0.1", port));
            Assert.True(drone.connector.isOpen());
            Assert.NotNull(drone.sendPing(DeviceType.Base, DeviceType.Drone));

            DataType dataType = DataType.None;
            // Polls for up to 200 × 10 ms = 2 s for the ping to come back over the socket.
            for (int i = 0; i < 200 && dataType == DataType.None; i++)
            {
                Thread.Sleep(10);
                dataType = drone.checkMessage();
            }
            drone.connector.close();
            Assert.Equal(DataType.Ping, dataType);
            Assert.Equal(1, drone.storage.countPing);
            Assert.False(drone.connector.isOpen());
        }
    }
}
