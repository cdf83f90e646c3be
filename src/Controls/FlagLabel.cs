namespace Norremex.Controls
{
    /// <summary>
    /// The status label of the title bar; its tooltip carries the firmware version.
    /// </summary>
    public class FlagLabel : System.Windows.Controls.Label
    {
    }
}
