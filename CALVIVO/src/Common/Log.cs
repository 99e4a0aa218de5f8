/*
 * Writes timestamped text entries to daily log files under the application's base directory:
 * WriteLog goes to the run-time log folder and WriteOperationLog to the operation log folder. Both
 * methods take the same static lock, call InitLog to make sure both folders exist, and then open
 * that day's file in append mode. Each entry has a time line, an optional type line and a content
 * line, and ends with a dashed separator. WriteOperationLog can also record an exception's stack
 * trace.
 */
using System;
using System.IO;
using System.Text;

namespace CALVIVO.Common
{
    /// <summary>
    /// 日志类
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 运行日志路径
        /// </summary>
        private static readonly string strRunTimeLogPath = string.Format("{0}Log\\RunTimeLog", AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// 操作日志路径
        /// </summary>
        private static readonly string strOperationLogPath = string.Format("{0}\\Log\\OperationLog", AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>
        /// 日志锁
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// 初始化日志
        /// </summary>
        private static void InitLog()
        {
            // Both folders are checked on every write, not once at startup, so a folder deleted
            // while the program runs is created again on the next write.
            if (!Directory.Exists(strRunTimeLogPath))
            {
                Directory.CreateDirectory(strRunTimeLogPath);
            }

            if (!Directory.Exists(strOperationLogPath))
            {
                Directory.CreateDirectory(strOperationLogPath);
            }
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="messageType"></param>
        public static void WriteLog(string strMessage, MessageType messageType)
        {
            // A single lock serves both methods, so only one log write of either kind runs at a
            // time and entries from different threads do not interleave in a file.
            lock (lockObject)
            {
                // InitLog runs outside the try block, so a failure to create a folder reaches the
                // caller, while failures in opening or writing the file are caught below.
                InitLog();
                StreamWriter sw = null;
                try
                {
                    // The file name comes from the current day in yyyyMMdd form. All writes on one
                    // day append to the same file, and the first write after midnight starts a new
                    // one.
                    sw = new StreamWriter(string.Format("{0}\\{1}.log", strRunTimeLogPath, DateTime.Now.ToString("yyyyMMdd")), true, Encoding.Default);
                    sw.WriteLine(string.Format("时间：{0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    // Only SendMessage and ReceiveMessage write a type line; MessageType.None or
                    // any other value leaves the entry with just time and content.
                    switch (messageType)
                    {
                        case MessageType.SendMessage:
                            sw.WriteLine(string.Format("类型：{0}", "发送的消息"));
                            break;
                        case MessageType.ReceiveMessage:
                            sw.WriteLine(string.Format("类型：{0}", "收到的消息"));
                            break;
                    }
                    sw.WriteLine(string.Format("内容：{0}", strMessage));
                    // The dashed line marks the end of each entry, so a reader can split a day's
                    // file into separate entries.
                    sw.WriteLine("-----------------------------------------------------------------------------------------------------");
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                }
                catch
                {
                    //不会发生异常
                }
            }
        }

        /// <summary>
        /// 写操作日志
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="exception"></param>
        /// <param name="messageType"></param>
        public static void WriteOperationLog(string strMessage, Exception exception = null, MessageType messageType = MessageType.None)
        {
            lock (lockObject)
            {
                InitLog();
                StreamWriter sw = null;
                try
                {
                    // Naming and append mode match WriteLog, but the file goes in the operation
                    // log folder.
                    sw = new StreamWriter(string.Format("{0}\\{1}.log", strOperationLogPath, DateTime.Now.ToString("yyyyMMdd")), true, Encoding.Default);
                    sw.WriteLine(string.Format("时间：{0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    switch (messageType)
                    {
                        case MessageType.SendMessage:
                            sw.WriteLine(string.Format("类型：{0}", "发送的消息"));
                            break;
                        case MessageType.ReceiveMessage:
                            sw.WriteLine(string.Format("类型：{0}", "收到的消息"));
                            break;
                    }
                    // Only the stack trace is written, under the location label, not the
                    // exception's message or type, so callers who want that text must put it in
                    // strMessage.
                    if (exception != null)
                    {
                        sw.WriteLine(string.Format("位置：{0}", exception.StackTrace));
                    }

                    sw.WriteLine(string.Format("内容：{0}", strMessage));
                    sw.WriteLine("-----------------------------------------------------------------------------------------------------");
                    sw.Flush();
                    sw.Close();
                    sw.Dispose();
                }
                catch (Exception)
                {
                    //不会发生异常
                }
            }
        }
    }
}
