namespace Norremex.Logger.Pages
{
    /// <summary>
    /// Page numbers of the main frame.
    /// </summary>
    public class Pages
    {
        public static class PageNo
        {
            /// <summary>
            /// No device: the connect page.
            /// </summary>
            public const byte PageConnect = 0;
            /// <summary>
            /// The session list of the download page.
            /// </summary>
            public const byte PageLog = 1;
        }
    }
}
