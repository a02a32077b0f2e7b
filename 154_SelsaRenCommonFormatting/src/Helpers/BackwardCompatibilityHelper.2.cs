using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;


namespace SelsaRen.Common.Formatting.Helpers
{
      /// <summary>
      /// Helpers for upgrading option XML. Each path is a list of patterns walked level by level
      /// from the document element, and every matching branch is visited.
      /// </summary>
      public static class BackwardCompatibilityHelper
    {
        
        /// <summary>
        /// this function converts Stream object to string
        /// </summary>
        public static string StreamToString(Stream stream)
        {
            // The reader is not disposed, so the caller's stream stays open. The encoding is
            // detected by StreamReader, with UTF-8 as the default.
            TextReader reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
       
        /// <summary>
        /// This function converts Stream to XmlDocument object
        /// </summary>
        public static XmlDocument StreamToXmlDocument(Stream stream)
        {

            XmlDocument xmlDoc = new XmlDocument();
            // With the resolver set to null, external DTDs and entities are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(StreamToString(stream));
            return xmlDoc;
        }

        /// <summary>
        /// This function converts string to Stream object
        /// </summary>
        /// <returns>Stream</returns>
        public static Stream StringToStream(string str)
        {
            // Encodes the text as UTF-16 little-endian with a byte order mark. The position is
            // 0, so the stream can be read immediately.
            Stream outStream = new MemoryStream(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(str)).ToArray());
            outStream.Flush();
            return outStream;
        }
        
        /// <summary>
        /// This function converts string to  XmlDocument object
        /// </summary>
        public static XmlDocument StringToXmlDocument(string text)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(text);
            return xmlDoc;
        }

        /// <summary>
        /// This functions converts XmlDocument object to Stream
        /// </summary>
        public static Stream XmlDocumentToStream(XmlDocument xmlDoc)
        {
            return StringToStream(xmlDoc.OuterXml);
        }

