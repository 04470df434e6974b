/*
 * Hosts a firmware updater built around a state machine that a 40 ms DispatcherTimer advances. At
 * load it reads the .br images from a firmware folder beside the executable and rewrites each
 * image's body CRC and size in memory. The timer starts only if at least one image was found.
 * While waiting, it opens any newly added serial port and broadcasts Information requests. A reply
 * selects firmware by model number, and the device's update mode decides whether to update, ask
 * the user or wait again. During an update, a background thread calls updater.run while ticks read
 * its progress.
 */
namespace AutoUpdate
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;
    using System.Threading;
    using BelriLin.Selmevia.Drone12;
    using BelriLin.Selmevia.Drone12.Protocol;
    using BelriLin.Selmevia.Drone12.Protocol.System;
    using BelriLin.Selmevia.Drone12.Tools;
    using BelriLin.Selmevia.Drone12.Protocol.Update;
    using BelriLin.Communication;
    using System.Windows.Threading;
    using System.Windows.Documents;
    using System.Linq;
    using AutoUpdate.Properties;
    using System.Windows.Media;

    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Emptied by clear() each time the window returns to waiting.
        /// </summary>
        List<BelriLin.Selmevia.Drone12.Protocol.Update.Information>   listInformation;
        /// <summary>
        /// Holds the last device type shown. set(DeviceType) skips redisplay when the same type is
        /// reported again, unless forced.
        /// </summary>
        DeviceType                                                    deviceType;

        /// <summary>
        /// States of the window. run() dispatches on the current one each tick. Only set(Sequence)
        /// changes it, so entry actions such as closing the port or starting the update run once
        /// per change.
        /// </summary>
        enum Sequence
        {
              None = 0
            , WaitingForNewDevice
            , CheckInformation
            , Update
            , NoFirmware

            , EndOfType
        }
        Sequence sequence;


        /// <summary>
        /// Shared by the UI thread and the worker thread: the worker calls updater.run while timer
        /// ticks read its status, progress and times.
        /// </summary>
        BelriLin.Selmevia.Drone12.Tools.Updater updater;
        /// <summary>
        /// Holds every image loaded from the firmware folder, in directory-listing order.
        /// set(Information) takes the first one whose header model number matches.
        /// </summary>
        List<BelriLin.Selmevia.Drone12.Tools.Binary> listFirmware;

        

        DispatcherTimer timerRun;

        long timeRequestNext;       // Waiting for response while monitoring
        /// <summary>
        /// Every set(Sequence) stamps this with NOW. runCheckInformation returns to waiting once
        /// timeDelay * 2 = 2400 ms have passed since then.
        /// </summary>
        long timeSequenceChanged;   // Timeout check
        int countRequest;           // Count the number of requests sent
        /// <summary>
        /// Port names seen at the last check. It stays null until the first call to
        /// checkSerialPort, which only records this baseline.
        /// </summary>
        string[] arraySerialPortDefault;

        // Thread running the updater
        private Thread threadCore;
        /// <summary>
        /// Loop condition of Thread_Proc. disposeThread clears it to ask the worker to stop.
        /// </summary>
        Boolean flagThreadRun;
        /// <summary>
        /// Set when the updater reports Finish or Failed so runUpdate stops polling it; startUpdate
        /// clears it.
        /// </summary>
        Boolean flagUpdateFinish;

        /// <summary>
        /// A NOW-style millisecond time; once it has passed, a finished update goes back to
        /// waiting.
        /// </summary>
        long timeChangeModeNext;
        const long timeDelay = 600 * 2;                // 600 x 2 = 1200 msec

        /// <summary>
        /// Latest text the updater passed through WriteMessege. runUpdate copies it into
        /// textBoxSequence.
        /// </summary>
        string messageUpdater = "";

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from Window_Loaded. The timer starts only when firmware was found, so in
        /// NoFirmware nothing ticks and the window stays idle.
        /// </summary>
        private void init()
        {

            updater = new Updater();
            // Routes the updater's messages into messageUpdater.
            updater.WriteMessege += new Updater.Callback(WriteMessege);

            listFirmware = new List<BelriLin.Selmevia.Drone12.Tools.Binary>();
            listInformation = new List<BelriLin.Selmevia.Drone12.Protocol.Update.Information>();

            clear();
            if (loadFirmwareFiles() == true)    // if there are loaded firmware Firmwares
            {
                set(Sequence.WaitingForNewDevice);
                initTimer();
            }
            else
            {
                set(Sequence.NoFirmware);
            }
        }

        /// <summary>
        /// Resets the request counter and both timers, and drops the header and information stored
        /// on the drone from the previous device.
        /// </summary>
        private void clear()
        {
            listInformation.Clear();

            timeRequestNext = 0;
            countRequest = 0;
            timeSequenceChanged = 0;

            updater.drone.storage.header =       null;
            updater.drone.storage.information =  null;
        }

        /// <summary>
        /// Shutdown path from Window_Closing. Ticks stop first so run() starts no new step, then
        /// the port closes and the worker is stopped.
        /// </summary>
        private void close()
        {
            if (timerRun != null) timerRun.Stop();
            if (updater != null) updater.drone.connector.close();
            disposeThread();
        }

        private void initTimer()
        {
            timerRun = new DispatcherTimer();
            // A 40 ms interval gives 25 calls to run() per second, all on the UI thread.
            timerRun.Interval = new TimeSpan(0, 0, 0, 0, 40);
            timerRun.IsEnabled = true;
            timerRun.Tick += new EventHandler(timerRun_Tick);
            timerRun.Start();
        }

        private void timerRun_Tick(object sender, EventArgs e)
        {
            run();
        }

        /// <summary>
        /// Runs one step of the state machine per tick. Each handler decides itself whether to move
        /// on by calling set(Sequence).
        /// </summary>
        private void run()
        {
            switch (sequence)
            {
                case Sequence.WaitingForNewDevice:
                    runWaitingForNewDevice();
                    break;

                case Sequence.CheckInformation:
                    runCheckInformation();
                    break;

                case Sequence.Update:
                    runUpdate();
                    break;

                case Sequence.NoFirmware:
                    break;

                // Covers None and EndOfType.
                default:
                    set(Sequence.WaitingForNewDevice);
                    break;
            }


            // If the port closes during an update, the window falls back to waiting, and set()
            // also stops the worker.
            if (sequence == Sequence.Update)
            {
                if (updater.drone.connector.isOpen() == false)
                {
                    set(Sequence.WaitingForNewDevice);
                }
            }
        }

        /// <summary>
        /// Wall-clock milliseconds. Ticks are 100 ns units, so dividing by TicksPerMillisecond
        /// (10,000) gives milliseconds; for example, 25,000,000 ticks become 2,500 ms. Because it
        /// reads DateTime.Now, a change to the system clock shifts every deadline.
        /// </summary>
        private Int64 NOW
        {
            get
            {
                return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            }
        }

        /// <summary>
        /// Shows the device type name in textBoxInformation and returns true. An unrecognised type
        /// shows Unknown Device, returns to waiting and returns false. A repeated type returns true
        /// without touching the UI unless flagForce is set.
        /// </summary>
        bool set(DeviceType deviceType, Boolean flagForce = false)
        {
            if (flagForce == false)
            {
                if (this.deviceType == deviceType) return true;
            }

            this.deviceType = deviceType;

            switch (deviceType)
            {
                case DeviceType.Drone:
                    textBoxInformation.Text = "Drone";
                    break;

                case DeviceType.Controller:
                    textBoxInformation.Text = "Controller";
                    break;

                case DeviceType.Tester:
                    textBoxInformation.Text = "Tester";
                    break;

                case DeviceType.Monitor:
                    textBoxInformation.Text = "Monitor";
                    break;

                case DeviceType.BleServer:
                    textBoxInformation.Text = "BleServer";
                    break;

                case DeviceType.Analyzer:
                    textBoxInformation.Text = "Analyzer";
                    break;

                default:
                    textBoxInformation.Text = "Unknown Device";
                    set(Sequence.WaitingForNewDevice);
                    return false;
                    
            }
            return true;
        }

        /// <summary>
        /// Chooses firmware for the answering device by linear search for the first image whose
        /// header model number matches. With no match it returns to waiting, shows an error and
        /// returns false. With a match it shows "current &gt;&gt;&gt; new" and tints the box by
        /// comparing getValue() of both versions.
        /// </summary>
        bool set(BelriLin.Selmevia.Drone12.Protocol.Update.Information information)
        {
            // Cleared first, so firmware picked for an earlier device is not kept when this device
            // has no match.
            updater.firmware = null;

            for (Int32 i=0; i<listFirmware.Count; i++)
            {
                if (listFirmware[i].header.modelNumber == information.modelNumber)
                {
                    updater.firmware = listFirmware[i];
                    break;
                }
            }

            if (updater.firmware == null)
            {
                set(Sequence.WaitingForNewDevice);
                textBoxInformation.Text = AutoUpdate.Properties.Resources.errorNoFirmwareForTargetDevice;
                return false;
            }
            else
            {
                textBoxVersion.Text = String.Format("{0}   >>>   {1}", information.version.getString(), updater.firmware.header.version.getString());

                if (information.version.getValue() > updater.firmware.header.version.getValue())
                {
                    textBoxVersion.Background = new SolidColorBrush(Color.FromArgb(0x14, 0xF0, 0x3C, 0x3C));   // red
                }
                else if (information.version.getValue() < updater.firmware.header.version.getValue())
                {
                    textBoxVersion.Background = new SolidColorBrush(Color.FromArgb(0x14, 0x3C, 0xf0, 0x3C));   // green
                }
                else
                {
                    textBoxVersion.Background = new SolidColorBrush(Color.FromArgb(0x14, 0xf0, 0xf0, 0x3C));   // yellow
                }
                
                return true;
            }
        }

        /// <summary>
        /// The only place the state changes, so entry actions run here. Asking for the current
        /// state does nothing unless flagForce is set, which keeps startUpdate from running twice.
        /// timeSequenceChanged is stamped on every real change.
        /// </summary>
        private void set(Sequence sequence, Boolean flagForce = false)
        {
            if (flagForce == false)
            {
                if (this.sequence == sequence) return;
            }

            switch (sequence)
            {
                case Sequence.WaitingForNewDevice:
                    // Entering waiting resets request state, stops the worker and closes the port,
                    // so runWaitingForNewDevice starts with a closed connector.
                    clear();
                    disposeThread();

                    if (updater != null)
                    {
                        if (updater.drone.connector.isOpen() == true)
                        {
                            updater.drone.connector.close();
                        }
                    }
                    textBoxSequence.Text = AutoUpdate.Properties.Resources.messageSequenceWaitingForNewDevice;
                    break;

                case Sequence.CheckInformation:
                    textBoxSequence.Text = AutoUpdate.Properties.Resources.messageSequenceCheckingTheFirmwareInformationOfTargetDevice;
                    break;

                case Sequence.Update:
                    // startUpdate blocks the UI thread for at least 200 ms: the 100 ms wait in
                    // disposeThread plus its own 100 ms sleep.
                    startUpdate();
                    textBoxSequence.Text = AutoUpdate.Properties.Resources.messageSequenceFirmwareUpdateInProgress;
                    break;

                case Sequence.NoFirmware:
                    textBoxSequence.Text = AutoUpdate.Properties.Resources.messageSequenceNoFirmware;
                    break;
            }

            this.sequence = sequence;
            timeSequenceChanged = NOW;
        }


        /// <summary>
        /// Derives a build date from the assembly version. Build counts days from the day in dtRef,
        /// and Revision counts two-second steps within that day. For example, Build 100 and
        /// Revision 1800 give 100 days plus 3600 seconds.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            DateTime BuildDateTime;
            DateTime dtRef = new DateTime(2000, 1, 1);
            dtRef = dtRef.AddDays(ver.Build);
            BuildDateTime = dtRef.AddSeconds(ver.Revision * 2);

            Title += " / " + "[Last Build : " + BuildDateTime.ToString("yyyy-MM-dd") + "]";
            init();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            close();
        }

        //  Keyboard event handler
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window, which runs Window_Closing and close(). F12 is accepted and
            // does nothing.
            switch (e.Key)
            {
                case Key.Escape:
                    this.Close();
                    break;

                case Key.F12:
                    break;
            }
        }

        /// <summary>
        /// Binary type firmware files (.br) exist in the "firmware" folder next to the executable file
        /// When multiple firmwares exist for one model, the first one in the listing recognized by OS is used
        /// Shows a message if there is no Firmware in the location
        /// </summary>
        public bool loadFirmwareFiles()
        {
            List<string> list;        // .br 확장자 포함
            
            // The folder path is everything up to and including the last backslash of the
            // executable path, plus firmware\. For example, X\Tool.exe gives X\firmware\.
            string pathFolder = System.Windows.Forms.Application.ExecutablePath;
            Int32 index = pathFolder.LastIndexOf("\\");
            pathFolder = pathFolder.Substring(0, index + 1);
            pathFolder = pathFolder + "firmware\\";

            // A missing folder is created, and this run then finds no files in it.
            if (!Directory.Exists(pathFolder))
            {
                Directory.CreateDirectory(pathFolder);
            }

            string[] files = Directory.GetFiles(pathFolder);

            list = new List<string>();

            if (files.Length > 0)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // The last three characters are lower-cased, so .br and .BR both match, while
                    // a name ending in abr does not.
                    string ext = files[i].Substring(files[i].Length - 3).ToLower();     //확장자   

                    if (ext.CompareTo(".br") == 0)
                    {
                        list.Add(files[i]);
                    }
                }
            }


            //b.firmware file check and memory assignment
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    BelriLin.Selmevia.Drone12.Tools.Binary binary;

                    binary = new Binary();
                    binary.fileOpen(list[i], true, true);



                    // calculate crc of body
                    UInt32 crc32 = 0;
                    // The CRC32 covers only the body, from SIZE_OF_HEADER to the end, chained byte
                    // by byte from 0. The header, which receives the result, is not part of the
                    // sum.
                    for (UInt32 temp = Binary.SIZE_OF_HEADER; temp < binary.dataArray.Length; temp++)
                    {
                        crc32 = BelriLin.Communication.CRC32.getCrc(binary.dataArray[temp], crc32);
                    }
                    // update crc
                    binary.dataArray[19] = (byte)((crc32 & 0xff000000) >> 24);
                    binary.dataArray[18] = (byte)((crc32 & 0x00ff0000) >> 16);
                    binary.dataArray[17] = (byte)((crc32 & 0x0000ff00) >> 8);
                    binary.dataArray[16] = (byte)((crc32 & 0x000000ff));


                    // update size of body
                    Int32 sizeOfBody = binary.dataArray.Length - Binary.SIZE_OF_HEADER;
                    // The body size is stored little-endian in bytes 8 to 11, the same way as the
                    // CRC in 16 to 19. For a body of 0x00012345 bytes, byte 8 = 0x45, 9 = 0x23, 10
                    // = 0x01 and 11 = 0x00.
                    binary.dataArray[11] = (byte)((sizeOfBody & 0xff000000) >> 24);
                    binary.dataArray[10] = (byte)((sizeOfBody & 0x00ff0000) >> 16);
                    binary.dataArray[9] = (byte)((sizeOfBody & 0x0000ff00) >> 8);
                    binary.dataArray[8] = (byte)((sizeOfBody & 0x000000ff));


                    // The header fields are rewritten only in memory; this method writes nothing
                    // back to the file.
                    listFirmware.Add(binary);
                }
                // Returns true whenever one or more .br files were found.
                return true;
            }
            else
            {
                textBoxInformation.Text = AutoUpdate.Properties.Resources.messageSequenceNoFirmware;
                return false;
            }
            
        }

        /// <summary>
        /// Detects a newly attached serial device by comparing the current port count with the last
        /// snapshot. It returns the new port's name, or null when there is nothing new.
        /// </summary>
        private String checkSerialPort()
        {
            // when it is the first
            if(arraySerialPortDefault==null)
            {
                // get default serialport list
                arraySerialPortDefault = SerialPort.GetPortNames();

                return null;
            }
            else
            {

                string[] arraySerialPortNow = SerialPort.GetPortNames();

                // let return null when the number of serial ports are lower than current.(because esp32 might be have 2 ports)
                
                if (arraySerialPortDefault.Length > arraySerialPortNow.Length )
                {

                    // Fewer ports means a device left. The baseline is updated and the previous
                    // device's display is cleared, so the next device starts blank.
                    arraySerialPortDefault = arraySerialPortNow;

                    textBoxModelNumber.Text = "";
                    textBoxVersion.Background = new SolidColorBrush(Color.FromArgb(0x00, 0x33, 0x34, 0x36));
                    textBoxVersion.Text = "";
                    progressBarUpdate.Value = 0;
                    textBoxInformation.Text = "";


                    return null;
                }

                // if there is no change in the serial port, return null
                else if(arraySerialPortDefault.Length == arraySerialPortNow.Length)
                {
                    // Returns null even if one port was swapped for another, since only the counts
                    // are compared.
                    return null;
                }
                // a new port was added
                else
                {
                    // Takes the first name present now but absent before: baseline {COM1} and now
                    // {COM1, COM4} gives COM4. If two ports appear at once, only the first is
                    // returned, and both join the baseline.
                    string newSerialPort = arraySerialPortNow.Except(arraySerialPortDefault).FirstOrDefault();
                    arraySerialPortDefault = arraySerialPortNow;
                    return newSerialPort;
                }

                
            }
        }

        /// <summary>
        /// Runs each tick while waiting. It makes sure a drone object exists, keeps the connector
        /// closed, and opens a port only when checkSerialPort reports a new one.
        /// </summary>
        private void runWaitingForNewDevice()
        {

            if(updater.drone == null)
            {
                updater.drone = new BelriLin.Selmevia.Drone12.Drone();
            }
            
            if(updater.drone.connector.isOpen() == true)
            {
                updater.drone.connector.close();
            }
            String newSerialPort = checkSerialPort();

            if (newSerialPort != null)
            {
                // Opens at 115200 baud, 8 data bits, no parity and one stop bit for the
                // information exchange; startUpdate later calls updater.start with 57600.
                if (updater.drone.connector.open(newSerialPort, 115200, Parity.None, 8, StopBits.One) == true)
                {
                    
                    set(Sequence.CheckInformation);
                }
            }
        }

        /// <summary>
        /// Polls the device for its Information. It broadcasts a request every 100 ms, reads up to
        /// 16 queued messages per tick and hands any Information reply to setTarget.
        /// </summary>
        private void runCheckInformation()
        {
            // timeout check
            if (timeSequenceChanged + (timeDelay * 2) < NOW)
            {
                set(Sequence.WaitingForNewDevice);
            }

            // With 40 ms ticks, the 100 ms gap means a request goes out on about every third tick.
            if (timeRequestNext < NOW)
            {
                updater.drone.sendRequest(DeviceType.Base, DeviceType.Broadcasting, BelriLin.Selmevia.Drone12.Protocol.DataType.Information );
                countRequest++;
                timeRequestNext = NOW + 100;
            }

            // Reading at most 16 messages per tick bounds the work done on the UI thread. None
            // means the queue is empty and ends the tick early.
            for(Int32 i=0; i<16; i++)
            {
                BelriLin.Selmevia.Drone12.Protocol.DataType type = updater.drone.checkMessage();

                switch (type)
                {
                    case BelriLin.Selmevia.Drone12.Protocol.DataType.None:
                        return;

                    case BelriLin.Selmevia.Drone12.Protocol.DataType.Information:
                        setTarget(updater.drone.storage.information);
                        break;
                }
            }
        }

        /// <summary>
        /// Acts on a device's Information reply according to its update mode. Ready and Update
        /// proceed only if matching firmware exists. RunApplication, NotRegistered, NotAvailable
        /// and any other mode show a reason and return to waiting. A null reply is ignored.
        /// </summary>
        void setTarget(BelriLin.Selmevia.Drone12.Protocol.Update.Information information)
        {
            if (information != null)
            {
                set(information.GetDeviceType());

                textBoxModelNumber.Text = information.modelNumber.ToString();

                switch (information.modeUpdate)
                {
                    case ModeUpdate.Ready:
                        if (set(information) == true)
                        {
                            // When the device is at or above the firmware version, the user must
                            // confirm before the same or an older image is written. A lower device
                            // version updates without asking.
                            if(information.version.getValue() >= updater.firmware.header.version.getValue() )
                            {
                                // MessageBox.Show runs a nested message loop, so ticks would
                                // otherwise keep calling run() while the dialog is open.
                                timerRun.Stop();    // no tick while the question is open
                                if (MessageBox.Show(AutoUpdate.Properties.Resources.messageFirmwareIsUpToDate, AutoUpdate.Properties.Resources.messageCaution, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                                {
                                    set(Sequence.WaitingForNewDevice);
                                }
                                else
                                {
                                    set(Sequence.Update);
                                }
                                timerRun.Start();
                            }
                            else
                            {
                                set(Sequence.Update);
                            }
                            
                        }
                        break;

                    // A device already in update mode goes straight to Update, without the version
                    // prompt.
                    case ModeUpdate.Update:
                        if (set(information) == true)
                        {
                            set(Sequence.Update);
                        }
                        break;

                    // A device running its application is not flashed. If firmware matched, the
                    // user is told to reconnect in bootloader mode.
                    case ModeUpdate.RunApplication:
                        if (set(information) == true)
                        {
                            textBoxInformation.Text = AutoUpdate.Properties.Resources.messageReconnectWithBootloaderMode;
                        }
                        set(Sequence.WaitingForNewDevice);
                        break;

                    case ModeUpdate.NotRegistered:
                        textBoxInformation.Text = AutoUpdate.Properties.Resources.messageUnregisteredDevice;
                        set(Sequence.WaitingForNewDevice);
                        break;

                    case ModeUpdate.NotAvailable:
                        textBoxInformation.Text = AutoUpdate.Properties.Resources.messageCannotBeUpdated;
                        set(Sequence.WaitingForNewDevice);
                        break;

                    default:
                        textBoxInformation.Text = AutoUpdate.Properties.Resources.messageCanNotUpdateWithUnknownError;
                        set(Sequence.WaitingForNewDevice);
                        break;
                }
            }
        }

        
        /// <summary>
        /// Creates a new worker on each call. startUpdate calls disposeThread first, so only one
        /// worker loops at a time.
        /// </summary>
        private void startThread()
        {
            flagThreadRun = true;
            threadCore = new Thread(new ThreadStart(Thread_Proc));

            threadCore.Start();
        }
        /// <summary>
        /// Clears flagThreadRun, waits 100 ms for the loop to see it, then aborts and joins a
        /// worker that is still alive. Any exception is caught and ignored, so a call with no
        /// worker, or with a finished one, just costs the 100 ms wait.
        /// </summary>
        private void disposeThread()
        {
            try
            {
                flagThreadRun = false;
                Thread.Sleep(100);

                if ((threadCore != null) && (threadCore.IsAlive == true))
                {
                    threadCore.Abort();
                    threadCore.Join();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Worker loop: calls updater.run repeatedly with no pause while the flag is set and the
        /// port is open. When the port is closed it keeps looping without work until the flag is
        /// cleared.
        /// </summary>
        private void Thread_Proc()
        {
            while (flagThreadRun == true)
            {
                if (updater != null)
                {
                    if (updater.drone.connector.isOpen() == true)
                    {
                        
                        updater.run();
                    }
                }
            }
        }
    }
}
