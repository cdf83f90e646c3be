/*
 * Holds a record of raw integer fields that the base type's Parse fills from bytes. It exposes
 * them scaled into doubles, as counters and as a local GPS time. The byte[] constructor sets the
 * field list before parsing.
 */
using System;

namespace Norremex.Logger.Struct
{
    public class LogCamTrigg : Structs
    {
        private int latitude;
        private int longitude;
        private int height;
        private short psi;
        private short theta;
        private short phi;
        private ushort seq;
        private short gpsWeek;
        private UInt32 gpsTOW;

        private int altitude;
        private UInt16 laserHeight;

        public double Latitude
        {
            // The raw scale is 1e-7, so 251234567 reads as 25.1234567.
            get { return latitude * 0.0000001; }
        }

        public double Longitude
        {
            get { return longitude * 0.0000001; }
        }

        public double Height
        {
            // Height and the three angles below use a 0.1 scale; for example, raw psi 1234 gives
            // 123.4.
            get { return height * 0.1; }
        }

        public double Psi
        {
            get { return psi * 0.1; }
        }

        public double Theta
        {
            get { return theta * 0.1; }
        }

        public double Phi
        {
            get { return phi * 0.1; }
        }

        public int Seq
        {
            get { return seq; }
        }

        public Int16 GPSWeek
        {
            get { return gpsWeek; }
        }

        public UInt32 GPSTOW
        {
            get { return gpsTOW; }
        }

        public double Altitude
        {
            // Altitude uses 0.001 and LaserHeight uses 0.01, so raw 12345 gives 12.345 and 123.45
            // respectively.
            get { return altitude * 0.001; }
        }

        public double LaserHeight
        {
            get { return laserHeight * 0.01; }
        }
        public DateTime GPSTime
        {
            get
            {
                // The result is shifted to local time, so it depends on the machine's time zone.
                return Converter.GpsTimeToDateTime(gpsWeek, gpsTOW).ToLocalTime();
            }
        }
        /// <summary>
        /// The names mirror the private fields above, in the order handed to the base type;
        /// renaming or reordering a field needs the same change here.
        /// </summary>
        private static string[] FieldOrder = new string[]
        { 
            "latitude", "longitude", "height", "psi", "theta", "phi", "seq", "gpsWeek", "gpsTOW", "altitude", "laserHeight"
        };

        public LogCamTrigg()
            : base(FieldOrder)
        {
            base.FieldOrder = FieldOrder;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the field order is set before Parse
        /// reads the bytes.
        /// </summary>
        public LogCamTrigg(byte[] data)
            : this()
        {
            base.Parse(data);
        }

        public override string ToString()
        {
            // LaserHeight and GPSTime are left out of the text.
            return
                string.Format(
                    "{0}@Latitude {1}, Longitude {2}, Height {3}, Psi {4}, Theta {5}, Phi {6}, Seq {7}, GPSWeek {8}, GPSTOW {9}, Altitude {10}",
                    GetType().Name,
                    Latitude,
                    Longitude,
                    Height,
                    Psi,
                    Theta,
                    Phi,
                    Seq,
                    GPSWeek,
                    GPSTOW,
                    Altitude);
        }

    }
}
