/*
 * Talks to a device over a serial port or a UDP socket pair: received bytes become typed values,
 * and typed values become framed packets. Incoming bytes come from the serial DataReceived event
 * or from checkSocketReceive and go into Receiver.call, a byte-at-a-time state machine that checks
 * the CRC and queues each complete header/data block in a ConcurrentQueue. checkMessage runs on
 * the main loop and takes one queued block per call. It parses the header, then stores the decoded
 * payload and bumps a per-type counter in Storage. The send methods go the other way: each frame
 * is start bytes, header, data, two CRC bytes and a closing 0xFF, written through Connector.
 * Connector.open or openSocket must succeed before anything is received or sent.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace BelriLin.Selmevia.Drone12
{
    /*###  이 클래스는 Interrupt 함수에서도 충분히 처리할 수 있도록 설계되었습니다.  ###*/

    public class Drone
    {
        /*====================================================================*/
        /* Class 객체 */
        /*====================================================================*/
        public Storage storage;
        /// <summary>
        /// Connector owns the serial port, the UDP sockets and the Receiver that assembles packets.
        /// Storage keeps the most recent decoded value of each packet type, which checkMessage
        /// overwrites. Both are created once in the constructor and read directly by callers.
        /// </summary>
        public Connector connector;

        /*====================================================================*/
        /* FPS (Frame Per Second) 관련 */
        /*====================================================================*/
        private long countDataReceive;
        /// <summary>
        /// Counts the packets accepted by checkMessage in the current one-second window. It is
        /// zeroed each time the window rolls over, after its value has been folded into
        /// countAvg1fps.
        /// </summary>
        private long countDataReceive1fps;
        /// <summary>
        /// Millisecond deadline for the end of the current rate window. It starts at 0, so the
        /// first accepted packet closes a window at once with a count of 1.
        /// </summary>
        private long timeNext1fps;
        /// <summary>
        /// Smoothed packets-per-second figure, updated only when a window closes. It is not updated
        /// while no packets arrive, because the update happens only inside checkMessage after a
        /// block has been dequeued.
        /// </summary>
        public float countAvg1fps;

        /*====================================================================*/
        /* 생성자, 소멸자 */
        /*====================================================================*/
        public Drone()
        {
            /* Class 객체 생성 */
            storage = new Storage();
            // Creating the Connector also creates its Receiver, but no port or socket is opened
            // here. Until open or openSocket succeeds, checkMessage returns None and every send
            // call transmits nothing.
            connector = new Connector();
        }
        /// <summary>
        /// The finalizer runs at an undetermined time on the finalizer thread, so the port can stay
        /// open long after the Drone is unreachable. Callers that need the port released promptly
        /// call connector.close() themselves.
        /// </summary>
        ~Drone()
        {
            /* 포트를 닫습니다. */
            connector.close();
        }

        /*====================================================================*/
        /* 패킷 및 데이터 체크 */
        /* : 수신된 프로토콜 패킷을 읽어 데이터값을 확인합니다. 그 중 한 가지 패킷 종류를 반환합니다. */
        /*====================================================================*/
        public Protocol.DataType checkMessage() 
        {
            /* 변수 초기화 */
            storage.header = null;

            /* 데이터 블록 */
            byte[] headerBlock, dataBlock;

            /* 현재 시간 */
            long timeCurrent = DateTime.Now.Ticks / 10000;

            /* 수신 데이터 확인 (소켓) */
            connector.checkSocketReceive();

            /* 수신 데이터 블록 존재 확인 */
            if (!connector.receiver.getDataBlock(out headerBlock, out dataBlock)) return Protocol.DataType.None;

            /* 헤더 블록 분석 */
            storage.header = new Protocol.Header(headerBlock);
            // The header has just been decoded from its raw block. The payload is cloned so that
            // storage.dataBlock keeps its own copy, while the switch below parses the dequeued
            // array. A call that finds the queue empty has already returned None with
            // storage.header null. A call that dequeues a block sets both fields, even if its
            // payload is later rejected.
            storage.dataBlock = (byte[])dataBlock.Clone();

            if(storage.header == null) return Protocol.DataType.None;

            /* 데이터 수신 횟수 증가 */
            countDataReceive++;
            // Both counters count every dequeued block, including blocks whose payload is later
            // rejected and end in a None return. They therefore measure link traffic rather than
            // successfully parsed messages.
            countDataReceive1fps++;
            
            /* FPS (Frame Per Second) 갱신 */
            if (timeNext1fps < timeCurrent)
            {
                // Exponential smoothing with weight 0.3 on the newest window. For example, if the
                // previous average is 10 and 20 packets arrived in the window just closed, the new
                // value is 10 × 0.7 + 20 × 0.3 = 13.
                countAvg1fps = countAvg1fps * 0.7f + countDataReceive1fps * 0.3f;
                countDataReceive1fps = 0;
                // The next window starts from the time this call began, not from the old deadline.
                // Gaps between calls therefore stretch windows rather than producing several empty
                // ones.
                timeNext1fps = timeCurrent + 1000;
            }

            /* [시스템] 데이터 종류 분석 */
            switch (storage.header.dataType)
            {
                /* 시스템 */
                case Protocol.DataType.Ping:                        /* [시스템] Ping 데이터 (ping) */
                {
                    // Every case below follows one rule. A parse helper returns null for a payload
                    // it cannot accept, and then control breaks out to the final return of None.
                    // On success the matching Storage field and its counter are updated, and the
                    // header's type is returned. A caller can therefore rely on the returned type
                    // to know which Storage field is fresh.
                    Protocol.Ping ping = Protocol.Ping.parse(dataBlock);
                    if (ping != null)
                    {
                        storage.ping = ping;
                        storage.countPing++;
                        return storage.header.dataType;
                    }
                    // Breaking here reaches the final None return. storage.header and
                    // storage.dataBlock still describe the rejected packet, so a caller can
                    // inspect the raw bytes.
                    break;
                }
                case Protocol.DataType.Ack:                         /* [시스템] Ack 데이터 (ack) */
                {
                    Protocol.Ack ack = Protocol.Ack.parse(dataBlock);
                    if (ack != null)
                    {
                        storage.ack = ack;
                        storage.countAck++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Error:                       /* [시스템] Error 데이터 (error) */
                {
                    Protocol.Error error = Protocol.Error.parse(dataBlock);
                    if (error != null)
                    {
                        storage.error = error;
                        storage.countError++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Message:                     /* [시스템] 메시지 데이터 (stringMessage) */
                {
                    // A Message payload is accepted as long as it is non-empty; no parser checks
                    // its content.
                    if ((dataBlock != null) && (dataBlock.Length > 0))
                    {
                        // Encoding.ASCII replaces each byte above 0x7F with '?', so non-ASCII text
                        // reaches stringMessage altered rather than rejected.
                        storage.stringMessage = Encoding.ASCII.GetString(dataBlock);
                        storage.countStringMessage++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Address:                     /* [시스템] 주소 데이터 (address) */
                {
                    Protocol.Address address = Protocol.Address.parse(dataBlock);
                    if (address != null)
                    {
                        storage.address = address;
                        storage.countAddress++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Registration:                /* [시스템] 등록 데이터 (registrationInformation, registrationInformationLock, registrationSymmetricKeyEncrypted) */
                {
                    // The three registration payload types share one data type and are told apart
                    // only by payload length. The if/else chain tests the sizes in order, so if
                    // two sizes were ever equal, the first match would win. A length matching none
                    // of the sizes returns None.
                    if (dataBlock.Length == Protocol.RegistrationInformation.size)
                    {
                        Protocol.RegistrationInformation data = Protocol.RegistrationInformation.parse(dataBlock);
                        if (data != null)
                        {
                            storage.registrationInformation = data;
                            storage.countRegistrationInformation++;
                            return storage.header.dataType;
                        }
                    }
                    else if (dataBlock.Length == Protocol.RegistrationInformationLock.size)
                    {
                        Protocol.RegistrationInformationLock data = Protocol.RegistrationInformationLock.parse(dataBlock);
                        if (data != null)
                        {
                            storage.registrationInformationLock = data;
                            storage.countRegistrationInformationLock++;
                            return storage.header.dataType;
                        }
                    }
                    else if (dataBlock.Length == Protocol.RegistrationSymmetricKeyEncrypted.size)
                    {
                        Protocol.RegistrationSymmetricKeyEncrypted data = Protocol.RegistrationSymmetricKeyEncrypted.parse(dataBlock);
                        if (data != null)
                        {
                            storage.registrationSymmetricKeyEncrypted = data;
                            storage.countRegistrationSymmetricKeyEncrypted++;
                            return storage.header.dataType;
                        }
                    }
                    break;
                }
                case Protocol.DataType.Battle:                      /* [시스템] 전투 식별 메시지 (battleIrMessage) */
                {
                    // Battle packets carry only the IR message variant, so no length check is
                    // needed before parsing.
                    Protocol.Battle.BattleIrMessage data = Protocol.Battle.BattleIrMessage.parse(dataBlock);
                    if (data != null)
                    {
                        storage.battleIrMessage = data;
                        storage.countBattleIrMessage++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Control:                     /* [시스템] 조종 데이터 (control) */
                {
                    // The case labels in these length switches must be compile-time constants, and
                    // C# rejects duplicate labels. The sizes within one switch are therefore
                    // distinct, and each length selects exactly one parser. Any other length
                    // returns None.
                    switch (dataBlock.Length)
                    {
                        case Protocol.Control.Quad8.size:
                            Protocol.Control.Quad8 data = Protocol.Control.Quad8.parse(dataBlock);
                            if (data != null)
                            {
                                // Unlike the other types, control packets have no counter in
                                // Storage. Only the stored value changes.
                                storage.controlQuad8 = data;
                                return storage.header.dataType;
                            }
                            break;
                    }
                    break;
                }
                case Protocol.DataType.Echo:                        /* [시스템] 에코 데이터 (echo) */
                {
                    Protocol.Echo echo = Protocol.Echo.parse(dataBlock);
                    if (echo != null)
                    {
                        storage.echo = echo;
                        storage.countEcho++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Joystick:                    /* [시스템] 조종 데이터 (중립점 8 비트, 조종기 원시 데이터 12 비트) */
                {
                    // Joystick packets come in two lengths: the processed form and the raw form.
                    // Each length is stored in its own field with its own counter.
                    switch (dataBlock.Length)
                    {
                        case Protocol.Joystick.size:
                            Protocol.Joystick joystick = Protocol.Joystick.parse(dataBlock);
                            if (joystick != null)
                            {
                                storage.joystick = joystick;
                                storage.countJoystick++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.JoystickRaw.size:
                            Protocol.JoystickRaw joystickRaw = Protocol.JoystickRaw.parse(dataBlock);
                            if (joystickRaw != null)
                            {
                                storage.joystickRaw = joystickRaw;
                                storage.countJoystickRaw++;
                                return storage.header.dataType;
                            }
                            break;
                    }
                    break;
                }
                case Protocol.DataType.State:                       /* [시스템] 상태 데이터 (state, stateDrone7, stateController, stateLink) */
                {
                    // The four state layouts share the State data type and are selected by payload
                    // length alone. A payload whose length matches none of the four sizes is
                    // dropped with a None return.
                    switch (dataBlock.Length)
                    {
                        case Protocol.State.size:
                            Protocol.State state = Protocol.State.parse(dataBlock);
                            if (state != null)
                            {
                                storage.state = state;
                                storage.countState++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.StateDrone7.size:
                            Protocol.StateDrone7 stateDrone7 = Protocol.StateDrone7.parse(dataBlock);
                            if (stateDrone7 != null)
                            {
                                storage.stateDrone7 = stateDrone7;
                                storage.countStateDrone7++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.StateController.size:
                            Protocol.StateController stateController = Protocol.StateController.parse(dataBlock);
                            if (stateController != null)
                            {
                                storage.stateController = stateController;
                                storage.countStateController++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.StateLink.size:
                            Protocol.StateLink stateLink = Protocol.StateLink.parse(dataBlock);
                            if (stateLink != null)
                            {
                                storage.stateLink = stateLink;
                                storage.countStateLink++;
                                return storage.header.dataType;
                            }
                            break;
                    }
                    break;
                }
                /* 정보 */
                case Protocol.DataType.Attitude:                    /* [정보] 자세 데이터 (attitude) */
                {
                    // The payload is parsed with the Attitude16 layout and stored in the attitude
                    // field.
                    Protocol.Attitude16 attitude = Protocol.Attitude16.parse(dataBlock);
                    if (attitude != null)
                    {
                        storage.attitude = attitude;
                        storage.countAttitude++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Bias:                        /* [정보] 편향 데이터 (bias) */
                {
                    Protocol.Bias bias = Protocol.Bias.parse(dataBlock);
                    if (bias != null)
                    {
                        storage.bias = bias;
                        storage.countBias++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Count:                       /* [정보] 분류 정보 (count) */
                {
                    Protocol.Count count = Protocol.Count.parse(dataBlock);
                    if (count != null)
                    {
                        storage.count = count;
                        storage.countCount++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Trim:                        /* [정보] 트림 데이터 (trim) */
                {
                    Protocol.Trim trim = Protocol.Trim.parse(dataBlock);
                    if (trim != null)
                    {
                        storage.trim = trim;
                        storage.countTrim++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Motion:                      /* [정보] 모션 데이터 (motion) */
                {
                    Protocol.Motion motion = Protocol.Motion.parse(dataBlock);
                    if (motion != null)
                    {
                        storage.motion = motion;
                        storage.countMotion++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Monitor:                     /* [정보] 모니터링 데이터 (monitor4, monitor8) */
                {
                    /* 모니터링 데이터의 세부 구별 데이터를 파싱합니다. */
                    Protocol.MonitorType monitorType = Protocol.MonitorType.parse(dataBlock);

                    /* 모니터링 데이터를 통해 추가로 분석을 진행합니다. */
                    switch (monitorType?.monitorHeaderType)
                    {
                        // The monitor subtype is read from the payload first. If that parse
                        // returns null, the ?. operator makes the switch value null, no case
                        // matches, and the method returns None. The chosen parser then reads the
                        // same full dataBlock again.
                        case Protocol.MonitorHeaderType.Monitor4:   /* Monitor Header Type 4개 항목 */
                        {
                            Protocol.Monitor4 monitor4 = Protocol.Monitor4.parse(dataBlock);
                            if (monitor4 != null)
                            {
                                storage.monitor4 = monitor4;
                                storage.countMonitor4++;
                                return storage.header.dataType;
                            }
                            break;
                        }
                        case Protocol.MonitorHeaderType.Monitor8:   /* Monitor Header Type 8개 항목 */
                        {
                            Protocol.Monitor8 monitor8 = Protocol.Monitor8.parse(dataBlock);
                            if (monitor8 != null)
                            {
                                storage.monitor8 = monitor8;
                                storage.countMonitor8++;
                                return storage.header.dataType;
                            }
                            break;
                        }
                    }
                    // Reached when the subtype is unknown or either monitor parser rejects the
                    // payload; the method then returns None.
                    break;
                }
                case Protocol.DataType.Configuration:               /* [정보] 설정 (setup) */
                {
                    Protocol.Setup setup = Protocol.Setup.parse(dataBlock);
                    if (setup != null)
                    {
                        storage.setup = setup;
                        storage.countSetup++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Altitude:                    /* [정보] 고도 데이터 (altitude) */
                {
                    Protocol.Altitude altitude = Protocol.Altitude.parse(dataBlock);
                    if (altitude != null)
                    {
                        storage.altitude = altitude;
                        storage.countAltitude++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Range:                       /* [정보] 후방 거리 데이터 (range) */
                {
                    Protocol.Range range = Protocol.Range.parse(dataBlock);
                    if (range != null)
                    {
                        storage.range = range;
                        storage.countRange++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.RawMotion:                   /* [정보] 가속도 원시 데이터 (rawMotion) */
                {
                    Protocol.RawMotion rawMotion = Protocol.RawMotion.parse(dataBlock);
                    if (rawMotion != null)
                    {
                        storage.rawMotion = rawMotion;
                        storage.countRawMotion++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.RawFlow:                     /* [정보] 옵티컬 플로우 원시 데이터 (rawFlow) */
                {
                    Protocol.RawFlow rawFlow = Protocol.RawFlow.parse(dataBlock);
                    if (rawFlow != null)
                    {
                        storage.rawFlow = rawFlow;
                        storage.countRawFlow++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.RawMagnetometer:             /* [정보] 지자기 원시 데이터 (rawMagnetometer) */
                {
                    Protocol.RawMagnetometer rawMagnetometer = Protocol.RawMagnetometer.parse(dataBlock);
                    if (rawMagnetometer != null)
                    {
                        storage.rawMagnetometer = rawMagnetometer;
                        storage.countRawMagnetometer++;
                        return storage.header.dataType;
                    }
                    break;
                }
                /* 버튼 */
                case Protocol.DataType.Button:                      /* [버튼] 버튼 데이터 (button) */
                {
                    Protocol.Button button = Protocol.Button.parse(dataBlock);
                    if (button != null)
                    {
                        storage.button = button;
                        storage.countButton++;
                        return storage.header.dataType;
                    }
                    break;
                }
                /* 모터 */
                case Protocol.DataType.Position:                    /* [모터] 위치 데이터 (position, positionVelocity) */
                {
                    switch (dataBlock.Length)
                    {
                        // Position packets are told apart by length: one size carries position
                        // only, and the other carries position and velocity.
                        case Protocol.Position.size:
                            Protocol.Position position = Protocol.Position.parse(dataBlock);
                            if (position != null)
                            {
                                storage.position = position;
                                storage.countPosition++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.PositionVelocity.size:
                            Protocol.PositionVelocity velocity = Protocol.PositionVelocity.parse(dataBlock);
                            if (velocity != null)
                            {
                                storage.positionVelocity = velocity;
                                storage.countPositionVelocity++;
                                return storage.header.dataType;
                            }
                            break;
                    }
                    break;
                }
                case Protocol.DataType.Weight:                      /* [모터] 무게 데이터 (weight) */
                {
                    Protocol.Weight weight = Protocol.Weight.parse(dataBlock);
                    if (weight != null)
                    {
                        storage.weight = weight;
                        storage.countWeight++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.MagnetometerOffset:          /* [모터] 지자기 데이터 (magnetometerOffset) */
                {
                    Protocol.MagnetometerOffset magnetometerOffset = Protocol.MagnetometerOffset.parse(dataBlock);
                    if (magnetometerOffset != null)
                    {
                        storage.magnetometerOffset = magnetometerOffset;
                        storage.countMagnetometerOffset++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.BaudRate:                    /* [모터] 보레이트 (baudRate) */
                {
                    Protocol.BaudRate baudRate = Protocol.BaudRate.parse(dataBlock);
                    if (baudRate != null)
                    {
                        storage.baudRate = baudRate;
                        storage.countBaudRate++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Motor:                       /* [모터] 모터 데이터 (motorRV, motorRVA, motorV, motorVA) */
                {
                    // The four motor layouts are told apart by payload length and stored in
                    // separate fields. sendMotor below transmits only the MotorV layout.
                    switch (dataBlock.Length)
                    {
                        case Protocol.MotorV.size:
                            Protocol.MotorV motorV = Protocol.MotorV.parse(dataBlock);
                            if (motorV != null)
                            {
                                storage.motorV = motorV;
                                storage.countMotorV++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.MotorRV.size:
                            Protocol.MotorRV motorRV = Protocol.MotorRV.parse(dataBlock);
                            if (motorRV != null)
                            {
                                storage.motorRV = motorRV;
                                storage.countMotorRV++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.MotorVA.size:
                            Protocol.MotorVA motorVA = Protocol.MotorVA.parse(dataBlock);
                            if (motorVA != null)
                            {
                                storage.motorVA = motorVA;
                                storage.countMotorVA++;
                                return storage.header.dataType;
                            }
                            break;
                        case Protocol.MotorRVA.size:
                            Protocol.MotorRVA motorRVA = Protocol.MotorRVA.parse(dataBlock);
                            if (motorRVA != null)
                            {
                                storage.motorRVA = motorRVA;
                                storage.countMotorRVA++;
                                return storage.header.dataType;
                            }
                            break;
                    }
                    break;
                }
                /* 카드 */
                case Protocol.DataType.CardClassify:                /* [카드] 색지 인식 데이터 (cardClassify) */
                {
                    // Card classification parses to an array. An empty array is treated the same
                    // as a failed parse, so storage.cardClassify is never replaced by a
                    // zero-length result.
                    Protocol.Card.Classify[] data = Protocol.Card.Classify.parse(dataBlock);
                    if ((data != null) && (data.Length > 0))
                    {
                        storage.cardClassify = data;
                        storage.countCardClassify++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.CardRange:                   /* [카드] 색지 거리 데이터 (cardRange) */
                {
                    Protocol.Card.Range data = Protocol.Card.Range.parse(dataBlock);
                    if (data != null)
                    {
                        storage.cardRange = data;
                        storage.countCardRange++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.CardRaw:                     /* [카드] 색지 원시 데이터 (cardRaw) */
                {
                    Protocol.Card.Raw data = Protocol.Card.Raw.parse(dataBlock);
                    if (data != null)
                    {
                        storage.cardRaw = data;
                        storage.countCardRaw++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.CardColor:                   /* [카드] 색지 색상 데이터 (cardColor) */
                {
                    Protocol.Card.Color data = Protocol.Card.Color.parse(dataBlock);
                    if (data != null)
                    {
                        storage.cardColor = data;
                        storage.countCardColor++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.CardList:                    /* [카드] 색지 방향 데이터 (cardList) */
                {
                    Protocol.Card.List data = Protocol.Card.List.parse(dataBlock);
                    if (data != null)
                    {
                        storage.cardList = data;
                        storage.countCardList++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.CardFunctionList:            /* [카드] 색지 카드 목록 (cardFunctionList) */
                {
                    // Uses the same Card.List parser as CardList but stores into the separate
                    // cardFunctionList field. The data type in the header is the only thing that
                    // decides which field is updated.
                    Protocol.Card.List data = Protocol.Card.List.parse(dataBlock);
                    if (data != null)
                    {
                        storage.cardFunctionList = data;
                        storage.countCardFunctionList++;
                        return storage.header.dataType;
                    }
                    break;
                }
                /* 업데이트 */
                case Protocol.DataType.Information:                 /* [업데이트] 기기 정보 데이터 (information) */
                {
                    Protocol.Update.Information data = Protocol.Update.Information.parse(dataBlock);
                    if (data != null)
                    {
                        storage.information = data;
                        storage.countInformation++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.UpdateLocation:              /* [업데이트] 업데이트 시 사용되는 위치 정보 (location) */
                {
                    Protocol.Update.Location data = Protocol.Update.Location.parse(dataBlock);
                    if (data != null)
                    {
                        storage.location = data;
                        storage.countLocation++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Encrypt:                     /* [업데이트] 암호화 상황 (encrypt) */
                {
                    Protocol.Update.Encrypt data = Protocol.Update.Encrypt.parse(dataBlock);
                    if (data != null)
                    {
                        storage.encrypt = data;
                        storage.countEncrypt++;
                        return storage.header.dataType;
                    }
                    break;
                }
                /* 무선 연결 */
                case Protocol.DataType.Pairing:                     /* [무선] 페어링 정보 (pairing) */
                {
                    Protocol.Pairing data = Protocol.Pairing.parse(dataBlock);
                    if (data != null)
                    {
                        storage.pairing = data;
                        storage.countPairing++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.Rssi:                        /* [무선] 수신 신호 강도 (rssi) */
                {
                    Protocol.Rssi data = Protocol.Rssi.parse(dataBlock);
                    if (data != null)
                    {
                        storage.rssi = data;
                        storage.countRssi++;
                        return storage.header.dataType;
                    }
                    break;
                }
                case Protocol.DataType.TransmissionPower:           /* [무선] 송신 전력 (transmissionPower) */
                {
                    Protocol.TransmissionPower data = Protocol.TransmissionPower.parse(dataBlock);
                    if (data != null)
                    {
                        storage.transmissionPower = data;
                        storage.countTransmissionPower++;
                        return storage.header.dataType;
                    }
                    break;
                }
                /* 디스플레이 */
                case Protocol.DataType.DisplayDrawImage:            /* [디스플레이] 이미지 그리기 (drawImage) */
                {
                    Protocol.Display.DrawImage drawImage = Protocol.Display.DrawImage.parse(dataBlock);
                    if (drawImage != null)
                    {
                        storage.drawImage = drawImage;
                        storage.countDrawImage++;
                        return storage.header.dataType;
                    }
                    break;
                }
                /* IMU 모니터 */
                case Protocol.DataType.InformationAssembledForEntry:/* [업데이트] 입장을 위한 기기 정보 조립 (informationAssembledForEntry) */
                {
                    // The payload is parsed as InformationAssembledForEntry and stored with its
                    // own counter.
                    Protocol.InformationAssembledForEntry informationAssembledForEntry = Protocol.InformationAssembledForEntry.parse(dataBlock);
                    if (informationAssembledForEntry != null)
                    {
                        storage.informationAssembledForEntry = informationAssembledForEntry;
                        storage.countInformationAssembledForEntry++;
                        return storage.header.dataType;
                    }
                    break;
                }                
            }

            // Reached for any data type without a case above (Request, Command, LightMode and
            // others) and for every rejected payload. A None result therefore does not mean the
            // queue is empty: callers draining the queue check receiver.getRemainDataLength or
            // isEmpty instead.
            return Protocol.DataType.None;
        }

        /*====================================================================*/
        /* 보조 함수 */
        /*====================================================================*/
        /* 송신 */
        private bool sendData(List<byte> data)
        {
            // Thin adapter so the frame builders can pass their List<byte> directly.
            return sendData(data.ToArray());
        }
        /// <summary>
        /// Returns false without writing when no port or socket is open or the data is empty. It
        /// also returns false when write throws, for example on a serial write timeout.
        /// </summary>
        private bool sendData(byte[] data)
        {
            /* 포트 연결 확인 */
            if (connector.isOpen() == false) return false;

            /* 송신 데이터 존재 확인 */
            if ((data == null) || (data.Length < 1)) return false;

            /* 데이터 바이트를 변환하여 전송합니다. */
            try
            {
                // Connector.write picks the serial port when it is open, and otherwise the
                // connected UDP socket.
                connector.write(data);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /*====================================================================*/
        /* 패킷 생성 */
        /*====================================================================*/
        /* 프로토콜 패킷 생성 */
        public byte[] send(Communication.ISerializable header, Communication.ISerializable data)
        {
            // Frame layout: two start bytes, header bytes, data bytes, CRC16 low byte, CRC16 high
            // byte, and 0xFF. The result of sendData is not checked, so the built frame is
            // returned whether or not it was actually written. Null is returned only when building
            // it throws, for example when header or data is null.
            try
            {
                /* 시작 바이트 리스트 생성 */
                List<byte> listStart = new List<byte>();
                listStart.Add(Protocol.DataModel.startCode1);
                listStart.Add(Protocol.DataModel.startCode2);

                /* 데이터 바이트 리스트 생성 */
                List<byte> listCrc = new List<byte>();
                // The CRC covers the header and data only; it excludes the start bytes and the
                // closing 0xFF. Receiver.call computes the same value with the same getCrc
                // overload when it verifies an incoming frame.
                ushort crc16 = Communication.CRC16.getCrc(header.ToArray(), data.ToArray());
                // The CRC is written little-endian: a CRC of 0x1234 goes out as 0x34 and then
                // 0x12. Receiver rebuilds the value in this same byte order.
                listCrc.Add((byte)((crc16 >> 0) & 0xFF));
                listCrc.Add((byte)((crc16 >> 8) & 0xFF));

                /* 송신용 패킷 바이트 리스트를 생성합니다. */
                List<byte> txData = new List<byte>();
                txData.AddRange(listStart);			/* 시작 바이트 리스트 */
                txData.AddRange(header.ToArray());	/* 헤더 바이트 배열 */
                txData.AddRange(data.ToArray());	/* 데이터 바이트 배열 */
                txData.AddRange(listCrc);			/* CRC16 바이트 리스트 */
                // Receiver does not check this closing byte. After a frame loads, the parser
                // returns to its idle state and examines the next byte as a possible first start
                // byte.
                txData.Add(0xFF);				/* 종료 바이트 */

                /* 송신용 패킷 바이트 배열을 전송합니다. */
                sendData(txData);

                /* 송신용 패킷 반환 */
                return txData.ToArray();
            }
            catch (Exception)
            {
                /* 에러 */
                return null;
            }
        }

        /* 프로토콜 패킷 생성 (확장) */
        public byte[] send(Communication.ISerializable header, Communication.ISerializable[] data)
        {
            // Same frame as the single-payload send, but the data is the concatenation of several
            // serialisable parts in array order.
            try
            {
                /* 시작 바이트 리스트 생성 */
                List<byte> listStart = new List<byte>();
                listStart.Add(Protocol.DataModel.startCode1);
                listStart.Add(Protocol.DataModel.startCode2);

                /* 데이터 CRC 계산 바이트 리스트 생성 */
                List<byte> listCrc = new List<byte>();
                // The CRC is chained: it starts from 0 over the header, and each part's bytes are
                // then fed in with the running value as the seed. The part order used here must
                // match the order in which the parts are appended below.
                ushort crc16 = Communication.CRC16.getCrc(header.ToArray(), 0);
                for (int i = 0; i < data.Length; i++)
                {
                    crc16 = Communication.CRC16.getCrc(data[i].ToArray(), crc16);
                }
                listCrc.Add((byte)((crc16 >> 0) & 0xFF));
                listCrc.Add((byte)((crc16 >> 8) & 0xFF));

                /* 송신용 패킷 완성 바이트 리스트 생성 */
                List<byte> txData = new List<byte>();
                txData.AddRange(listStart);         /* 시작 바이트 리스트 */
                txData.AddRange(header.ToArray());  /* 헤더 바이트 배열 */
                for (int i = 0; i < data.Length; i++)
                {
                    txData.AddRange(data[i].ToArray()); /* 데이터 바이트 배열 */
                }
                txData.AddRange(listCrc);           /* CRC16 바이트 리스트 */
                txData.Add(0xFF);             /* 종료 바이트 */

                /* 송신용 패킷 바이트 배열 전송 */
                sendData(txData);

                /* 송신용 패킷 반환 */
                return txData.ToArray();
            }
            catch (Exception)
            {
                /* 에러 */
                return null;
            }
        }

        /* 프로토콜 패킷 생성 (응용) */
        public byte[] send(byte[] header, byte[] data)
        {
            try
            {
                /* 시작 바이트 리스트 생성 */
                List<byte> listStart = new List<byte>();
                listStart.Add(Protocol.DataModel.startCode1);
                listStart.Add(Protocol.DataModel.startCode2);

                /* 데이터 바이트 리스트 생성 */
                List<byte> listCrc = new List<byte>();
                // Raw-array variant: the caller supplies already serialised header and data, and
                // the CRC is chained over the two arrays in that order.
                ushort crc16 = Communication.CRC16.getCrc(header, 0);
                crc16 = Communication.CRC16.getCrc(data, crc16);
                listCrc.Add((byte)((crc16 >> 0) & 0xFF));
                listCrc.Add((byte)((crc16 >> 8) & 0xFF));

                /* 송신용 패킷 바이트 리스트를 생성합니다. */
                List<byte> txData = new List<byte>();
                txData.AddRange(listStart);         /* 시작 바이트 리스트 */
                txData.AddRange(header);	        /* 헤더 바이트 배열 */
                txData.AddRange(data);	            /* 데이터 바이트 배열 */
                txData.AddRange(listCrc);	        /* CRC16 바이트 리스트 */
                txData.Add(0xFF);				/* 종료 바이트 */

                /* 송신용 패킷 바이트 배열을 전송합니다. */
                sendData(txData);

                /* 송신용 패킷 반환 */
                return txData.ToArray();
            }
            catch (Exception)
            {
                /* 에러 */
                return null;
            }
        }

        /* 일체형 패킷 생성 */
        public byte[] send(Communication.ITransferable data)
        {
            // For objects that serialise to a single block. ToTransferDataBlock's output fills the
            // whole span between the start bytes and the CRC, so it must contain the header as
            // well as the payload.
            try
            {
                /* 시작 바이트 리스트 생성 */
                List<byte> listStart = new List<byte>();
                listStart.Add(Protocol.DataModel.startCode1);
                listStart.Add(Protocol.DataModel.startCode2);

                /* 데이터 바이트 리스트 생성 */
                List<byte> listCrc = new List<byte>();
                // ToTransferDataBlock is called twice, once for the CRC and once for the frame.
                // Both calls must return the same bytes, or the receiver's CRC check fails.
                ushort crc16 = Communication.CRC16.getCrc(data.ToTransferDataBlock(), 0);
                listCrc.Add((byte)((crc16 >> 0) & 0xFF));
                listCrc.Add((byte)((crc16 >> 8) & 0xFF));

                /* 송신용 패킷 바이트 리스트를 생성합니다. */
                List<byte> txData = new List<byte>();
                txData.AddRange(listStart);         					/* 시작 바이트 리스트 */
                txData.AddRange(data.ToTransferDataBlock());			/* 데이터 바이트 배열 */
                txData.AddRange(listCrc);   							/* CRC16 바이트 리스트 */
                txData.Add(0xFF);									/* 종료 바이트 */

                /* 송신용 패킷 바이트 배열을 전송합니다. */
                sendData(txData);

                /* 송신용 패킷 반환 */
                return txData.ToArray();
            }
            catch (Exception)
            {
                /* 에러 */
                return null;
            }
        }

        /*====================================================================*/
        /* 개체 객체 연결 */
        /*====================================================================*/
        /* [시스템] Ping */
        public byte[] sendPing(Protocol.System.DeviceType from, Protocol.System.DeviceType to)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Every send helper fills the same four header fields. The length comes from the
            // payload type's size constant and must equal the serialised payload length, because
            // the receiver reads exactly that many data bytes before expecting the CRC.
            header.dataType = Protocol.DataType.Ping;
            header.length = Protocol.Ping.size;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Ping sendData = new Protocol.Ping();
            // The ping's time field is always sent as 0.
            sendData.systemTime = 0;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* [시스템] Request */
        public byte[] sendRequest(Protocol.System.DeviceType from, Protocol.System.DeviceType to, Protocol.DataType dataType)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // A Request asks the target device to send back a packet of the given data type. The
            // reply arrives later through checkMessage like any other packet.
            header.dataType = Protocol.DataType.Request;
            header.length = Protocol.Request.size;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Request sendData = new Protocol.Request();
            sendData.dataType = dataType;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* [시스템] Echo */
        public byte[] sendEcho(Protocol.System.DeviceType from, Protocol.System.DeviceType to, byte[] dataArray)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Echo carries an arbitrary byte payload whose length is taken from the array.
            header.dataType = Protocol.DataType.Echo;
            // The length is cast to byte, so it wraps for arrays longer than 255. For example, a
            // 300-byte array gives a header length of 44, while all 300 bytes are still appended
            // to the frame.
            header.length = (byte)dataArray.Length;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Echo sendData = new Protocol.Echo();
            // The payload bytes are added in order into the Echo's list; Echo's serialisation then
            // writes them out as the frame's data section.
            sendData.listData.AddRange(dataArray);

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* [시스템] [자체규정] Echo Req */
        public byte[] sendRequestEcho(Protocol.System.DeviceType from, Protocol.System.DeviceType to, Protocol.DataType dataType, int length)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Builds an Echo frame with a generated test pattern instead of caller data, and sends
            // it through the raw-array overload.
            header.dataType = Protocol.DataType.Echo;
            header.length = (byte)(length);
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            byte[] sendData = new byte[length];
            // The pattern counts up from zero: with a length of 4, the payload is 00 01 02 03 and
            // header.length is 4.
            for (byte i = 0; i < length; i++) sendData[i] = i;

            /* 전송 패킷 */
            return send(header.ToArray(), sendData);
        }

        /* [시스템] control */
        public byte[] sendControl(Protocol.System.DeviceType from, Protocol.System.DeviceType to, sbyte roll, sbyte pitch, sbyte yaw, sbyte throttle)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Stick values are signed bytes, so each axis ranges from -128 to 127. They are sent
            // in the Quad8 layout, the only control layout that checkMessage accepts back.
            header.dataType = Protocol.DataType.Control;
            header.length = Protocol.Control.Quad8.size;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Control.Quad8 sendData = new Protocol.Control.Quad8();
            sendData.roll = roll;
            sendData.pitch = pitch;
            sendData.yaw = yaw;
            sendData.throttle = throttle;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* [모터] Motor */
        public byte[] sendMotor(Protocol.System.DeviceType from, Protocol.System.DeviceType to, short m0, short m1, short m2, short m3)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Motor commands are sent in the MotorV layout: four values, one per motor index.
            header.dataType = Protocol.DataType.Motor;
            header.length = Protocol.MotorV.size;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.MotorV sendData = new Protocol.MotorV();
            // Indexes 0 to 3 of the motor array must exist in a new MotorV, because nothing here
            // allocates them.
            sendData.motor[0].value = m0;
            sendData.motor[1].value = m1;
            sendData.motor[2].value = m2;
            sendData.motor[3].value = m3;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* [모터] Command */
        public byte[] sendCommand(Protocol.System.DeviceType from, Protocol.System.DeviceType to, Protocol.CommandType commandType, byte option)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Command packets carry a command type and a one-byte option whose meaning depends on
            // the command type.
            header.dataType = Protocol.DataType.Command;
            header.length = (byte)(Protocol.Command.Command.size);
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Command.Command sendData = new Protocol.Command.Command();
            sendData.commandType = commandType;
            sendData.option = option;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* [램프] light : manual */
        public byte[] sendLightManual(Protocol.System.DeviceType from, Protocol.System.DeviceType to, UInt16 flags, byte brightness)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // The flags choose which lights are affected, and brightness is a single byte from 0
            // to 255 shared by all of them.
            header.dataType = Protocol.DataType.LightManual;
            header.length = (byte)(Protocol.Light.Manual.size);
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Light.Manual sendData = new Protocol.Light.Manual();
            sendData.flags = flags;
            sendData.brightness = brightness;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* 조명 */
        public byte[] sendLightModeColor(Protocol.System.DeviceType from, Protocol.System.DeviceType to, byte lightMode, UInt16 interval, byte r, byte g, byte b)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Sets a light mode with its interval and an RGB colour. The payload is identical to
            // sendLightDefaultModeColor; only the header's data type differs.
            header.dataType = Protocol.DataType.LightMode;
            header.length = (byte)(Protocol.Light.ModeColor.size);
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Light.ModeColor sendData = new Protocol.Light.ModeColor();
            sendData.mode.mode = lightMode;
            sendData.mode.interval = interval;
            sendData.color.r = r;
            sendData.color.g = g;
            sendData.color.b = b;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* 조명 (기본 설정) */
        public byte[] sendLightDefaultModeColor(Protocol.System.DeviceType from, Protocol.System.DeviceType to, byte lightMode, UInt16 interval, byte r, byte g, byte b)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Same ModeColor payload as sendLightModeColor, sent under the LightDefault data type
            // instead of LightMode.
            header.dataType = Protocol.DataType.LightDefault;
            header.length = (byte)(Protocol.Light.ModeColor.size);
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.Light.ModeColor sendData = new Protocol.Light.ModeColor();
            sendData.mode.mode = lightMode;
            sendData.mode.interval = interval;
            sendData.color.r = r;
            sendData.color.g = g;
            sendData.color.b = b;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* 외부 시스템 명령 */
        public byte[] sendExternalSystemCommand(Protocol.System.DeviceType from, Protocol.System.DeviceType to, Protocol.External.System.CommandType commandType)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // The header length comes from the command type's size constant, and the payload
            // carries only the command type.
            header.dataType = Protocol.DataType.ExternalSystemCommand;
            header.length = Protocol.External.System.Command.size;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.External.System.Command sendData = new Protocol.External.System.Command();
            sendData.commandType = commandType;
            
            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* 외부 카메라 명령 */
        public byte[] sendExternalCameraCommand(Protocol.System.DeviceType from, Protocol.System.DeviceType to, Protocol.External.Camera.CommandType commandType)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Camera commands follow the same pattern as the external system command, under the
            // ExternalCameraCommand data type.
            header.dataType = Protocol.DataType.ExternalCameraCommand;
            header.length = Protocol.External.Camera.Command.size;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.External.Camera.Command sendData = new Protocol.External.Camera.Command();
            sendData.commandType = commandType;
            
            /* 전송 패킷 */
            return send(header, sendData);
        }

        /* [모터] BaudRate */
        public byte[] sendBaudRate(Protocol.System.DeviceType from, Protocol.System.DeviceType to, UInt32 baudRate)
        {
            /* 전송 패킷 헤더 */
            Protocol.Header header = new Protocol.Header();
            // Sends a baud rate to the target device. It does not change the local SerialPort's
            // speed, which stays as set in Connector.open.
            header.dataType = Protocol.DataType.BaudRate;
            header.length = Protocol.BaudRate.size;
            header.from = from;
            header.to = to;

            /* 전송 패킷 데이터 */
            Protocol.BaudRate sendData = new Protocol.BaudRate();
            // The rate is a 32-bit unsigned value, such as 115200.
            sendData.baudRate = baudRate;

            /* 전송 패킷 */
            return send(header, sendData);
        }

        /*====================================================================*/
        /* Drone 개체 저장 장치 클래스 */
        /*====================================================================*/
        public class Storage
        {
            /* 데이터 블록 */
            public Protocol.Header header;
            /// <summary>
            /// A copy of the last dequeued payload. checkMessage resets header to null at the start
            /// of every call but leaves dataBlock alone. After a call that finds the queue empty,
            /// dataBlock still holds the previous packet while header is null.
            /// </summary>
            public byte[] dataBlock;

            /* [시스템] */
            public Protocol.State state;
            /// <summary>
            /// Each field holds the last successfully parsed value of its type. It stays null until
            /// one arrives, and it is only replaced, never cleared, until clear() runs. Readers
            /// null-check before use.
            /// </summary>
            public Protocol.StateDrone7 stateDrone7;
            public Protocol.StateController stateController;
            public Protocol.StateLink stateLink;
            public Protocol.Ping ping;
            public Protocol.Ack ack;
            public Protocol.Error error;
            public Protocol.Address address;
            public Protocol.Pairing pairing;
            public Protocol.Rssi rssi;
            public Protocol.TransmissionPower transmissionPower;
            public Protocol.RegistrationInformation registrationInformation;
            public Protocol.RegistrationInformationLock registrationInformationLock;
            public Protocol.RegistrationSymmetricKeyEncrypted registrationSymmetricKeyEncrypted;
            public Protocol.Echo echo;
            /// <summary>
            /// Each counter increases by one per accepted packet of its type, so a reader can
            /// compare it with an earlier reading to tell whether a new value arrived.
            /// </summary>
            public long countState;
            public long countStateDrone7;
            public long countStateController;
            public long countStateLink;
            public long countPing;
            public long countAck;
            public long countError;
            public long countAddress;
            public long countPairing;
            public long countRssi;
            public long countTransmissionPower;
            public long countRegistrationInformation;
            public long countRegistrationInformationLock;
            public long countRegistrationSymmetricKeyEncrypted;
            public long countEcho;

            /* [정보] */
            public Protocol.Control.Quad8 controlQuad8;
            public Protocol.Control.Double8 controlDouble8;
            public Protocol.Joystick joystick;
            public Protocol.JoystickRaw joystickRaw;
            public long countJoystick;
            public long countJoystickRaw;

            /* [정보] */
            public Protocol.Monitor4 monitor4;
            public Protocol.Monitor8 monitor8;
            public Protocol.Setup setup;
            public Protocol.Battle.BattleIrMessage battleIrMessage;
            public Protocol.Motion motion;
            public Protocol.Attitude16 attitude;
            public Protocol.Altitude altitude;
            public Protocol.Range range;
            public Protocol.MagnetometerOffset magnetometerOffset;
            public Protocol.RawMotion rawMotion;
            public Protocol.RawFlow rawFlow;
            public Protocol.RawMagnetometer rawMagnetometer;
            public Protocol.Button button;
            public Protocol.MotorV motorV;
            public Protocol.MotorRV motorRV;
            public Protocol.MotorVA motorVA;
            public Protocol.MotorRVA motorRVA;
            public Protocol.Trim trim;
            public Protocol.Count count;
            public Protocol.Bias bias;
            public Protocol.Weight weight;
            public Protocol.Position position;
            public Protocol.PositionVelocity positionVelocity;
            /// <summary>
            /// Stored as an array because one classification packet can carry several entries, and
            /// it is never empty once set.
            /// </summary>
            public Protocol.Card.Classify[] cardClassify;
            public Protocol.Card.Range cardRange;
            public Protocol.Card.Raw cardRaw;
            public Protocol.Card.Color cardColor;
            public Protocol.Card.List cardList;
            /// <summary>
            /// Shares the Card.List type with cardList, but it is filled only by CardFunctionList
            /// packets.
            /// </summary>
            public Protocol.Card.List cardFunctionList;
            public Protocol.BaudRate baudRate;
            public long countMonitor4;
            public long countMonitor8;
            public long countSetup;
            public long countBattleIrMessage;
            public long countMotion;
            public long countAttitude;
            public long countAltitude;
            public long countRange;
            public long countMagnetometerOffset;
            public long countRawMotion;
            public long countRawFlow;
            public long countRawMagnetometer;
            public long countButton;
            public long countMotorV;
            public long countMotorRV;
            public long countMotorVA;
            public long countMotorRVA;
            public long countTrim;
            public long countCount;
            public long countBias;
            public long countWeight;
            public long countPosition;
            public long countPositionVelocity;
            public long countCardClassify;
            public long countCardRange;
            public long countCardRaw;
            public long countCardColor;
            public long countCardList;
            public long countCardFunctionList;
            public long countBaudRate;

            /* [정보] 업데이트 */
            public Protocol.Update.Encrypt encrypt;
            public Protocol.Update.Information information;
            public Protocol.Update.Location location;
            public long countEncrypt;
            public long countInformation;
            public long countLocation;

            /* [정보] IMU 모니터 */
            public Protocol.InformationAssembledForEntry informationAssembledForEntry;
            public long countInformationAssembledForEntry;

            /* 확장 */
            public string stringMessage;
            /// <summary>
            /// Holds the last Message payload decoded as ASCII. clear() sets it to an empty string
            /// rather than null.
            /// </summary>
            public long countStringMessage;

            /* [디스플레이] */
            public Protocol.Display.DrawImage drawImage;
            public long countDrawImage;

            /* [순찰기] */
            public long countNavigationTarget;
            /// <summary>
            /// These navigation counters are reset by clear().
            /// </summary>
            public long countNavigationTargetLight;
            public long countNavigationLocation;
            public long countNavigationMonitor;
            public long countNavigationHeading;
            public long countNavigationSatellite;
            public long countNavigationCounter;
            public long countNavigationLocationAdjust;

            /*====================================================================*/
            /* 생성자 */
            /*====================================================================*/
            public Storage()
            {
                /* 헤더 및 데이터 블록 */
                clear();
            }

            /*====================================================================*/
            /* 초기화 */
            /*====================================================================*/
            public void clear()
            {
                // Resets every cached value to null and every counter to zero. The constructor
                // calls it, and so a fresh Storage starts empty.
                header = null;
                dataBlock = null;

                /* 설정 */
                setup = null;
                battleIrMessage = null;
                magnetometerOffset = null;

                /* [시스템] */
                state = null;
                stateDrone7 = null;
                stateController = null;
                stateLink = null;
                ping = null;
                ack = null;
                error = null;
                address = null;
                pairing = null;
                rssi = null;
                transmissionPower = null;
                registrationInformation = null;
                registrationInformationLock = null;
                registrationSymmetricKeyEncrypted = null;
                echo = null;

                /* 설정 */
                countSetup = 0;
                countBattleIrMessage = 0;
                countMagnetometerOffset = 0;

                /* [시스템] */
                countState = 0;
                countStateDrone7 = 0;
                countStateController = 0;
                countStateLink = 0;
                countPing = 0;
                countAck = 0;
                countError = 0;
                countAddress = 0;
                countPairing = 0;
                countRssi = 0;
                countTransmissionPower = 0;
                countRegistrationInformation = 0;
                countRegistrationInformationLock = 0;
                countRegistrationSymmetricKeyEncrypted = 0;
                countEcho = 0;
                // A static call on Protocol.Setup, so it resets state held by that type rather
                // than by this Storage instance. Clearing one Storage therefore affects it for
                // every Drone.
                Drone12.Protocol.Setup.clear();

                /* [정보] */
                controlQuad8 = null;
                controlDouble8 = null;
                joystick = null;
                joystickRaw = null;
                countJoystick = 0;
                countJoystickRaw = 0;

                /* [정보] */
                monitor4 = null;
                monitor8 = null;
                motion = null;
                attitude = null;
                altitude = null;
                range = null;
                rawMotion = null;
                rawFlow = null;
                rawMagnetometer = null;
                button = null;
                motorV = null;
                motorRV = null;
                motorVA = null;
                motorRVA = null;
                trim = null;
                count = null;
                bias = null;
                weight = null;
                position = null;
                positionVelocity = null;
                cardClassify = null;
                cardRange = null;
                cardRaw = null;
                cardColor = null;
                cardList = null;
                cardFunctionList = null;
                baudRate = null;

                /* [정보] */
                countMonitor4 = 0;
                countMonitor8 = 0;
                countMotion = 0;
                countAttitude = 0;
                countAltitude = 0;
                countRange = 0;
                countRawMotion = 0;
                countRawFlow = 0;
                countRawMagnetometer = 0;
                countButton = 0;
                countMotorV = 0;
                countMotorRV = 0;
                countMotorVA = 0;
                countMotorRVA = 0;
                countTrim = 0;
                countCount = 0;
                countBias = 0;
                countWeight = 0;
                countPosition = 0;
                countPositionVelocity = 0;
                countCardClassify = 0;
                countCardRange = 0;
                countCardRaw = 0;
                countCardColor = 0;
                countCardList = 0;
                countCardFunctionList = 0;
                countBaudRate = 0;

                /* [정보] IMU 모니터 */
                informationAssembledForEntry = null;
                countInformationAssembledForEntry = 0;

                /* [정보] 업데이트 */
                encrypt = null;
				information = null;
                location = null;
                countEncrypt = 0;
				countInformation = 0;
                countLocation = 0;

                /* 확장 */
                stringMessage = "";
                countStringMessage = 0;

                /* [디스플레이] */
                drawImage = null;
                countDrawImage = 0;

                /* [순찰기] */                
                countNavigationTarget = 0;
                countNavigationTargetLight = 0;
                countNavigationLocation = 0;
                countNavigationMonitor = 0;
                countNavigationHeading = 0;
                countNavigationSatellite = 0;
                countNavigationCounter = 0;
                countNavigationLocationAdjust = 0;
            }
        }
        
        /*====================================================================*/
        /* Drone 연결 장치 클래스 */
        /* 읽기 Block 생성은 Interrupt 함수에만 의존하고,
         * Queue를 읽어들이는 것은 메인 루프(Non Interrupt)에서 진행됩니다. */
        /*====================================================================*/
        public class Connector
        {
            /* 시리얼 포트, 소켓 */
            protected SerialPort serialPort;
            /// <summary>
            /// socket is connected to the remote address and handles both sending and receiving.
            /// socketServer listens on the same local port number for datagrams the device sends to
            /// it.
            /// </summary>
            protected UdpClient socket;
            protected UdpClient socketServer;

            /* 데이터 수신 장치 */
            public Receiver receiver;
            
            /* 포트 정보 */
            public string strDeviceConnected;

            /* 연결 시간 */
            private long timeConnected;

            /*====================================================================*/
            /* 생성자 */
            /*====================================================================*/
            public Connector()
            {
                // init only nulls the fields and closes nothing. After a connection is open, use
                // close() to tear it down.
                init();

                receiver = new Receiver();
            }

            /*====================================================================*/
            /* 초기화 */
            /*====================================================================*/
            public void init()
            {
                /* 시리얼 포트 초기화 */
                serialPort = null;

                /* 소켓 초기화 */
                socket = null;
                // Setting these to null drops any existing sockets without closing them.
                socketServer = null;

                /* 연결 시간 */
                timeConnected = 0;
            }

            /*====================================================================*/
            /* 통신을 연결합니다. */
            /*====================================================================*/
            public bool open(
                    string portName,
                    int baudrate = 115200,
                    System.IO.Ports.Parity parity = System.IO.Ports.Parity.None,
                    int dataBits = 8,
                    System.IO.Ports.StopBits stopBits = System.IO.Ports.StopBits.One
                )
            {
                // The name is recorded before the attempt, so it is set even when opening fails.
                strDeviceConnected = portName;

                /* 포트를 닫습니다. */
                close();

                /* 리시버 초기화 (데이터 파일이 초기화됩니다.) */
                receiver = new Receiver();

                /* 시리얼 포트 */
                try
                {
                    // Any earlier connection has already been closed and the Receiver replaced, so
                    // bytes and queued blocks from the previous link cannot mix with the new one.
                    serialPort = new SerialPort(portName, baudrate);
                    serialPort.Encoding = Encoding.ASCII;
                    serialPort.Parity = parity;
                    serialPort.DataBits = dataBits;
                    serialPort.StopBits = stopBits;
                    serialPort.Handshake = Handshake.None;
                    // Reads and writes give up after 600 ms. A write timeout surfaces as an
                    // exception that sendData turns into a false result.
                    serialPort.WriteTimeout = 600;
                    serialPort.ReadTimeout = 600;

                    // The handlers are attached before Open so that no bytes arriving immediately
                    // after opening are missed.
                    serialPort.DataReceived += new SerialDataReceivedEventHandler(serialDataReceive);
                    serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(serialErrorReceived);

                    serialPort.Open();
                    // Connection time is recorded in milliseconds: DateTime ticks are 100 ns, so
                    // dividing by 10000 gives milliseconds.
                    timeConnected = DateTime.Now.Ticks / 10000;
                    return true;
                }
                catch (Exception)
                {
                    // On any failure, whether constructing or opening the port, the field is reset
                    // so isOpen reports false.
                    serialPort = null;
                    return false;
                }
            }

            /*====================================================================*/
            /* 소켓(UDP)을 통해 통신을 연결합니다. */
            /*====================================================================*/
            public bool openSocket(string address, int port)
            {
                strDeviceConnected = address + ":" + port;

                /* 포트를 닫습니다. */
                close();

                /* 리시버 초기화 (데이터 파일이 초기화됩니다.) */
                receiver = new Receiver();

                /* 소켓 */
                try
                {
                    /* 연결 초기화 */
                    socket = new UdpClient();
                    // Connect fixes the default remote endpoint, so later Send calls need no
                    // address, and only datagrams from that endpoint are received on this socket.
                    socket.Connect(address, port);
                    timeConnected = DateTime.Now.Ticks / 10000;
                }
                catch (Exception)
                {
                    /* 에러 */
                    socket = null;
                    return false;
                }

                /* 소켓 서버 */
                try
                {
                    // Binds a second client to the same port number locally to receive datagrams
                    // sent to this host.
                    socketServer = new UdpClient(port);
                    timeConnected = DateTime.Now.Ticks / 10000;
                }
                catch (Exception)
                {
                    /* 에러 */
                    close();
                    // If the bind fails, close() also discards the sending socket that was already
                    // connected, so the connector is left fully closed and the method reports
                    // failure.
                    return false;
                }

                /* 연결 완료 */
                return true;
            }

            /*====================================================================*/
            /* 소켓 수신 데이터 확인 */
            /*====================================================================*/
            public void checkSocketReceive()
            {
                /* UDP 수신 데이터가 존재하는지 확인 (송신 소켓) */
                if (socket != null)
                {
                    // Available is checked first so that Receive, which blocks, is only called
                    // when a datagram is waiting. At most one datagram per socket is read each
                    // call, so a burst is drained over several checkMessage calls.
                    if (socket.Available > 0)
                    {
                        /* 수신 대기 */
                        IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                        // The endpoint is filled in with the sender's address by Receive; it is
                        // not used afterwards.
                        byte[] dataBuffer = socket.Receive(ref endPoint);

                        /* 데이터 버퍼링 및 패킷 판독 시도 */
                        for (int i = 0; i < dataBuffer.Length; i++) receiver.call(dataBuffer[i]);
                    }
                }

                /* UDP 수신 데이터가 존재하는지 확인 (서버 소켓) */
                if (socketServer != null)
                {
                    // Datagrams on the listening socket are fed into the same Receiver, so frames
                    // from either socket are parsed by one state machine.
                    if (socketServer.Available > 0)
                    {
                        /* 수신 대기 */
                        IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                        byte[] dataBuffer = socketServer.Receive(ref endPoint);

                        /* 데이터 버퍼링 및 패킷 판독 시도 */
                        for (int i = 0; i < dataBuffer.Length; i++) receiver.call(dataBuffer[i]);
                    }
                }
            }
            
            /*====================================================================*/
            /* 오류 이벤트 처리 함수 */
            /*====================================================================*/
            private void serialErrorReceived(object sender, SerialErrorReceivedEventArgs e)
            {
                /* 오류 처리 */
                SerialError error = e.EventType; //e.EventType은 발생된 오류의 종류
            }

            /*====================================================================*/
            /* 수신 이벤트 처리 함수 */
            /*====================================================================*/
            private void serialDataReceive(object sender, SerialDataReceivedEventArgs e)
            {
                /* 포트 장치 확인 */
                SerialPort sp = (SerialPort)sender;

                // This handler runs on a thread separate from the main loop. It only feeds
                // Receiver, whose ConcurrentQueue lets checkMessage dequeue concurrently.
                try
                {
                    /* 포트에 수신된 데이터의 크기 */
                    int bufferLength = sp.BytesToRead;
                    // The event can fire with nothing left to read, so an empty buffer simply
                    // returns.
                    if (bufferLength < 1) return;
                    
                    /* 포트에 수신된 모든 데이터 읽기 */
                    byte[] dataArray = new byte[bufferLength];
                    // Read can return fewer bytes than requested, so the loop below uses the count
                    // actually read.
                    bufferLength = sp.Read(dataArray, 0, bufferLength);
                    for (int i = 0; i < bufferLength; i++)
                    {
                        byte udrData = dataArray[i];
                        // Bytes are handed over one at a time. Any exception from reading is
                        // swallowed, which discards the partial frame, and the parser's 200 ms gap
                        // rule resynchronises on later input.
                        receiver.call(udrData);
                    }
                }
                catch (Exception)
                {
                }
            }

            /*====================================================================*/
            /* 연결 해제 */
            /*====================================================================*/
            public bool close()
            {
                /* 시리얼 포트 열림 상태이면 닫습니다. */
                if (serialPort != null)
                {
                    // Only an open port is closed. An exception from Close is swallowed, and the
                    // field is cleared below in either case.
                    if (serialPort.IsOpen == true)
                    {
                        try
                        {
                            serialPort.Close();
                            serialPort = null;
                        }catch(Exception)
                        {
                    
                        }
                    }
                }
                // Cleared unconditionally so that isOpen and write no longer see the old port,
                // even if Close threw.
                serialPort = null;

                /* 소켓 닫기 */
                if (socket != null)
                {

                    // Both UDP clients are closed and dropped. Calling close() when nothing is
                    // open is harmless, and it always returns true.
                    socket.Close();
                }
                socket = null;

                if (socketServer != null)
                {

                    socketServer.Close();
                }
                socketServer = null;

                return true;
            }

            /*====================================================================*/
            /* 포트 연결 확인 */
            /*====================================================================*/
            public bool isOpen()
            {
				// The listening socket does not count as a connection here: only an open serial
				// port or the connected sending socket does.
				if (serialPort == null && socket == null) return false;

				try
                {
					if (serialPort != null && serialPort.IsOpen == true)
					{
						return true;
					}
					// A non-null socket counts as open, because UDP has no connection state to
					// check.
					if (socket != null)
					{
						return true;
					}
				}
                catch
                {
				}
                return false;
            }
            
            /*====================================================================*/
            /* 연결된 포트로 데이터를 송신합니다. */
            /*====================================================================*/
            public void write(byte[] data)
            {
                // Empty or null data is ignored.
                if ((data == null) || (data.Length < 1)) return;
                if (serialPort != null && serialPort.IsOpen == true)
                {
                    // The serial port takes priority when it is open. Exceptions such as a write
                    // timeout propagate to sendData.
                    serialPort.Write(data, 0, data.Length);
                } else if (socket != null)
                {
                    // Falls back to the connected UDP socket when there is no open serial port. If
                    // neither exists, nothing is sent and no error is raised.
                    socket.Send(data, data.Length);
                }
            }
        }

        /*====================================================================*/
        /* Drone 수신 장치 대기열 모음 클래스 */
        /*====================================================================*/
        public class Receiver
        {
            /* 데이터 리시버 설정 */
            private const int lengthDataLimit = 160;
            /// <summary>
            /// lengthData is the payload length read from the header. The Data section collects
            /// exactly this many bytes before moving on to the CRC.
            /// </summary>
            private int lengthData;
            /// <summary>
            /// loadingStat tracks whether a frame is in progress: Ready means idle, Receiving means
            /// mid-frame, and Failure and Loaded are transient results that are turned back into
            /// Ready at the end of call.
            /// </summary>
            private Communication.StateLoading loadingStat;
            /// <summary>
            /// section is the part of the frame the next byte belongs to: start bytes, header,
            /// data, or the CRC bytes in End.
            /// </summary>
            private Communication.Section section;
            private List<byte> listHeader;
            private List<byte> listData;
            /// <summary>
            /// count is reused: in Start it indexes the two start bytes, and in End it indexes the
            /// two CRC bytes.
            /// </summary>
            private byte count;

            /* 시간 정보 */
            private long timeReceivingStart;			/* [중복 방어기능 옵션] 수신 데이터 시작 시각 */
            /// <summary>
            /// Time of the last byte in milliseconds. It drives both the 200 ms resynchronisation
            /// in call and isTimeOver.
            /// </summary>
            private long timeLastUpdate;				/* 마지막 업데이트, 종료 결과처리에 사용 */
            /// <summary>
            /// A gap longer than 200 ms between two bytes abandons any partial frame.
            /// </summary>
            private const long timeDelayLimit = 200;	/* [중복 방어기능 옵션] 수신 데이터 지연 제한 시간 */

            /* CRC (Cyclic Redundancy Check) */
            private UInt16 crc16;

            /* 큐 장치 */
            private ConcurrentQueue<DataBlock> queueDataBlock;

            /*====================================================================*/
            /* 생성자 */
            /*====================================================================*/
            public Receiver()
            {
                // The constructor calls clear so that a new Receiver starts idle, looking for the
                // first start byte, with an empty queue.
                clear();
            }
            public void clear()
            {
                /* 데이터 리시버 설정 초기화 */
                lengthData = 0;
                count = 0;

                /* 시간 정보 초기화 */
                timeReceivingStart = 0;
                timeLastUpdate = 0;

                /* 로딩 상태 초기화 */
                loadingStat = Communication.StateLoading.Ready;
                section = Communication.Section.Start;

                /* Queue 장치 초기화 */
                queueDataBlock = new ConcurrentQueue<DataBlock>();
            }
            /// <summary>
            /// Drops queued blocks without touching a frame currently being assembled.
            /// </summary>
            public void clearQueue()
            {
                /* Queue 장치 초기화 */
                queueDataBlock.Clear();
            }
            

            /*====================================================================*/
            /* 1 바이트 데이터 판독하여 패킷 로딩에 활용 */
            /*====================================================================*/
            public void call(byte[] dataArray)
            {
                // Convenience overload that feeds an array byte by byte; a null or empty array is
                // ignored.
                if ((dataArray == null) || (dataArray.Length == 0)) return;
                for (int i = 0; i < dataArray.Length; i++) call(dataArray[i]);
            }
            /// <summary>
            /// Advances the frame parser by one byte. A block is queued only when both start bytes
            /// match, the header and exactly header.length data bytes have arrived, and the two
            /// received CRC bytes match the CRC computed over header and data. Any mismatch drops
            /// the frame, and parsing restarts with the next byte.
            /// </summary>
            public void call(byte udrData)
            {
                /* 수신부에서 들어오는 시간차 */
                if (timeLastUpdate + timeDelayLimit < DateTime.Now.Ticks / 10000) loadingStat = Communication.StateLoading.Ready;
                // Because timeLastUpdate starts at 0, the very first byte always takes the idle
                // path. A stale partial frame is discarded here before the new byte is looked at.
                timeLastUpdate = (DateTime.Now.Ticks / 10000);

                /* 수신부 */
                switch (loadingStat)
                {
                    /*-----------------------------------*/
                    /* 대기 */
                    case Communication.StateLoading.Ready:
                        {
                            // While idle, every byte restarts the search for the first start byte.
                            // Once startCode1 is seen, the state becomes Receiving and this reset
                            // stops until the frame ends or fails.
                            count = 0;
                            section = Communication.Section.Start;
                        }
                        break;
                }

                /*-----------------------------------*/
                /* Drone으로부터 받는 수신 데이터 패킷 */
                switch (section)
                {
                    /* 헤더0 섹션 */
                    case Communication.Section.Start:
                        {
                            switch (count)
                            {
                                case 0:
                                    // A byte that does not match causes Failure, which is turned
                                    // back into Ready below. The next byte then starts a fresh
                                    // search.
                                    if (udrData == Protocol.DataModel.startCode1)
                                    {
                                        timeReceivingStart = (DateTime.Now.Ticks / 10000);
                                        loadingStat = Communication.StateLoading.Receiving;
                                        count++;
                                    }
                                    else loadingStat = Communication.StateLoading.Failure;
                                    break;
                                case 1:
                                    if (udrData == Protocol.DataModel.startCode2)
                                    {
                                        // A fresh header list is created only after both start
                                        // bytes match, so a failed attempt never leaves header
                                        // bytes behind.
                                        listHeader = new List<byte>();
                                        section = Communication.Section.Header;
                                    }
                                    else loadingStat = Communication.StateLoading.Failure;
                                    break;
                                default:
                                    loadingStat = Communication.StateLoading.Failure;
                                    break;
                            }
                        }
                        break;
                    /* 헤더1 확인 */
                    case Communication.Section.Header:
                        {
                            // The header stops growing at Protocol.Header.size, when the section
                            // changes. This limit therefore only matters if that size were larger
                            // than 160.
                            if (listHeader.Count > lengthDataLimit)
                            {
                                loadingStat = Communication.StateLoading.Failure;
                            }
                            else
                            {
                                listHeader.Add(udrData);
                                // Once the full header is in, its length field is decoded right
                                // away to know how many data bytes follow.
                                if (listHeader.Count == Protocol.Header.size)
                                {
                                    listData = new List<byte>();
                                    section = Communication.Section.Data;

                                    /* 구해진 헤더값 중 길이 정보 파악 */
                                    Protocol.Header header = new Protocol.Header(listHeader.ToArray());
                                    lengthData = header.length;
                                    // A zero-length payload skips the Data section and goes
                                    // straight to the two CRC bytes, with count reset for them.
                                    if (lengthData == 0)
                                    {
                                        section = Communication.Section.End;
                                        count = 0;
                                    }
                                }
                            }
                        }
                        break;
                    /* 데이터 확인 */
                    case Communication.Section.Data:
                        // Data bytes are collected until exactly lengthData bytes have been
                        // received. The count comes only from the header, so a short frame waits
                        // for bytes from the next one until the CRC fails or the 200 ms gap resets
                        // it.
                        listData.Add(udrData);
                        if (listData.Count == lengthData)
                        {
                            // count restarts at 0 for the CRC bytes. In End, each byte is shifted
                            // into crc16 as the new high byte while the old high byte moves down,
                            // so low byte A followed by high byte B gives A | (B << 8). For
                            // example, 0x34 then 0x12 gives 0x1234, matching the low-first order
                            // the send methods write. The comparison happens on the second byte,
                            // when count is 1.
                            section = Communication.Section.End;
                            count = 0;
                        }
                        break;
                    /* 엔드 확인 */
                    case Communication.Section.End:
                        {
                            /* CRC를 수신된 crc 바이트 하나 업데이트에 맞춰 갱신해줍니다. */
                            crc16 = (UInt16)(((crc16 >> 8) & 0xFF) + (udrData << 8));

                            /* crc는 2바이트 수신 이후 확인합니다. */
                            if (count == 1)
                            {
                                /* 수신된 헤더 및 데이터를 통해 crc 테이블을 통해 crc16 값을 구합니다. */
                                UInt16 calc_crc16 = Communication.CRC16.getCrc(listHeader.ToArray(), listData.ToArray());

                                /* crc가 일치해야 데이터를 읽은 것으로 판단합니다. */
                                if (crc16 == calc_crc16) loadingStat = Communication.StateLoading.Loaded;
                                else loadingStat = Communication.StateLoading.Failure;
                            }

                            /* 카운트 */
                            count++;
                        }
                        break;
                }


                /*-----------------------------------*/
                /* 로딩 상태가 종료 또는 실패일 경우 섹션 상태를 전환합니다. (Transfer Loaded State Change) */
                switch (loadingStat)
                {
                    /*-----------------------------------*/
                    /* 실패 */
                    case Communication.StateLoading.Failure:
                        // A failed byte is not re-examined, so the next call starts from the idle
                        // state with the following byte.
                        loadingStat = Communication.StateLoading.Ready;
                        break;
                    /*-----------------------------------*/
                    /* 로딩 완료 */
                    case Communication.StateLoading.Loaded:
                        {
                            /* 수신 데이터 블록 객체 생성 */
                            DataBlock dataBlock = new DataBlock();

                            /* 데이터 블럭 바이트 리스트 -> 배열로 복사 */
                            dataBlock.header = listHeader.ToArray();
                            // The lists are copied to arrays before queuing, so the next frame's
                            // new lists cannot change a block already queued.
                            dataBlock.data = listData.ToArray();

                            /* 수신 데이터 block Queue에 삽입 */
                            queueDataBlock.Enqueue(dataBlock);

                            /* 대기 상태로 전환 */
                            loadingStat = Communication.StateLoading.Ready;
                            // Returning to Ready after queuing means the next byte, such as the
                            // 0xFF the senders append, is examined as a possible new start byte.
                            break;
                        }
                }
            }

            /*====================================================================*/
            /* 읽기 Block QUeuing 읽기 블록 하나를 얻어옵니다.
             * block queuing 값이 존재하는지 먼저 확인해야 함. */
            /*====================================================================*/
            public bool getDataBlock(out byte[] headerBlock, out byte[] dataBlock)
            {
                 // Returns false with both outputs null when nothing is queued, so callers can
                 // loop on it until it returns false. Each successful call removes exactly one
                 // block.
                 if ((queueDataBlock == null) || (queueDataBlock.Count < 1))
                {
                    headerBlock = null;
                    dataBlock = null;
                    return false;
                }

                /* Block 1개를 읽어들입니다. */
                queueDataBlock.TryDequeue(out DataBlock tempBlock);
                // TryDequeue leaves tempBlock null if another thread emptied the queue after the
                // Count check, so the result is checked before use.
                if (tempBlock == null || tempBlock.header == null || tempBlock.data == null)
                {
                    headerBlock = null;
                    dataBlock = null;
                    return false;
                }

                /* 헤더 및 데이터 블록에 값을 반영합니다. */
                headerBlock = tempBlock.header;
                // The arrays are handed over without copying; checkMessage clones the data itself
                // before storing it.
                dataBlock = tempBlock.data;

                return true;
            }

            /*====================================================================*/
            /* 현재 대기 중인 데이터 블록의 길이 */
            /*====================================================================*/
            public int getRemainDataLength()
            {
                // Reports how many complete blocks are waiting, which tells a caller whether to
                // call checkMessage again.
                if (queueDataBlock != null) return queueDataBlock.Count;
                else return 0;
            }

            /*====================================================================*/
            /* 바이트 문자열 해석 */
            /*====================================================================*/
            public string convertByteArrayToString(byte[] dataBlock)
            {
                try
                {
                    // Encoding.Default depends on the runtime and platform, so the same bytes can
                    // decode differently on different machines. A null array throws and is turned
                    // into an empty string.
                    return Encoding.Default.GetString(dataBlock);
                }
                catch (Exception)
                {
                    return "";
                }
            }

            /*====================================================================*/
            /* queue가 비어있는지 확인 */
            /*====================================================================*/
            public bool isEmpty()
            {
                // True when no complete block is waiting; a frame still being assembled does not
                // count.
                if (queueDataBlock.Count == 0) return true;
                else return false;
            }

            /*====================================================================*/
            /* 시간이 초과되었는지 확인 */
            /*====================================================================*/
            public bool isTimeOver()
            {
                // Reports silence on the link: more than 600 ms but less than 120000 ms (two
                // minutes) since the last byte. Before any byte has arrived, timeLastUpdate is 0,
                // so the difference is huge and the result is false.
                long timeCurrent = (DateTime.Now.Ticks / 10000);
                long timeDifference = timeCurrent - timeLastUpdate;
                if (timeDifference > 600 && timeDifference < 120000) return true;
                else return false;
            }

            /*====================================================================*/
            /* Drone 수신 장치 대기열 모음 블록 클래스 */
            /*====================================================================*/
            private class DataBlock
            {
                /// <summary>
                /// One verified frame, split into its raw header bytes and raw payload bytes,
                /// without the start, CRC and end bytes.
                /// </summary>
                public byte[] header;
                public byte[] data;
            }
        }
    }
}
