/*
 * Upgrades XML option documents in place by locating elements through paths of AxXmlNode patterns
 * and adding, copying or rewriting option tags. GetChildren matches direct element children by
 * name and by attribute set. GetDescendants applies it level by level from the document element.
 * The editing methods build on these and return how many nodes they added or changed. The
 * remaining methods convert between strings, streams and XmlDocument instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Formatting.Helpers
{
    public static class BackwardCompatibilityHelper
    {
        /// <summary>
        /// Single-path form: the old tag is looked for and the new one written under the same path.
        /// </summary>
        public static int AddNewOptionIfOldDesntExcists(ref XmlDocument xmlDoc, List<AxXmlNode> path, string oldTag, string newTag, string newValue)
        {
            return AddNewOptionIfOldDesntExcists(ref xmlDoc, path, oldTag, path, newTag, newValue);
        }

        /// <summary>
        /// Adds the new tag only when the old tag occurs nowhere under oldPath; if even one old tag
        /// exists, nothing changes and 0 is returned.
        /// </summary>
        public static int AddNewOptionIfOldDesntExcists(ref XmlDocument xmlDoc, List<AxXmlNode> oldPath, string oldTag, List<AxXmlNode> newPath, string newTag, string newValue)
        {
            List<XmlElement> oldDescendants = GetDescendants(xmlDoc.DocumentElement, oldPath, new AxXmlNode(oldTag));
            int numOfAddedOptions = 0;

            if (oldDescendants.Count == 0)
            {
                numOfAddedOptions += AddOption(ref xmlDoc, newPath, newTag, newValue);
            }

            return numOfAddedOptions;
        }

        public static int AddNewOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> path, string oldTag, string oldValue, string newTag, string newValue)
        {
            return AddNewOptionIfOldExcists(ref xmlDoc, path, oldTag, oldValue, path, newTag, newValue);
        }

        /// <summary>
        /// Calls AddOption once per old tag whose text matches oldValue, and each call writes to
        /// every parent at newPath, so later calls only overwrite text. For example, with two
        /// matches and one parent lacking the new tag, the first call appends it and returns 1, the
        /// second sets its text and returns 0, for a total of 1.
        /// </summary>
        public static int AddNewOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> oldPath, string oldTag, string oldValue, List<AxXmlNode> newPath, string newTag, string newValue)
        {
            int numOfAddedOptions = 0;
            XmlElement newTagElement = xmlDoc.CreateElement(newTag);
            newTagElement.InnerText = newValue;

            List<XmlElement> oldDescendants = GetDescendants(xmlDoc.DocumentElement, oldPath, new AxXmlNode(oldTag), oldValue);

            foreach (XmlElement oldDescendant in oldDescendants)
            {
                numOfAddedOptions += AddOption(ref xmlDoc, newPath, newTag, newValue);
            }
            return numOfAddedOptions;
        }

        /// <summary>
        /// Creates missing path elements, then under every element at the end of the path sets the
        /// first existing tag's text or appends one. Each matching parent gets its own copy of the
        /// new element, and the count rises for each.
        /// </summary>
        public static int AddOption(ref XmlDocument xmlDoc, List<AxXmlNode> path, string tag, string value)
        {
            int numOfAddedNodes = 0;
            CreateDescendantsIfDoesntExists(ref xmlDoc, path);
            XmlElement newTagElement = xmlDoc.CreateElement(tag);
            newTagElement.InnerText = value;

            List<XmlElement> descendants = GetDescendants(xmlDoc.DocumentElement, path);

            foreach (XmlElement descendant in descendants)
            {
                List<XmlElement> tags = GetChildren(descendant, new AxXmlNode(tag));
                // Only the first matching tag is updated, and that does not raise the count;
                // further duplicates keep their text.
                if (tags.Count > 0)
                {
                    tags[0].InnerText = value;
                }
                else
                {
                    descendant.AppendChild(newTagElement.CloneNode(true));
                    numOfAddedNodes++;
                }
            }
            return numOfAddedNodes;
        }

        /// <summary>
        /// Sorts both lists in place, then compares their concatenations with
        /// StringUtility.Compare. Because names and values share one sorted list, attribute order
        /// does not matter: a=1 b=2 and b=2 a=1 both become the sorted items 1, 2, a, b.
        /// </summary>
        public static bool CompareCollection(List<string> stringList1, List<string> stringList2)
        {
            stringList1.Sort();
            stringList2.Sort();
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            for (int i = 0; i < stringList1.Count; i++)
            {
                sb1.Append(stringList1[i]);
                sb2.Append(stringList2[i]);
            }

            return StringUtility.Compare(sb1.ToString(), sb2.ToString()) == 0;
        }

        public static int CopyOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> path, string oldTag, string newTag)
        {
            return CopyOptionIfOldExcists(ref xmlDoc, path, oldTag, path, newTag);
        }

        /// <summary>
        /// Copies the text of each old tag found under oldPath into newTag under every parent at
        /// newPath via AddOption. With several old tags, the last one's text wins: old values x
        /// then y leave every new tag holding y.
        /// </summary>
        public static int CopyOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> oldPath, string oldTag, List<AxXmlNode> newPath, string newTag)
        {
            int numOfAddedOptions = 0;
            XmlElement newTagElement = xmlDoc.CreateElement(newTag);

            List<XmlElement> oldDescendants = GetDescendants(xmlDoc.DocumentElement, oldPath, new AxXmlNode(oldTag));

            foreach (XmlElement oldDescendant in oldDescendants)
            {
                numOfAddedOptions += AddOption(ref xmlDoc, newPath, newTag, oldDescendant.InnerText);
            }

            return numOfAddedOptions;
        }

        /// <summary>
        /// Walks the path like GetDescendants, but where a queued element has no child matching the
        /// level's pattern, it creates one with that name and attributes and continues from it.
        /// Every branch reached thus ends up with the full path, and the return value counts the
        /// created elements. Example: a root with one child a and the path [a, b] gets a single b
        /// under that a, returning 1.
        /// </summary>
        public static int CreateDescendantsIfDoesntExists(ref XmlDocument parent, List<AxXmlNode> path)
        {
            int numOfAdded = 0;
            List<XmlElement> descendants = new List<XmlElement>();
            descendants.Add(parent.DocumentElement);
            for (int depth = 0; depth < path.Count; depth++)
            {
                // i freezes this level's count; each pass takes the element at the front, queues
                // its matching children and drops it, so after the inner loop the list holds only
                // the next level.
                for (int i = descendants.Count, j = 0; j < i; j++)
                {
                    List<XmlElement> children = GetChildren(descendants[0], path[depth]);
                    if (children.Count == 0)
                    {
                        XmlElement temp = parent.CreateElement(path[depth].Name);
                        foreach (AxXmlAttribute attr in path[depth].Attributes)
                        {
                            temp.SetAttribute(attr.Name, attr.Value);
                        }
                        descendants[0].AppendChild(temp);
                        numOfAdded++;
                        children = GetChildren(descendants[0], path[depth]);
                    }

                    descendants.AddRange(children);
                    descendants.RemoveAt(0);
                }
            }
            return numOfAdded;
        }

        /// <summary>
        /// An element with no attributes matches only a pattern with none. Otherwise, attributes
        /// with the xmlns prefix are first removed from the element itself, which changes the
        /// document, and the remaining names and values must equal the pattern's through
        /// CompareCollection.
        /// </summary>
        public static bool EqualAttributes(XmlNode element, AxXmlNode pesudoElement)
        {
            if (element.Attributes.Count == 0)
            {
                if (pesudoElement.Attributes.Count == 0)
                    return true;

                return false;
            }

            // Removing an attribute shifts the later ones down, so i only advances past attributes
            // that stay.
            int i = 0;
            while (element.Attributes.Count > i)
            {
                XmlAttribute attribute = element.Attributes[i];
                if (!String.Equals(attribute.Prefix, "xmlns"))
                {
                    i++;
                }
                else
                {
                    element.Attributes.Remove(attribute);
                }
            }

            if (element.Attributes.Count == pesudoElement.Attributes.Count)
            {
                List<string> strList1 = new List<string>();
                List<string> strList2 = new List<string>();

                for (int j = 0; j < pesudoElement.Attributes.Count; j++)
                {
                    strList1.Add(element.Attributes[j].Name);
                    strList1.Add(element.Attributes[j].Value);
                    strList2.Add(pesudoElement.Attributes[j].Name);
                    strList2.Add(pesudoElement.Attributes[j].Value);
                }

                return CompareCollection(strList1, strList2);

            }
            return false;
        }

        /// <summary>
        /// Returns direct child elements whose name compares equal to the pattern's name through
        /// StringUtility.Compare and whose attributes pass EqualAttributes.
        /// </summary>
        public static List<XmlElement> GetChildren(XmlNode parent, AxXmlNode patternNode)
        {
            List<XmlElement> children = new List<XmlElement>();
            // Only element children are visited; text, comments and other non-element nodes are
            // skipped.
            foreach (XmlElement child in parent.SelectNodes("*"))
            {
                if (StringUtility.Compare(child.Name, patternNode.Name, true) == 0)
                {
                    if (EqualAttributes(child, patternNode))
                    {
                        children.Add(child);
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// Each path entry replaces the current elements with their matching children. An empty
        /// path returns just parent, and a level with no matches empties the result. Example: a
        /// root holding two a elements, each with one b, and the path [a, b] give [a1, a2], then
        /// [b1, b2].
        /// </summary>
        public static List<XmlElement> GetDescendants(XmlElement parent, List<AxXmlNode> path)
        {
            List<XmlElement> children = new List<XmlElement>();
            children.Add(parent);

            for (int depth = 0; depth < path.Count; depth++)
            {
                for (int i = children.Count, j = 0; j < i; j++)
                {
                    children.AddRange(GetChildren(children[0], path[depth]));
                    children.RemoveAt(0);
                }
            }

            return children;
        }

        /// <summary>
        /// Collects children matching patternNode under every element at the end of path.
        /// </summary>
        public static List<XmlElement> GetDescendants(XmlElement ancestor, List<AxXmlNode> path, AxXmlNode patternNode)
        {
            List<XmlElement> children = new List<XmlElement>();
            foreach (XmlElement parent in GetDescendants(ancestor, path))
            {
                children.AddRange(GetChildren(parent, patternNode));
            }
            return children;
        }

        /// <summary>
        /// Further keeps only those whose inner text compares equal to value.
        /// </summary>
        public static List<XmlElement> GetDescendants(XmlElement parent, List<AxXmlNode> path, AxXmlNode patternNode, string value)
        {
            List<XmlElement> children = new List<XmlElement>();
            foreach (XmlElement child in GetDescendants(parent, path, patternNode))
            {
                if (StringUtility.Compare(child.InnerText, value, true) == 0)
                {
                    children.Add(child);
                }
            }
            return children;
        }

        /// <summary>
        /// For each element matching oldTag under path, all attributes are dropped and newTag's
        /// attributes added; the element keeps its name and children. Returns the number of
        /// elements rewritten.
        /// </summary>
        public static int ReplaceTag(ref XmlDocument xmlDoc, List<AxXmlNode> path, AxXmlNode oldTag, AxXmlNode newTag)
        {
            int numOfReplaced = 0;
            foreach (XmlElement element in GetDescendants(xmlDoc.DocumentElement, path, oldTag))
            {
                element.RemoveAllAttributes();

                foreach (AxXmlAttribute axAttr in newTag.Attributes)
                {
                    XmlAttribute newAttr = element.OwnerDocument.CreateAttribute(axAttr.Name);
                    newAttr.Value = axAttr.Value;
                    element.Attributes.Append(newAttr);
                }
                numOfReplaced++;
            }
            return numOfReplaced;
        }

        /// <summary>
        /// Sets newValue as the text of each tag under path whose current text compares equal to
        /// oldValue, and returns how many changed.
        /// </summary>
        public static int ReplaceValue(ref XmlDocument xmlDoc, List<AxXmlNode> path, string tag, string oldValue, string newValue)
        {
            int numOfAddedOptions = 0;
            List<XmlElement> descendants = GetDescendants(xmlDoc.DocumentElement, path, new AxXmlNode(tag), oldValue);

            foreach (XmlElement descendant in descendants)
            {
                descendant.InnerText = newValue;
                numOfAddedOptions++;
            }
            return numOfAddedOptions;
        }

        /// <summary>
        /// Reads from the stream's current position to its end, detecting the encoding from a byte
        /// order mark; the reader is not disposed, so the stream stays open.
        /// </summary>
        public static string StreamToString(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        public static XmlDocument StreamToXmlDocument(Stream stream)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(StreamToString(stream));
            return xmlDoc;
        }

        public static Stream StringToStream(string str)
        {
            // Encodes as UTF-16 with a leading byte order mark, so StreamReader detects the
            // encoding.
            MemoryStream resultStream = new MemoryStream(Encoding.Unicode.GetBytes("\uFEFF" + str));
            resultStream.Flush();
            // A MemoryStream built over an array starts at position 0, so the result can be read
            // back directly by StreamToXmlDocument.
            return resultStream;
        }

        public static XmlDocument StringToXmlDocument(string text)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(text);
            return xmlDoc;
        }

        public static Stream XmlDocumentToStream(XmlDocument xmlDoc)
        {
            return StringToStream(xmlDoc.OuterXml);
        }

        public static string XmlDocumentToString(XmlDocument xmlDoc)
        {
            return xmlDoc.OuterXml;
        }

        public static XmlDocument XmlStreamReaderToXmlDocument(XmlReader xmlReader)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlReader);
            return xmlDoc;
        }

        /// <summary>
        /// Formats a path and option as backslash-separated text. Example: the path Options, Item
        /// with id=2, the tag Width and the value 5 give \Options\Item id=2 \Width value=5; several
        /// attributes on one node are joined with no separator.
        /// </summary>
        private static string LogNewOption(List<AxXmlNode> path, string tag, string value)
        {
            if (path.Count > 0)
            {
                StringBuilder prefix = new StringBuilder();
                foreach (AxXmlNode node in path)
                {
                    prefix.Append(@"\" + node.Name);
                    if (node.Attributes.Count > 0)
                    {
                        prefix.Append(@" ");
                    }
                    foreach (AxXmlAttribute attr in node.Attributes)
                    {
                        prefix.Append(attr.Name + "=" + attr.Value);
                    }
                    if (node.Attributes.Count > 0)
                    {
                        prefix.Append(@" ");
                    }
                }
                prefix.Append(@"\" + tag + " value=" + value);
                return prefix.ToString();
            }
            return tag + " value=" + value;
        }
    }
}
