namespace Norremex.General
{
    /// <summary>
    /// Command byte of a packet, one for each request CommunicationProcess sends.
    /// </summary>
    public enum Command : byte
    {
        DeviceID = 0x01,
        RequestBootState,
        Reset,
        CheckVersion,
        SetBinarySize,
        AskPacketSize,
        FirmwareBinary,
        AskParameterError,
        FactoryReset,
        SetPassword,
        CheckPassword,
        Binding,
        CustomFailSafe,
        MotorTest,
        VoltageCalibrate,
        GyroBiasCalibrate,
        GetLogInfo,
        GetLogData,
        GetLogAddrRange,
        AskSystemInfo
    }

    /// <summary>
    /// Motor test state, sent as the first payload byte of Command.MotorTest.
    /// </summary>
    public enum MotorTest : byte
    {
    }

    /// <summary>
    /// Calibration step, sent as the payload byte of Command.GyroBiasCalibrate.
    /// </summary>
    public enum Calibrate : byte
    {
    }
}
