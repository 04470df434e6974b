using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using BelriLin.Communication;
using BelriLin.Selmevia.Drone12;
using BelriLin.Selmevia.Drone12.Protocol;
using BelriLin.Selmevia.Drone12.Protocol.System;
using BelriLin.Selmevia.Drone12.Protocol.Update;
using BelriLin.Selmevia.Drone12.Tools;
using Xunit;

namespace Drone12.Tests
{
    public class UpdaterTests
    {
        private readonly Updater updater = new Updater();
        private readonly List<string> messages = new List<string>();
        private readonly Drone device = new Drone();

        public UpdaterTests()
        {
            string path = FirmwareTests.writeFirmware(ModelNumber.Drone_12_Drone_P0, new byte[1024]);
            updater.WriteMessege += messages.Add;
            Assert.True(updater.fileOpen(path));
            // The file is deleted once opened, and the tests below run without it.
            File.Delete(path);
            updater.start(115200, DataExchangeType.Double, true);
        }

        // The device's answer goes into the updater's receiver, as the serial port hands it on; then one run.
        private StateUpdate deviceSays(DataType dataType, ISerializable payload)
        {
            // The payload size is cast to a byte, so a payload must be under 256 bytes.
            updater.drone.connector.receiver.call(device.send(new BelriLin.Selmevia.Drone12.Protocol.Header(dataType, (byte)payload.getSize(), DeviceType.Drone, DeviceType.Updater), payload));
            return updater.run();
        }

        private static Information information(ModeUpdate modeUpdate, ModelNumber modelNumber)
        {
            return new Information { modeUpdate = modeUpdate, modelNumber = modelNumber, version = BelriLin.Selmevia.Drone12.Protocol.Update.Version.parse(0x01000000), year = 2026, month = 1, day = 1 };
        }

        [Fact]
        public void updateTransfersBlocksAsTheDeviceAsksAndFinishes()
        {
            Assert.Equal(StateUpdate.Transfer, deviceSays(DataType.Information, information(ModeUpdate.Ready, ModelNumber.Drone_12_Drone_P0)));
            // Progress stays at zero until the device asks for a block.
            Assert.Equal(0, updater.getProgress());

            double progress = 0;
            for (ushort next = 2; next <= 6; next += 2)
            {
                deviceSays(DataType.UpdateLocation, new Location { indexBlockNext = next });
                // A second run follows the location message before progress is read.
                Assert.Equal(StateUpdate.Transfer, updater.run());
                // Each requested block counts 16 units out of 1056; next = 2 gives 3200 / 1056 ≈
                // 3.030303 percent, compared to six decimal places.
                Assert.Equal(next * 16 * 100.0 / 1056, updater.getProgress(), 6);
                Assert.True(updater.getProgress() > progress);
                progress = updater.getProgress();
            }

            Assert.Equal(StateUpdate.Finish, deviceSays(DataType.Information, information(ModeUpdate.Complete, ModelNumber.Drone_12_Drone_P0)));
            Assert.Equal("업데이트 완료", updater.getMessageState());
        }

        [Fact]
        public void withoutForceOnlyAnOlderDeviceIsUpdated()
        {
            // the image is 1.2.772: a device at 2.0.1000 is newer, one at 1.2.771 older
            updater.start(115200, DataExchangeType.Double, false);
            Information newer = information(ModeUpdate.Ready, ModelNumber.Drone_12_Drone_P0);
            newer.version = BelriLin.Selmevia.Drone12.Protocol.Update.Version.parse(0x020003E8);
            Assert.Equal(StateUpdate.Finish, deviceSays(DataType.Information, newer));

            // Restarting resets the state before the second case.
            updater.start(115200, DataExchangeType.Double, false);
            Information older = information(ModeUpdate.Ready, ModelNumber.Drone_12_Drone_P0);
            older.version = BelriLin.Selmevia.Drone12.Protocol.Update.Version.parse(0x01020303);
            Assert.Equal(StateUpdate.Transfer, deviceSays(DataType.Information, older));
        }

        [Fact]
        public void notRegisteredDeviceFails()
        {
            Assert.Equal(StateUpdate.Failed, deviceSays(DataType.Information, information(ModeUpdate.NotRegistered, ModelNumber.Drone_12_Drone_P0)));
            Assert.Equal("등록되지 않은 장치입니다.", updater.getMessageState());
            // The same text also reaches the WriteMessege handler.
            Assert.Contains("등록되지 않은 장치입니다.", messages);
        }

        [Fact]
        public void deviceOfAnotherModelIsIgnoredUntilTheUpdaterGivesUp()
        {
            Stopwatch watch = Stopwatch.StartNew();
            StateUpdate state = StateUpdate.CheckTarget;
            // The 10-second bound keeps the test from hanging if the updater never gives up. Each
            // answer from the controller model leaves the state at CheckTarget.
            while (state == StateUpdate.CheckTarget && watch.ElapsedMilliseconds < 10000)
            {
                state = deviceSays(DataType.Information, information(ModeUpdate.Ready, ModelNumber.Drone_12_Controller_P0));
                Thread.Sleep(20);
            }
            Assert.Equal(StateUpdate.Failed, state);
            // Answers from another model are never taken as the target, so no information is kept.
            Assert.Null(updater.updateInformation);
            Assert.Equal("장치가 발견되지 않아 업데이트를 중단합니다.", updater.getMessageState());
        }
    }
}
