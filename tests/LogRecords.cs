using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norremex.Logger.Tests
{
    /// <summary>
    /// Builds log records: 0x4C, type, version, length, payload, a check byte that makes the XOR
    /// 0x21, and for log-info records the 4-byte index.
    /// </summary>
    public static class LogRecords
    {
        public static byte[] Record(byte type, byte version, byte[] payload, uint? index = null)
        {
            List<byte> r = new List<byte> { 0x4C, type, version };
            r.AddRange(BitConverter.GetBytes((ushort)payload.Length));
            r.AddRange(payload);
            r.Add((byte)(r.Aggregate((byte)0, (x, b) => (byte)(x ^ b)) ^ 0x21));
            if (index.HasValue)
                r.AddRange(BitConverter.GetBytes(index.Value));
            return r.ToArray();
        }

        /// <summary>
        /// Power-on payload: block index, application version (3 bytes), GPS week, time of week.
        /// </summary>
        public static byte[] PowerOn(uint block, uint index, short week = 2000, uint tow = 3600000)
        {
            byte[] payload = BitConverter.GetBytes(block).Concat(new byte[] { 1, 2, 5 })
                .Concat(BitConverter.GetBytes(week)).Concat(BitConverter.GetBytes(tow)).ToArray();
            return Record(0x00, 1, payload, index);
        }

        public static byte[] Unlock(uint block, uint index) { return Record(0x01, 1, BitConverter.GetBytes(block), index); }

        public static byte[] Lock(uint block, uint index) { return Record(0x02, 1, BitConverter.GetBytes(block), index); }

        /// <summary>
        /// Log-info records of sessions that begin at the given blocks, each with one flight,
        /// indexed from 1, and a last power-on at end that closes the last session.
        /// </summary>
        public static byte[] Sessions(uint end, params uint[] begins)
        {
            List<byte> info = new List<byte>();
            uint index = 1;
            foreach (uint begin in begins)
            {
                info.AddRange(PowerOn(begin, index++));
                info.AddRange(Unlock(begin, index++));
                info.AddRange(Lock(begin, index++));
            }
            info.AddRange(PowerOn(end, index));
            return info.ToArray();
        }
    }
}
