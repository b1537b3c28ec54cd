using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// Writes timestamped lines to the log file beside the program and to the console.
    /// </summary>
    public static class Log
    {
        public enum Type
        {
            ERROR
        }

        private static readonly object mLock = new object();
        private static readonly string mLogFile = Path.Combine(AppContext.BaseDirectory, "ToolControl.log");

        public static void Write(string message)
        {
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}";
            lock (mLock)
            {
                Console.WriteLine(line);
                try
                {
                    File.AppendAllText(mLogFile, line + Environment.NewLine);
                }
                catch (IOException)
                {
                    // The console line still stands when the file is busy or read-only.
                }
            }
        }

        public static void Write(Type type, string message)
        {
            Write($"{type}: {message}");
        }

        public static void Write(Exception ex)
        {
            Write(Type.ERROR, ex.ToString());
        }
    }
}
