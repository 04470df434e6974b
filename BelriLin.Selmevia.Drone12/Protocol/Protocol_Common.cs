/*
 * Shared protocol codes: data type tags, internal command codes, bit masks reported with the state
 * payload, monitor header and value kinds, and motor positions. DataType and CommandType end with
 * an EndOfType one above their highest member. Their numbers are grouped by range, so a new code
 * goes into the gap for its group.
 */
namespace BelriLin.Selmevia.Drone12.Protocol
{
    using System;

    /// <summary>
    /// Members are not declared in numeric order. The card codes 144 to 149 are listed before the
    /// display codes 128 to 136, and EndOfType is 228, one above ExternalCameraCommand.
    /// </summary>
    public enum DataType
    {
        None = 0,

        Ping = 1,
        Ack = 2,
        Error = 3,
        Request = 4,
        Message = 5,
        Address = 6,
        Information = 7,
        Update = 8,
        UpdateLocation = 9,
        Encrypt = 10,
        SystemCount = 11,
        SystemInformation = 12,
        Registration = 13,
        Administrator = 14,
        Monitor = 15,
        Control = 16,
        Command = 17,
        Pairing = 18,
        Rssi = 19,
        TimeSync = 20,
        TransmissionPower = 21,
        Configuration = 22,
        Echo = 23,

        /// <summary>
        /// Battle at 31 is the last value below the light range. Values 24 through 30 have no
        /// member.
        /// </summary>
        Battle = 31,

        // 32~47 Light

        LightManual = 32,
        LightMode = 33,
        LightEvent = 34,
        LightDefault = 35,

        RawMotion = 48,
        RawFlow = 49,
        RawMagnetometer = 50,

        State = 64,
        Attitude = 65,
        Position = 66,
        Altitude = 67,
        Motion = 68,
        Range = 69,

        Count = 80,
        Bias = 81,
        Trim = 82,
        Weight = 83,
        LostConnection = 84,
        MagnetometerOffset = 85,
        BaudRate = 86,

        Motor = 96,
        MotorSingle = 97,
        Buzzer = 98,
        Vibrator = 99,

        Button = 112,
        Joystick = 113,

        CardClassify = 144,
        CardRange = 145,
        CardRaw = 146,
        CardColor = 147,
        CardList = 148,
        CardFunctionList = 149,

        DisplayClear = 128,
        DisplayInvert = 129,
        DisplayDrawPoint = 130,
        DisplayDrawLine = 131,
        DisplayDrawRect = 132,
        DisplayDrawCircle = 133,
        DisplayDrawString = 134,
        DisplayDrawStringAlign = 135,
        DisplayDrawImage = 136,

        InformationAssembledForController = 160,
        InformationAssembledForEntry = 161,
        InformationAssembledForByBlocks = 162,

        // 192~207 Reserved

        // 208~223 Navigation
        NavigationTarget = 208,
        NavigationLocation = 209,
        NavigationMonitor = 210,
        NavigationHeading = 211,
        NavigationCounter = 212,
        NavigationSatellite = 213,
        NavigationLocationAdjust = 214,
        /// <summary>
        /// 215 has no member, so the ECEF codes start at 216 instead of following on from 214.
        /// </summary>
        NavigationTargetEcef = 216,
        NavigationLocationEcef = 217,
        GpsRtkNavigationState = 218,
        GpsRtkExtendedRawMeasurementData = 219,

        ExternalSystemState = 224,
        ExternalSystemCommand = 225,
        ExternalCameraState = 226,
        ExternalCameraCommand = 227,
        EndOfType = 228,
    }

    //-------------------------------------------------------------------------
    // Command
    //-------------------------------------------------------------------------
    // Command type for internal communication between controller and entry
    //-----------------------------------------------------------------------------
    public enum CommandType
    {
        None = 0,
        Stop = 1,
        ModeControlFlight = 2,
        Headless = 3,
        ControlSpeed = 4,
        ClearBias = 5,
        ClearTrim = 6,
        FlightEvent = 7,
        SetDefault = 8,
        Backlight = 9,
        ModeController = 10,
        Link = 11,
        ClearMagnetometer = 12,

        /// <summary>
        /// 0xA0 is 160, and the navigation group 0xE0 to 0xE6 is 224 to 230. The GPS RTK codes 0xEA
        /// and 0xEB are 234 and 235.
        /// </summary>
        ClearCounter = 0xA0,

