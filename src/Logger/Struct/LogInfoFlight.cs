namespace Norremex.Logger.Struct
{
    /// <summary>
    /// One flight of a power-on session: its unlock (arming) and lock (disarming) records.
    /// </summary>
    public class LogInfoFlight
    {
        public LogInfoUnlock LogInfoFlightUnlock { get; private set; }
        public LogInfoLock LogInfoFlightLock { get; set; }

        public LogInfoFlight(LogInfoUnlock logInfoUnlock)
        {
            LogInfoFlightUnlock = logInfoUnlock;
        }
    }

    /// <summary>
    /// Log-info record of an unlock: the log address where the flight starts.
    /// </summary>
    public class LogInfoUnlock : Structs
    {
        private static string[] FieldOrder = new string[] { "blockIndex" };

        private uint blockIndex;

        public uint BlockIndex
        {
            get { return blockIndex; }
        }

        public LogInfoUnlock(byte[] data) : base(FieldOrder)
        {
            Parse(data);
        }
    }

    /// <summary>
    /// Log-info record of a lock: the log address where the flight ends.
    /// </summary>
    public class LogInfoLock : Structs
    {
        private static string[] FieldOrder = new string[] { "blockIndex" };

        private uint blockIndex;

        public uint BlockIndex
        {
            get { return blockIndex; }
        }

        public LogInfoLock(byte[] data) : base(FieldOrder)
        {
            Parse(data);
        }
    }
}
