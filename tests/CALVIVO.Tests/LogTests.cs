/*
 * Checks that Log appends a sent-message entry to today's run-time log and an operation entry,
 * with its exception, to today's operation log. The test records each file's length before
 * writing, then examines only the text appended after it.
 */
using System;
using System.IO;
using System.Text;
using CALVIVO.Common;
using Xunit;

namespace CALVIVO.Tests
{
    public class LogTests
    {
        private static string ReadTodaysLog(string folder)
        {
            // The paths as Log writes them: backslashes are plain characters here.
            string path = string.Format("{0}{1}\\{2}.log", AppDomain.CurrentDomain.BaseDirectory, folder, DateTime.Now.ToString("yyyyMMdd"));
            // A missing file reads as empty, so the before-length is 0 and Substring(0) later
            // takes the whole file.
            return File.Exists(path) ? File.ReadAllText(path, Encoding.Default) : string.Empty;
        }

        [Fact]
        public void WritesRunTimeAndOperationLogs()
        {
            // The logs last between runs: only what this test appends is checked.
            int runTimeBefore = ReadTodaysLog("Log\\RunTimeLog").Length;
            // The leading backslash makes this path differ from the run-time folder's, and the
            // test builds it the same way so it finds the file Log writes.
            int operationBefore = ReadTodaysLog("\\Log\\OperationLog").Length;
            Log.WriteLog("{\"packet_type\":1}", MessageType.SendMessage);
            Log.WriteOperationLog("receive failed", new InvalidOperationException("bad"), MessageType.ReceiveMessage);

            string runTime = ReadTodaysLog("Log\\RunTimeLog").Substring(runTimeBefore);
            Assert.Contains("类型：发送的消息", runTime);
            Assert.Contains("内容：{\"packet_type\":1}", runTime);

            string operation = ReadTodaysLog("\\Log\\OperationLog").Substring(operationBefore);
            Assert.Contains("类型：收到的消息", operation);
            Assert.Contains("内容：receive failed", operation);
            // The operation entry must stay out of the run-time log.
            Assert.DoesNotContain("receive failed", runTime);
        }
    }
}
