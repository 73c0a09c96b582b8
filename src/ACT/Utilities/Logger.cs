using System;
using System.IO;

namespace ACT.Utilities
{
    /// <summary>
    /// Appends one line a call to a log file: the time, the type, the id and the message.
    /// </summary>
    internal static class Logger
    {
        private static readonly object lock_ = new object();
        private static string path_;

        /// <summary>
        /// Creates the folder and picks the log file in it: name.log, or name_yyyyMMdd.log when
        /// daily is set, so that each day gets a file of its own.
        /// </summary>
        public static void Initialize(string name, string folder, bool daily)
        {
            Directory.CreateDirectory(folder);
            string file = daily ? $"{name}_{DateTime.Now:yyyyMMdd}.log" : $"{name}.log";
            lock (lock_)
            {
                path_ = Path.Combine(folder, file);
            }
        }

        /// <summary>
        /// Appends one entry to the file picked by Initialize.
        /// </summary>
        public static void Write(LogEntryType type, int id, string message)
        {
            lock (lock_)
            {
                File.AppendAllText(path_, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}\t{type}\t{id}\t{message}{Environment.NewLine}");
            }
        }
    }
}
