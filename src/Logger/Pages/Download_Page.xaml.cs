/*
 * Lists the power-on log sessions read from the connected device and downloads them, either one at
 * a time or as a batch. A single download runs LogDownload.DownloadLog on a new thread and binds
 * the progress overlay, bar and text to that LogDownload. When it finishes, the download is stored
 * in Global.Informations and the main view moves to page 2. A batch download first asks for a save
 * path, then builds one LogDownload per selected session and runs them as a chain. Each stop
 * callback advances Idx, rebinds the overlay to the next download and starts it, then writes the
 * finished session's GPS raw data to its own .rt27 file. The batch fields are shared between the
 * click handler and that callback, and starting a new batch replaces them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Norremex.Logger.Struct;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Norremex.Converters;
using Microsoft.Win32;
using System.IO;
using System.Data;
using FloatingBox = Norremex.Controls.FloatingBox;

namespace Norremex.Logger.Pages
{
    /// <summary>
    /// Download_Page.xaml 的互動邏輯
    /// </summary>
    public partial class Download_Page : Page
    {
        private Page[] pgSetup;
        /// <summary>
        /// Downloads of the current batch, in the order of lbLogInfo.SelectedItems. The array is
        /// replaced each time a batch starts.
        /// </summary>
        private LogDownload[] BatchLogDownload;
        /// <summary>
        /// Index into BatchLogDownload of the download now running. It is set to 0 at batch start
        /// and advanced only by OnBatchLogDownloadStopListener.
        /// </summary>
        private int Idx;
        /// <summary>
        /// Directory and base name taken from the save dialog; every output file of the batch is
        /// named from these two.
        /// </summary>
        private string folder;
        private string preName;

        public Download_Page()
        {
            this.InitializeComponent();

            // Both handlers keep the last list item selected and scrolled into view: one when the
            // list is resized, the other when its current item changes.
            lbLogInfo.SizeChanged += new SizeChangedEventHandler(lbLogInfo_SizeChanged);
            lbLogInfo.Items.CurrentChanged += Items_CurrentChanged;

            Global.setBinding(txtSerialDevice, TextBlock.TextProperty, Global.Informations, "SelectedSerialDevice.Describe", BindingMode.OneWay);
            Global.setBinding(lstAutoConnect, Selector.SelectedValueProperty, Global.Informations, "AutoConnect", BindingMode.TwoWay, new EqualConverter(true, 1d, 0d));

            // The download button's IsEnabled follows lbLogInfo.SelectedIndex through an
            // EqualConverter built around -1, the index a list box reports when nothing is
            // selected.
            Binding bindSelectedIndex = new Binding("SelectedIndex");       // 每選幾個才啟動download
            bindSelectedIndex.ElementName = "lbLogInfo";
            bindSelectedIndex.Converter = new EqualConverter(-1, false, true);
            btnDownload.SetBinding(UIElement.IsEnabledProperty, bindSelectedIndex);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Download_Page Loaded");
        }

        private void btnDisconnect_Click(object sender, RoutedEventArgs e)
        {
            Global.Config.Main_PageNo = Pages.PageNo.PageConnect;
        }
        
        private void Items_CurrentChanged(object sender, EventArgs e)
        {
            Log.ToConsole(LogMsgType.Outgoing, "Items_CurrentChanged  Items_CurrentChanged  Items_CurrentChanged  Items_CurrentChanged ");

            // This guard is needed because on an empty list Count - 1 is -1, and Items[-1] would
            // throw.
            if (!lbLogInfo.Items.IsEmpty)
            {
                lbLogInfo.SelectedIndex = lbLogInfo.Items.Count - 1;
                lbLogInfo.ScrollIntoView(lbLogInfo.Items[lbLogInfo.Items.Count - 1]);
            }
        }

        private void lbLogInfo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Outgoing, "lbLogInfo_SizeChanged  lbLogInfo_SizeChanged  lbLogInfo_SizeChanged  lbLogInfo_SizeChanged");

            if (!lbLogInfo.Items.IsEmpty)
            {
                lbLogInfo.SelectedIndex = lbLogInfo.Items.Count - 1;
                lbLogInfo.ScrollIntoView(lbLogInfo.Items[lbLogInfo.Items.Count - 1]);
            }
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // The selected index is also checked against the power-on list, so a selection outside
            // LstLogInfoPowerOn does nothing.
            if (lbLogInfo.SelectedIndex < 0 || lbLogInfo.SelectedIndex >= Global.Informations.LogInfo.LstLogInfoPowerOn.Count)
            {
                return;
            }

            LogDownload logDownload = new LogDownload((LogInfoPowerOn)lbLogInfo.SelectedItem);
            logDownload.OnLogDownloadStopListener = new LogDownload.OnLogDownloadStopDelegateDefine(OnLogDownloadStopListener);
            // The overlay, bar and text are bound to this LogDownload's State, StatePercent and
            // StateText, so they show its progress while it runs on the worker thread started
            // below.
            Global.setBinding(fbInLogLinking, FloatingBox.IsOpenProperty, logDownload, "State",
                new EqualConverter(RunningInfo.StateCode.Running, true, false));
            Global.setBinding(barUpdating, ProgressBar.ValueProperty, logDownload, "StatePercent", BindingMode.OneWay);
            Global.setBinding(txtLogLinkingState, TextBlock.TextProperty, logDownload, "StateText");

            // The download runs on a separate thread so the page is not blocked; its result comes
            // back through OnLogDownloadStopListener.
            new Thread(logDownload.DownloadLog).Start();
        }

        private void OnLogDownloadStopListener(LogDownload logDownload, RunningInfo.StateCode state)
        {
            if (state == RunningInfo.StateCode.Finish)
            {
                // An empty download is reported but not stored, and the main page is left
                // unchanged.
                if (logDownload.LogCount == 0)
                {
                    Additional_Page.ShowMessage("Download complete", "Empty Log", "OK");
                    return;
                }

                Global.Informations.LogDownload = logDownload;

                // The size is shown in whole kilobytes by integer division; for example, a
                // LogCount of 3000 shows as 2 KB.
                Additional_Page.ShowMessage("Download complete", string.Concat(logDownload.LogCount / 1024, " KB, ", logDownload.CamTriggCount, " 筆照相點"), "Next");

                Global.Config.Main_PageNo = 2;

            }
            else if (state == RunningInfo.StateCode.Failed)
            {
                string str;
                // Each known error code maps to its own message, and any other code falls through
                // to Unknown Error.
                switch (logDownload.Error)
                {
                    case LogDownload.ErrorCode.FileDiscont:
                        str = "Selected files are not continous.";
                        break;

                    case LogDownload.ErrorCode.LogReadErr:
                        str = "Error occurred when loading log.";
                        break;

                    case LogDownload.ErrorCode.LogDecodeErr:
                        str = "Error occurred when analyzing log.";
                        break;

                    default:
                        str = "Unknown Error.";
                        break;
                }

                Additional_Page.ShowMessage(str, "", "OK");
            }
        }

        private void btnBatchDownload_Click(object sender, RoutedEventArgs e)
        {
            // This range check looks only at the primary selected index, while the batch itself
            // uses every item in SelectedItems.
            if (lbLogInfo.SelectedIndex < 0 || lbLogInfo.SelectedIndex >= Global.Informations.LogInfo.LstLogInfoPowerOn.Count)
            {
                return;
            }

            SaveFileDialog saveLogDialog = new SaveFileDialog();
            saveLogDialog.Filter = "rt27 File|*.rt27";
            if (saveLogDialog.ShowDialog() == true)
            {
                folder = Path.GetDirectoryName(saveLogDialog.FileName);
                // The base name is the chosen file name without its last extension; for example,
                // trip.rt27 becomes trip.
                preName = saveLogDialog.SafeFileName.Substring(0, saveLogDialog.SafeFileName.LastIndexOf("."));
                Log.ToConsole(LogMsgType.Normal, "指定儲存目錄：" + folder + "  預載檔名：" + preName);

                BatchLogDownload = new LogDownload[lbLogInfo.SelectedItems.Count];
                // Every download in the batch reports to OnBatchLogDownloadStopListener, which
                // starts the next one, so the downloads run in sequence rather than together.
                for (int i = 0; i < lbLogInfo.SelectedItems.Count; i++)
                {
                    BatchLogDownload[i] = new LogDownload((LogInfoPowerOn)lbLogInfo.SelectedItems[i]);
                    BatchLogDownload[i].OnLogDownloadStopListener = new LogDownload.OnLogDownloadStopDelegateDefine(OnBatchLogDownloadStopListener);
                }

                Idx = 0;
                // Only the first download is bound and started here; each later one is started
                // from the stop callback of the one before it.
                Global.setBinding(fbInLogLinking, FloatingBox.IsOpenProperty, BatchLogDownload[Idx], "State",
                    new EqualConverter(RunningInfo.StateCode.Running, true, false));
                Global.setBinding(barUpdating, ProgressBar.ValueProperty, BatchLogDownload[Idx], "StatePercent", BindingMode.OneWay);
                Global.setBinding(txtLogLinkingState, TextBlock.TextProperty, BatchLogDownload[Idx], "StateText");

                new Thread(BatchLogDownload[Idx].DownloadLog).Start();
            }
        }

        private void OnBatchLogDownloadStopListener(LogDownload logDownload, RunningInfo.StateCode state)
        {
            if (state == RunningInfo.StateCode.Finish)
            {
                // An empty session is reported and the batch goes on with the next one; it has
                // no rows, so it writes no file. A Failed state below stops the chain.
                if (logDownload.LogCount == 0)
                {
                    Additional_Page.ShowMessage("Download complete", "Empty Log", "OK");
                }

                // The next download is started before this session's file is written below, so the
                // file write runs while the next transfer is already under way.
                Idx++;
                if (Idx < BatchLogDownload.Length)
                {
                    // Rebinding moves the overlay, bar and text from the finished download to the
                    // next one; without it they would keep showing the finished state.
                    Global.setBinding(fbInLogLinking, FloatingBox.IsOpenProperty, BatchLogDownload[Idx], "State",
                        new EqualConverter(RunningInfo.StateCode.Running, true, false));
                    Global.setBinding(barUpdating, ProgressBar.ValueProperty, BatchLogDownload[Idx], "StatePercent", BindingMode.OneWay);
                    Global.setBinding(txtLogLinkingState, TextBlock.TextProperty, BatchLogDownload[Idx], "StateText");

                    new Thread(BatchLogDownload[Idx].DownloadLog).Start();
                }

                // Only GPS raw data rows go into the file. Their RawData blocks are written
                // back to back in table order, with no separator or header. A session with no such
                // rows produces no file.
                DataRow[] rows = logDownload.LogTable.Select("LogType = " + (byte)LogType.GPSRawData);
                // The path is folder\preName_<GPS time as yyyyMMdd_HHmmss>.rt27, for example
                // trip_<time>.rt27. FileMode.Create replaces any existing file with that name.
                if (rows.Length > 0)
                {
                    using FileStream file = File.Open(folder + "\\" + preName + "_" + logDownload.LogInfoPowerOn.GPSTime.ToString("yyyyMMdd_HHmmss") + ".rt27", FileMode.Create, FileAccess.ReadWrite);
                    using BinaryWriter binaryWrite = new BinaryWriter(file);
                    foreach (DataRow row in rows)
                        binaryWrite.Write((byte[])row["RawData"]);
                    binaryWrite.Close();
                }
            }
            else if (state == RunningInfo.StateCode.Failed)
            {
                string str;
                // These are the same messages as for a single download. Idx is not advanced here,
                // so the remaining entries of BatchLogDownload are never started.
                switch (logDownload.Error)
                {
                    case LogDownload.ErrorCode.FileDiscont:
                        str = "Selected files are not continous.";
                        break;

                    case LogDownload.ErrorCode.LogReadErr:
                        str = "Error occurred when loading log.";
                        break;

                    case LogDownload.ErrorCode.LogDecodeErr:
                        str = "Error occurred when analyzing log.";
                        break;

                    default:
                        str = "Unknown Error.";
                        break;
                }

                Additional_Page.ShowMessage(str, "", "OK");
            }
        }
    }
}
