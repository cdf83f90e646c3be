namespace Norremex.Controls
{
    /// <summary>
    /// The program's toggle button.
    /// </summary>
    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }
}
