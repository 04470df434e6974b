/*
 * Drives a firmware update over a Drone connection as a polled state machine. A caller loads the
 * firmware with fileOpen, calls start, and then calls run repeatedly. run sends packets for the
 * current state, then passes any reply from drone.checkMessage to setUpdateInformation or
 * setUpdateLocationCorrect, which move the state on. The states run from Ready to CheckTarget (set
 * turns Start into CheckTarget), then to Transfer, and end in Finish or Failed. All timing uses
 * the millisecond clock from now, and progress and time estimates are kept in public fields and
 * message strings for the caller to show.
 */
using System;

using System.IO.Ports;
using System.Threading;
using BelriLin.Communication;
using BelriLin.Selmevia.Drone12.Protocol;
using BelriLin.Selmevia.Drone12.Protocol.System;
using BelriLin.Selmevia.Drone12.Protocol.Update;


namespace BelriLin.Selmevia.Drone12.Tools
{
    public class Updater
    {
        public delegate void Callback(string str);
        /// <summary>
        /// Raised directly whenever set gets a non-null message and at certain points in run, so a
        /// handler is subscribed before start is called.
        /// </summary>
        public event Callback WriteMessege;
        private StateUpdate stateUpdate;

        /// <summary>
        /// Its numeric value multiplies Update.sizeOfBlock to give the data length of each Update
        /// packet.
        /// </summary>
        private DataExchangeType modeDataExchangeType;

        public Binary firmware;

        /// <summary>
        /// The last Information reply whose model number matched the firmware header; Ready clears
        /// it.
        /// </summary>
        public Information updateInformation;
        /// <summary>
        /// The next block number to send. It is overwritten by the device's UpdateLocation replies,
        /// so the device decides which block goes next.
        /// </summary>
        private ushort indexDataBlock;
        /// <summary>
        /// Byte offset of the current block in the firmware, indexDataBlock × Update.sizeOfBlock;
        /// it drives getProgress and the time estimates.
        /// </summary>
        private int indexDataArray;

        private long timeConnect;
        /// <summary>
        /// Millisecond time at which Ready was last set. The estimates in run measure elapsed time
        /// from here, so they include the CheckTarget phase.
        /// </summary>
        private long timeTransferStart;
        /// <summary>
        /// Time of the last send, compared with timeTransferInterval to decide when to send again;
        /// 0 after Ready, so the first send happens on the first run call.
        /// </summary>
        private long timeTransfer;
        private long timeTransferSuccess;
        private long timeTransferInterval;
        /// <summary>
        /// Estimates in seconds, refreshed on each send during Transfer.
        /// </summary>
        public double timeTotal;
        public double timeProgress;
        public double timeLeft;

        /// <summary>
        /// Sends made so far. In CheckTarget a count above 10 ends the search for a device.
        /// </summary>
        private int countTransfer;
        private int countTransferFailed;
        /// <summary>
        /// Sends since the device last reported a different next block; a count above 60 fails the
        /// update.
        /// </summary>
        private int countTransferRepeat;
        /// <summary>
        /// Replies naming block 0; more than 5 fail the update, and only Ready clears the count.
        /// </summary>
        private int countZero;

        /// <summary>
        /// When true, the firmware is sent whatever version the device reports.
        /// </summary>
        private bool flagForce;
        /// <summary>
        /// Set when an UpdateLocation reply arrives, so run sends the next packet without waiting
        /// for the interval; it is cleared after each send.
        /// </summary>
        private bool flagTransferSuccess;
        /// <summary>
        /// Makes sure the "transfer starting" message is raised only once per update.
        /// </summary>
        private bool flagTransferStart;

        // 업데이트 진행률을 위한 …
        private string messageProgress;
        // 업데이트 상태를 위한 …
        private string messageState;

        public Drone drone;

        public Updater()
        {
            drone = new Drone();

            timeTransferInterval = 120;
            set(StateUpdate.Ready);
        }


