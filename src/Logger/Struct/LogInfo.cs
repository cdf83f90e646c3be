/*
 * Parses a byte stream of framed log records into power-on sessions, each with its unlock and lock
 * flight events, and serializes a session back into framed records. AddByParse scans for the
 * header byte and checks each frame's XOR checksum. It keeps the most recent power-on open in
 * lastPowerOn so that following unlock and lock frames attach to it, and moves a session into the
 * list when the next power-on frame arrives. SetRange defines a circular address range that
 * CurrentAddress and LinearDistance use to wrap and measure, and that GetBytes uses to encode
 * offsets from the power-on block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Norremex.Logger.Struct
{
    public class LogInfo : System.ComponentModel.INotifyPropertyChanged
    {
        #region Event & Delegate & Member
        /// <summary>
        /// Raised with a null property name after AddByParse and Clear, which by the
        /// INotifyPropertyChanged convention means every property may have changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The power-on session now being filled; unlock and lock frames attach to it, and it is
        /// null until the first power-on frame is parsed or after Clear.
        /// </summary>
        private LogInfoPowerOn lastPowerOn;

        private List<LogInfoPowerOn> lstLogInfoPowerOn;

        /// <summary>
        /// First byte of every frame; AddByParse searches for it to find where frames start.
        /// </summary>
        internal static readonly byte Header = 0x4C;
        /// <summary>
        /// The value that the XOR of a whole frame, checksum byte included, must equal for the
        /// frame to be accepted.
        /// </summary>
        internal static readonly byte CheckSum = 0x21;

        /// <summary>
        /// Block index read from the last accepted frame; AddByParse also uses its prior value as
        /// the start of its count.
        /// </summary>
        private uint blockIdx;
        private uint logAddrStart;
        private uint logAddrEnd;
        /// <summary>
        /// Number of non-power-on frames skipped because no power-on frame had been seen yet.
        /// </summary>
        private int ignoreLogInfoBeforeFirstPowerOn;
        private int ignoreLogInfoWithNoData;

        public System.Collections.Generic.IList<LogInfoPowerOn> LstLogInfoPowerOn
        {
            // Wraps the live list, so the wrapper reflects later additions, but Clear swaps in a
            // new list that earlier wrappers will not see.
            get { return lstLogInfoPowerOn.AsReadOnly(); }
        }

        public UInt32 BlockIdx
        {
            get { return blockIdx; }
        }

        public UInt32 LogAddrBegin
        {
            get { return logAddrStart; }
        }

        public UInt32 LogAddrEnd
        {
            get { return logAddrEnd; }
        }

        public int IgnoreLogInfoBeforeFirstPowerOn
        {
            get { return ignoreLogInfoBeforeFirstPowerOn; }
        }

        public int IgnoreLogInfoWithNoData
        {
            get { return ignoreLogInfoWithNoData; }
        }

        
        public bool IsEmpty {
            get { return lstLogInfoPowerOn.Count == 0; }
        }
        #endregion


        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public LogInfo()
        {
            lastPowerOn = null;
            lstLogInfoPowerOn = new List<LogInfoPowerOn>();
            ignoreLogInfoBeforeFirstPowerOn = 0;
        }

       
        /// <summary>
        /// Specify log address range in SSD storage.
        /// </summary>
        /// <param name="logAddrStart">Begin Log Address</param>
        /// <param name="logAddrEnd">End Log Address</param>
        public void SetRange(UInt32 logAddrStart, UInt32 logAddrEnd)
        {
            this.logAddrStart = logAddrStart;
            this.logAddrEnd = logAddrEnd;
        }

        /// <summary>
        /// Calculates the bound-ed value of the given address represented in the domain of store address.
        /// </summary>
        /// <param name="Address">The address of store address.</param>
        /// <returns>BoundValue of the given address.</returns>
        public UInt32 CurrentAddress(UInt32 Address)
        {
            // Folds an address that has run one range length past either end back into
            // LogAddrBegin..LogAddrEnd. With begin 100 and end 199 the length is 100, so 90
            // becomes 190 and 250 becomes 150, while 350 becomes 250 and is then clamped to 199.
            if (Address < LogAddrBegin)
            {
                Address += (LogAddrEnd - LogAddrBegin + 1);
            }
            else if (Address > LogAddrEnd)
            {
                Address -= (LogAddrEnd - LogAddrBegin + 1);
            }

            // Memory address may have a hole between allocated addresses, e.g LogInfoPowerOn = 0x0-0x40, LogInfoFlight = 0xff40-0xff80.
            // Copy address may crush due to using address in allocated memory but not in this program.
            if (Address > LogAddrEnd)
                Address = LogAddrEnd; // This number will be incorrect in most cases but prevents crushing.

            Log.ToConsole(LogMsgType.Normal, "CurrentAddress : " + Address + " ; at LogInfo.CurrentAddress");

            return Address;
        }
        /// <summary>
        /// Calculates the bound-ed value between two given address represented in the domain of store address.
        /// </summary>
        /// <param name="Address1">The address 1 in address of store.</param>
        /// <param name="Address2">The address 2 in address of store.</param>
        /// <returns>BoundValue of the given address.</returns>
        public uint LinearDistance(uint Address1, uint Address2)
        {
            // Counts the addresses from Address1 to Address2 inclusive, going forward around the
            // circular range. With begin 0 and end 99, going from 10 to 20 gives 11, and going
            // from 90 to 5 wraps to 5 + 100 - 90 + 1 = 16.
            if (Address2 >= Address1)
            {
                return Address2 - Address1 + 1;
            }
            else
            {
                return Address2 + (LogAddrEnd - LogAddrBegin + 1) - Address1 + 1;
            }
        }

        /// <summary>
        /// Returns the block index of the last accepted frame, or the previous block index if no
        /// frame is accepted.
        /// </summary>
        public UInt32 AddByParse(byte[] data)
        {
            // lastIdx starts at the block index from the previous parse and goes up once per
            // accepted frame, so its gap to the final block index counts indices that had no frame
            // here.
            UInt32 lastIdx = blockIdx;
            int index = 0;
            // Each frame is header, type, version, a two-byte payload length, the payload, a
            // checksum byte and then a four-byte block index, which makes payload length plus 10
            // bytes in all.
            while ((index = Array.IndexOf(data, Header, index)) != -1)
            {
                // Stop when fewer than the 10 fixed bytes remain from this header, so the length
                // read below stays inside the array.
                if (data.Length - 10 < index) break;

                UInt16 dataLength = BitConverter.ToUInt16(data, index + 3);

                // Stop if the whole frame, payload included, would run past the end of data.
                if (data.Length - 10 - dataLength < index) break;

                // The checksum covers the bytes from the header through the checksum byte, which
                // is payload length plus 6 bytes.
                if (calChecksum(data, index, dataLength + 6) == CheckSum)
                {
                    blockIdx = (BitConverter.ToUInt32(data, index + dataLength + 6));

                    lastIdx++;

                    byte blockType = data[index + 1];
                    byte blockVersion = data[index + 2];
                    // Unlock and lock frames need a session to attach to, so any non-power-on
                    // frame that comes before the first power-on is counted and dropped.
                    if (lastPowerOn == null && blockType != 0x00)
                    {
                        ignoreLogInfoBeforeFirstPowerOn++;
                    }
                    else
                    {
                        Byte[] blockData = new byte[dataLength];
                        Array.Copy(data, index + 5, blockData, 0, dataLength);

                        switch (blockType)
                        {
                            case 0x00:
                                LogInfoPowerOn logInfoPowerOn = new LogInfoPowerOn(blockVersion, blockData);
                                if (lastPowerOn != null)
                                {

                                    // The previous session ends where this one begins; it is kept
                                    // only if it recorded at least one flight and is dropped
                                    // otherwise.
                                    lastPowerOn.SetEndAddrByNextBegin(logInfoPowerOn.BlockIndex);

                                    if (lastPowerOn.FlightCount != 0)
                                    {
                                        lstLogInfoPowerOn.Add(lastPowerOn);
                                    }

                                }
                                // The new session stays open and is added to the list only when a
                                // later power-on frame closes it.
                                lastPowerOn = logInfoPowerOn;
                                break;

                            case 0x01:
                                lastPowerOn.AddFlightUnlock(new Struct.LogInfoUnlock(blockData));
                                break;

                            case 0x02:
                                lastPowerOn.SetFlightLock(new Struct.LogInfoLock(blockData));
                                break;

                            default:
                                Log.ToConsole(LogMsgType.Error, "Find Other Type.");
                                break;
                        }

                    }
                    // Skip the whole frame, including its trailing block index.
                    index += (dataLength + 10);
                }
                else
                {
                    Log.ToConsole(LogMsgType.Error, "Checksum Error");
                    // A header byte that fails the checksum may be payload data, so the scan moves
                    // on by one byte only.
                    index++;
                }

            }
            // Example: starting at block index 0, accepting 3 frames whose last one carries index
            // 5 gives 5 - 3 = 2.
            ignoreLogInfoWithNoData = (int)(BlockIdx - lastIdx);


            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(null));
            }

            return (blockIdx);
        }

       

        public void Clear()
        {
            // Drops the open session and all stored sessions; the block index, address range and
            // both skip counters are left as they are.
            lastPowerOn = null;
            lstLogInfoPowerOn = new List<LogInfoPowerOn>();

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(null));
            }
        }

        #endregion


        /// <summary>
        /// XORs count bytes from startIndex. XOR undoes itself, so if a frame's last byte is the
        /// XOR of all its other bytes with 0x21, the whole frame XORs to 0x21.
        /// </summary>
        internal static byte calChecksum(System.Collections.Generic.IList<byte> data, int startIndex, int count)
        {
            byte checkSum = 0;
            for (int i = startIndex; i < startIndex + count; i++)
            {
                checkSum ^= data[i];
            }
            return checkSum;
        }

       
        /// <summary>
        /// Builds one power-on frame followed by one frame per flight. These frames use the parsed
        /// layout up to the checksum byte, but carry no trailing block index and use type bytes
        /// 0xc0 and 0xc1.
        /// </summary>
        public List<byte> GetBytes(LogInfoPowerOn logInfoPowerOn)
        {
            List<byte> bytes = new List<byte>();
            List<byte> payload;
            // LogInfoPowerOn
            payload = logInfoPowerOn.GetBytes();

            // Appends the session length in blocks, counted inclusively from its begin index to
            // its end index, as four bytes.
            payload.AddRange(BitConverter.GetBytes(LinearDistance(logInfoPowerOn.BlockIndex, logInfoPowerOn.EndBlockIndex)));

            List<byte> record = new List<byte>();
            record.Add(Header);
            record.Add(0xc0);
            record.Add(logInfoPowerOn.Version);
            record.AddRange(BitConverter.GetBytes((ushort)payload.Count));
            record.AddRange(payload);
            record.Add(CheckSum);
            // The placeholder 0x21 is already in the record, so the XOR over the whole record
            // gives the byte that makes the full frame XOR to CheckSum.
            record[record.Count - 1] = calChecksum(record, 0, record.Count);
            bytes.AddRange(record);

            // LogInfoFlight
            foreach (Struct.LogInfoFlight logInfoFlight in logInfoPowerOn.LstLogInfoFlight)
            {
                payload = logInfoFlight.LogInfoFlightUnlock.GetBytes();

                // Offsets are zero-based block distances from the power-on block, so the inclusive
                // count from LinearDistance is reduced by one.
                payload.AddRange(BitConverter.GetBytes(LinearDistance(logInfoPowerOn.BlockIndex, logInfoFlight.LogInfoFlightUnlock.BlockIndex) - 1));

                payload.AddRange(BitConverter.GetBytes(LinearDistance(logInfoPowerOn.BlockIndex, logInfoFlight.LogInfoFlightLock.BlockIndex) - 1));

                // bytes already holds a copy, so record can be reused.
                record.Clear();
                record.Add(Header);
                record.Add(0xc1);
                record.Add(logInfoPowerOn.Version);
                record.AddRange(BitConverter.GetBytes((ushort)payload.Count));
                record.AddRange(payload);
                record.Add(CheckSum);
                record[record.Count - 1] = calChecksum(record, 0, record.Count);
                bytes.AddRange(record);
            }
            return bytes;
        }
        public override string ToString()
        {
            // One summary line, then one tab-separated line per stored session, numbered from
            // zero.
            string ans = GetType().Name + '@' + "LogInfoPowerOn Count : " + lstLogInfoPowerOn.Count + ", "
                + "IgnoreLogInfoBeforeFirstPowerOn : " + IgnoreLogInfoBeforeFirstPowerOn + ", "
                + "IgnoreLogInfoWithNoData : " + IgnoreLogInfoWithNoData;
            for (int i = 0; i < lstLogInfoPowerOn.Count; i++)
            {
                ans += "\n" + i + "\t" + lstLogInfoPowerOn[i];
            }

            return ans;
        }
    }
}
