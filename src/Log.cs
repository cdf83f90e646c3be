using System;

namespace Norremex
{
    /// <summary>
    /// Kinds of console message, shown as a tag in front of each line.
    /// </summary>
    public enum LogMsgType
    {
        Normal,
        Incoming,
        Outgoing,
        Warning,
        Error
    }

    /// <summary>
    /// Writes the program's trace lines to the console.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// False mutes every message; CommunicationProcess.AskLogByAddr clears it while one log
        /// transfer runs.
        /// </summary>
        public static bool LogState = true;

        /// <summary>
        /// Writes one line: time, message type, then the text.
        /// </summary>
        public static void ToConsole(LogMsgType msgType, string msg)
        {
            if (!LogState)
            {
                return;
            }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + msgType + "] " + msg);
        }
    }
}
