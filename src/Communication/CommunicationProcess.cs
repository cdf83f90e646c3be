/*
 * Wraps a Communicator with one method per device request. Each method sends a Command, with an
 * optional payload, through comm.CMD and then checks the reply's length and status byte. Methods
 * returning bool? keep "no or malformed reply" (null) apart from "device refused" (false), while
 * plain bool methods fold both into false. Some replies are not returned but stored in
 * Global.Informations: firmware version, log entries, log address range and system info.
 * Multi-byte payloads and replies go through BitConverter, so they use the machine's byte order.
 */
using Norremex.General;
using Norremex.Logger.Struct;
using System;
using System.Collections.Generic;
using System.Text;

namespace Norremex.Communication
{
    internal class CommunicationProcess
    {
        /// <summary>
        /// Callback signature that the second constructor can store in DelegateObj.
        /// </summary>
        public delegate void DelegateDefine();
        /// <summary>
        /// Set by the second constructor and left null by the first.
        /// </summary>
        public DelegateDefine DelegateObj;

        /// <summary>
        /// The shared connection every request goes through; this class does not create it, only
        /// closes it in Finally and after a successful reset.
        /// </summary>
        Communicator comm;
        public CommunicationProcess(Communicator comm)
        {
            this.comm = comm;
        }

        public CommunicationProcess(Communicator comm, DelegateDefine DelegateObj)
        {
            this.comm = comm;
            this.DelegateObj = DelegateObj;
        }

        /// <summary>
        /// Closes the wrapped communicator, so call it once the request sequence is finished.
        /// </summary>
        public void Finally()
        {
            comm.Close();
        }

        /// <summary>
        /// Returns 0 both when the reply is missing or not exactly one byte and when the device
        /// itself reports 0, so 0 cannot tell these cases apart.
        /// </summary>
        public byte AskDeviceID()
        {
            // Clears the static Communicator.DeviceID before the query is sent; it is not set from
            // the reply here.
            Communicator.DeviceID = 0;
            byte[] data = comm.CMD(Command.DeviceID);
            if (data == null || data.Length != 1)
            {
                return 0;
            }
            return data[0];
        }

        /// <summary>
        /// BootState.NULL stands for a missing or wrong-length reply; any other single byte is cast
        /// straight to BootState without a range check.
        /// </summary>
        public BootState AskBootState()
        {
            byte[] data = comm.CMD(Command.RequestBootState);
            if (data == null || data.Length != 1)
            {
                return BootState.NULL;
            }

            return (BootState)data[0];
        }

        /// <summary>
        /// Expects exactly 4 bytes and stores the version instead of returning it; false leaves the
        /// previous FwVersion untouched.
        /// </summary>
        public bool AskVersion()
        {
            byte[] data = comm.CMD(Command.CheckVersion);
            if (data == null || data.Length != 4)
            {
                return false;
            }
            // Bytes 3 and 2 become the first two parts, and bytes 0–1 read as a 16-bit value
            // become the third. Example on a little-endian machine: reply 10 00 05 02 gives {2, 5,
            // 16}, which ToVersionConverter shows as "2.5" or "2.5.16".
            Global.Informations.FwVersion = new int[] { data[3], data[2], BitConverter.ToInt16(data, 0) };
            return true;
        }

        /// <summary>
        /// Tri-state result: null for no or malformed reply, true when the device acknowledges with
        /// 1, false for any other status.
        /// </summary>
        public bool? SendReset(BootState bootState)
        {
            byte[] tData = new byte[] { (byte)bootState };

            byte[] rData = comm.CMD(Command.Reset, tData);

            if (rData == null || rData.Length != 1)
            {
                return null;
            }
            if (rData[0] == 1)
            {
                // After an acknowledged reset the connection is closed here, so the caller must
                // reopen the communicator before sending anything else.
                comm.Close();
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed for Reset To " + bootState + "; at Norremex.CommunicationProcess.SendReset");
                return false;
            }
        }

