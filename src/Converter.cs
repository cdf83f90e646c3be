using System;

namespace Norremex
{
    /// <summary>
    /// Byte and time conversions shared by the structs and the communication code.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// GPS time starts at 1980-01-06 00:00:00 UTC.
        /// </summary>
        private static readonly DateTime GpsEpoch = new DateTime(1980, 1, 6, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Each float as its 4 bytes in the machine's byte order, one after the other.
        /// </summary>
        public static byte[] FloatArrayToByteArray(float[] values)
        {
            byte[] result = new byte[values.Length * 4];
            Buffer.BlockCopy(values, 0, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// Each ushort as its 2 bytes in the machine's byte order, one after the other.
        /// </summary>
        public static byte[] UshortArrayToByteArray(ushort[] values)
        {
            byte[] result = new byte[values.Length * 2];
            Buffer.BlockCopy(values, 0, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// GPS week and time of week in milliseconds to a UTC time, with no leap-second
        /// correction.
        /// </summary>
        public static DateTime GpsTimeToDateTime(short week, uint tow)
        {
            return GpsEpoch.AddDays(week * 7.0).AddMilliseconds(tow);
        }
    }
}