        /// <summary>
        /// Stores the new state and does the work tied to it. Ready clears counters, timers, flags
        /// and updateInformation. Start records timeConnect and swaps in CheckTarget. Failed copies
        /// the message into messageState, so a Failed without a message leaves messageState null.
        /// </summary>
        public void set(StateUpdate stateUpdate, string message = null)
        {
            switch (stateUpdate)
            {
                case StateUpdate.Ready:
                    updateInformation = null;
                    indexDataBlock = 0;
                    indexDataArray = 0;
                    timeTransferStart = now;
                    timeTransfer = 0;
                    timeTransferSuccess = now;
                    timeTransferInterval = 0;
                    timeTotal = 0;
                    timeProgress = 0;
                    timeLeft = 0;
                    countTransfer = 0;
                    countTransferFailed = 0;
                    countTransferRepeat = 0;
                    countZero = 0;
                    flagTransferStart = false;
                    break;
                case StateUpdate.Start:
                    indexDataArray = 0;
                    timeConnect = now;
                    // Changing the parameter makes the assignment at the end store CheckTarget.
                    // run has no work for Start, so without this swap the update would stall.
                    stateUpdate = StateUpdate.CheckTarget;
                    break;

                case StateUpdate.Failed:
                    messageState = message;
                    break;
            }

            if (message != null)
            {
                WriteMessege(message);
            }

            this.stateUpdate = stateUpdate;
        }

        /// <summary>
        /// The file is loaded without trimming or padding, so blocks are cut from the file bytes as
        /// they are, header included.
        /// </summary>
        public bool fileOpen(string fileName)
        {
            firmware = new Binary();
            return firmware.fileOpen(fileName, false, false);
        }



        /// <summary>
        /// Passes a null port name, so no port is opened. With the defaults, the transfer is forced
        /// whatever the version.
        /// </summary>
        public void start(int baudrate, DataExchangeType dataExchangeType = DataExchangeType.Double, bool flagForce = true)
        {
            start(null, baudrate, dataExchangeType, flagForce);
        }

        public void start(string portName, int baudrate, DataExchangeType dataExchangeType, bool flagForce)
        {
            set(StateUpdate.Ready);
            // Ready is set first and clears every counter and timer; if no firmware bytes are
            // loaded, the method then returns and the state stays Ready, so run does nothing.
            this.flagForce = flagForce;

            modeDataExchangeType = dataExchangeType;

            if (firmware == null || firmware.dataArray == null || firmware.dataArray.Length == 0)
            {
                return;
            }

            // A null name skips opening the port; a failed open or an exception sets Failed with
            // the reason and leaves the state there.
            if(portName != null)
            {
                try
                {
                    if (drone.connector.open(portName, baudrate, Parity.None, 8, StopBits.One))
                    {
                    }
                    else
                    {
                        set(StateUpdate.Failed, "포트를 열 수 없습니다.");
                        return;
                    }
                }
                catch (Exception e)
                {
                    set(StateUpdate.Failed, e.Message);
                    return;
                }
            }

            set(StateUpdate.Start);            
        }


        public long now {
            get
            {
                // DateTime ticks are 100 ns, so dividing by 10 × 1000 gives milliseconds; every
                // interval in run is in milliseconds.
                return DateTime.Now.Ticks / (10 * 1000);
            }
        }

