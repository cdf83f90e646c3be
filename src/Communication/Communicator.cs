using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Text.RegularExpressions;
using Norremex.General;
using Norremex.Logger.Struct;

namespace Norremex.Communication
{
    /// <summary>
    /// One serial link to the flight controller. A packet is
    /// '?' | source | destination | command | length (2 bytes, little-endian) | payload | check,
    /// where check makes the XOR of all its bytes equal 'G'. The reply has the same layout with
    /// the device as its source.
    /// </summary>
    public class Communicator
    {
        #region Event & Delegate & Member
        public delegate void CommunicatorDelegateDefine();

        /// <summary>
        /// Identity of the device the packets go to; 0 while it is not known, and then a reply
        /// from any source is taken.
        /// </summary>
        public static byte DeviceID;

        /// <summary>
        /// Milliseconds to wait for each part of a reply.
        /// </summary>
        private const int ReplyTimeout = 1000;

        private readonly SerialPort port;
        private readonly CommunicatorDelegateDefine onLost;
        private readonly EventArrivedEventHandler onRemoved;
        private ManagementEventWatcher removeWatcher;
        #endregion

        #region Constructor
        /// <summary>
        /// onLost is called when the port fails; onRemoved, when given, when the device is
        /// unplugged.
        /// </summary>
        public Communicator(string portName, CommunicatorDelegateDefine onLost, EventArrivedEventHandler onRemoved)
        {
            port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            port.ReadTimeout = ReplyTimeout;
            port.WriteTimeout = ReplyTimeout;
            this.onLost = onLost;
            this.onRemoved = onRemoved;
        }
        #endregion

        #region Open & Close
        public bool Open()
        {
            try
            {
                port.Open();
            }
            catch (Exception ex)
            {
                Log.ToConsole(LogMsgType.Error, "Open " + port.PortName + " failed: " + ex.Message + "; at Norremex.Communication.Communicator.Open");
                return false;
            }
            if (onRemoved != null)
            {
                removeWatcher = new ManagementEventWatcher(new WqlEventQuery(
                    "SELECT * FROM __InstanceDeletionEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity' AND TargetInstance.Name LIKE '%(" + port.PortName + ")%'"));
                removeWatcher.EventArrived += onRemoved;
                removeWatcher.Start();
            }
            return true;
        }

        public void Close()
        {
            if (removeWatcher != null)
            {
                removeWatcher.Stop();
                removeWatcher.Dispose();
                removeWatcher = null;
            }
            if (port.IsOpen)
            {
                port.Close();
            }
        }
        #endregion

        #region Command
        public byte[] CMD(Command command)
        {
            return CMD(command, new byte[0], 0, 0);
        }

        public byte[] CMD(Command command, byte[] data)
        {
            return CMD(command, data, 0, data.Length);
        }

        /// <summary>
        /// Sends count bytes of data from offset as the payload of command and returns the
        /// reply's payload, or null when no valid reply to this command comes.
        /// </summary>
        public byte[] CMD(Command command, byte[] data, int offset, int count)
        {
            lock (port)
            {
                try
                {
                    port.DiscardInBuffer();
                    byte[] packet = new byte[count + 7];
                    packet[0] = Global.Informations.Header;
                    packet[1] = Global.Informations.SourceID;
                    packet[2] = DeviceID;
                    packet[3] = (byte)command;
                    BitConverter.GetBytes((ushort)count).CopyTo(packet, 4);
                    Array.Copy(data, offset, packet, 6, count);
                    packet[count + 6] = (byte)(LogInfo.calChecksum(packet, 0, count + 6) ^ Global.Informations.Checksum);
                    port.Write(packet, 0, packet.Length);
                    Log.ToConsole(LogMsgType.Outgoing, command + ", " + count + " bytes");

                    return Receive(command);
                }
                catch (CommunicateException ex)
                {
                    Log.ToConsole(LogMsgType.Error, command + ": " + ex.Message + "; at Norremex.Communication.Communicator.CMD");
                }
                catch (TimeoutException)
                {
                    Log.ToConsole(LogMsgType.Error, command + ": no reply; at Norremex.Communication.Communicator.CMD");
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
                {
                    Log.ToConsole(LogMsgType.Error, command + ": " + ex.Message + "; at Norremex.Communication.Communicator.CMD");
                    if (onLost != null)
                    {
                        onLost();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Reads one reply, skipping bytes before its header, and checks it.
        /// </summary>
        private byte[] Receive(Command command)
        {
            while (port.ReadByte() != Global.Informations.Header) { }

            byte[] head = new byte[6];
            head[0] = Global.Informations.Header;
            Read(head, 1, 5);
            int length = BitConverter.ToUInt16(head, 4);
            byte[] rest = new byte[length + 1];
            Read(rest, 0, rest.Length);

            if ((LogInfo.calChecksum(head, 0, head.Length) ^ LogInfo.calChecksum(rest, 0, rest.Length)) != Global.Informations.Checksum)
                throw new CommunicateException("Checksum error.");
            if (head[3] != (byte)command)
                throw new CommunicateException("Reply to command " + head[3] + ", not " + command + ".");
            if (DeviceID != 0 && head[1] != DeviceID)
                throw new CommunicateException("Reply from device " + head[1] + ", not " + DeviceID + ".");

            byte[] payload = new byte[length];
            Array.Copy(rest, payload, length);
            Log.ToConsole(LogMsgType.Incoming, command + ", " + length + " bytes");
            return payload;
        }

        private void Read(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = port.Read(buffer, offset, count);
                offset += n;
                count -= n;
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Serial ports whose plug-and-play device ID is LIKE one of deviceIDs (WQL, so a
        /// backslash is written twice); "" matches every port.
        /// </summary>
        public static SerialDevice[] findSerialDevices(string[] deviceIDs)
        {
            List<SerialDevice> devices = new List<SerialDevice>();
            foreach (string id in deviceIDs)
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    "SELECT * FROM Win32_PnPEntity WHERE ClassGuid = '{4d36e978-e325-11ce-bfc1-08002be10318}' AND DeviceID LIKE '%" + id + "%'"))
                {
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        string name = (string)device["Name"];
                        Match m = Regex.Match(name ?? "", @"\((COM\d+)\)");
                        if (!m.Success)
                            continue;
                        SerialDevice sd = new SerialDevice(m.Groups[1].Value, name);
                        if (!devices.Contains(sd))
                            devices.Add(sd);
                    }
                }
            }
            return devices.ToArray();
        }
        #endregion
    }
}
