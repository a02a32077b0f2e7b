/*
 * Stores tab and executed-query history in XML files, and reads and writes whole objects with
 * XmlSerializer. The append methods load the target file, or build a new document with an array
 * root and xsi/xsd namespace declarations; SerializeAppend then writes the value as one more child
 * of that root, and the whole document is saved back. The update and remove methods load the same
 * kind of file, edit or drop TabInfo elements matched by UniqueTabKey or by age, and save. Every
 * public method logs exceptions through CompleteLogger instead of throwing, so callers learn of
 * failure only through SerializeFile's false result or DeserializeFile's default value.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Complete.TabNavigation;

namespace SelsaRen.Complete.Helpers
{
    public static class XmlHelperComplete
    {
        /// <summary>
        /// Serialize list of executed queries to an xml
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="fullFileName"></param>
        public static void SerializeExecutedQueries<T>(T value, string fullFileName)
        {
            // Any failure, from loading a malformed file to saving, is logged and not rethrown.
            try
            {
                XmlNode rootNode;
                XmlDocument document = new XmlDocument();

                // file exists, just use existing nodes
                if (File.Exists(fullFileName))
                {
                    document.Load(fullFileName);
                    // The root of an existing file is used as found, whatever its element name, so
                    // the new value lands beside earlier entries.
                    rootNode = document.DocumentElement;
                }
                else
                {
                    FileInfo info = new FileInfo(fullFileName);
                    // When no directory can be taken from the path, the method returns without
                    // writing anything.
                    if (info.DirectoryName != null)
                    {
                        if (!Directory.Exists(info.DirectoryName))
                            Directory.CreateDirectory(info.DirectoryName);

                        // The root name and the xsi/xsd declarations match the wrapper element
                        // XmlSerializer writes for a list of that element type.
                        XmlElement root = document.CreateElement("ArrayOfExecutedQuery");
                        rootNode = document.AppendChild(root);
                        document.DocumentElement.SetAttribute("xmlns:xsi",
                            "http://www.w3.org/2001/XMLSchema-instance");
                        document.DocumentElement.SetAttribute("xmlns:xsd",
                            "http://www.w3.org/2001/XMLSchema");
                    }
                    else
                        return;
                }

                // Every successful call appends and saves, so each call grows the file by one
                // serialized value.
                SerializeAppend(rootNode, value);
                document.Save(fullFileName);
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        private static void SerializeAppend(XmlNode parentNode, object obj)
        {
            try
            {
                // The writer from AppendChild adds whatever is written to the end of the parent's
                // children when it is closed, so the new element follows existing entries.
                using (XmlWriter newChild = parentNode.CreateNavigator().AppendChild())
                {
                    // The serializer is built for the runtime type of obj, not T. A null obj
                    // throws before this line, is logged, and the caller still saves the document
                    // with no new child.
                    XmlSerializer serializer = new XmlSerializer(obj.GetType());
                    // gives an empty namespace
                    newChild.WriteWhitespace("");
                    serializer.Serialize(newChild, obj);
                    newChild.Close();
                }
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Append to node tab info to xml file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="fullFileName"></param>
        public static void SerializeTabInfoAppend<T>(T value, string fullFileName)
        {
            try
            {
                XmlNode rootNode;
                XmlDocument document = new XmlDocument();

                // file exists, just use existing nodes
                if (File.Exists(fullFileName))
                {
                    document.Load(fullFileName);
                    rootNode = document.DocumentElement;
                }
                else
                {
                    FileInfo info = new FileInfo(fullFileName);
                    if (info.DirectoryName != null)
                    {
                        if (!Directory.Exists(info.DirectoryName))
                            Directory.CreateDirectory(info.DirectoryName);

                        // New tab files start with an ArrayOfTabInfo root, and the update and
                        // remove methods search for TabInfo elements in that document.
                        XmlElement root = document.CreateElement("ArrayOfTabInfo");
                        rootNode = document.AppendChild(root);

                        XmlDeclaration xmldecl;
                        // The utf-8 declaration is inserted ahead of the root so it stays the
                        // document's first node.
                        xmldecl = document.CreateXmlDeclaration("1.0", "utf-8", null);
                        document.InsertBefore(xmldecl, rootNode);

                        document.DocumentElement.SetAttribute("xmlns:xsi",
                            "http://www.w3.org/2001/XMLSchema-instance");
                        document.DocumentElement.SetAttribute("xmlns:xsd",
                            "http://www.w3.org/2001/XMLSchema");
                    }
                    else
                        return;
                }

                // Existing UniqueTabKey values are not checked, so appending the same tab twice
                // leaves two TabInfo elements.
                SerializeAppend(rootNode, value);
                document.Save(fullFileName);
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Update single tab node in xml file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="fullFileName"></param>
        public static void SerializeTabInfoUpdate<T>(T value, string fullFileName)
        {
            try
            {
                XmlNode rootNode;
                XmlDocument document = new XmlDocument();

                // file exists, just use existing nodes
                if (File.Exists(fullFileName))
                {
                    document.Load(fullFileName);
                    rootNode = document.DocumentElement;
                }
                else
                {
                    FileInfo info = new FileInfo(fullFileName);
                    if (info.DirectoryName != null)
                    {
                        if (!Directory.Exists(info.DirectoryName))
                            Directory.CreateDirectory(info.DirectoryName);

                        XmlElement root = document.CreateElement("ArrayOfTabInfo");
                        rootNode = document.AppendChild(root);

                        XmlDeclaration xmldecl;
                        xmldecl = document.CreateXmlDeclaration("1.0", "utf-8", null);
                        document.InsertBefore(xmldecl, rootNode);

                        document.DocumentElement.SetAttribute("xmlns:xsi",
                            "http://www.w3.org/2001/XMLSchema-instance");
                        document.DocumentElement.SetAttribute("xmlns:xsd",
                            "http://www.w3.org/2001/XMLSchema");
                    }
                    else
                        return;
                }
              
                // Only a TabInfo value is applied. Any other T, or null, leaves the nodes
                // untouched, yet the document is still saved, which creates a file with just the
                // empty root when none existed.
                TabInfo singleNode = value as TabInfo;
                if (singleNode != null)
                {
                    UpdateSingleXmlNode(rootNode, singleNode);
                }

                document.Save(fullFileName);
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Removes tabs older than given days
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <param name="numberOfDays"></param>
        public static void RemoveOlderTabsFromXml(string fullFileName, int numberOfDays)
        {
            try
            {
                XmlNode rootNode;
                XmlDocument document = new XmlDocument();

                if (File.Exists(fullFileName))
                {
                    document.Load(fullFileName);
                    rootNode = document.DocumentElement;

                    if (rootNode == null)
                        return;
                }
                else
                    return;

                // The matches are copied to a list first so that removing nodes does not disturb
                // the iteration; "//TabInfo" searches the whole document, not only the root's
                // direct children.
                foreach (XmlNode node in rootNode.SelectNodes("//TabInfo").Cast<XmlNode>().ToList())
                {
                    // Only closed tabs are candidates; "false" is the text XmlConvert writes for a
                    // false IsOpened in UpdateSingleXmlNode.
                    if (node.SelectSingleNode("./IsOpened").InnerXml == "false")
                    {
                        // ClosedOn is read as local time and compared with now minus numberOfDays:
                        // with numberOfDays 7, a tab closed 10 days ago is removed and one closed
                        // 3 days ago is kept.
                        if (XmlConvert.ToDateTime(node.SelectSingleNode("./ClosedOn").InnerXml,
                            System.Xml.XmlDateTimeSerializationMode.Local) < DateTime.Now.AddDays(-numberOfDays))
                        {
                            // also delete tab query file from tempqueries folder
                            try
                            {
                                // The file at PathToXml is deleted before the node is removed, so
                                // if the delete throws, the node stays in the document. Deleting a
                                // file that does not exist does not throw, so such a node is still
                                // removed. A missing PathToXml child also lands in this catch.
                                System.IO.File.Delete(node.SelectSingleNode("./PathToXml").InnerXml);
                                rootNode.RemoveChild(node);
                            }
                            catch (Exception deleteException)
                            {
                                CompleteLogger.Instance.Error("Tab Navigation - Error deleting specific tab file.");
                                CompleteLogger.Instance.Exception(deleteException);
                            }
                        }
                    }
                }

                // A missing IsOpened or ClosedOn child, or an unreadable date, throws to the outer
                // catch before this save, so no node removals reach the file; tab files already
                // deleted stay deleted.
                document.Save(fullFileName);
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Error("Tab Navigation - Error removing older tabs.");
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Remove single tab node from recently closed tabs xml
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <param name="uniqueTabKey"></param>
        public static void RemoveSpecificRecentlyClosedTab(string fullFileName, string uniqueTabKey)
        {
            try
            {
                XmlNode rootNode;
                XmlDocument document = new XmlDocument();

                // file exists, just use existing nodes
                if (File.Exists(fullFileName))
                {
                    document.Load(fullFileName);
                    rootNode = document.DocumentElement;
                }
                else
                    return;

                // Every TabInfo carrying the key is removed. If none matches, the file is
                // rewritten with the same content.
                RemoveSingleXmlNode(rootNode, uniqueTabKey);

                document.Save(fullFileName);
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Update single node from tab info xml
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="tabInfoElement"></param>
        private static void UpdateSingleXmlNode(XmlNode parentNode, TabInfo tabInfoElement)
        {
            try
            {
                // The path starts with "//", so it searches the whole owning document rather than
                // only the nodes below parentNode.
                XmlNodeList nodes = parentNode.SelectNodes("//TabInfo");

                if (nodes != null)
                {
                    foreach (XmlNode queryNode in nodes)
                    {
                        // Every TabInfo with a matching key is updated, not just the first. Only
                        // IsOpened, ClosedOn and WorkspaceTab are rewritten; other children keep
                        // their stored text.
                        if (queryNode.SelectSingleNode("./UniqueTabKey").InnerText.Equals(tabInfoElement.UniqueTabKey))
                        {
                            queryNode.SelectSingleNode("./IsOpened").InnerXml =
                                XmlConvert.ToString(tabInfoElement.IsOpened);

                            queryNode.SelectSingleNode("./ClosedOn").InnerXml =
                                XmlConvert.ToString(tabInfoElement.ClosedOn, XmlDateTimeSerializationMode.Local);
                            
                            queryNode.SelectSingleNode("./WorkspaceTab").InnerXml =
                                XmlConvert.ToString(tabInfoElement.WorkspaceTab);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A TabInfo missing one of these children throws and ends the loop; changes
                // already made to earlier nodes stay in the document the caller then saves.
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Remove single node from recently closed tabs xml 
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="uniqueTabKey"></param>
        private static void RemoveSingleXmlNode(XmlNode parentNode, string uniqueTabKey)
        {
            try
            {
                foreach (XmlNode node in parentNode.SelectNodes("//TabInfo").Cast<XmlNode>().ToList())
                {
                    // The comparison is ordinal and case-sensitive. An element without
                    // UniqueTabKey throws here, and nodes removed before that point stay removed
                    // in the caller's document.
                    if (node.SelectSingleNode("./UniqueTabKey").InnerText.Equals(uniqueTabKey))
                    {
                        // RemoveChild requires node to be a direct child of parentNode, which
                        // holds for TabInfo elements sitting directly under the root.
                        parentNode.RemoveChild(node);
                    }
                }
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Serialize object (XmlSerializer) into a xml file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="fullFileName"></param>
        /// <returns></returns>
        public static bool SerializeFile<T>(T value, string fullFileName)
        {
            try
            {
                // Unlike SerializeAppend, the serializer uses the declared type T. StreamWriter
                // creates or overwrites the file, so all previous content is replaced.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StreamWriter sw = new StreamWriter(fullFileName))
                {
                    serializer.Serialize(sw, value);
                }
                // True means the write completed. Any exception, such as a missing directory, is
                // logged and reported as false.
                return true;
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Deserialize xml file into specific object type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fullFileName"></param>
        /// <returns></returns>
        public static T DeserializeFile<T>(string fullFileName)
        {
            try
            {
                // A missing file and a failed read both yield default(T), which is null for
                // reference types, so callers cannot tell the two cases apart.
                if (File.Exists(fullFileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    using (FileStream fileStream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                    {
                        using (XmlReader reader = XmlReader.Create((Stream) fileStream))
                        {
                            return (T) serializer.Deserialize(reader);
                        }
                    }
                }
                return default(T);
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
                return default(T);
            }
        }
    }
}
