/*
 * Stand-in for a drone or controller that waits for a firmware update (the real device is not here).
 * dotnet run --project stubs/Device -- <serial port> <ModelNumber name> <version a.b.c> [ModeUpdate name, Ready when left out]
 * It answers a Request for Information with Information, stores each Update block at indexBlock x 16
 * and answers UpdateLocation; once it holds the whole image it prints its size and the body's CRC32,
 * takes Complete as its mode, sends Information and ends.
 */
using System;
using System.Threading;
using BelriLin.Communication;
using BelriLin.Selmevia.Drone12;
using Protocol = BelriLin.Selmevia.Drone12.Protocol;
using BelriLin.Selmevia.Drone12.Protocol;
using BelriLin.Selmevia.Drone12.Protocol.System;
using BelriLin.Selmevia.Drone12.Protocol.Update;
using BelriLin.Selmevia.Drone12.Tools;

namespace Device
{
    public class Program
    {
        public static int Main(string[] args)
        {
            Drone drone = new Drone();
            if (args.Length < 3 || !drone.connector.open(args[0]))
            {
                Console.WriteLine("usage: Device <serial port> <ModelNumber name> <version a.b.c> [ModeUpdate name]");
                return 1;
            }

            string[] version = args[2].Split('.');
            Information information = new Information();
            information.modelNumber = Enum.Parse<ModelNumber>(args[1]);
            information.modeUpdate = args.Length > 3 ? Enum.Parse<ModeUpdate>(args[3]) : ModeUpdate.Ready;
            information.version = new Protocol.Update.Version { major = byte.Parse(version[0]), minor = byte.Parse(version[1]), build = UInt16.Parse(version[2]) };
            information.year = (ushort)DateTime.Today.Year;
            information.month = (byte)DateTime.Today.Month;
            information.day = (byte)DateTime.Today.Day;
            DeviceType deviceType = Updater.extractDeviceType(information.modelNumber);

            byte[] image = new byte[0];
            Console.WriteLine("{0} {1} {2} waits on {3}", information.modelNumber, information.version.getString(), information.modeUpdate, args[0]);

            while (true)
            {
                drone.checkMessage();
                Protocol.Header received = drone.storage.header;
                if (received == null)
                {
                    Thread.Sleep(1);
                    continue;
                }

                if (received.dataType == DataType.Request && Request.parse(drone.storage.dataBlock)?.dataType == DataType.Information)
                {
                    drone.send(new Protocol.Header(DataType.Information, (byte)Information.size, deviceType, received.from), information);
                }
                else if (received.dataType == DataType.Update && information.modeUpdate != ModeUpdate.Complete)
                {
                    Update update = Update.parse(drone.storage.dataBlock);
                    if (update == null) continue;

                    int offset = update.indexBlock * Update.sizeOfBlock;
                    if (image.Length < offset + update.data.Length) Array.Resize(ref image, offset + update.data.Length);
                    Array.Copy(update.data, 0, image, offset, update.data.Length);

                    Location location = new Location();
                    location.indexBlockNext = (ushort)(update.indexBlock + update.data.Length / Update.sizeOfBlock);
                    drone.send(new Protocol.Header(DataType.UpdateLocation, (byte)Location.size, deviceType, received.from), location);

                    if (image.Length < Binary.SIZE_OF_HEADER) continue;
                    int length = (int)Protocol.Update.Header.parse(image[0..Protocol.Update.Header.size]).length;
                    if (offset + update.data.Length < Binary.SIZE_OF_HEADER + length) continue;

                    byte[] body = image[Binary.SIZE_OF_HEADER..(Binary.SIZE_OF_HEADER + length)];
                    Console.WriteLine("received {0} bytes, body CRC32 0x{1:X8}", Binary.SIZE_OF_HEADER + length, CRC32.getCrc(body, 0));

                    information.modeUpdate = ModeUpdate.Complete;
                    drone.send(new Protocol.Header(DataType.Information, (byte)Information.size, deviceType, received.from), information);
                    Thread.Sleep(500);
                    drone.connector.close();
                    return 0;
                }
            }
        }
    }
}
