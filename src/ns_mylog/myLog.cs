/*
 * Appends one line per call to log.txt in the program's base directory: a local 24-hour timestamp,
 * a space, then the message.
 */
using System;
using System.IO;

namespace ns_mylog
{
    public class myLog
    {
        /// <summary>
        /// 写一行带时间的日志到程序目录下的 log.txt
        /// </summary>
        /// <param name="message">日志内容</param>
        public static void Write(string message)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
