using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Norremex.Controls
{
    /// <summary>
    /// A ListBox whose items share its width evenly in one row, used as a switch.
    /// </summary>
    public class UniformListBox : ListBox
    {
        public UniformListBox()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(UniformGrid));
            panel.SetValue(UniformGrid.RowsProperty, 1);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }
}
