namespace Norremex.Logger.Struct
{
    /// <summary>
    /// Type byte of a log data record.
    /// </summary>
    public enum LogType : byte
    {
        FlightData,
        CamTrigg,
        GPSRawData = 35
    }
}
