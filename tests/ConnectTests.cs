/*
 * Checks the Logger's connect requests against a serial peer built from a device id, log-info
 * records and log bytes: identity, boot state, version, system info, address range and log info.
 * It then checks a reset out of boot, requests that get no usable reply, and replies the
 * communicator must reject. The tests share Global.commProcess, Global.Informations and the static
 * Communicator.DeviceID, so an id set in one test carries into later requests. Two tests drive the
 * device end of the port themselves, writing replies whose bytes, check byte included, XOR to 'G'.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using Norremex.Communication;
using Norremex.General;
using Xunit;
using static Norremex.Logger.Tests.LogRecords;

namespace Norremex.Logger.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectSequenceAsInformationVerifyRunsIt()
        {
            // Four sessions and the closing power-on: 13 records, more than one reply holds.
            byte[] info = Sessions(400, 0, 100, 200, 300);
            using (new StandIn(143, info, new byte[500]))
            {
                CommunicationProcess process = Global.commProcess;
                // Identity comes first because later requests are addressed by
                // Communicator.DeviceID. The last block of
                // NothingAnsweringGivesNoIdentityAndNoResults shows that a wrong id leaves them
                // unanswered.
                byte id = process.AskDeviceID();
                Assert.Equal(143, id);
                Global.Informations.DeviceID = id;
                Communicator.DeviceID = id;

                Assert.Equal(BootState.Application, process.AskBootState());
                Assert.True(process.AskVersion());
                Assert.Equal(new[] { 1, 2, 5 }, Global.Informations.FwVersion);
                Assert.True(process.AskSystemInfo());
                Assert.Equal(4u, Global.Informations.SystemInfo.TotalFlightCount);
                Assert.Equal(13u, Global.Informations.SystemInfo.LogCount);
                Assert.Equal(2000, Global.Informations.SystemInfo.GPSWeek);
                Assert.True(process.AskLogAddrRange());
                // 499 is the last address of the 500-byte log handed to StandIn.
                Assert.Equal(499u, Global.Informations.LogInfo.LogAddrEnd);
                // Cleared right before AskLogInfo, as Connect in DownloadTests also does.
                Global.Informations.Clear();
                Assert.True(process.AskLogInfo());
                // The power-on at 400 is expected to close the session at 300 and add no fifth
                // entry. The 13 records must come back over more than one reply for all four
                // sessions to appear.
                Assert.Equal(new uint[] { 0, 100, 200, 300 }, Global.Informations.LogInfo.LstLogInfoPowerOn.Select(p => p.BlockIndex));
            }
        }

        [Fact]
        public void DeviceInBootIsResetToApplication()
        {
            using (StandIn standIn = new StandIn(143, Sessions(100, 0), new byte[100], "boot"))
            {
                Communicator.DeviceID = Global.commProcess.AskDeviceID();
                Assert.Equal(BootState.Boot, Global.commProcess.AskBootState());
                Assert.True(Global.commProcess.SendReset(BootState.Application));
                // After the reset, no boot state is expected until the port is opened again; after
                // that the device reports Application.
                Assert.Equal(BootState.NULL, Global.commProcess.AskBootState());

                Assert.True(standIn.Comm.Open());
                Assert.Equal(BootState.Application, Global.commProcess.AskBootState());
            }
        }

        [Fact]
        public void NothingAnsweringGivesNoIdentityAndNoResults()
        {
            using (new StandIn())
            {
                // With no device id or log given, each request is expected to fail: id 0,
                // BootState.NULL, false or null.
                Assert.Equal(0, Global.commProcess.AskDeviceID());
                Assert.Equal(BootState.NULL, Global.commProcess.AskBootState());
                Assert.False(Global.commProcess.AskVersion());
                Assert.Null(Global.commProcess.AskLogInfo());
                Assert.False(Global.commProcess.Update(Command.Binding, new byte[0]));
            }
            using (new StandIn(143, Sessions(100, 0), new byte[100]))
            {
                // The device answers as 143 while requests are addressed to 144, so each reply is
                // expected to be rejected. The id is set back to 0 afterwards for the tests that
                // follow.
                Communicator.DeviceID = 144;
                Assert.Equal(BootState.NULL, Global.commProcess.AskBootState());
                Assert.Null(Global.commProcess.AskSystemInfo());
                Assert.Null(Global.commProcess.SendReset(BootState.Application));
                Communicator.DeviceID = 0;
            }
        }

        [Theory]
        [InlineData(true, (byte)Command.RequestBootState)]   // bad check byte
        [InlineData(false, (byte)Command.CheckVersion)]      // reply to another command
        public void BadReplyGivesNull(bool damage, byte command)
        {
            using (StandIn standIn = new StandIn())
            using (SerialPort device = new SerialPort(standIn.DeviceEnd))
            {
                device.Open();
                Task answer = Task.Run(() =>
                {
                    // Seven bytes: the six header bytes and the check byte, so the request is read
                    // as having no payload.
                    byte[] request = new byte[7];
                    for (int n = 0; n < 7; )
                        n += device.Read(request, n, 7 - n);
                    // Source 143, destination 1, the given command, payload length 1 as a
                    // little-endian ushort, one BootState byte, then the check byte.
                    byte[] reply = { (byte)'?', 143, 1, command, 1, 0, (byte)BootState.Application, 0 };
                    // XOR of the first seven bytes with 'G' makes the whole packet XOR to 'G'.
                    // Damage flips the low bit so the check fails. Without damage, the
                    // CheckVersion command byte answers a RequestBootState request, so CMD is
                    // expected to return null either way.
                    reply[7] = (byte)(reply.Take(7).Aggregate((x, b) => (byte)(x ^ b)) ^ 'G' ^ (damage ? 1 : 0));
                    device.Write(reply, 0, reply.Length);
                });
                Assert.Null(standIn.Comm.CMD(Command.RequestBootState));
                answer.Wait();
            }
        }

        [Fact]
        public void StatusRepliesOfAnotherLengthAreFailures()
        {
            using (StandIn standIn = new StandIn())
            using (SerialPort device = new SerialPort(standIn.DeviceEnd))
            {
                device.Open();
                Task answer = Task.Run(() =>
                {
                    // One reply per request below, with payload lengths 0, 0 and 1. Each call is
                    // expected to treat a status reply of that length as a failure.
                    foreach (int length in new[] { 0, 0, 1 })
                        Answer(device, new byte[length]);
                });
                Assert.False(Global.commProcess.Update(Command.Binding, new byte[0]));
                Assert.False(Global.commProcess.SetBinarySize(1024));
                Assert.Equal(-1, Global.commProcess.AskPacketSize());
                answer.Wait();
            }
        }

        /// <summary>
        /// Reads one request on the device end and answers it with the given payload.
        /// </summary>
        private static void Answer(SerialPort device, byte[] payload)
        {
            byte[] head = new byte[6];
            for (int n = 0; n < 6; )
                n += device.Read(head, n, 6 - n);
            // The rest is the payload, whose length is the little-endian ushort in header bytes 4
            // and 5, plus one check byte.
            byte[] rest = new byte[BitConverter.ToUInt16(head, 4) + 1];
            for (int n = 0; n < rest.Length; )
                n += device.Read(rest, n, rest.Length - n);
            // The source is whatever Communicator.DeviceID currently holds, so the reply matches
            // the id being addressed. The destination is 1, and the command echoes the request's.
            List<byte> reply = new List<byte> { (byte)'?', Communicator.DeviceID, 1, head[3] };
            reply.AddRange(BitConverter.GetBytes((ushort)payload.Length));
            reply.AddRange(payload);
            reply.Add((byte)(reply.Aggregate((x, b) => (byte)(x ^ b)) ^ 'G'));
            device.Write(reply.ToArray(), 0, reply.Count);
        }
    }
}