        /// <summary>
        /// Called repeatedly by its owner. Each call sends at most one packet for the current
        /// state, then checks for a reply and returns the state that results.
        /// </summary>
        public StateUpdate run()
        {
            switch (stateUpdate)
            {
                case StateUpdate.Ready:
                    break;

                case StateUpdate.Start:
                    break;

                case StateUpdate.CheckTarget:
                    try
                    {
                        // A request for Information is broadcast every 240 ms. The first send is
                        // immediate because timeTransfer is 0, and the 11th send without a
                        // matching reply sets Failed, about 2.4 s after the first.
                        timeTransferInterval = 240;
                        if (timeTransfer + timeTransferInterval < now)
                        {
                            // With no firmware, Failed is set, but the timestamp and count below
                            // are still updated.
                            if (firmware != null)
                            {
                                drone.sendRequest(DeviceType.Updater, DeviceType.Broadcasting, DataType.Information);
                            }
                            else
                            {
                                set(StateUpdate.Failed, "펌웨어 파일을 지정하지 않았습니다.");
                            }
                            timeTransfer = now;
                            ++countTransfer;
                            if (countTransfer > 10)
                            {
                                set(StateUpdate.Failed, "장치가 발견되지 않아 업데이트를 중단합니다.");
                            }
                        }
                    }
                    catch(Exception)
                    {
                        set(StateUpdate.Failed, "데이터 전송 오류");
                    }
                    break;

                case StateUpdate.Transfer:
                    try
                    {
                        // Block 0 waits 1200 ms before a resend and later blocks wait 40 ms.
                        if (indexDataBlock == 0)
                        {
                            timeTransferInterval = 1200;
                        }
                        else
                        {
                            timeTransferInterval = 40;
                        }

                        // A packet goes out as soon as a location reply has arrived. Otherwise it
                        // goes out once the interval has passed, as a resend of the same block
                        // that counts as a failure.
                        if (flagTransferSuccess || (timeTransfer + timeTransferInterval) < now)
                        {
                            if (flagTransferSuccess == false)
                            {
                                ++countTransferFailed;
                                Thread.Sleep(1);
                            }

                            // The offset is rebuilt from the block number the device reported, so
                            // a resend or a jump back repeats the matching bytes.
                            indexDataArray = indexDataBlock * Update.sizeOfBlock;

                            // Update 패킷 만들기
                            Update updateSend = new Update();
                            updateSend.indexBlock = indexDataBlock;

                            // Each packet carries dataExchangeType × sizeOfBlock bytes from this
                            // block's offset; bytes past the end of the file are filled with 0xFF,
                            // so the last packet is still full length.
                            int step = (int)modeDataExchangeType * Update.sizeOfBlock;

                            updateSend.data = new byte[step];

                            for (int i = 0; i < step; i++)
                            {
                                if ((indexDataArray + i) < firmware.dataArray.Length)
                                {
                                    updateSend.data[i] = firmware.dataArray[indexDataArray + i];
                                }
                                else
                                {
                                    updateSend.data[i] = 0xff;
                                }
                            }

                            // 헤더 만들기
                            Protocol.Header header = new Protocol.Header();
                            header.dataType = DataType.Update;
                            // The header's length field is a byte, so the Update payload has to
                            // stay within 255 bytes.
                            header.length = (byte)updateSend.getSize();
                            header.from = DeviceType.Updater;
                            // Needs firmware.header, which Binary fills only for ".br" files;
                            // without it this line throws and the catch sets Failed.
                            header.to = extractDeviceType(firmware.header.modelNumber);

                            // 패킷 전송
                            drone.send(header, updateSend);

                            ++countTransferRepeat;

                            // Because indexDataBlock comes from the device, this message appears
                            // once the device has asked for block 6 or later.
                            if (indexDataBlock > 5 && !flagTransferStart)
                            {
                                flagTransferStart = true;
                                WriteMessege.Invoke("데이터 전송을 시작합니다.");
                            }

                            messageProgress = string.Format("[{0} / {1}]", indexDataArray, firmware.dataArray.Length);

                            // The total is extrapolated from elapsed milliseconds by the ratio of
                            // file length to bytes reached, and the +1 terms avoid dividing by
                            // zero at offset 0. Example: 10,000 ms elapsed at offset 49,999 of
                            // 199,999 bytes gives 10,000 × 200,000 / 50,000 / 1000 = 40 s total,
                            // 10 s gone and 30 s left.
                            timeTotal = (((double)now - (double)timeTransferStart) * (firmware.dataArray.Length + 1) / (indexDataArray + 1)) / 1000;
                            timeProgress = ((double)now - (double)timeTransferStart) / 1000;
                            timeLeft = timeTotal - timeProgress;

                            timeTransfer = now;

                            messageState = string.Format("{0:,0.0}s / {1:,0.0}s", timeLeft, timeTotal);

                            flagTransferSuccess = false;

                            ++countTransfer;
                        }
                    }
                    catch (Exception)
                    {
                        set(StateUpdate.Failed);
                        // set(Failed) without a message clears messageState, so the text is
                        // assigned afterwards.
                        messageState = "데이터 전송 오류";
                    }
                    // Checked on every Transfer call: 61 sends without any change in the device's
                    // next block end the update.
                    if (countTransferRepeat > 60)
                    {
                        set(StateUpdate.Failed);
                        messageState = "업데이트가 진행되지 않아 중단합니다.";
                    }
                    break;
                case StateUpdate.Finish:
                    break;

                case StateUpdate.Failed:
                    break;
            }
            

            // Replies are checked in every state, after the send step, so a reply can change the
            // state that the next run call acts on; replies that arrive in Finish or Failed are
            // still read and passed on.
            switch (drone.checkMessage())
            {
                case DataType.UpdateLocation:
                    setUpdateLocationCorrect(drone.storage.location);
                    break;
                case DataType.Information:
                    setUpdateInformation(drone.storage.information);
                    break;
            }

            return stateUpdate;
        }


