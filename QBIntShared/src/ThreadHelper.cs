using System;
using System.IO;
using Microsoft.Win32;
using QBIntShared;

namespace ThreadHelper
{
    /// <summary>
    /// What every thread of the plug-in shares: the one SharedSettings instance, registry look-ups
    /// and the log file.
    /// </summary>
    public static class ThreadHelper
    {
        public static SharedSettings sharedSettings = new SharedSettings();

        private static readonly object logLock = new object();

        /// <summary>The log file, in the temporary folder.</summary>
        public static string LogFilePath = Path.Combine(Path.GetTempPath(), "QBIntegration.log");

        /// <summary>
        /// The default value of the key named by its full path (hive included), or defaultValue
        /// when the key or its value is missing.
        /// </summary>
        public static string ReadRegistry(string fullKeyPath, string defaultValue)
        {
            try
            {
                object value = Registry.GetValue(fullKeyPath, string.Empty, defaultValue);
                return value == null ? defaultValue : value.ToString();
            }
            catch
            {
                return defaultValue;
            }
        }

        public static void WriteLogFileLine(string line)
        {
            lock (logLock)
            {
                try
                {
                    File.AppendAllText(LogFilePath, DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
                }
                catch
                {
                }
            }
        }
    }
}
