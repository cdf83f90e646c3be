/*
 * Builds the application's main window and connects its frames to shared state in Global. The
 * constructor sets up the language helper and XML provider, enables logging, and creates three
 * pages. It then binds the status tooltip to the firmware version, the main frame's content to
 * Config.Main_PageNo through a SwitchConverter over those pages, and the side frame's visibility
 * to Config.AdditionalFrameVisibility. The remaining handlers run the custom title bar buttons,
 * log start-up, and run a LogFlightData test loop on load.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Norremex.Controls;
using Norremex.Converters;
using Norremex.Languages;
using Norremex.Logger.Pages;
using Norremex.Logger.Struct;

namespace Norremex.Logger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private Page[] content_page;
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public MainWindow()
        {
            // Both run before InitializeComponent, so xmlLanguageProvider cannot come from this
            // window's XAML yet and must be found in resources further up, such as the
            // application's; FindResource throws if the key is missing.
            Global.CulturesHelper = new CulturesHelper();
            Global.xmlDocument = (XmlDataProvider)FindResource("xmlLanguageProvider");
            InitializeComponent();

            Log.LogState = true;

            // BrowseBack is a static command, so clearing its gestures stops keys like Backspace
            // from navigating back in any frame of the application, not just this window.
            NavigationCommands.BrowseBack.InputGestures.Clear();

            // These three instances live as long as the window and go to the SwitchConverter
            // below, so their order in the array is the order that converter sees.
            content_page = new Page[] {
                new Connect_Page(),
                new Download_Page(),
                new Output_Page()
            };


            // The tooltip refreshes only when Informations.FwVersion is assigned a new array,
            // because only that setter raises PropertyChanged; writing into the existing array's
            // elements leaves the tooltip stale.
            Global.setBinding( status, ToolTipProperty,
                Global.Informations, "FwVersion",
                BindingMode.OneWay, new ToVersionConverter( "V", 3 ) );

            Global.setBinding( frmMain, ContentProperty,
                Global.Config, "Main_PageNo",
                BindingMode.OneWay, new SwitchConverter(content_page) );

            Global.setBinding( frmAdditional, VisibilityProperty,
                Global.Config, "AdditionalFrameVisibility",
                BindingMode.OneWay);
            // Pages such as Message_Page show and hide this frame by setting
            // Config.AdditionalFrameVisibility, which the binding above follows.
            frmAdditional.Content = new Pages.Additional_Page();
        }
        #endregion

        #region Window Event
        /// <summary>
        /// Mouse Left Button Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Button Click Event - btnClose
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The communication process is finished before closing; it stays null if no connection
            // was ever started, hence the check.
            if (Global.commProcess != null) {
                Global.commProcess.Finally();
            }

            Close();
        }

        /// <summary>
        /// Button Click Event - btnMaximize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = (WindowState == WindowState.Maximized) ? WindowState.Normal : WindowState.Maximized;
        }

        /// <summary>
        /// Button Click Event - btnMinimize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
        #endregion

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // TAG is a static field, so it is already initialised here even though it is declared
            // at the end of the class.
            Log.ToConsole( LogMsgType.Normal, TAG + ".Window_ContentRendered, ************* 開始運行 *************");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole( LogMsgType.Normal, TAG + ".Window_ContentRendered, ************* 開始運行 *************");
            // DeviceID is set only for the duration of the loop and reset to 0 afterwards, so
            // anything reading Global.Informations.DeviceID during the six Test calls (k = 0 to 5)
            // sees the temporary value.
            Global.Informations.DeviceID = 0x8f;
            for (byte k = 0; k <= 5; k++) {
                Log.ToConsole( LogMsgType.Normal, TAG + " " + k + " " + new LogFlightData( k ).Test() );
            }
            Global.Informations.DeviceID = 0;
        }

        private static string TAG = "@" + MethodBase.GetCurrentMethod().DeclaringType.Name;
    }
}
