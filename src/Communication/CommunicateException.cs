/*
 * Defines an exception type. Its parameterless constructor supplies a fixed packet-format message,
 * and the other constructors forward text, an inner exception or serialized data to
 * System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Norremex.Communication
{
    [Serializable]
    public class CommunicateException : System.Exception
    {
        public CommunicateException() : base("Packet IsNot Format.")  {   }

        public CommunicateException(string message)
        : base(message) { }

        public CommunicateException(string message, Exception inner)
        : base(message, inner) { }

        /// <summary>
        /// Together with [Serializable], this constructor lets the exception be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected CommunicateException(
        System.Runtime.Serialization.SerializationInfo info,
        StreamingContext context)
            : base(info, context) { }
    }
}
