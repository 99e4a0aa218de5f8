/*
 * Keeps one XML document on disk as a per-user resource store, with add, update, delete and query
 * calls on it, plus readers that turn elements into model objects. Each store call first loads the
 * file into the shared static document, or creates the file with only a declaration and an empty
 * root element. Later calls work on that in-memory copy. Each change is made to the cached
 * document and then written back to the whole file. Lookups go through two recursive helpers that
 * search depth-first by element name. The generic readers copy an element's attributes into public
 * properties with the same names. Errors inside the public calls are caught, so callers get false,
 * null or a partly filled list.
 */
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CALVIVO.Model;
using System;

namespace CALVIVO.Common
{
    /// <summary>
    /// XML文档帮助类
    /// </summary>
    public class XMLDocumentHelper
    {
        /// <summary>
        /// Cached document shared by all calls. It stays null until the first public call loads or
        /// creates it, and after that the file is not read again, so later edits made to the file
        /// by other means are not seen.
        /// </summary>
        private static XmlDocument xmlDoc = null;
        /// <summary>
        /// The store sits in a UserData folder under the user's Documents folder; the name ends in
        /// .db, but the content is plain XML.
        /// </summary>
        private static string xmlFilePath = string.Format("{0}\\3Glasses\\UserData\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ResourceData.db");
        /// <summary>
        /// Name of the root element written into a new file; AddXmlNode also selects it as the
        /// default parent.
        /// </summary>
        private static string xmlFileRootName = "ResourceInfo";

        /// <summary>
        /// 创建或加载XmlDocument对象
        /// </summary>
        private static void CreateOrLoadXmlFile()
        {
            // An existing file is loaded as it is; otherwise a new one is built, saved and marked,
            // so this branch runs only when the file is absent.
            if (File.Exists(xmlFilePath))
            {
                // 加载XML文档
                XmlDocument document = new XmlDocument();
                // With no resolver, external DTDs and entities named in the file are not fetched
                // while loading.
                document.XmlResolver = null;
                // Kept only once it has loaded, so a file that fails to load is never written over.
                document.Load(xmlFilePath);
                xmlDoc = document;
            }
            else
            {
                // 创建XML文档
                xmlDoc = new XmlDocument();
                // 加入XML的声明段落,<?xml version="1.0" encoding="utf-8"?>
                XmlDeclaration xmldecl;
                xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlDoc.AppendChild(xmldecl);
                // 加入一个根元素
                XmlElement xmlelem;
                xmlelem = xmlDoc.CreateElement(xmlFileRootName);
                xmlDoc.AppendChild(xmlelem);
                // 若文件夹不存在，则先创建文件夹
                string dir = Path.GetDirectoryName(xmlFilePath);
                // CreateDirectory also makes any missing parent folders, so the whole UserData
                // path is created in one call.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                xmlDoc.Save(xmlFilePath);
                // These attributes stay on the file, because later saves open and rewrite the
                // existing file rather than replacing it.
                File.SetAttributes(xmlFilePath, FileAttributes.Hidden | FileAttributes.System);
            }
        }
        /// <summary>
        /// 保存XmlDocument对象
        /// </summary>
        private static void SaveXmlDocument()
        {
            if (xmlDoc != null)
            {
                // FileMode.Open needs the file to exist, which CreateOrLoadXmlFile ensures.
                // Cutting the length to zero before writing drops any leftover tail when the new
                // content is shorter than the old.
                using (var fsWrite = File.Open(xmlFilePath, FileMode.Open))
                {
                    fsWrite.SetLength(0);
                    xmlDoc.Save(fsWrite);
                    fsWrite.Flush();
                    fsWrite.Close();
                }
            }
        }

