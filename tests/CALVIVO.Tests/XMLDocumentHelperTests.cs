using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CALVIVO.Common;
using CALVIVO.Model;
using Xunit;

namespace CALVIVO.Tests
{
    public class XMLDocumentHelperTests
    {
        private static Dictionary<string, string> LastPlay(string resId, string name)
        {
            return new Dictionary<string, string>() { { "resId", resId }, { "typeId", "2" }, { "name", name }, { "downloadUrl", "D:\\" + name + ".exe" } };
        }

        [Fact]
        public void KeepsTheLastPlayedRecordsAsThePlayWindowWritesThem()
        {
            // As the play window does: delete the resource's old entry, then add it under LastPlay.
            XMLDocumentHelper.DeleteXmlNode("AppResource", new Dictionary<string, string>() { { "resId", "7" } });
            Assert.True(XMLDocumentHelper.AddXmlNode("AppResource", LastPlay("7", "first"), "LastPlay"));
            XMLDocumentHelper.AddXmlNode("VideoResource", LastPlay("8", "clip"), "LastPlay");
            Assert.True(XMLDocumentHelper.DeleteXmlNode("AppResource", new Dictionary<string, string>() { { "resId", "7" } }));
            XMLDocumentHelper.AddXmlNode("AppResource", LastPlay("7", "again"), "LastPlay");

            // Newest first, one entry a resource, read back into the model by attribute name.
            List<ResourceDataModel> played = XMLDocumentHelper.GetXmlNodeChildsByName<ResourceDataModel>("LastPlay").ToList();
            Assert.Equal(new[] { "again", "clip" }, played.Select(item => item.name));
            Assert.Equal(ResourceType.App, played[0].ResourceType);

            // Only a record whose every attribute matches is found and removed.
            Assert.False(XMLDocumentHelper.DeleteXmlNode("VideoResource", new Dictionary<string, string>() { { "resId", "8" }, { "name", "other" } }));
            Assert.True(XMLDocumentHelper.DeleteXmlNode("VideoResource", new Dictionary<string, string>() { { "resId", "8" } }));
            Assert.Single(XMLDocumentHelper.GetXmlNodeChildsByName<ResourceDataModel>("LastPlay"));

            // A data file that fails to load (as on a later start) is neither written over nor forgotten.
            string text = File.ReadAllText(TestHome.Find("ResourceData.db"));
            typeof(XMLDocumentHelper).GetField("xmlDoc", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            File.WriteAllText(TestHome.Find("ResourceData.db"), "<ResourceInfo>");
            Assert.False(XMLDocumentHelper.DeleteXmlNode("AppResource", new Dictionary<string, string>() { { "resId", "7" } }));
            Assert.Equal("<ResourceInfo>", File.ReadAllText(TestHome.Find("ResourceData.db")));
            File.WriteAllText(TestHome.Find("ResourceData.db"), text);
            Assert.Single(XMLDocumentHelper.GetXmlNodeChildsByName<ResourceDataModel>("LastPlay"));
        }
    }
}
