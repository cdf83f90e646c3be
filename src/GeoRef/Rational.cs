/*
 * Stores a value as an unsigned 32-bit numerator over a denominator of 1 or 100, and emits it as
 * eight bytes, numerator then denominator.
 */
using System;
using System.Text;


namespace Norremex.GeoRef
{
    public class Rational
    {
        private UInt32 dem;
        private UInt32 num;

        public Rational(double input)
        {
            this.Value = input;
        }

        public byte[] GetBytes()
        {
            byte[] result = new byte[8];
            // Each half uses BitConverter's machine byte order.
            Array.Copy(BitConverter.GetBytes(num), 0, result, 0, 4);
            Array.Copy(BitConverter.GetBytes(dem), 0, result, 4, 4);
            return result;
        }

        public double Value
        {
            get
            {
                return (double)this.num / this.dem;
            }
            set
            {
                //如為小數
                if (value % 1 != 0)
                {
                    // Fractions keep two decimals by truncation: 12.345 gives num 1234 and dem
                    // 100, so Value reads back 12.34.
                    dem = 100;
                    num = (UInt32)(value * this.dem);
                }
                else//如為整數
                {
                    dem = 1;
                    num = (UInt32)value;
                }
            }
        }
    }
}