        NavigationTargetClear = 0xE0,
        NavigationStart = 0xE1,
        NavigationPause = 0xE2,
        NavigationRestart = 0xE3,
        NavigationStop = 0xE4,
        NavigationNext = 0xE5,
        NavigationReturnToHome = 0xE6,

        GpsRtkBase = 0xEA,
        GpsRtkRover = 0xEB,

        /// <summary>
        /// TestLock is 240, and EndOfType is 241, one above it.
        /// </summary>
        TestLock = 240,
        EndOfType = 241
    }

    //-------------------------------------------------------------------------
    // ErrorFlags
    //-------------------------------------------------------------------------
    // For Payload "DataType.State"
    //-----------------------------------------------------------------------------
    public enum ErrorFlagsForState
    {
        None = 0,
        /// <summary>
        /// NotTested and NotRegistered share the value 1, so a set bit 1 cannot tell them apart,
        /// and turning 1 back into a name yields only one of the two.
        /// </summary>
        NotTested = 1,
        NotRegistered = 1,
        FlashReadLock_UnLocked = 2,
        BootloaderWriteLock_UnLocked = 4,
        LowBattery = 8,
        TakeoffFailure_CheckPropellerAndMotor = 16,
        CheckPropellerVibration = 32,
        Attitude_NotStable = 64,
        /// <summary>
        /// Bit value 128 has no member. The flip errors use 256 and 512, so Attitude_NotStable
        /// together with CanNotFlip_LowBattery gives 64 + 256 = 320.
        /// </summary>
        CanNotFlip_LowBattery = 256,
        CanNotFlip_TooHeavy = 512,
    };

    //-------------------------------------------------------------------------
    // ErrorFlagsForSensor
    //-------------------------------------------------------------------------
    // For Payload "DataType.State"
    //-----------------------------------------------------------------------------
    public enum ErrorFlagsForSensor
    {
        /// <summary>
        /// Each member is a single bit, grouped by sensor, so several errors can be reported at
        /// once. For example, Motion_NoAnswer with Pressure_WrongValue gives 1 + 32 = 33.
        /// </summary>
        None = 0,
        Motion_NoAnswer = 1,
        Motion_WrongValue = 2,
        Motion_NotCalibrated = 4,
        Motion_Calibrating = 8,

        Pressure_NoAnswer = 16,
        Pressure_WrongValue = 32,

        RangeGround_NoAnswer = 256,
        RangeGround_WrongValue = 512,
        RangeFront_NoAnswer = 1024,
        RangeFront_WrongValue = 2048,

        Flow_NoAnswer = 4096,
        Flow_WrongValue = 8192,
        /// <summary>
        /// 0x4000 is 16384, the next bit after Flow_WrongValue's 8192.
        /// </summary>
        Flow_CannotRecognizeGroundImage = 0x4000,

        /// <summary>
        /// 0x10000000 is bit 28, well above the flow bits, which leaves bits 15 to 27 unnamed.
        /// </summary>
        RF_NoAnswer = 0x10000000,
    };

    //-------------------------------------------------------------------------
    // MonitorHeaderType
    //-------------------------------------------------------------------------
    // For Payload "DataType.Monitor"
    //-----------------------------------------------------------------------------
    public enum MonitorHeaderType
    {
        /// <summary>
        /// The three header kinds are numbered 0, 1 and 2 in declaration order.
        /// </summary>
        Monitor0 = 0,
        Monitor4,
        Monitor8,
    }

    //-------------------------------------------------------------------------
    // MonitorDataType
    //-------------------------------------------------------------------------
    // For Payload "DataType.Monitor"
    //-----------------------------------------------------------------------------
    public enum MonitorDataType
    {
        /// <summary>
        /// Ten value kinds numbered 0 through 9, from U8 to F64.
        /// </summary>
        U8 = 0,
        S8,
        U16,
        S16,
        U32,
        S32,
        U64,
        S64,
        F32,
        F64,
    }

    //-------------------------------------------------------------------------
    // INFO_MOTOR
    //-------------------------------------------------------------------------
    // For Payload "DataType.Motor"
    //-----------------------------------------------------------------------------
    public enum INFO_MOTOR
    {
        FRONT_LEFT = 0,
        FRONT_RIGHT,
        REAR_RIGHT,
        REAR_LEFT,
        /// <summary>
        /// _NUMBER_OF_MOTOR follows the four motors at 0 to 3, so its value of 4 equals the motor
        /// count.
        /// </summary>
        _NUMBER_OF_MOTOR,
    }
}
