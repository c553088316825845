/*
 * Appends timestamped lines to UILog.txt in the application base directory; the byte overload
 * turns a buffer into hex text and goes through the string overload.
 */
using System;
using System.IO;
using System.Text;

namespace MelteTor.Common
{
    /// <summary>
    /// 通讯日志（Appconfig.LogMode == 1 时记录），写入程序目录下的 UILog.txt
    /// </summary>
    internal static class Log
    {
        private static readonly object _lock = new object();

        internal static void WriteUILog(string msg)
        {
            // Serializes appends so two threads of this process never open the file at the same
            // time.
            lock (_lock)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UILog.txt"),
                    DateTime.Now.ToString("HH:mm:ss.fff ") + msg + Environment.NewLine);
            }
        }

        internal static void WriteUILog(byte[] buffer)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in buffer)
            {
                // {0:X2} gives two uppercase hex digits per byte, each followed by a space, e.g.
                // "0A 1F FF ".
                sb.AppendFormat("{0:X2} ", b);
            }
            WriteUILog(sb.ToString());
        }
    }
}
