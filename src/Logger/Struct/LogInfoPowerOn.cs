using System;
using System.Collections.Generic;

namespace Norremex.Logger.Struct
{
    /// <summary>
    /// One power-on session of the log: where its data starts, the firmware that ran, its GPS
    /// time and its flights. LogInfo closes it with the begin of the next power-on.
    /// </summary>
    public class LogInfoPowerOn : Structs
    {
        #region Member
        private static string[] FieldOrder = new string[]
        {
            "blockIndex", "appVersion", "gpsWeek", "gpsTOW"
        };

        private uint blockIndex;
        private byte[] appVersion = new byte[3];
        private short gpsWeek;
        private uint gpsTOW;

        private byte version;
        private uint endBlockIndex;
        private List<LogInfoFlight> lstLogInfoFlight = new List<LogInfoFlight>();
        #endregion

        #region Properties
        /// <summary>
        /// Format version of the power-on record.
        /// </summary>
        public byte Version
        {
            get { return version; }
        }

        /// <summary>
        /// Log address where the session's data starts.
        /// </summary>
        public uint BlockIndex
        {
            get { return blockIndex; }
        }

        /// <summary>
        /// Last log address of the session's data, the one before the next session begins.
        /// </summary>
        public uint EndBlockIndex
        {
            get { return endBlockIndex; }
        }

        /// <summary>
        /// Firmware version that ran, three parts.
        /// </summary>
        public byte[] AppVersion
        {
            get { return appVersion; }
        }

        /// <summary>
        /// Local time of the power-on, from the GPS week and time of week.
        /// </summary>
        public DateTime GPSTime
        {
            get { return Converter.GpsTimeToDateTime(gpsWeek, gpsTOW).ToLocalTime(); }
        }

        public int FlightCount
        {
            get { return lstLogInfoFlight.Count; }
        }

        public IList<LogInfoFlight> LstLogInfoFlight
        {
            get { return lstLogInfoFlight.AsReadOnly(); }
        }
        #endregion

        #region Constructor
        public LogInfoPowerOn(byte version, byte[] data) : base(FieldOrder)
        {
            this.version = version;
            Parse(data);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts a flight.
        /// </summary>
        public void AddFlightUnlock(LogInfoUnlock logInfoUnlock)
        {
            lstLogInfoFlight.Add(new LogInfoFlight(logInfoUnlock));
        }

        /// <summary>
        /// Ends the last flight.
        /// </summary>
        public void SetFlightLock(LogInfoLock logInfoLock)
        {
            if (lstLogInfoFlight.Count == 0)
            {
                Log.ToConsole(LogMsgType.Error, "Lock without unlock; at LogInfoPowerOn.SetFlightLock");
                return;
            }
            lstLogInfoFlight[lstLogInfoFlight.Count - 1].LogInfoFlightLock = logInfoLock;
        }

        /// <summary>
        /// The session ends one address before the next one begins, wrapping within the log range.
        /// </summary>
        public void SetEndAddrByNextBegin(uint nextBegin)
        {
            endBlockIndex = Global.Informations.LogInfo.CurrentAddress(nextBegin - 1);
        }

        public override string ToString()
        {
            return GPSTime.ToString("yyyy/MM/dd HH:mm:ss") + "  V" + appVersion[0] + "." + appVersion[1] + "." + appVersion[2]
                + "  " + FlightCount + " flight(s)";
        }
        #endregion
    }
}
