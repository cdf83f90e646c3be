// Stand-in for the flight controller, not the device itself: a small console program that opens
// one end of a serial pair (a socat pseudo-terminal pair on Linux) and answers the Logger's
// packets from a log given as two files.
//   FlightController <port> <device id> <log-info file> <flash file> [boot|application]
// The log-info file holds log-info records as LogInfo.AddByParse reads them (0x4C, type, version,
// length, payload, check, 4-byte index; indexes from 1). The flash file holds the log data,
// addresses 0 to its length - 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using Norremex.Communication;
using Norremex.General;

namespace Norremex.Stubs
{
    public static class FlightController
    {
        private const byte Header = (byte)'?';
        private const byte CheckSum = (byte)'G';
        /// <summary>
        /// Log-info records sent in one GetLogInfo reply.
        /// </summary>
        private const int PageSize = 8;

        private static byte id;
        private static BootState state;
        private static List<byte[]> records = new List<byte[]>();
        private static byte[] flash;

        public static int Main(string[] args)
        {
            id = byte.Parse(args[1]);
            byte[] info = File.ReadAllBytes(args[2]);
            flash = File.ReadAllBytes(args[3]);
            state = args.Length > 4 && args[4] == "boot" ? BootState.Boot : BootState.Application;
            for (int i = 0; i + 10 <= info.Length; )
            {
                int length = BitConverter.ToUInt16(info, i + 3) + 10;
                records.Add(info[i..(i + length)]);
                i += length;
            }

            SerialPort port = new SerialPort(args[0], 115200, Parity.None, 8, StopBits.One);
            port.Open();
            Console.WriteLine("FlightController " + id + " on " + args[0] + ", " + records.Count + " log-info records, " + flash.Length + " log bytes, " + state);
            try
            {
                while (true)
                {
                    byte[] packet = ReadPacket(port);
                    if (packet == null)
                        continue;
                    byte[] reply = Answer((Command)packet[3], packet[6..^1]);
                    Write(port, packet[1], packet[3], reply);
                }
            }
            catch (IOException ex)
            {
                Console.WriteLine("Port lost: " + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// The next packet, or null when its check byte is wrong.
        /// </summary>
        private static byte[] ReadPacket(SerialPort port)
        {
            while (port.ReadByte() != Header) { }
            byte[] head = new byte[6];
            head[0] = Header;
            Read(port, head, 1, 5);
            byte[] packet = new byte[BitConverter.ToUInt16(head, 4) + 7];
            head.CopyTo(packet, 0);
            Read(port, packet, 6, packet.Length - 6);
            return Xor(packet, packet.Length) == CheckSum ? packet : null;
        }

        private static void Read(SerialPort port, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = port.Read(buffer, offset, count);
                offset += n;
                count -= n;
            }
        }

        private static void Write(SerialPort port, byte destination, byte command, byte[] payload)
        {
            byte[] packet = new byte[payload.Length + 7];
            packet[0] = Header;
            packet[1] = id;
            packet[2] = destination;
            packet[3] = command;
            BitConverter.GetBytes((ushort)payload.Length).CopyTo(packet, 4);
            payload.CopyTo(packet, 6);
            packet[^1] = (byte)(Xor(packet, packet.Length - 1) ^ CheckSum);
            port.Write(packet, 0, packet.Length);
        }

        private static byte Xor(byte[] data, int count)
        {
            byte x = 0;
            for (int i = 0; i < count; i++)
                x ^= data[i];
            return x;
        }

        private static byte[] Answer(Command command, byte[] data)
        {
            switch (command)
            {
                case Command.DeviceID:
                    return new byte[] { id };
                case Command.RequestBootState:
                    return new byte[] { (byte)state };
                case Command.Reset:
                    state = (BootState)data[0];
                    return new byte[] { 1 };
                case Command.CheckVersion:
                    {
                        // The application version of the last power-on record (payload: block index,
                        // major, minor, build), sent as the 16-bit build, minor, major.
                        byte[] powerOn = LastPowerOn();
                        return new byte[] { powerOn[11], 0, powerOn[10], powerOn[9] };
                    }
                case Command.AskSystemInfo:
                    {
                        // 38 bytes in SystemInfo's order; the counts and the GPS time of the last
                        // power-on come from the log, the rest is not kept and stays 0.
                        byte[] info = new byte[38];
                        BitConverter.GetBytes((uint)records.FindAll(r => r[1] == 0x01).Count).CopyTo(info, 4);
                        Array.Copy(LastPowerOn(), 12, info, 24, 6);
                        BitConverter.GetBytes((uint)records.Count).CopyTo(info, 30);
                        return info;
                    }
                case Command.GetLogAddrRange:
                    {
                        byte[] range = new byte[8];
                        BitConverter.GetBytes((uint)(flash.Length - 1)).CopyTo(range, 4);
                        return range;
                    }
                case Command.GetLogInfo:
                    {
                        uint start = BitConverter.ToUInt32(data, 0);
                        List<byte> page = new List<byte>();
                        int count = 0;
                        foreach (byte[] record in records)
                        {
                            if (count < PageSize && BitConverter.ToUInt32(record, record.Length - 4) >= start)
                            {
                                page.AddRange(record);
                                count++;
                            }
                        }
                        return page.ToArray();
                    }
                case Command.GetLogData:
                    {
                        uint start = BitConverter.ToUInt32(data, 0);
                        uint end = BitConverter.ToUInt32(data, 4);
                        if (start > end || end >= flash.Length)
                            return new byte[0];
                        return flash[(int)start..(int)(end + 1)];
                    }
                default:
                    return new byte[] { 1 };
            }
        }

        /// <summary>
        /// The last power-on record (type 0) of the log; all zeros when there is none.
        /// </summary>
        private static byte[] LastPowerOn()
        {
            byte[] powerOn = records.FindLast(r => r[1] == 0x00);
            return powerOn ?? new byte[20];
        }
    }
}
