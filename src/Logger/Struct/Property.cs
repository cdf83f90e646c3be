/*
 * Holds one raw 16-bit setting together with a linear scale for display. UIValue converts between
 * the raw value and a user-facing number using zoom and offset, and UIMinValue and UIMaxValue give
 * the displayed bounds. Setting either Value or UIValue stores the raw short and raises change
 * notifications for both. A list of defaults plus a selectable index lets Clear restore the chosen
 * default.
 */
using System;

namespace Norremex.Logger.Struct
{
    public class Property : System.ComponentModel.INotifyPropertyChanged
    {

        private short value;


        /// <summary>
        /// Must hold at least one entry, because the constructor sets value to its first element.
        /// </summary>
        public readonly short[] defaultValue;
        private int defaultIdx;

        public readonly short minValue;
        public readonly short maxValue;

        public readonly double zoom;
        public readonly short offset;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Wraps a single default in a one-element array.
        /// </summary>
        public Property(short minValue, short maxValue, short defaultValue, double zoom, short offset) : this(minValue, maxValue, new short[] { defaultValue }, zoom, offset) { }
        public Property(short minValue, short maxValue, short[] defaultValue, double zoom, short offset)
        {
            value = defaultValue[0];
            this.defaultValue = defaultValue;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.zoom = zoom;
            this.offset = offset;
        }


        public short Value
        {
            get { return value; }
            set {
                this.value = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Value"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UIValue"));
                }
            }
        }

        public double UIValue
        {
            get
            {
                // The raw value minus offset, divided by zoom; with zoom 10 and offset 0, a raw
                // 253 shows as 25.3.
                return (value - offset) / zoom;
            }
            set
            {
                // Reverses the getter; the cast to short drops the fraction, so with zoom 10,
                // 25.37 stores 253.
                this.value = ((short)(value * zoom + offset));
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Value"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UIValue"));
                }
            }
        }

        public double UIMaxValue
        {
            get {
                // A negative zoom reverses the order, so the displayed maximum comes from the raw
                // minimum: with zoom -2 and offset 0, raw bounds -10 and 10 give a displayed
                // maximum of 5.
                return ((zoom >= 0 ? maxValue : minValue) - offset) / zoom;
            }
        }

        public double UIMinValue
        {
            get {
                return ((zoom >= 0 ? minValue : maxValue) - offset) / zoom;
            }
        }


        /// <summary>
        /// Chooses which entry of defaultValue Clear restores; it must be a valid index into that
        /// array when Clear runs.
        /// </summary>
        public void SetDefaultIdx(int defaultIdx)
        {
            this.defaultIdx = defaultIdx;
        }

        public void Clear()
        {
            // Goes through the Value setter so listeners are told of the reset.
            Value = defaultValue[defaultIdx];
        }

        /// <summary>
        /// Compares only the raw values and ignores ranges, scale and defaults.
        /// </summary>
        public bool Equals(Property p)
        {
            if (p == null)
                return false;

            return Value.Equals(p.Value);
        }
    }
}
