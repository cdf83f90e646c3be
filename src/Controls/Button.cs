namespace Norremex.Controls
{
    /// <summary>
    /// The program's button.
    /// </summary>
    public class Button : System.Windows.Controls.Button
    {
    }
}
