using System.Windows.Controls;

namespace Norremex.Logger.Pages
{
    /// <summary>
    /// The extra frame's page, drawn over the main page: it holds the message shown last.
    /// </summary>
    public partial class Additional_Page : Page
    {
        private static Additional_Page current;

        public Additional_Page()
        {
            InitializeComponent();
            current = this;
        }

        /// <summary>
        /// Shows a Message_Page with the given texts; its button hides it again.
        /// </summary>
        public static void ShowMessage(string title, string content, string button)
        {
            current.frmMessage.Content = new Message_Page(title, content, button);
        }
    }
}
