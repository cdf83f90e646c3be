/*
 * Subclasses the WPF ListBox to add an Orientation dependency property, defaulting to Vertical,
 * that markup and bindings can set. The constructor loads the paired XAML.
 */
using Norremex.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Controls
{
    /// <summary>
    /// ListBox.xaml 的互動邏輯
    /// </summary>
    public partial class ListBox : System.Windows.Controls.ListBox
    {
        public ListBox()
        {
            InitializeComponent();
        }

        #region 相依性屬性

        /// <summary>
        /// The registered name must match the Orientation wrapper for XAML to resolve it. XAML and
        /// binding sets go through SetValue and skip the wrapper.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation",
            typeof(System.Windows.Controls.Orientation),
            typeof(ListBox),
            new PropertyMetadata(System.Windows.Controls.Orientation.Vertical));

        public System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        #endregion 相依性屬性
    }
}
