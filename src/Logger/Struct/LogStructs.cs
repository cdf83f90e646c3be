namespace Norremex.Logger.Struct
{
    /// <summary>
    /// A log data record's payload, decoded by the layout of its version.
    /// </summary>
    public class LogStructs : Structs
    {
        /// <summary>
        /// The record's format version.
        /// </summary>
        protected byte version;

        public LogStructs(string[] FieldOrder) : base(FieldOrder) { }
    }
}