        public static DeviceType extractDeviceType(ModelNumber modelNumber)
        {
            // >> binds tighter than &, so bits 8–15 of the model number become the device type;
            // for 0x00123456 that gives 0x34.
            return (DeviceType)((int)modelNumber >> 0x08 & 0xFF);
        }

        /// <summary>
        /// Accepts an Information reply only when its model number equals the firmware header's. In
        /// CheckTarget, the reply's update mode and version choose between Failed, Transfer and
        /// Finish; in Transfer, a Complete mode ends the update. Returns false for a null or
        /// non-matching reply and for failure modes.
        /// </summary>
        private bool setUpdateInformation(Information updateInformation)
        {
            if (updateInformation == null)
            {
                return false;
            }

            // Replies from other models are ignored, so in CheckTarget the broadcast keeps
            // repeating until a matching device answers or the count runs out.
            if (updateInformation.modelNumber != firmware.header.modelNumber)
            {
                return false;
            }
            if ((updateInformation.modelNumber == firmware.header.modelNumber)
                || ((updateInformation.modelNumber & ModelNumber.KindMask) == ModelNumber.KindIgnore
                && ((int)updateInformation.modelNumber & 0xF0FF) == ((int)firmware.header.modelNumber & 0xF0FF)))
            {
                // Kept in the public field so the caller can read what the device reported.
                this.updateInformation = updateInformation;

                switch (stateUpdate)
                {
                    case StateUpdate.CheckTarget:
                        // Failure modes set Failed and return at once. Complete and Update only
                        // set an interim state (Update's set(Start) also zeroes indexDataArray),
                        // and the firmware check below then sets the state that stays.
                        switch (updateInformation.modeUpdate)
                        {
                            case ModeUpdate.None:
                                set(StateUpdate.Failed, "업데이트가 불가능한 장치입니다.");
                                return false;
                            case ModeUpdate.NotAvailable:
                                set(StateUpdate.Failed, "업데이트가 불가능한 장치입니다.");
                                return false;
                            case ModeUpdate.NotRegistered:
                                set(StateUpdate.Failed, "등록되지 않은 장치입니다.");
                                return false;
                            case ModeUpdate.RunApplication:
                                set(StateUpdate.Failed, "부트로더 모드로 다시 연결하세요.");
                                return false;
                            case ModeUpdate.Failed:
                                set(StateUpdate.Failed, "업데이트 실패.");
                                return false;
                            case ModeUpdate.Complete:
                                set(StateUpdate.Finish, "업데이트 성공.");
                                break;
                            case ModeUpdate.Update:
                                set(StateUpdate.Start, "업데이트 중.");
                                break;
                        }

                        if (firmware != null)
                        {
                            // With flagForce the firmware is always sent. Otherwise it is sent
                            // only when its version value is strictly greater, and missing version
                            // data counts as up to date.
                            if (flagForce)
                            {
                                set(StateUpdate.Transfer);
                            }
                            else
                            {
                                if (firmware.header != null
                                    && firmware.header.version != null
                                    && updateInformation.version != null)
                                {
                                    // Example: a file value of 5 against a device value of 5 gives
                                    // Finish; only 6 or more gives Transfer.
                                    if (firmware.header.version.getValue() > updateInformation.version.getValue())
                                    {
                                        set(StateUpdate.Transfer);
                                    }
                                    else
                                    {
                                        set(StateUpdate.Finish);
                                    }
                                }
                                else
                                {
                                    set(StateUpdate.Finish);
                                }
                            }
                        }
                        else
                        {
                            set(StateUpdate.Failed);
                            break;
                        }

                        if(stateUpdate == StateUpdate.Transfer)
                        {
                            messageState = "메모리를 초기화 하고있습니다.";
                            WriteMessege.Invoke(messageState);
                        }

                        if (stateUpdate == StateUpdate.Finish)
                        {
                            messageState = "최신 펌웨어입니다.";
                            WriteMessege.Invoke(messageState);
                            // Returns before the final return, which gives the same result.
                            return true;
                        }
                        break;
                    case StateUpdate.Transfer:
                        // During Transfer, only Complete moves the state, to Finish; a Failed mode
                        // returns false and leaves the state unchanged.
                        switch (updateInformation.modeUpdate)
                        {
                            case ModeUpdate.Complete:
                                set(StateUpdate.Finish);
                                messageState = "전송이 완료되었습니다.(" + timeProgress.ToString() + "s)";
                                messageState = "업데이트 완료";
                                break;
                            case ModeUpdate.Failed:
                                return false;
                        }
                        break;
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Takes the device's next block number from an UpdateLocation reply during Transfer; in
        /// any other state the reply is ignored and false is returned.
        /// </summary>
        private bool setUpdateLocationCorrect(Location location)
        {
            switch (stateUpdate)
            {
                case StateUpdate.Transfer:

                    // Replies that name block 0 are counted, and the sixth one sets Failed; that
                    // reply is still recorded below.
                    if(location.indexBlockNext == 0)
                    {
                        ++countZero;
                        if(countZero > 5)
                        {
                            set(StateUpdate.Failed, "업데이트를 시작할 수 없습니다.");
                        }
                    }

                    if(indexDataBlock != location.indexBlockNext)
                    {
                        // Progress to a new block resets the repeat counter, so the 60-send limit
                        // counts sends of one block rather than of the whole update.
                        countTransferRepeat = 0;
                    }

                    indexDataBlock = location.indexBlockNext;
                    timeTransferSuccess = now;
                    // Lets run send the requested block on its next call instead of waiting out
                    // the interval.
                    flagTransferSuccess = true;

                    return true;

                default:
                    return false;
            }
        }


        public string getMessageProgress()
        {
            // The last "[offset / length]" text from run; null until the first packet is sent.
            return messageProgress;
        }
        public string getMessageState()
        {
            // Written by set(Failed), by run during Transfer and by the Information handler.
            return messageState;
        }

        /// <summary>
        /// Percentage of the file reached by the current block offset. Example: 50,000 of 200,000
        /// bytes gives 25. It is capped at 100 because the offset comes from a block number the
        /// device reports, which can point past the end of the file.
        /// </summary>
        public double getProgress()
        {
            if (firmware == null || firmware.dataArray == null)
            {
                return 0;
            }
            else
            {
                double tempProgress = (double)indexDataArray / (double)firmware.dataArray.Length * 100;

                if (tempProgress > 100)
                    tempProgress = 100;

                return tempProgress;
            }
        }

        public StateUpdate getStatus()
        {
            // The same value that run returns.
            return stateUpdate;
        }

    }
}
