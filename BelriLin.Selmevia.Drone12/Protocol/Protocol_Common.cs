namespace BelriLin.Selmevia.Drone12.Protocol
{
    using System;

    public enum DataType
    {
        None = (byte)0,

        Ping = (byte)1,
        Ack = (byte)2,
        Error = (byte)3,
        Request = (byte)4,
        Message = (byte)5,
        Address = (byte)6,
        Information = (byte)7,
        Update = (byte)8,
        UpdateLocation = (byte)9,
        Encrypt = (byte)10,
        SystemCount = (byte)11,
        SystemInformation = (byte)12,
        Registration = (byte)13,
        Administrator = (byte)14,
        Monitor = (byte)15,
        Control = (byte)16,
        Command = (byte)17,
        Pairing = (byte)18,
        Rssi = (byte)19,
        TimeSync = (byte)20,
        TransmissionPower = (byte)21,
        Configuration = (byte)22,
        Echo = (byte)23,

        Battle = (byte)31,

        // 32~47 Light

        LightManual = (byte)32,
        LightMode = (byte)33,
        LightEvent = (byte)34,
        LightDefault = (byte)35,

        RawMotion = (byte)48,
        RawFlow = (byte)49,
        RawMagnetometer = (byte)50,

        State = (byte)64,
        Attitude = (byte)65,
        Position = (byte)66,
        Altitude = (byte)67,
        Motion = (byte)68,
        Range = (byte)69,

        Count = (byte)80,
        Bias = (byte)81,
        Trim = (byte)82,
        Weight = (byte)83,
        LostConnection = (byte)84,
        MagnetometerOffset = (byte)85,
        BaudRate = (byte)86,

        Motor = (byte)96,
        MotorSingle = (byte)97,
        Buzzer = (byte)98,
        Vibrator = (byte)99,

        Button = (byte)112,
        Joystick = (byte)113,

        CardClassify = (byte)144,
        CardRange = (byte)145,
        CardRaw = (byte)146,
        CardColor = (byte)147,
        CardList = (byte)148,
        CardFunctionList = (byte)149,

        DisplayClear = (byte)128,
        DisplayInvert = (byte)129,
        DisplayDrawPoint = (byte)130,
        DisplayDrawLine = (byte)131,
        DisplayDrawRect = (byte)132,
        DisplayDrawCircle = (byte)133,
        DisplayDrawString = (byte)134,
        DisplayDrawStringAlign = (byte)135,
        DisplayDrawImage = (byte)136,

        InformationAssembledForController = (byte)160,
        InformationAssembledForEntry = (byte)161,
        InformationAssembledForByBlocks = (byte)162,

        // 192~207 Reserved

        // 208~223 Navigation
        NavigationTarget = (byte)208,
        NavigationLocation = (byte)209,
        NavigationMonitor = (byte)210,
        NavigationHeading = (byte)211,
        NavigationCounter = (byte)212,
        NavigationSatellite = (byte)213,
        NavigationLocationAdjust = (byte)214,
        NavigationTargetEcef = (byte)216,
        NavigationLocationEcef = (byte)217,
        GpsRtkNavigationState = (byte)218,
        GpsRtkExtendedRawMeasurementData = (byte)219,

        ExternalSystemState = (byte)224,
        ExternalSystemCommand = (byte)225,
        ExternalCameraState = (byte)226,
        ExternalCameraCommand = (byte)227,
        EndOfType = (byte)228,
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

        TestLock = (byte)240,
        EndOfType = (byte)241
    }

    //-------------------------------------------------------------------------
    // ErrorFlags
    //-------------------------------------------------------------------------
    // For Payload "DataType.State"
    //-----------------------------------------------------------------------------
    public enum ErrorFlagsForState
    {
        None = 0,
        NotTested = 1,
        NotRegistered = 1,
        FlashReadLock_UnLocked = 2,
        BootloaderWriteLock_UnLocked = 4,
        LowBattery = 8,
        TakeoffFailure_CheckPropellerAndMotor = 16,
        CheckPropellerVibration = 32,
        Attitude_NotStable = 64,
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
        Flow_CannotRecognizeGroundImage = 0x4000,

        RF_NoAnswer = 0x10000000,
    };

    //-------------------------------------------------------------------------
    // MonitorHeaderType
    //-------------------------------------------------------------------------
    // For Payload "DataType.Monitor"
    //-----------------------------------------------------------------------------
    public enum MonitorHeaderType
    {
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
        _NUMBER_OF_MOTOR,
    }
}
