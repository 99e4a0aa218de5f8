/*
 * Keeps named settings as child elements of one root element in an XML file under the user's
 * Personal folder. The first read or write loads that file into a static XmlDocument. If the file
 * is absent, it instead creates the folder and a file that holds only the declaration and the
 * root, then writes the current culture name as Language. Reads query the cached document. Every
 * write changes the document in memory and saves the whole of it back. Both public methods swallow
 * exceptions and answer with an empty string or false.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;

namespace CALVIVO.Common
{
    /// <summary>
    /// Stores settings as child elements under a CALVIVO root in an XML file. The document is loaded
    /// once and cached, and each write saves the whole file.
    /// </summary>
    public class Configure
    {
        /// <summary>
        /// Built once from the Personal special folder; every load and save in this class goes to
        /// this same path.
        /// </summary>
        private static string cfgFilePath = String.Format("{0}\\evdeBex\\UserData\\{1}", 
                                                            Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CALVIVO.cfg");

        /// <summary>
        /// Stays null until InitCfgFile succeeds; both public methods test it to decide whether a
        /// load is still needed.
        /// </summary>
        private static XmlDocument cfgDocument = null;

        private const string rootName = "CALVIVO";

        private static void InitCfgFile()
        {
            if(File.Exists(cfgFilePath))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities that the file
                // refers to.
                document.XmlResolver = null;
                // Cached only once it has loaded, so a file that fails to load is read again next time.
                document.Load(cfgFilePath);
                cfgDocument = document;
            }
            else
            {
                // Assigned before SetDefaultLanguage runs, so the WriteConfigData it reaches finds
                // a document and does not come back into InitCfgFile.
                cfgDocument = new XmlDocument();
                XmlDeclaration dec = cfgDocument.CreateXmlDeclaration("1.0", "utf-8", null);
                cfgDocument.AppendChild(dec);

                XmlElement root = cfgDocument.CreateElement(Configure.rootName);
                cfgDocument.AppendChild(root);

                string configDir = Path.GetDirectoryName(cfgFilePath);
                if (!Directory.Exists(configDir))
                {
                    Directory.CreateDirectory(configDir);
                }


                // The empty file is saved before the language is written; that later write saves
                // it a second time, now holding the Language element.
                cfgDocument.Save(cfgFilePath);

                


                SetDefaultLanguage();
            }
        }

        private static void SetDefaultLanguage()
        {
            // The calling thread's culture name, for example "en-US", becomes the stored Language
            // value.
            string strCurrLang = Thread.CurrentThread.CurrentCulture.Name;

            WriteConfigData("Language", strCurrLang);
        }

        private static void SaveXmlDocument()
        {
            if (cfgDocument != null)
            {
                cfgDocument.Save(cfgFilePath);
            }
            
        }

        /// <summary>
        /// 读取信息
        /// </summary>
        /// <param name="strKeyName"></param>
        /// <returns></returns>
        public static string ReadConfigData(string strKeyName)
        {
            string result = "";

            try
            {
                if(cfgDocument == null)
                {
                    InitCfgFile();
                }

                XmlNode root = cfgDocument.DocumentElement;

                if(root != null)
                {
                    // The key is evaluated as an XPath expression relative to the root, so
                    // "Language" selects the first Language child; an invalid expression throws
                    // and the catch leaves the empty string.
                    XmlNode node = root.SelectSingleNode(strKeyName);

                    if(node != null)
                    {
                        result = node.InnerText;
                    }
                }
                
            }
            catch
            {

            }

            return result;
        }
        /// <summary>
        /// 修改 配置文件的值
        /// </summary>
        /// <param name="strKeyName"></param>
        /// <param name="strKeyValue"></param>
        /// <returns></returns>
        public static bool WriteConfigData(string strKeyName, string strKeyValue)
        {
            bool result = false;

            try
            {

                if (cfgDocument == null)
                {
                    InitCfgFile();
                }


                XmlNode root = cfgDocument.DocumentElement;

                if (root != null)
                {
                    XmlNode node = root.SelectSingleNode(strKeyName);

                    if (node != null)
                    {
                        node.InnerText = strKeyValue;
                    }
                    else
                    {
                        XmlElement element = cfgDocument.CreateElement(strKeyName);
                        element.InnerText = strKeyValue;

                        root.AppendChild(element);
                    }
                }

                SaveXmlDocument();
                // The result is true whenever the save returns, including when there was no root
                // and nothing was changed.
                result = true;
            }
            catch(Exception)
            {
                 
            }
            return result;
        }


    }
}
