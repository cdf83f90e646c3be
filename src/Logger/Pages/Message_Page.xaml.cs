/*
 * Shows a message in the side frame, with a title, optional content text and a single button. The
 * constructor stores the texts and makes the frame visible, Page_Loaded copies the texts into the
 * controls, and the button collapses the frame again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Logger.Pages
{
    /// <summary>
    /// Message_Page.xaml 的互動邏輯
    /// </summary>
    public partial class Message_Page : Page
    {
        public Message_Page(string title, string content, string button)
        {
            InitializeComponent();

            this.title = title;
            this.content = content;
            this.button = button;

            Global.Config.AdditionalFrameVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Field initialisers run before the constructor body, and the only constructor overwrites
        /// all three, so these defaults are always replaced.
        /// </summary>
        private string title = "";
        private string content = "";
        private string button = "OK";

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole( LogMsgType.Incoming, "Message_Page Loaded" );
            // Empty content collapses its text block, leaving only the title and button.
            if (content.Equals( "" )) {
                txtContent.Visibility = Visibility.Collapsed;
            }
            txtTitle.Text = title;
            txtContent.Text = content;
            btnOK.Content = button;
            btnOK.Focus();
            // Set again on load so the frame is shown even if it was collapsed between
            // construction and loading.
            Global.Config.AdditionalFrameVisibility = Visibility.Visible;
        }

        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            // Only the frame is hidden; the page stays as the frame's content.
            Global.Config.AdditionalFrameVisibility = Visibility.Collapsed;
        }
    }
}