        /// <summary>
        /// Sends the size as 4 BitConverter bytes; a null reply returns false without logging,
        /// unlike a wrong length or a refused status.
        /// </summary>
        public bool SetBinarySize(int size)
        {
            byte[] data = comm.CMD(Command.SetBinarySize, BitConverter.GetBytes(size));
            if (data == null)
            {
                return false;
            }
            if (data.Length != 1)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + data.Length + " ; at Norremex.Logger.CommunicationProcess.SetBinarySize");
                return false;
            }

            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed to set Binary Size; at Norremex.Logger.CommunicationProcess.SetBinarySize");
                return false;
            }
        }

        /// <summary>
        /// Returns -1 when there is no reply or it is not two bytes long. Otherwise the two reply
        /// bytes are read as a signed 16-bit size.
        /// </summary>
        public Int16 AskPacketSize()
        {
            byte[] data = comm.CMD(Command.AskPacketSize);
            if (data == null)
            {
                return -1;
            }
            if (data.Length != 2)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + data.Length + " ; at Norremex.Logger.CommunicationProcess.AskPacketSize");
                return -1;
            }

            return BitConverter.ToInt16(data, 0);
        }

        /// <summary>
        /// Sends only the slice tdata[offset..offset+count) as the payload. The caller chooses the
        /// chunking, presumably in chunks of at most AskPacketSize, after SetBinarySize; each chunk
        /// needs its own status 1.
        /// </summary>
        public bool SendBinary(byte[] tdata, int offset, int count)
        {
            byte[] data = comm.CMD(Command.FirmwareBinary, tdata, offset, count);
            if (data == null)
            {
                return false;
            }
            if (data.Length != 1)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + data.Length + " ; at Norremex.Logger.CommunicationProcess.SendBinary");
                return false;
            }

            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed to send firmware birary data; at Norremex.Logger.CommunicationProcess.SendBinary");
                return false;
            }
        }


        /// <summary>
        /// Same tri-state pattern as SendReset: null means no usable reply, and false is logged.
        /// </summary>
        public bool? AskParameterError()
        {
            byte[] data = comm.CMD(Command.AskParameterError);
            if (data == null || data.Length != 1)
            {
                return null;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed for Ask Parameter Error; at Norremex.CommunicationProcess.AskParameterError");
                return false;
            }
        }

        public bool? SendFactoryReset()
        {
            byte[] data = comm.CMD(Command.FactoryReset);
            if (data == null || data.Length != 1)
            {
                return null;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed for Factory Reset; at Norremex.CommunicationProcess.SendFactoryReset");
                return false;
            }
        }

        /// <summary>
        /// Password goes out as 4 BitConverter bytes of the int.
        /// </summary>
        public bool? SetPassword(int password)
        {

            byte[] data = BitConverter.GetBytes(password);
            byte[] retdata = comm.CMD(Command.SetPassword, data);
            if (retdata == null || retdata.Length != 1)
            {
                return null;
            }
            if (retdata[0] == 1)
            {                
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed To SetPassword; at Norremex.CommunicationProcess.SetPassword");
                return false;
            }
        }

        /// <summary>
        /// Same encoding as SetPassword; true only when the device replies with status 1.
        /// </summary>
        public bool? CheckPassword(int password)
        {

            byte[] data = BitConverter.GetBytes(password);
            byte[] retdata = comm.CMD(Command.CheckPassword, data);
            if (retdata == null || retdata.Length != 1)
            {
                return null;
            }
            else if (retdata[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed To CheckPassword; at Norremex.CommunicationProcess.CheckPassword");
                return false;
            }
        }

        /// <summary>
        /// Generic command with a one-byte status reply. No reply, a reply of another length, or
        /// a status other than 1 (logged as an error code) returns false.
        /// </summary>
        public bool Update(Command command, byte[] tData)
        {
            // Any payload, including null, is passed unchanged to comm.CMD together with the
            // caller's command.
            byte[] data = comm.CMD(command, tData);
            if (data == null)
            {
                return false;
            }
            if (data.Length != 1)
            {
                Log.ToConsole(LogMsgType.Error, "Return Data Length Failed : " + data.Length + " ; at Norremex.CommunicationProcess.Update , Command : " + command);
                return false;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Error code = " + data[0] + ". at Norremex.CommunicationProcess.Update");
                return false;
            }
        }

        /// <summary>
        /// Tri-state result as in SendFactoryReset.
        /// </summary>
        public bool? sendBinding()
        {
            byte[] data = comm.CMD(Command.Binding);
            if (data == null || data.Length != 1)
            {
                return null;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed To sendBinding ; at Norremex.CommunicationProcess.sendBinding");
                return false;
            }
        }

        public bool? sendCustomFailSafe()
        {
            byte[] data = comm.CMD(Command.CustomFailSafe);
            if (data == null || data.Length != 1)
            {
                return null;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed To sendCustomFailSafe ; at Norremex.CommunicationProcess.sendCustomFailSafe");
                return false;
            }
        }
        /// <summary>
        /// Two-byte payload: the MotorTest value cast to a byte, then the motor number.
        /// </summary>
        public bool SendMotorTest(MotorTest motorTestState, byte motorNo)
        {
            byte[] tdata = new byte[] { (byte)motorTestState, motorNo };
            byte[] data = comm.CMD(Command.MotorTest, tdata);
            if (data == null || data.Length != 1)
            {
                return false;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed to SendMotorTest; at Norremex.Logger.CommunicationProcess.SendMotorTest");
                return false;
            }
        }

        /// <summary>
        /// The voltage is packed through Converter.FloatArrayToByteArray as a one-element float
        /// array.
        /// </summary>
        public bool SendVoltageCalibrate(float voltage)
        {

            byte[] tdata = Converter.FloatArrayToByteArray(new float[] { voltage });
            byte[] data = comm.CMD(Command.VoltageCalibrate, tdata);
            if (data == null || data.Length != 1)
            {
                return false;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed to SendVoltageCalibrate; at Norremex.Logger.CommunicationProcess.SendVoltageCalibrate");
                return false;
            }
        }

        public bool SendGyroCalibrate(Calibrate calibrate)
        {

            // One-byte payload holding the Calibrate value.
            byte[] tdata = new byte[] { (byte)calibrate };
            byte[] data = comm.CMD(Command.GyroBiasCalibrate, tdata);
            if (data == null || data.Length != 1)
            {
                return false;
            }
            if (data[0] == 1)
            {
                return true;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "Failed to SendVoltageCalibrate; at Norremex.Logger.CommunicationProcess.SendGyroCalibrate");
                return false;
            }
        }

        /// <summary>
        /// Pages through the device's log list. Each request carries a 4-byte start index, and the
        /// value returned by LogInfo.AddByParse plus one becomes the next start. For example, if
        /// AddByParse returns 9, the next request asks from 10. An empty reply ends the loop with
        /// true, and a null reply ends it with null. There is no other exit.
        /// </summary>
        public bool? AskLogInfo()
        {
            uint startIndex = 0;
            while (true)
            {
                byte[] data = comm.CMD(Command.GetLogInfo, BitConverter.GetBytes(startIndex));

                if (data == null)
                {
                    Log.ToConsole(LogMsgType.Error, "Failed for Ask LogInfo; at Norremex.CommunicationProcess.AskLogInfo");
                    return null;
                }
                if (data.Length == 0)
                {
                    return true;
                }
                startIndex = Global.Informations.LogInfo.AddByParse(data) + 1;

            }
        }

        /// <summary>
        /// Payload is 8 bytes: start address in bytes 0–3, end address in bytes 4–7. The raw reply
        /// is returned unchecked and may be null.
        /// </summary>
        public byte[] AskLogByAddr(uint StartAddr, uint EndAddr)
        {
            byte[] data = new byte[8];
            BitConverter.GetBytes(StartAddr).CopyTo(data, 0);
            BitConverter.GetBytes(EndAddr).CopyTo(data, 4);
            // Logging is switched off only for the data transfer and switched back on after it; if
            // CMD throws, it stays off.
            Log.LogState = false;
            byte[] logData = comm.CMD(Command.GetLogData, data);
            Log.LogState = true;

            return logData;
        }

        public bool? AskLogAddrRange()
        {
            byte[] data = comm.CMD(Command.GetLogAddrRange);
            // Needs exactly 8 bytes, which are read as two 32-bit addresses, start then end.
            if (data == null || data.Length !=8)
            {
                Log.ToConsole(LogMsgType.Error, "Failed for Ask Address Range; at Norremex.CommunicationProcess.AskLogAddrRange");
                return null;
            }

            Global.Informations.LogInfo.SetRange(BitConverter.ToUInt32(data, 0), BitConverter.ToUInt32(data, 4));
            // Writes both addresses to the console at Error level even on success.
            Log.ToConsole(LogMsgType.Error, BitConverter.ToUInt32(data, 0) + "   " + BitConverter.ToUInt32(data, 4) + "; at Norremex.CommunicationProcess.AskLogAddrRange");
            return true;
        }

        public bool? AskSystemInfo()
        {
            byte[] data = comm.CMD(Command.AskSystemInfo);
            // 38 is the sum of the SystemInfo field sizes: 4+4+4+4+8+2+4+4+4.
            if (data == null || data.Length != 38)
            {
                Log.ToConsole(LogMsgType.Error, "Failed for Ask System Info; at Norremex.CommunicationProcess.AskSystemInfo");
                return null;
            }
            // Returns whatever SystemInfo.Parse reports for the reply.
            return Global.Informations.SystemInfo.Parse(data);
        }     
    }
}
