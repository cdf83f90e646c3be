/*
 * Shows or hides its content by turning IsOpen into Visibility: the property's change callback
 * sets Visible or Collapsed, and the constructor starts collapsed to match the default false.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Controls
{
    /// <summary>
    /// An overlay that shows its content only while IsOpen is true.
    /// </summary>
    public class FloatingBox : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(FloatingBox),
            new PropertyMetadata(false, OnIsOpenChanged));

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public FloatingBox()
        {
            // Needed because the callback runs only when IsOpen changes, so the default false
            // never sets Visibility by itself.
            Visibility = Visibility.Collapsed;
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FloatingBox)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
