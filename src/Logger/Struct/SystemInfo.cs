/*
 * Holds system totals reported by the device: flight time and count, current and voltage averages,
 * GPS week and time of week, log count and version. The constructors hand FieldOrder to the
 * Structs base, and Parse fills the private fields from a reply buffer; AskSystemInfo only calls
 * it for a 38-byte reply. Everything is exposed read-only, so values change only through Parse.
 */
using System;

namespace Norremex.Logger.Struct
{
    /// <summary>
    /// mimic core struct of system information(sys_info_log_t)
    /// </summary>
    public class SystemInfo : Structs
    {

        /// <summary>
        /// Entries are the exact private field names, listed in reply order; renaming a field or
        /// reordering this list changes how a reply is mapped. The sizes add up to 38 bytes: four
        /// 4-byte values, an 8-byte count, a 2-byte week and three more 4-byte values.
        /// </summary>
        private static string[] FieldOrder = new string[]{
            "totalFlightTime"  ,
            "totalFlightCount" ,
            "currentAverage"   ,
            "voltageAverage"   ,
            "averageCount"     ,
            "gpsWeek"          ,
            "timeOfWeek"       ,
            "logCount"         ,
            "version"   
        };
        private uint totalFlightTime;
        public uint TotalFlightTime { get { return totalFlightTime; } }
        private uint totalFlightCount;
        public uint TotalFlightCount { get { return totalFlightCount; } }
        private float currentAverage;
        public float CurrentAverage { get { return currentAverage; } }
        private float voltageAverage;
        public float VoltageAverage { get { return voltageAverage; } }
        private ulong averageCount;
        public ulong AverageCount { get { return averageCount; } }
        private Int16 gpsWeek;
        public Int16 GPSWeek { get { return gpsWeek; } }
        private uint timeOfWeek;
        public uint TimeOfWeek { get { return timeOfWeek; } }
        private uint logCount;
        public uint LogCount { get { return logCount; } }
        private uint version;
        public uint Version { get { return version; } }

        public SystemInfo() : base(FieldOrder) { }

        /// <summary>
        /// Builds the object and parses the buffer in one step.
        /// </summary>
        public SystemInfo(byte[] data) : this()
        {
            Parse(data);
        }

        /// <summary>
        /// Yields "SystemInfo@" with no field values.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name + '@';
        }
    }
}