        /// <summary>
        /// 获取XmlDocument对象节点
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        private static XmlNode GetXmlNode(XmlNode xmlNode, string strFindName, Dictionary<string, string> dicAttribute = null)
        {
            XmlNode node = null;
            // The search is depth-first: the name is first tried as an XPath relative to this
            // node, which matches its direct children, and only if that finds nothing is each
            // child node searched in turn, the first hit winning.
            if (xmlNode != null && !string.IsNullOrEmpty(strFindName))
            {
                node = xmlNode.SelectSingleNode(strFindName);
                // With attributes given, the first direct match whose every listed attribute is
                // present and equal wins. For example, with {Id:"3"} and children Item Id=1 and
                // Item Id=3, the second Item is returned. An empty dictionary leaves the first
                // match in place, and when no match fits, node becomes null so the search goes
                // deeper.
                if (node != null && dicAttribute != null)
                {
                    XmlNodeList nodes = xmlNode.SelectNodes(strFindName);
                    bool boolFind = false;
                    foreach (XmlNode findNode in nodes)
                    {
                        foreach (var item in dicAttribute)
                        {
                            XmlNode attrNode = findNode.Attributes.GetNamedItem(item.Key);
                            if (attrNode != null)
                            {
                                if (attrNode.Value == item.Value)
                                {
                                    boolFind = true;
                                }
                                else
                                {
                                    boolFind = false;
                                    node = null;
                                    break;
                                }
                            }
                            else
                            {
                                boolFind = false;
                                node = null;
                                break;
                            }
                        }
                        if (boolFind)
                        {
                            node = findNode;
                            break;
                        }
                    }
                }
                if (node == null)
                {
                    foreach (var item in xmlNode.ChildNodes)
                    {
                        node = GetXmlNode(item as XmlNode, strFindName, dicAttribute);
                        if (node != null)
                        {
                            break;
                        }
                    }
                }
            }
            return node;
        }
        /// <summary>
        /// 获取XmlDocument对象节点
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        private static XmlNodeList GetXmlNodes(XmlNode xmlNode, string strFindName)
        {
            XmlNodeList nodes = null;
            if (xmlNode != null && !string.IsNullOrEmpty(strFindName))
            {
                // All direct matches are returned together; when there are none, each child is
                // searched in turn and the first non-empty result wins, so the list comes from one
                // level of one branch. If nothing matches anywhere, the result is an empty list;
                // it is null only for a null node or an empty name.
                nodes = xmlNode.SelectNodes(strFindName);
                if (nodes == null || nodes.Count == 0)
                {
                    foreach (var item in xmlNode.ChildNodes)
                    {
                        nodes = GetXmlNodes(item as XmlNode, strFindName);
                        if (nodes != null && nodes.Count > 0)
                        {
                            break;
                        }
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// 添加XML节点
        /// </summary>
        /// <param name="strNodeName"></param>
        /// <returns></returns>
        public static bool AddXmlNode(string strNodeName, Dictionary<string, string> dicAttribute = null, string strParentName = "")
        {
            bool isSuccess = false;
            try
            {
                if (xmlDoc == null)
                {
                    CreateOrLoadXmlFile();
                }
                if (xmlDoc != null)
                {
                    XmlNode parentNode = null;
                    if (string.IsNullOrEmpty(strParentName))
                    {
                        // Without a parent name, the new element goes under the root element.
                        parentNode = xmlDoc.SelectSingleNode(xmlFileRootName);
                    }
                    else
                    {
                        // A named parent found anywhere in the tree is used; if none exists, an
                        // empty element with that name is added under the root first.
                        parentNode = GetXmlNode(xmlDoc.DocumentElement, strParentName);
                        if (parentNode == null)
                        {
                            parentNode = xmlDoc.CreateNode(XmlNodeType.Element, strParentName, "");
                            xmlDoc.DocumentElement.AppendChild(parentNode);
                        }
                    }
                    if (parentNode != null)
                    {
                        XmlElement xe = xmlDoc.CreateElement(strNodeName);
                        if (dicAttribute != null)
                        {
                            foreach (var item in dicAttribute)
                            {
                                XmlAttribute xa = xmlDoc.CreateAttribute(item.Key);
                                xa.Value = item.Value;
                                xe.Attributes.SetNamedItem(xa);
                            }
                        }
                        // Inserting before the first child keeps the newest entry at the top, so
                        // readers that walk the children see the latest additions first.
                        if (parentNode.ChildNodes.Count > 0)
                        {
                            parentNode.InsertBefore(xe, parentNode.ChildNodes[0]);
                        }
                        else
                        {
                            parentNode.AppendChild(xe);
                        }
                    }
                    // The file is saved and true returned whenever the document exists, whether or
                    // not a parent was found.
                    SaveXmlDocument();
                    isSuccess = true;
                }
            }
            catch
            {
            }
            return isSuccess;
        }
        /// <summary>
        /// 编辑XML节点
        /// </summary>
        /// <param name="strNodeName"></param>
        /// <returns></returns>
        public static bool UpdateXmlNode(string strNodeName, Dictionary<string, string> dicAttribute = null)
        {
            bool isSuccess = false;
            try
            {
                if (xmlDoc == null)
                {
                    CreateOrLoadXmlFile();
                }
                if (xmlDoc != null)
                {
                    // Only the first element with this name is changed, found depth-first with no
                    // attribute filter.
                    XmlNode xe = GetXmlNode(xmlDoc.DocumentElement, strNodeName);
                    if (xe != null && dicAttribute != null)
                    {
                        foreach (var item in dicAttribute)
                        {
                            XmlAttribute xa = xmlDoc.CreateAttribute(item.Key);
                            xa.Value = item.Value;
                            // SetNamedItem replaces an attribute of the same name or adds a new
                            // one, so attributes that are not listed are kept.
                            xe.Attributes.SetNamedItem(xa);
                        }
                    }
                    SaveXmlDocument();
                    isSuccess = true;
                }
            }
            catch
            {
            }
            return isSuccess;
        }

        /// <summary>
        /// 删除XML节点
        /// </summary>
        /// <param name="strNodeName"></param>
        /// <returns></returns>
        public static bool DeleteXmlNode(string strNodeName, Dictionary<string, string> dicAttribute = null)
        {
            bool isSuccess = false;
            try
            {
                if (xmlDoc == null)
                {
                    CreateOrLoadXmlFile();
                }
                if (xmlDoc != null)
                {
                    // The attribute filter picks which of several elements with the same name is
                    // removed; at most one element goes per call.
                    XmlNode node = GetXmlNode(xmlDoc.DocumentElement, strNodeName, dicAttribute);
                    if (node != null)
                    {
                        XmlNode parentNode = node.ParentNode;
                        if (parentNode != null)
                        {
                            parentNode.RemoveChild(node);
                            // True only when an element was actually removed; the file is saved
                            // either way.
                            isSuccess = true;
                        }
                    }
                    SaveXmlDocument();
                }
            }
            catch
            {
            }
            return isSuccess;
        }

        /// <summary>
        /// 查询XML节点
        /// </summary>
        /// <param name="strNodeName">节点名称</param>
        /// <returns></returns>
        public static XmlNodeList GetXmlNodeByName(string strNodeName)
        {
            XmlNodeList nodes = null;
            try
            {
                if (xmlDoc == null)
                {
                    CreateOrLoadXmlFile();
                }
                if (xmlDoc != null)
                {
                    // Returns every element with this name found at the first level that has any,
                    // as found by GetXmlNodes.
                    nodes = GetXmlNodes(xmlDoc.DocumentElement, strNodeName);
                }
            }
            catch
            {
            }
            return nodes;
        }

        /// <summary>
        /// 查询XML节点
        /// </summary>
        /// <param name="strNodeName">节点名称</param>
        /// <returns></returns>
        public static ObservableCollection<T> GetXmlNodeByName<T>(string strNodeName) where T : ModelBase
        {
            var list = new ObservableCollection<T>();
            try
            {
                XmlNodeList nodes = null;
                if (xmlDoc == null)
                {
                    CreateOrLoadXmlFile();
                }
                if (xmlDoc != null)
                {
                    nodes = GetXmlNodes(xmlDoc.DocumentElement, strNodeName);
                }
                // A failed conversion, or a node list that could not be built, ends the loop in
                // the catch, and the items made so far are returned.
                foreach (XmlNode node in nodes)
                {
                    // Each element becomes a new T made with its parameterless constructor. Every
                    // public property whose name matches an attribute gets that attribute's text
                    // converted to the property type, so Count="5" becomes the int 5, and other
                    // properties keep their defaults.
                    var t = Activator.CreateInstance<T>();
                    Type type = typeof(T);
                    var properties = type.GetProperties();
                    foreach (var property in properties)
                    {
                        var xa = node.Attributes.GetNamedItem(property.Name);
                        if (xa != null)
                        {
                            property.SetValue(t, Convert.ChangeType(xa.Value, property.PropertyType), null);
                        }
                    }
                    list.Add(t);
                }
            }
            catch
            {
            }
            return list;
        }
        /// <summary>
        /// 查询XML节点子节点
        /// </summary>
        /// <param name="strNodeName">节点名称</param>
        /// <returns></returns>
        public static ObservableCollection<T> GetXmlNodeChildsByName<T>(string strNodeName) where T : ModelBase
        {
            var list = new ObservableCollection<T>();
            try
            {
                XmlNode parentNode = null;
                if (xmlDoc == null)
                {
                    CreateOrLoadXmlFile();
                }
                if (xmlDoc != null)
                {
                    // Unlike GetXmlNodeByName, the objects here come from the direct children of
                    // the first element with the given name, not from elements with that name.
                    parentNode = GetXmlNode(xmlDoc.DocumentElement, strNodeName);
                }
                if (parentNode != null)
                {
                    foreach (XmlNode node in parentNode.ChildNodes)
                    {
                        var t = Activator.CreateInstance<T>();
                        Type type = typeof(T);
                        var properties = type.GetProperties();
                        foreach (var property in properties)
                        {
                            // Child nodes that are not elements, such as text or comments, have no
                            // attribute collection, so reaching one ends the loop through the
                            // catch with the items made so far.
                            var xa = node.Attributes.GetNamedItem(property.Name);
                            if (xa != null)
                            {
                                property.SetValue(t, Convert.ChangeType(xa.Value, property.PropertyType), null);
                            }
                        }
                        list.Add(t);
                    }
                }
            }
            catch
            {
            }
            return list;
        }
        /// <summary>
        /// 读取XML文件到对象
        /// </summary>
        /// <param name="strFilePath">文件路径</param>
        /// <returns></returns>
        public static ObservableCollection<T> ReadXmlToObject<T>(string strFilePath) where T : ModelBase
        {
            var list = new ObservableCollection<T>();

            // Reads a separate file, not the cached store; a missing file gives an empty list.
            if (File.Exists(strFilePath))
            {
                try
                {
                    var doc = new XmlDocument();
                    // As with the store, external DTDs and entities named in this file are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.Load(strFilePath);
                    Type type = typeof(T);
                    // Elements are looked up by the simple class name of T, so a type named Item
                    // reads Item elements.
                    XmlNodeList nodes = GetXmlNodes(doc.DocumentElement, type.Name);
                    foreach (XmlNode node in nodes)
                    {
                        var t = Activator.CreateInstance<T>();
                        var properties = type.GetProperties();
                        foreach (var property in properties)
                        {
                            var xa = node.Attributes.GetNamedItem(property.Name);
                            if (xa != null)
                            {
                                property.SetValue(t, Convert.ChangeType(xa.Value, property.PropertyType), null);
                            }
                        }
                        list.Add(t);
                    }
                }
                catch
                {
                }
            }
            return list;
        }
    }
}
