using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using CALVIVO.Common;
using Xunit;

namespace CALVIVO.Tests
{
    public class ConfigureTests
    {
        [Fact]
        public void KeepsSettingsAndWritesTheDefaultLanguageOnTheFirstRun()
        {
            // The first call creates the file with the current culture as the language.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            Assert.Equal("zh-CN", Configure.ReadConfigData("Language"));

            Configure.WriteConfigData("IsAutoLogin", "false");
            Assert.True(Configure.WriteConfigData("IsAutoLogin", "true"));
            Configure.WriteConfigData("DownloadPath", "D:\\Resource");
            Assert.Equal("true", Configure.ReadConfigData("IsAutoLogin"));
            Assert.Equal("", Configure.ReadConfigData("IsMainWindowTopmost"));

            // Every write is saved under the CALVIVO root, one element a key.
            var saved = new XmlDocument();
            saved.Load(TestHome.Find("CALVIVO.cfg"));
            Assert.Equal("true", saved.SelectSingleNode("CALVIVO/IsAutoLogin").InnerText);
            Assert.Single(saved.SelectNodes("CALVIVO/IsAutoLogin"));
            Assert.Equal("D:\\Resource", saved.SelectSingleNode("CALVIVO/DownloadPath").InnerText);

            // A file that fails to load (as on a later start) is neither written over nor forgotten.
            string text = File.ReadAllText(TestHome.Find("CALVIVO.cfg"));
            typeof(Configure).GetField("cfgDocument", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            File.WriteAllText(TestHome.Find("CALVIVO.cfg"), "<CALVIVO>");
            Assert.Equal("", Configure.ReadConfigData("IsAutoLogin"));
            Assert.False(Configure.WriteConfigData("IsAutoLogin", "false"));
            Assert.Equal("<CALVIVO>", File.ReadAllText(TestHome.Find("CALVIVO.cfg")));
            File.WriteAllText(TestHome.Find("CALVIVO.cfg"), text);
            Assert.Equal("true", Configure.ReadConfigData("IsAutoLogin"));
        }
    }
}
