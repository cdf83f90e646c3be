/*
 * Downloads sessions built from hand-made log records through LogDownload and checks the decoded
 * rows, counts, versions, state and error codes. It also checks the export paths: user text lines,
 * header records, XML through SerializableDictionary and EXIF rationals. Each test builds a
 * log-info image and a flash image, opens a StandIn with them, connects, and downloads the first
 * listed session. Global.Informations.DeviceID is set before the download because the same record
 * type and version give LogSylenexData rows for device 143. One test runs the download on another
 * thread and expects its stop listener posted to the context the LogDownload was created under.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Norremex.Communication;
using Norremex.GeoRef;
using Norremex.Logger.Struct;
using Norremex.Util;
using Xunit;
using static Norremex.Logger.Tests.LogRecords;

namespace Norremex.Logger.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Runs posted callbacks only when the test takes them, on the test's thread.
        /// </summary>
        private class QueueContext : SynchronizationContext
        {
            /// <summary>
            /// Only Post is overridden, so posted callbacks wait in the queue until the test takes
            /// and runs them.
            /// </summary>
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
            public override void Post(SendOrPostCallback d, object state) { Queue.Add(() => d(state)); }
        }

        private static byte[] FlightData(byte version, short psi)
        {
            // The payload is as long as LogFlightData of that version serializes to; it is all
            // zeros except psi, the short at offset 0.
            byte[] payload = new byte[new LogFlightData(version).GetBytes().Count];
            BitConverter.GetBytes(psi).CopyTo(payload, 0);
            return Record((byte)LogType.FlightData, version, payload);
        }

        private static byte[] CamTrigg(int latitude)
        {
            // Version 2 payload with latitude at 0, GPS week 2000 at 20, time of week 3600000 at
            // 22 and laser height 1520 at 30; the rest stay 0. The mixed-session test reads these
            // back as 25.1234567 for 251234567, 01:00 UTC for 3600000 ms and 15.2 for 1520.
            byte[] payload = new byte[32];
            BitConverter.GetBytes(latitude).CopyTo(payload, 0);
            BitConverter.GetBytes((short)2000).CopyTo(payload, 20);
            BitConverter.GetBytes(3600000u).CopyTo(payload, 22);
            BitConverter.GetBytes((ushort)1520).CopyTo(payload, 30);
            return Record((byte)LogType.CamTrigg, 2, payload);
        }

        /// <summary>
        /// A session at address 0 holding the records, then 16 bytes of the next one.
        /// </summary>
        private static (byte[] info, byte[] flash) Session(params byte[][] records)
        {
            // Records are laid end to end from address 0 and the next power-on begins at
            // data.Length. The session therefore ends at data.Length - 1, and the 16 trailing zero
            // bytes stay outside it, so LogCount equals flash.Length - 16.
            byte[] data = records.SelectMany(r => r).ToArray();
            return (Sessions((uint)data.Length, 0), data.Concat(new byte[16]).ToArray());
        }

        /// <summary>
        /// Connects as InformationVerify does and returns the first listed session's download.
        /// </summary>
        private static LogDownload Connect()
        {
            // Same order as the connect sequence in ConnectTests: the id is learned first so later
            // requests reach the device.
            byte id = Global.commProcess.AskDeviceID();
            Global.Informations.DeviceID = id;
            Communicator.DeviceID = id;
            Assert.True(Global.commProcess.AskLogAddrRange());
            Global.Informations.Clear();
            Assert.True(Global.commProcess.AskLogInfo());
            return new LogDownload(Global.Informations.LogInfo.LstLogInfoPowerOn[0]);
        }

        private static LogDownload Download(byte id, (byte[] info, byte[] flash) log)
        {
            // The StandIn is disposed once DownloadLog returns, so the returned download is only
            // inspected afterwards.
            using (new StandIn(id, log.info, log.flash))
            {
                LogDownload download = Connect();
                download.DownloadLog();
                return download;
            }
        }

        private static (byte[] info, byte[] flash) MixedSession()
        {
            // Device 128 keeps FlightData version 3 decoding to LogFlightData.
            Global.Informations.DeviceID = 128;
            // Two FlightData, one CamTrigg and two GPSRawData records, giving five rows in this
            // order.
            return Session(FlightData(3, 1234), CamTrigg(251234567), Record((byte)LogType.GPSRawData, 1, new byte[] { 1, 2, 3 }),
                FlightData(3, -50), Record((byte)LogType.GPSRawData, 1, new byte[] { 4, 5 }));
        }

        [Fact]
        public void SessionDownloadsToFinishAndTellsTheCreatingThread()
        {
            var log = MixedSession();
            QueueContext context = new QueueContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            using (new StandIn(128, log.info, log.flash))
            {
                LogDownload download = Connect();
                List<int> calls = new List<int>();
                try
                {
                    // Only the LogDownload built while QueueContext is current is expected to post
                    // its stop listener there. The previous context is restored in finally so
                    // nothing else in the test posts to the queue.
                    SynchronizationContext.SetSynchronizationContext(context);
                    download = new LogDownload(download.LogInfoPowerOn);
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(previous);
                }
                download.OnLogDownloadStopListener = (d, state) => calls.Add(Environment.CurrentManagedThreadId);
                // DownloadLog runs on a new thread. The listener must not run until the test takes
                // it from the queue, must then run on the test's own thread, and no second post
                // may arrive within 200 ms.
                new Thread(download.DownloadLog).Start();

                Assert.True(context.Queue.TryTake(out Action listener, 10000));
                Assert.Empty(calls);
                listener();
                Assert.Equal(new[] { Environment.CurrentManagedThreadId }, calls);
                Assert.False(context.Queue.TryTake(out listener, 200));

                Assert.Equal(RunningInfo.StateCode.Finish, download.State);
                Assert.Equal(100, download.StatePercent);
                Assert.Equal(log.flash.Length - 16, download.LogCount);
                Assert.Equal(5, download.LogTable.Rows.Count);
                Assert.Equal((2, 1, 2), (download.FlightDataCount, download.CamTriggCount, download.GPSRawDataCount));
                Assert.Equal((3, 2), (download.FlightDataVersion, download.CamTriggVersion));
                DataRow[] flight = download.LogTable.Select("LogType = " + (byte)LogType.FlightData);
                // Psi is read in tenths: -50 becomes -5.0.
                Assert.Equal(-5.0, ((LogFlightData)flight[1]["Data"]).Psi, 6);
                LogCamTrigg camTrigg = (LogCamTrigg)download.LogTable.Select("LogType = " + (byte)LogType.CamTrigg)[0]["Data"];
                Assert.Equal(25.1234567, camTrigg.Latitude, 7);
                Assert.Equal(15.2, camTrigg.LaserHeight, 6);
                Assert.Equal(new DateTime(2018, 5, 6, 1, 0, 0, DateTimeKind.Utc), camTrigg.GPSTime.ToUniversalTime());
                // RawData keeps the whole record, so the payload starts after its five leading
                // bytes.
                byte[][] gps = download.LogTable.Select("LogType = 35").Select(r => (byte[])r["RawData"]).ToArray();
                Assert.Equal(new byte[] { 1, 2, 3 }, gps[0].Skip(5).Take(3));
            }
        }

        [Fact]
        public void SessionThatWrapsPastTheLogEndDownloadsWhole()
        {
            Global.Informations.DeviceID = 128;
            // For N = data.Length, flash is N + 100 bytes and the session begins at N + 50. Its
            // first 50 bytes fill N + 50 to N + 99 and the rest fill 0 to N - 51. The next
            // power-on at N - 50 ends the session at N - 51, so the download must wrap at the log
            // end and read exactly N bytes.
            byte[] data = Enumerable.Range(0, 40).SelectMany(i => FlightData(3, (short)i)).ToArray();
            int length = data.Length + 100;
            uint begin = (uint)length - 50;
            byte[] flash = new byte[length];
            Array.Copy(data, 0, flash, begin, 50);
            Array.Copy(data, 50, flash, 0, data.Length - 50);
            // Power-on, unlock, lock and the closing power-on, with indexes 1 to 4.
            byte[] info = new[] { PowerOn(begin, 1), Unlock(begin, 2), Lock(begin, 3), PowerOn((uint)data.Length - 50, 4) }
                .SelectMany(r => r).ToArray();

            LogDownload download = Download(128, (info, flash));

            Assert.Equal(RunningInfo.StateCode.Finish, download.State);
            Assert.True(data.Length > 4096);
            Assert.Equal(data.Length, download.LogCount);
            // Psi * 10 rounded gives each record's position, so the rows are expected in log order
            // across the wrap.
            Assert.Equal(Enumerable.Range(0, 40),
                download.LogTable.Select().Select(r => (int)Math.Round(((LogFlightData)r["Data"]).Psi * 10)));
        }

        [Fact]
        public void Device143Version4GivesSylenexRows()
        {
            Global.Informations.DeviceID = 143;
            // A zero payload sized by LogSylenexData version 4 under FlightData type; for device
            // 143 the row is expected as LogSylenexData.
            byte[] payload = new byte[new LogSylenexData(4).GetBytes().Count];
            LogDownload download = Download(143, Session(Record((byte)LogType.FlightData, 4, payload)));

            Assert.Equal(RunningInfo.StateCode.Finish, download.State);
            LogSylenexData row = Assert.IsType<LogSylenexData>(download.LogTable.Rows[0]["Data"]);
            Assert.Equal(LogSylenexData.LogTitleForUser.Split(' ', StringSplitOptions.RemoveEmptyEntries).Length,
                row.LogDataForUser().Split(' ', StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void FailuresEndInFailedWithTheirErrorCode()
        {
            var log = MixedSession();
            using (StandIn standIn = new StandIn(128, log.info, log.flash))
            {
                LogDownload stopped = Connect();
                // Stopping the device after the session list is read makes the data request fail
                // with LogReadErr.
                standIn.StopDevice();
                stopped.DownloadLog();
                Assert.Equal((RunningInfo.StateCode.Failed, LogDownload.ErrorCode.LogReadErr), (stopped.State, stopped.Error));
            }

            byte[] damaged = CamTrigg(1);
            // One bit is flipped after Record has built the record's check byte; the download is
            // expected to stop with FileDiscont.
            damaged[10] ^= 0x40;
            LogDownload download = Download(128, Session(FlightData(3, 1), damaged));
            Assert.Equal((RunningInfo.StateCode.Failed, LogDownload.ErrorCode.FileDiscont), (download.State, download.Error));

            // A 10-byte payload instead of the LogFlightData size is expected to fail in decoding
            // with LogDecodeErr.
            download = Download(128, Session(Record((byte)LogType.FlightData, 3, new byte[10])));
            Assert.Equal((RunningInfo.StateCode.Failed, LogDownload.ErrorCode.LogDecodeErr), (download.State, download.Error));
        }

        [Fact]
        public void ExportLinesOfTheSaveButtons()
        {
            LogDownload download = Download(128, MixedSession());

            // Save Flight Data: as many columns as the title.
            LogFlightData flight = (LogFlightData)download.LogTable.Rows[0]["Data"];
            Assert.Equal(LogFlightData.LogTitleForUser.Split(' ', StringSplitOptions.RemoveEmptyEntries).Length,
                flight.LogDataForUser().Split(' ', StringSplitOptions.RemoveEmptyEntries).Length);

            // Save Raw Data: the session's header records.
            List<byte> header = Global.Informations.LogInfo.GetBytes(download.LogInfoPowerOn);
            int index = 0, records = 0;
            while (index < header.Count)
            {
                Assert.Equal(0x4C, header[index]);
                // Each header record spans its payload length + 6 bytes: marker, type, version,
                // the ushort length, payload and check byte. XOR over them must give 0x21, and the
                // walk must land exactly on the list's end.
                int end = index + BitConverter.ToUInt16(header.ToArray(), index + 3) + 6;
                Assert.Equal(0x21, header.Skip(index).Take(end - index).Aggregate((x, b) => (byte)(x ^ b)));
                index = end;
                records++;
            }
            Assert.Equal(header.Count, index);
            // One power-on record plus one per flight.
            Assert.Equal(1 + download.LogInfoPowerOn.FlightCount, records);

            // Save Camera Trigger Binary: a list of dictionaries through XmlSerializer.
            LogCamTrigg camTrigg = (LogCamTrigg)download.LogTable.Rows[1]["Data"];
            SerializableDictionary<string, object> point = new SerializableDictionary<string, object>();
            point.Add("Latitude", camTrigg.Latitude);
            point.Add("GPSTime", camTrigg.GPSTime);
            List<SerializableDictionary<string, object>> points = new List<SerializableDictionary<string, object>> { point, point };
            XmlSerializer serializer = new XmlSerializer(points.GetType());
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, points);
            // Values typed object go through XmlSerializer(typeof(object)) inside
            // SerializableDictionary, and the asserts expect the double and the DateTime to come
            // back with their values.
            var read = (List<SerializableDictionary<string, object>>)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(2, read.Count);
            Assert.Equal(camTrigg.Latitude, read[1]["Latitude"]);
            // The read DateTime is compared after ToLocalTime, since GPSTime is already local
            // time.
            Assert.Equal(camTrigg.GPSTime, ((DateTime)read[1]["GPSTime"]).ToLocalTime());

            // Write to EXIF: altitude as a rational, fractions over 100, whole values over 1.
            Assert.Equal(BitConverter.GetBytes(1234u).Concat(BitConverter.GetBytes(100u)), new Rational(12.345).GetBytes());
            Assert.Equal(BitConverter.GetBytes(7u).Concat(BitConverter.GetBytes(1u)), new Rational(7).GetBytes());
        }
    }
}
