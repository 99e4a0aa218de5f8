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
            return File.ReadAllText(string.Format("{0}{1}\\{2}.log", AppDomain.CurrentDomain.BaseDirectory, folder, DateTime.Now.ToString("yyyyMMdd")), Encoding.Default);
        }

        [Fact]
        public void WritesRunTimeAndOperationLogs()
        {
            Log.WriteLog("{\"packet_type\":1}", MessageType.SendMessage);
            Log.WriteOperationLog("receive failed", new InvalidOperationException("bad"), MessageType.ReceiveMessage);

            string runTime = ReadTodaysLog("Log\\RunTimeLog");
            Assert.Contains("类型：发送的消息", runTime);
            Assert.Contains("内容：{\"packet_type\":1}", runTime);

            string operation = ReadTodaysLog("\\Log\\OperationLog");
            Assert.Contains("类型：收到的消息", operation);
            Assert.Contains("内容：receive failed", operation);
            Assert.DoesNotContain("receive failed", runTime);
        }
    }
}
