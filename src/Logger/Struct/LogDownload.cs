using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace Norremex.Logger.Struct
{
    /// <summary>
    /// Downloads one power-on session from the device and decodes its log data records into
    /// LogTable. A record is 0x4C, type, version, payload length (2 bytes), payload, then a check
    /// byte that makes the XOR of the record 0x21.
    /// </summary>
    public class LogDownload : RunningInfo
    {
        #region Event & Delegate & Member
        public delegate void OnLogDownloadStopDelegateDefine(LogDownload logDownload, RunningInfo.StateCode state);

        /// <summary>
        /// Called once when the download ends in Finish or Failed, on the thread that created this
        /// LogDownload.
        /// </summary>
        public OnLogDownloadStopDelegateDefine OnLogDownloadStopListener;

        public enum ErrorCode
        {
            None,
            FileDiscont,
            LogReadErr,
            LogDecodeErr
        }

        /// <summary>
        /// Bytes asked for in one GetLogData request.
        /// </summary>
        private const uint ChunkSize = 4096;

        private readonly SynchronizationContext context;
        private readonly LogInfoPowerOn logInfoPowerOn;
        private readonly DataTable logTable;
        #endregion

        #region Properties
        public LogInfoPowerOn LogInfoPowerOn
        {
            get { return logInfoPowerOn; }
        }

        /// <summary>
        /// One row a record: LogType (byte), RawData (the record's bytes) and Data (the decoded
        /// payload).
        /// </summary>
        public DataTable LogTable
        {
            get { return logTable; }
        }

        /// <summary>
        /// Bytes downloaded.
        /// </summary>
        public int LogCount { get; private set; }
        public int FlightDataCount { get; private set; }
        public int CamTriggCount { get; private set; }
        public int GPSRawDataCount { get; private set; }
        public byte FlightDataVersion { get; private set; }
        public byte CamTriggVersion { get; private set; }
        public ErrorCode Error { get; private set; }
        #endregion

        #region Constructor
        public LogDownload(LogInfoPowerOn logInfoPowerOn)
        {
            this.logInfoPowerOn = logInfoPowerOn;
            context = SynchronizationContext.Current;
            logTable = new DataTable();
            logTable.Columns.Add("LogType", typeof(byte));
            logTable.Columns.Add("RawData", typeof(byte[]));
            logTable.Columns.Add("Data", typeof(object));
            State = StateCode.Ready;
        }
        #endregion

        #region Download
        /// <summary>
        /// Reads the session from BlockIndex to EndBlockIndex, then decodes it. Runs on its own
        /// thread.
        /// </summary>
        public void DownloadLog()
        {
            State = StateCode.Running;
            LogInfo logInfo = Global.Informations.LogInfo;
            uint total = logInfo.LinearDistance(logInfoPowerOn.BlockIndex, logInfoPowerOn.EndBlockIndex);
            List<byte> data = new List<byte>((int)total);
            uint address = logInfoPowerOn.BlockIndex;

            while (data.Count < total)
            {
                // A chunk never runs past LogAddrEnd; the next one starts again at LogAddrBegin.
                uint count = Math.Min(Math.Min(ChunkSize, total - (uint)data.Count), logInfo.LogAddrEnd - address + 1);
                byte[] chunk = Global.commProcess.AskLogByAddr(address, address + count - 1);
                if (chunk == null || chunk.Length != count)
                {
                    Stop(ErrorCode.LogReadErr);
                    return;
                }
                data.AddRange(chunk);
                address = (address + count - 1 == logInfo.LogAddrEnd) ? logInfo.LogAddrBegin : address + count;

                StatePercent = (int)((long)data.Count * 100 / total);
                StateText = "Downloading " + data.Count / 1024 + " / " + total / 1024 + " KB";
            }
            LogCount = data.Count;

            StateText = "Analyzing";
            Stop(Decode(data.ToArray()));
        }

        /// <summary>
        /// Decodes the records one after the other. A broken record chain gives FileDiscont, and
        /// a payload that its layout cannot read gives LogDecodeErr.
        /// </summary>
        private ErrorCode Decode(byte[] data)
        {
            int index = 0;
            while (index < data.Length)
            {
                if (data[index] != LogInfo.Header || data.Length - 6 < index)
                    return ErrorCode.FileDiscont;
                int length = BitConverter.ToUInt16(data, index + 3);
                if (data.Length - 6 - length < index)
                    return ErrorCode.FileDiscont;

                byte[] raw = new byte[length + 6];
                Array.Copy(data, index, raw, 0, raw.Length);
                if (LogInfo.calChecksum(raw, 0, raw.Length) != LogInfo.CheckSum)
                    return ErrorCode.FileDiscont;

                byte type = raw[1];
                byte version = raw[2];
                byte[] payload = new byte[length];
                Array.Copy(raw, 5, payload, 0, length);

                object decoded;
                try
                {
                    decoded = DecodePayload(type, version, payload);
                }
                catch (Exception ex)
                {
                    Log.ToConsole(LogMsgType.Error, "Decode failed at " + index + ": " + ex.Message + "; at LogDownload.Decode");
                    return ErrorCode.LogDecodeErr;
                }
                logTable.Rows.Add(type, raw, decoded);
                index += raw.Length;
            }
            return ErrorCode.None;
        }

        private object DecodePayload(byte type, byte version, byte[] payload)
        {
            switch ((LogType)type)
            {
                case LogType.FlightData:
                    FlightDataCount++;
                    FlightDataVersion = version;
                    // Device 143 writes its version 4 records in the Sylenex layout.
                    if (Global.Informations.DeviceID == 143 && version == 4)
                        return new LogSylenexData(version, payload);
                    return new LogFlightData(version, payload);

                case LogType.CamTrigg:
                    CamTriggCount++;
                    CamTriggVersion = version;
                    return new LogCamTrigg(payload);

                case LogType.GPSRawData:
                    GPSRawDataCount++;
                    return payload;

                default:
                    Log.ToConsole(LogMsgType.Error, "Find Other Type.");
                    return payload;
            }
        }

        /// <summary>
        /// Sets the end state and tells the listener on the creating thread.
        /// </summary>
        private void Stop(ErrorCode error)
        {
            Error = error;
            State = error == ErrorCode.None ? StateCode.Finish : StateCode.Failed;
            StateCode state = State;
            if (OnLogDownloadStopListener == null)
                return;
            if (context == null)
                OnLogDownloadStopListener(this, state);
            else
                context.Post(_ => OnLogDownloadStopListener(this, state), null);
        }
        #endregion
    }
}
