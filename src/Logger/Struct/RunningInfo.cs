/*
 * Tracks the progress of an operation as a state code, a status text and a percentage, and raises
 * PropertyChanged for each so a bound UI can follow them. Every setter notifies even when the
 * value does not change. The constructor writes the fields directly, while Clear goes through the
 * properties and so raises three change events.
 */
using System.ComponentModel;

namespace Norremex.Logger.Struct
{
    /// <summary>
    /// Running infromation
    /// </summary>
    public class RunningInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Byte-backed, with values 0 through 4 in declaration order, from Init to Failed.
        /// </summary>
        public enum StateCode : byte
        {
            Init,
            Ready,
            Running,
            Finish,
            Failed,
        }
        private StateCode state;
        private string stateText;
        private int statePercent;

        public StateCode State
        {
            get { return state; }
            set
            {
                state = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("State"));
            }
        }
        public string StateText
        {
            get { return stateText; }
            set
            {
                stateText = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("StateText"));
            }
        }
        /// <summary>
        /// Value range: 0~100
        /// </summary>
        public int StatePercent
        {
            get { return statePercent; }
            set
            {
                // No clamping is done, so keeping the value within 0 to 100 is up to the caller.
                statePercent = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("StatePercent"));
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public RunningInfo()
        {
            // Fields are written directly because nothing can be subscribed yet, so no events are
            // raised.
            state = StateCode.Init;
            stateText = "";
            statePercent = 0;
        }
        /// <summary>
        /// Reset all value to zero
        /// </summary>
        public void Clear()
        {
            // Going through the setters raises one event each for State, StateText and
            // StatePercent, in that order.
            State = StateCode.Init;
            StateText = "";
            StatePercent = 0;
        }
    }
}
