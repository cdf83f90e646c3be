/*
 * Finds serial devices, opens a Communicator on the chosen port, checks the device's identity and
 * boot state, and moves the main view to the log page once the checks pass. In auto-connect mode,
 * a one-second DispatcherTimer searches and connects to the first device found on each tick until
 * Global.Config.OnConnected becomes true. loseConnected resets the connection state and closes the
 * port; it also restarts the search when auto-connect is on. It is handed to the Communicator as
 * its lost-connection callback and is also called when a device is removed. Connection state is
 * shared through Global.Config, Global.Informations and Global.commProcess.
 */
using Norremex.Communication;
using Norremex.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Logger.Pages
{
    /// <summary>
    /// Connect_Page.xaml 的互動邏輯
    /// </summary>
    public partial class Connect_Page : Page
    {

        /// <summary>
        /// Communicator for the current port; null when no port is held. Connect creates it, and
        /// loseConnected closes it and sets it back to null.
        /// </summary>
        private Communicator comm;
        private System.Windows.Threading.DispatcherTimer SearchDeviceTimer;

        public Connect_Page()
        {
            InitializeComponent();
            SearchDeviceTimer = new System.Windows.Threading.DispatcherTimer();
            // One-second period (1000 ms) between auto-connect attempts.
            SearchDeviceTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            SearchDeviceTimer.Tick += SearchDeviceTimer_Tick;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "Start @Connect_Page.Page_Loaded");

            Global.Informations.Page = Norremex.Logger.Pages.Pages.PageNo.PageConnect;

            /*Binding*/
            #region bindings
            Global.setBinding(
                lstAutoConnect,
                UniformListBox.SelectedValueProperty,
                Global.Informations,
                "AutoConnect",
                mode: System.Windows.Data.BindingMode.TwoWay,
                converter: new Norremex.Converters.EqualConverter(true, 1.0, 0.0)
            );
            
            // Two-way binding, so both the user's pick and the timer's assignment to
            // SelectedSerialDevice show up in the combo box.
            Global.setBinding(
                cmbSerialDevice,
                System.Windows.Controls.Primitives.Selector.SelectedItemProperty,
                Global.Informations,
                "SelectedSerialDevice",
                mode: System.Windows.Data.BindingMode.TwoWay
            );
            // The combo box is hidden when AutoConnect is true, because the timer chooses the
            // device in that mode.
            Global.setBinding(
                cmbSerialDevice,
                VisibilityProperty,
                Global.Informations,
                "AutoConnect",
                mode: System.Windows.Data.BindingMode.OneWay,
                converter: new Norremex.Converters.EqualConverter(true, Visibility.Hidden, Visibility.Visible)
            );
            // ReverseConverter inverts OnConnected, so the port cannot be changed while connected.
            Global.setBinding(
                cmbSerialDevice,
                IsEnabledProperty,
                Global.Config,
                "OnConnected",
                mode: System.Windows.Data.BindingMode.OneWay,
                converter: new Norremex.Converters.ReverseConverter()
            );

            // The connect button's enabled state depends on whether a device has been selected.
            Global.setBinding(
                tgbConnect,
                IsEnabledProperty,
                Global.Informations,
                "SelectedSerialDevice",
                mode: System.Windows.Data.BindingMode.OneWay,
                converter: new Norremex.Converters.IsNullConverter(false, true)
            );
            Global.setBinding(
                tgbConnect,
                VisibilityProperty,
                Global.Informations,
                "AutoConnect",
                mode: System.Windows.Data.BindingMode.OneWay,
                converter: new Norremex.Converters.EqualConverter(true, Visibility.Hidden, Visibility.Visible)
            );
            
            // The searching panel needs both inputs: "not connected" (OnConnected reversed) and
            // AutoConnect. ANDConverter combines them, and EqualConverter maps true to Visible and
            // anything else to Collapsed.
            var binding = new System.Windows.Data.MultiBinding
            {
                Converter = new Norremex.Converters.MultiValueConverterGroup(
                    new Norremex.Converters.ANDConverter(),
                    new List<System.Windows.Data.IValueConverter>
                    {
                        new Norremex.Converters.EqualConverter(
                            true, Visibility.Visible, Visibility.Collapsed
                        )
                    }
                )
            };
            binding.Bindings.Add(
                new System.Windows.Data.Binding("OnConnected")
                {
                    Source = Global.Config,
                    Mode = System.Windows.Data.BindingMode.OneWay,
                    Converter = new Norremex.Converters.ReverseConverter()
                }
            );
            binding.Bindings.Add(
                new System.Windows.Data.Binding("AutoConnect")
                {
                    Source = Global.Informations,
                    Mode = System.Windows.Data.BindingMode.OneWay
                }
            );
            pnlSearching.SetBinding(VisibilityProperty, binding);
            #endregion
            
            // Runs on every load to reset any earlier connection and to start the timer if
            // auto-connect is already on.
            loseConnected();
            Log.ToConsole(LogMsgType.Normal, "End @Connect_Page.Page_Loaded");
        }

        #region Search
        /// <summary>
        /// Each tick searches the USB IDs in Global.Informations.UsbID and selects the first device
        /// in the list. It tries to connect and stops the timer only after a successful connection,
        /// so a failed attempt is retried on the next tick.
        /// </summary>
        public void SearchDeviceTimer_Tick(object sender, EventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "搜尋計時器觸發 @SearchDeviceTimer_Tick");
            // When already connected, the tick returns without searching; the timer itself stays
            // enabled.
            if (Global.Config.OnConnected)
			{
                Log.ToConsole(LogMsgType.Incoming, "已連線，跳出計時器 @SearchDeviceTimer_Tick");
                return;
            }
            SearchDevice(
                Global.Informations.UsbID
            );
            if (Global.Informations.SerialDevices.Count == 0)
			{
                Log.ToConsole(LogMsgType.Warning, "沒有搜尋到裝置");
                return;
            }
            // Only the first listed device is tried on each tick.
            Global.Informations.SelectedSerialDevice = Global.Informations.SerialDevices[0];
            Connect();
            if (Global.Config.OnConnected)
			{
                Log.ToConsole(LogMsgType.Incoming, "搜尋到裝置並連接成功");
                SearchDeviceTimer.Stop();
            }
        }
        private void SearchTimerStart()
        {
            Log.ToConsole(LogMsgType.Normal, "啟動搜尋裝置時序程序 @SearchTimerStart");
            if (Global.Config.OnConnected)
			{
                Log.ToConsole(LogMsgType.Normal, "偵測到已連線，終止程序 @SearchTimerStart");
                return;
            }
            // Returns when the timer is already running, so repeated calls do not restart it.
            if (SearchDeviceTimer.IsEnabled)
            {
                return;
            }
            SearchDeviceTimer.Start();
        }
        private void SearchTimerStop()
        {
            SearchDeviceTimer.Stop();
        }
        #endregion

        #region Connect
        /// <summary>
        /// Used as the Communicator's lost-connection callback, by DeviceRemove, and on page load,
        /// so it must work whether or not a connection exists.
        /// </summary>
        public void loseConnected()
        {
            Log.ToConsole(LogMsgType.Normal, "@loseConnected");

            // The additional frame is collapsed only when a live connection is being dropped.
            if (Global.Config.OnConnected)
			{
                Global.Config.AdditionalFrameVisibility = Visibility.Collapsed;
                Global.Config.OnConnected = false;
            }
            if (comm != null)
			{
                // 關掉 COM 埠
                comm.Close();
                // Cleared so that the null check above skips closing on the next call.
                comm = null;
            }

            // 返回主頁面
            Global.Config.Main_PageNo = Pages.PageNo.PageConnect;
            Global.Informations.Clear();
           

            // In auto-connect mode, losing the device goes straight back to searching.
            if (Global.Informations.AutoConnect)
			{
                SearchTimerStart();
            }
        }
        /// <summary>
        /// Returns early if already connected. Otherwise it opens the selected port, builds
        /// Global.commProcess on it, and sets OnConnected from the result of InformationVerify. A
        /// failed open or failed verification leaves OnConnected false.
        /// </summary>
        private void Connect()
        {
            Log.ToConsole(LogMsgType.Normal, "開啟com 並驗證資料 @connect");

            if (Global.Config.OnConnected)
			{
                Log.ToConsole(LogMsgType.Error, "原本就連線了: Global.Config.OnConnected = true");
                return;
			}
            
            // Initial communicator
            comm = new Communicator(
                Global.Informations.SelectedSerialDevice.PortName,
                new Communicator.CommunicatorDelegateDefine(loseConnected),
                DeviceRemove // 註冊拔除裝置 Event handler
            );

            // 開啟 COM 埠
            if (comm.Open() == false)
            {
                // The selected device was found, but its port could not be opened.
                Global.Config.OnConnected = false;
                Log.ToConsole(LogMsgType.Error, "有裝置卻無法開啟 COM Port");
                return;
            }

            // Create Global.commProcess
            Global.commProcess = new CommunicationProcess(comm);

            // 檢查裝置身分、是否在 Boot 內
            if (InformationVerify()) // 驗證資料
			{
                // OnConnected is set only after verification, which is also the condition that
                // stops the auto-connect timer.
                Global.Config.OnConnected = true;

                // 換頁(至主頁面)
                Global.Config.Main_PageNo = Pages.PageNo.PageLog;

                return;
            }
            // On failed verification the port is closed, but the comm field keeps its reference.
            Global.Config.OnConnected = false;
            if (comm != null)
                comm.Close();
        }

        /// <summary>
        /// Queries run in a fixed order: the device ID first, then the boot state, then the
        /// state-specific queries. Each query goes through Global.commProcess, so Connect must
        /// create it before calling this method.
        /// </summary>
        public bool InformationVerify()
        {
            Log.ToConsole(LogMsgType.Normal, "驗證資料 @InformationVerify");
            /* 順序不能亂改, 先判斷裝置識別碼*/
            byte devID = Global.commProcess.AskDeviceID();
            // A device ID of 0x00 counts as no valid device.
            if (devID == 0x00)
            {
                return false;
            }
            Global.Informations.DeviceID = devID;
            // Also stored in the static Communicator.DeviceID, so the value is shared by every
            // Communicator.
            Communicator.DeviceID = devID;

            // 檢查裝置身分、是否在 Boot 內
            BootState state = Global.commProcess.AskBootState();
            switch (state)
            {
                // In Boot state a reset to Application is sent. The method returns true only when
                // SendReset returns false; null or true both give false.
                case BootState.Boot:
                    bool? reset = Global.commProcess.SendReset(BootState.Application);
                    if (reset == null)
                        return false;
                    if (reset == true)
                        return false;
                    return true;
                // In Application state, four queries must each succeed in turn: version, system
                // info, log address range and log info. The first failure skips the rest and falls
                // through to return false.
                case BootState.Application:
                    if (Global.commProcess.AskVersion())
                        if (Global.commProcess.AskSystemInfo() == true)
                            if (Global.commProcess.AskLogAddrRange() == true)
                                if (Global.commProcess.AskLogInfo() == true)
                                    return true;
                    break;
                // Any other boot state fails verification.
                default:
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Returns null if the version query fails. Otherwise it compares the first two elements of
        /// SwVersion and FwVersion. For example, Sw {1,2} and Fw {1,2} gives true, while Sw {1,2}
        /// and Fw {1,3} gives false.
        /// </summary>
        public bool? checkFWVersion() // 檢查目前控制器韌體 是否為該 Apps 可使用之版本
        {
            Log.ToConsole(LogMsgType.Normal, "檢查版本 @checkFWVersion");

            if (Global.commProcess.AskVersion() == false)
                return null;
            if (Global.Informations.SwVersion[0] == Global.Informations.FwVersion[0]
                && Global.Informations.SwVersion[1] == Global.Informations.FwVersion[1])
                return true;
            Log.ToConsole(LogMsgType.Warning, "版本不符");
            return false;
        }
        #endregion

        #region SearchDevice
        /// <summary>
        /// Merges the fresh scan into the current list. Entries still present keep their order, new
        /// ones are appended, and vanished ones are removed. For example, last [A,B] and found
        /// [B,C] gives a copy [A,B], then C is added for [A,B,C], then A is removed for [B,C].
        /// Matching uses Contains, so it relies on SerialDevice equality.
        /// </summary>
        private void SearchDevice(string[] deviceIDs)
        {
            Log.ToConsole(LogMsgType.Normal, "搜尋裝置 @SearchDevice");
            List<SerialDevice> lastSerialDevices = Global.Informations.SerialDevices;
            List<SerialDevice> nowSerialDevices = new List<SerialDevice>(lastSerialDevices);
            SerialDevice[] sds = Communicator.findSerialDevices(deviceIDs); // COM port
            foreach (SerialDevice sd in sds)
                if (!nowSerialDevices.Contains(sd))
                    nowSerialDevices.Add(sd);
            foreach (SerialDevice sd in lastSerialDevices)
                if (!sds.Contains(sd))
                    nowSerialDevices.Remove(sd);
            Global.Informations.SerialDevices = nowSerialDevices;
        }
        #endregion

        #region Event Handler

        /** 主頁面下拉列表控制項，每次按下會搜尋後填入控制項 */
        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Called with a single empty ID string, unlike the timer, which passes
            // Global.Informations.UsbID.
            SearchDevice(new string[] { "" });
        }
        /** 當裝置被拔除，將會呼叫此函式 */
        public void DeviceRemove(object sender, System.Management.EventArrivedEventArgs e)
        {
            // Registered with the Communicator in Connect as its device-removal handler.
            Log.ToConsole(LogMsgType.Warning, "偵測到拔除裝置...");
            loseConnected();
        }

        /** 按下按鈕將執行此函式，連接設備 */
        private void tgbConnect_Checked(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "連線按鈕被按下 @tgbConnect_Checked");
            // Connects to whatever device the combo box has selected.
            Connect();
        }

        /** UniformListBox 狀態改變時，將會呼叫此函式，啟動或者停止計時器程序 */
        private void lstAutoConnect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Error, "Global.Informations.AutoConnect: " + Global.Informations.AutoConnect);
            if (Global.Informations.AutoConnect)
            {
                SearchTimerStart();
                return;
            }
            // Turning auto-connect off only stops the timer; it does not drop an existing
            // connection.
            SearchDeviceTimer.Stop();
        }
        #endregion

        
    }
}