        /// <summary>
        /// This function converts XmlDocument object to string
        /// </summary>
        public static string XmlDocumentToString(XmlDocument xmlDoc)
        {
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// This functions convert XmlTextReader to XmlDocument
        /// </summary>
        public static XmlDocument XmlStreamReaderToXmlDocument(XmlReader xmlReader)
        {
            XmlDocument doc = new XmlDocument();
            // Unlike the other loaders, this does not set XmlResolver to null; the reader's own
            // settings control resolution.
            doc.Load(xmlReader);
            return doc;
        }

               
        /// <summary>
        /// Adding new option to desired options.
        /// </summary>
        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        /// <param name="path">Desired path to specified node</param>
        /// <param name="tag ">Name of new option</param>
        /// <param name="value">Value of new option</param>
        /// <returns>Number of node where option was added </returns>
        public static int AddOption(ref XmlDocument xmlDoc, List<AxXmlNode> path, string tag, string value)
        {
            int numberOfNodes = 0;

            //Create full path in XML
            CreateDescendantsIfDoesntExists(ref xmlDoc, path);

            //Create new node for adding
            XmlElement newNode = xmlDoc.CreateElement(tag);
            // A single template element is created here. Each parent that lacks the option
            // receives its own copy, and the count is increased for each.
            newNode.InnerText = value;

            //for all specified path

            List<XmlElement> temp = GetDescendants(xmlDoc.DocumentElement, path);

            foreach (XmlElement parent in temp)
            {
                List<XmlElement> list = GetChildren(parent, new AxXmlNode(tag));

                if (list.Count > 0)
                {
                    // An existing option is overwritten but not counted. The return value counts
                    // only new additions.
                    list[0].InnerText = value;
                }
                else
                {
                    parent.AppendChild(newNode.CloneNode(true));
                    numberOfNodes++;                   
                }
            }

            return numberOfNodes;
        }
      


        /// <summary>
        /// Replaces one value with another
        /// </summary>
        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        /// <param name="path">Desired path to specified node</param>
        /// <param name="tag">Name of the option</param>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New Value</param>
        /// <returns>Number of replaced values</returns>
        public static int ReplaceValue(ref XmlDocument xmlDoc, List<AxXmlNode> path, string tag, string oldValue, string newValue)
        {
            int numberOfNodes = 0;

            // oldValue is matched case-insensitively against InnerText.
            List<XmlElement> list = GetDescendants(xmlDoc.DocumentElement, path, new AxXmlNode(tag), oldValue);

            foreach (XmlElement node in list)
            {
                node.InnerText = newValue;
                numberOfNodes++;
            }

            return numberOfNodes;
        }
        
        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        /// <param name="path">Desired path to specified node</param>
        public static int ReplaceTag(ref XmlDocument xmlDoc, List<AxXmlNode> path, AxXmlNode oldTag, AxXmlNode newTag)
        {
            int numberOfNodes = 0;

            List<XmlElement> list = GetDescendants(xmlDoc.DocumentElement, path, oldTag);

            foreach (XmlElement node in list)
            {

                // Only the attributes are replaced. The element's name and children stay the same.
                node.RemoveAllAttributes();

                foreach (AxXmlAttribute attrib in newTag.Attributes)
                {

                    XmlAttribute attribute = node.OwnerDocument.CreateAttribute(attrib.Name);
                    attribute.Value = attrib.Value;
                  
                    node.Attributes.Append(attribute);
                }
                numberOfNodes++;
            }

            return numberOfNodes;
        }

        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        /// <param name="path">Desired path to specified node</param>
        public static int CopyOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> path, string oldTag, string newTag)
        {
            return CopyOptionIfOldExcists(ref xmlDoc, path, oldTag, path, newTag);
        }

        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        public static int CopyOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> oldPath, string oldTag, List<AxXmlNode> newPath, string newTag)
        {
            int numberOfNodes = 0;

            List<XmlElement> list = GetDescendants(xmlDoc.DocumentElement, oldPath, new AxXmlNode(oldTag));

            foreach (XmlElement node in list)
            {
                //we are using method AddOption instead of copying node
                numberOfNodes += AddOption(ref xmlDoc, newPath, newTag, node.InnerText);
            }

            return numberOfNodes;
        }

        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        /// <param name="path">Desired path to specified node</param>
        public static int AddNewOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> path, string oldTag, string oldValue, string newTag, string newValue)
        {
            return AddNewOptionIfOldExcists(ref xmlDoc, path, oldTag, oldValue, path, newTag, newValue);
        }

        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        public static int AddNewOptionIfOldExcists(ref XmlDocument xmlDoc, List<AxXmlNode> oldPath, string oldTag, string oldValue, List<AxXmlNode> newPath, string newTag, string newValue)
        {
            int numberOfNodes = 0;

            List<XmlElement> list = GetDescendants(xmlDoc.DocumentElement, oldPath, new AxXmlNode(oldTag),oldValue);

            foreach (XmlElement node in list)
            {
                //we are using method AddOption here instead of copying node
                numberOfNodes += AddOption(ref xmlDoc, newPath, newTag, newValue);
            }

            return numberOfNodes;
        }

        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        /// <param name="path">Desired path to specified node</param>
        public static int AddNewOptionIfOldDesntExcists(ref XmlDocument xmlDoc, List<AxXmlNode> path, string oldTag, string newTag, string newValue)
        {
            return AddNewOptionIfOldDesntExcists(ref xmlDoc, path, oldTag, path, newTag, newValue);
        }

        /// <param name="xmlDoc">AxXml for working with xml for working with old option</param>
        public static int AddNewOptionIfOldDesntExcists(ref XmlDocument xmlDoc, List<AxXmlNode> oldPath, string oldTag, List<AxXmlNode> newPath, string newTag, string newValue)
        {
            int numberOfNodes = 0;

            List<XmlElement> list = GetDescendants(xmlDoc.DocumentElement, oldPath, new AxXmlNode(oldTag));

            // Adds only when no old tag is found anywhere under the path.
            if (list.Count == 0)
                numberOfNodes += AddOption(ref xmlDoc, newPath, newTag, newValue);

            return numberOfNodes;
        }

        /// <summary>
        /// Creates desired path in XML file
        /// </summary>
        public static int CreateDescendantsIfDoesntExists(ref XmlDocument parent, List<AxXmlNode> path)
        {
            int numberOfNodes = 0;
            List<XmlElement> currentNodes = new List<XmlElement>();

            //first position on beginning has root (document) element
            currentNodes.Add(parent.DocumentElement);
             
            int totalPathNodes = path.Count;
            for (int i = 0; i < totalPathNodes; i++)
            {
                //Create new node if it doesn't exists for all children at specified level
                for (int j = currentNodes.Count, k = 0; k < j; k++)
                {
                    List<XmlElement> nodes = GetChildren(currentNodes[0], path[i]);

                    //if current level node doesn't exists, create it
                    if (nodes.Count == 0)
                    {
                        XmlElement newNode = parent.CreateElement(path[i].Name);

                        foreach (AxXmlAttribute atrib in path[i].Attributes)
                        {
                            newNode.SetAttribute(atrib.Name, atrib.Value);
                        }

                        currentNodes[0].AppendChild(newNode);
                        numberOfNodes++;

                        // The children are looked up again so that every matching child is carried
                        // forward, not only the new one.
                        nodes = GetChildren(currentNodes[0], path[i]);
                    }

                    //copy all new nodes
                    currentNodes.AddRange(nodes);
                    
                    //delete from list first node
                    currentNodes.RemoveAt(0);
                }
            }

            return numberOfNodes;
        }

        /// <summary>
        /// Returns direct child of desired ancestor
        /// </summary>
        public static List<XmlElement> GetDescendants(XmlElement parent, List<AxXmlNode> path)
        {
            List<XmlElement> currentNodes = new List<XmlElement>();

            //first position on beginning has root (document) element
            currentNodes.Add(parent);

            int totalPathNodes = path.Count;
            for (int i = 0; i < totalPathNodes; i++)
            {
                // Same queue walk as above: the front is replaced by its matching children. After
                // path.Count levels, the list holds only the deepest matches; an empty path
                // returns the parent itself.
                for (int j = currentNodes.Count, k = 0; k < j; k++)
                {
                    //add nodes which we have
                    currentNodes.AddRange(GetChildren(currentNodes[0], path[i]));
                    //delete current node
                    currentNodes.RemoveAt(0);
                }
            }

            return currentNodes;
        }

        public static List<XmlElement> GetDescendants(XmlElement ancestor, List<AxXmlNode> path, AxXmlNode patternNode)
        {
            List<XmlElement> returnList = new List<XmlElement>();

            foreach (XmlElement node in GetDescendants(ancestor, path))
            {
                returnList.AddRange(GetChildren(node, patternNode));
            }

            return returnList;
        }

        public static List<XmlElement> GetDescendants(XmlElement parent, List<AxXmlNode> path, AxXmlNode patternNode, string value)
        {
            List<XmlElement> returnList = new List<XmlElement>();

            foreach (XmlElement node in GetDescendants(parent, path, patternNode))
            {
                if (StringUtility.Compare(node.InnerText, value, true) == 0)
                {
                    returnList.Add(node);
                }                
            }

            return returnList;
        }

        /// <summary>
        /// Returns all child nodes under specified node and which match pattern
        /// </summary>
        /// <param name="parent">Parent</param>
        /// <param name="patternNode">Pattern for search for specified node</param>
        /// <returns>All child nodes which match specified pattern</returns>
        public static List<XmlElement> GetChildren(XmlNode parent, AxXmlNode patternNode)
        {
            List<XmlElement> ListNode = new List<XmlElement>();

            foreach (XmlElement node in parent.ChildNodes.OfType<XmlElement>())
            {
                if (StringUtility.Compare(node.Name, patternNode.Name, true) == 0 && EqualAttributes(node, patternNode))
                {
                    ListNode.Add(node);
                }
            }

            return ListNode;
        }

        /// <summary>
        /// Descides if XmlNode and AxXmlNode equal or not
        /// </summary>
        /// <param name="element">Specified XmlNode</param>
        /// <param name="pesudoElement">Pattern of Specified XmlNode</param>
        public static bool EqualAttributes(XmlNode element, AxXmlNode pesudoElement)
        {
            // With no attributes, an element matches only a pattern that also has none. xmlns
            // declarations are not removed on this path.
            if (element.Attributes.Count == 0)
            {
                if (pesudoElement.Attributes.Count == 0)
                    return true;
                else
                    return false;
            }

            //Remove xmlns from node
            int index = 0;
            // Side effect: this deletes prefixed xmlns declarations from the element in the live
            // document. A default xmlns attribute has no prefix and is kept.
            while(element.Attributes.Count > index)
            {
                XmlAttribute current = element.Attributes[index];
                if (String.Equals(current.Prefix, "xmlns"))
                    element.Attributes.Remove(current);
                else
                    index++;
            }

            //if number of attributes are the same
            if (element.Attributes.Count == pesudoElement.Attributes.Count)
            {
                // Name and value strings are sorted into one list, so attribute order does not
                // matter. This is approximate, because names and values are mixed together.
                List<string> stringList1 = new List<string>();
                List<string> stringList2 = new List<string>();
                
                //load all attributes in list of string (name of attribute and value of attribute are next to each other)
                for (int j = 0; j < pesudoElement.Attributes.Count; j++)
                {
                    stringList1.Add(element.Attributes[j].Name);
                    stringList1.Add(element.Attributes[j].Value);
                    
                    stringList2.Add(pesudoElement.Attributes[j].Name);
                    stringList2.Add(pesudoElement.Attributes[j].Value);
                }     
                
                //compares element in string.
                return CompareCollection(stringList1, stringList2);
            }
            //else they aren't equal
            return false;
        }
  
        /// <summary>
        /// Compares two string collections regardless of their order
        /// </summary>
        public static bool CompareCollection(List<string> stringList1, List<string> stringList2)
        {
            // Both lists are sorted in place, and the caller's lists are changed. The two lists
            // are assumed to have equal length; if stringList2 is shorter, indexing throws.
            stringList1.Sort();
            stringList2.Sort();

            StringBuilder value1 = new StringBuilder();
            StringBuilder value2 = new StringBuilder();

            for (int x = 0; x < stringList1.Count; x++)
            {
                value1.Append(stringList1[x]);
                value2.Append(stringList2[x]);
            }

            // Concatenating without a separator can make different splits look equal, for example
            // "ab"+"c" and "a"+"bc".
            int valueCompare = StringUtility.Compare(value1.ToString(), value2.ToString());
            if (valueCompare == 0)
            {
                return true;
            }
            else
                return false;
        }

    }
}
