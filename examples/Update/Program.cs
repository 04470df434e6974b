/*
 * The library's example: updates the firmware of a device on a serial port.
 * dotnet run --project examples/Update -- <firmware .br file> <serial port>
 */
using System;
using System.Threading;
using BelriLin.Communication;
using BelriLin.Selmevia.Drone12.Protocol.Update;
using BelriLin.Selmevia.Drone12.Tools;

namespace Example
{
    /// <summary>
    /// Runs a firmware update from the command line: it loads the file, starts the updater on the
    /// given port, then polls run until it reports Finish or Failed, printing progress and exiting
    /// with 0 only on success.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            Updater updater = new Updater();
            updater.WriteMessege += Console.WriteLine;

            // The length check short-circuits, so fileOpen never sees a missing argument.
            if (args.Length < 2 || !updater.fileOpen(args[0]))
            {
                Console.WriteLine("usage: Update <firmware .br file> <serial port>: the firmware file does not open");
                return 1;
            }

            // start gives no result here, so success is judged by whether the connector is open
            // afterwards.
            updater.start(args[1], 115200, DataExchangeType.Double, true);
            if (!updater.drone.connector.isOpen())
            {
                Console.WriteLine("the serial port {0} does not open", args[1]);
                return 1;
            }

            string line = "";
            StateUpdate state;
            do
            {
                state = updater.run();
                string now = string.Format("{0,5:0.0}%  {1}", updater.getProgress(), updater.getMessageState());
                // Prints only when the text changes, so many polls at the same progress, such as "
                // 12.3%", yield one line.
                if (now != line) Console.WriteLine(line = now);
                Thread.Sleep(1);
            }
            while (state != StateUpdate.Finish && state != StateUpdate.Failed);

            // The port is closed on both outcomes before the summary is printed.
            updater.drone.connector.close();
            Console.WriteLine("{0}: {1} bytes in {2:0.0} s", state, updater.firmware.dataArray.Length, updater.timeTotal);
            return state == StateUpdate.Finish ? 0 : 1;
        }
    }
}
