namespace Norremex.Languages
{
    /// <summary>
    /// Language support of the window; MainWindow creates one at start and the texts come from
    /// the xmlLanguageProvider resource.
    /// </summary>
    public class CulturesHelper
    {
    }
}
