using System.ComponentModel;
using System.Windows;

namespace Norremex.Logger.Struct
{
    /// <summary>
    /// Screen state the pages share: the main page shown, whether a device is connected, and the
    /// extra frame's visibility.
    /// </summary>
    public class Config : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private int main_PageNo;
        private bool onConnected;
        /// <summary>
        /// Kept as a byte, not a Visibility, so that creating a Config needs no WPF assembly.
        /// </summary>
        private byte additionalFrameVisibility = (byte)Visibility.Collapsed;

        /// <summary>
        /// Index of the page in the main frame, one of Pages.PageNo.
        /// </summary>
        public int Main_PageNo
        {
            get { return main_PageNo; }
            set
            {
                main_PageNo = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Main_PageNo"));
            }
        }

        public bool OnConnected
        {
            get { return onConnected; }
            set
            {
                onConnected = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("OnConnected"));
            }
        }

        public Visibility AdditionalFrameVisibility
        {
            get { return (Visibility)additionalFrameVisibility; }
            set
            {
                additionalFrameVisibility = (byte)value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AdditionalFrameVisibility"));
            }
        }
    }
}
