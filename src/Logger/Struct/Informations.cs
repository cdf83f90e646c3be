/*
 * Holds the device and session data that the UI binds to through INotifyPropertyChanged. Only the
 * SerialDevices, SelectedSerialDevice, AutoConnect and FwVersion setters raise PropertyChanged.
 * SwVersion, LogDownload and SystemInfo can be set silently, and the public fields DeviceID, Page
 * and SourceID cannot notify at all. LogInfo and SystemInfo are created in the constructor;
 * LogDownload stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Norremex.Communication;

namespace Norremex.Logger.Struct
{
    /// <summary>
    /// Informations to User
    /// </summary>
    public class Informations : INotifyPropertyChanged
    {
        #region private data
        private List<SerialDevice> serialDevices = new List<SerialDevice>();
        private bool autoConnect = true;
        /// <summary>
        /// Verbatim string, so both backslashes are kept as two literal characters.
        /// </summary>
        private string[] usbID = { @"USB\\VID_2A74&PID_47" };
        #endregion

        #region public data
        public byte DeviceID;
        public byte Page;

        /// <summary>
        /// Readonly, so these byte values are fixed once the object is built.
        /// </summary>
        public readonly byte Header = (byte)'?', Checksum = (byte)'G';

        private int[] _SwVersion = { 1, 0, 42 };
        /// <summary>
        /// Starts as three zeros until the FwVersion setter replaces the array.
        /// </summary>
        private int[] _FwVersion = new int[3];

        public byte SourceID = 0x01;

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region SerialDevice
        public List<SerialDevice> SerialDevices
        {
            get { return serialDevices; }
            set
            {
                serialDevices = value;
                // Only replacing the whole list notifies; adding to or removing from the existing
                // List<T> raises no event, so bound views will not update.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SerialDevices"));
            }
        }

        private SerialDevice selectedSerialDevice;
        public SerialDevice SelectedSerialDevice
        {
            get { return selectedSerialDevice; }
            set
            {
                selectedSerialDevice = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SelectedSerialDevice"));
            }
        }
        #endregion

        #region AutoConnect
        public bool AutoConnect
        {
            get { return autoConnect; }
            set
            {
                autoConnect = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AutoConnect"));
            }
        }
        #endregion

        #region USB_ID
        public string[] UsbID
        {
            get { return usbID; }
        }

        #endregion

        #region Version
        public int[] SwVersion
        {
            get { return _SwVersion; }
            set
            {
                _SwVersion = value;
            }
        }

        public int[] FwVersion
        {
            get { return _FwVersion; }
            set
            {
                _FwVersion = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FwVersion"));
            }
        }

        #endregion

        #region LogInfo

        /// <summary>
        /// Readonly with no setter, so bindings to LogInfo always point at the one instance made in
        /// the constructor.
        /// </summary>
        private readonly LogInfo logInfo;

        public LogInfo LogInfo
        {
            get { return logInfo; }
        }
        #endregion

        #region LogDownload

        /// <summary>
        /// Null until assigned, because the constructor does not create it.
        /// </summary>
        private LogDownload logDownload;

        public LogDownload LogDownload
        {
            get { return logDownload; }
            set
            {
                logDownload = value;
            }
        }
        #endregion

        #region SystemInfo

        private SystemInfo systemInfo;

        public SystemInfo SystemInfo
        {
            get { return systemInfo; }
            set
            {
                systemInfo = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Informations()
        {
            logInfo = new LogInfo();
            systemInfo = new SystemInfo();
        }
        #endregion
        #region Methodes
        /// <summary>
        /// Reset all value to zero
        /// </summary>
        public void Clear()
        {
            // Only LogInfo is reset; versions, devices, IDs and the other sub-objects keep their
            // values.
            logInfo.Clear();
            
        }
        #endregion
    }
}
