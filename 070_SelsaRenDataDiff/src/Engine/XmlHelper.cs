#region Uses

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.DataDiff.Engine;



#endregion

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// XML Helper class
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Copy attribtues to new attributes in other element
        /// </summary>
        /// <param name="source">Source element</param>
        /// <param name="destination">Destination element</param>
        public static void CopyAttributes(XmlElement source, XmlElement destination)
        {
            // A null source or destination makes the call do nothing.
            if ((source == null || destination == null) ||  destination == null)
                return;

            if (source.HasAttributes)
            {
                foreach (XmlAttribute attribute in source.Attributes)
                {
                    destination.SetAttribute(attribute.Name, attribute.Value);
                }
            }

        }

        /// <summary>
        /// Copy attribtues and values to new attributes and value in other element
        /// </summary>
        /// <param name="source">Source element</param>
        /// <param name="destination">Destination element</param>
        public static void CopyAttributesAndValue(XmlElement source, XmlElement destination)
        {
            if (source == null || destination == null)
                return;
            
            CopyAttributes(source, destination);
            // The text value is copied only when the source has no children. Elements with
            // children are left for the caller to copy node by node, which CopyMapped does.
            if (!source.HasChildNodes)
            {
                switch (source.NodeType)
                {
                    case XmlNodeType.Text:
                        destination.InnerText =  source.InnerText;
                        break;
                    default:
                        destination.InnerXml =  source.InnerXml;
                        break;
                }
            }
        }

        /// <summary>
        /// Get copy of element with new name
        /// </summary>
        /// <param name="xd">Xml Document in which element is contained</param>
        /// <param name="source">Source element</param>
        /// <param name="destinationName">Destination name</param>
        /// <returns>New element with new name</returns>
        public static XmlElement GetCopyWithName(XmlDocument xd, XmlElement source, string destinationName)
        {
            XmlElement res = xd.CreateElement(destinationName);
             
            if (source.HasAttributes)
            {
                foreach (XmlAttribute attribute in source.Attributes)
                {
                    res.SetAttribute(attribute.Name, attribute.Value);
                }
            }
            // InnerXml copies the children verbatim, so only the outer element gets the new name.
            res.InnerXml = source.InnerXml;
            return res;
        }

        /// <summary>
        /// Get formated xml from element
        /// </summary>
        /// <param name="xe">XML element</param>
        /// <returns>Formatted string</returns>
        public static string GetFormattedXml(XmlElement xe)
        {
            using (StringWriter sw = new StringWriter())
            {
                XmlTextWriter xtw = new XmlTextWriter(sw);
                xtw.Formatting = Formatting.Indented;
                xe.WriteTo(xtw);
                // Closing the XmlTextWriter flushes its buffer into the StringWriter, so it must
                // happen before sw is read.
                xtw.Close();
                return sw.ToString();
            }
        }

        /// <summary>
        /// Get headless xml
        /// </summary>
        /// <param name="xmlString">XML</param>
        /// <returns>XML with root element</returns>
        public static string GetHeadlessXml(string xmlString)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xmlString);
            // Returning the document element's OuterXml drops the XML declaration and anything
            // else before the root. Malformed input throws XmlException.
            return xd.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Deserialize object from xml string
        /// </summary>
        /// <param name="xml">XML string</param>
        /// <param name="type">Type of object</param>
        /// <returns>Deserialized object</returns>
        public static object ObjectFromXml(string xml, Type type)
        {
            XmlSerializer xs = new XmlSerializer(type);
            return xs.Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// Serialize object to xml string
        /// </summary>
        /// <param name="xml">Serialized object</param>
        /// <returns>XML string</returns>
        public static string ObjectToXml(object xml)
        {
            XmlSerializer ser = new XmlSerializer(xml.GetType());
            StringBuilder output = new StringBuilder(String.Empty);
            // Invariant culture keeps the output independent of the thread culture.
            StringWriter writer = new StringWriter(output, CultureInfo.InvariantCulture);
            ser.Serialize(writer, xml);
            string xmlFile = output.ToString();
            writer.Flush();
            writer.Close();
            return xmlFile;
        }

        /// <summary>
        /// Rename elements inside the XML string using mapping
        /// </summary>
        /// <param name="xml">XML string</param>
        /// <param name="names">Array of mapping values</param>
        /// <returns>XML string with rename of used mappings</returns>
        public static string RenameElements(string xml, string[][] names)
        {
            XmlDocument xd = new XmlDocument();            
            xd.LoadXml(xml);
            return XmlHelper.RenameElements(xd, names);
        }

        /// <summary>
        /// Rename elements of passed XmlDocument
        /// </summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="names">Array of mapping values</param>
        /// <returns>XML string with rename of used mappings</returns>
        public static string RenameElements(XmlDocument doc, string[][] names)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();

            // Each pair must have at least two entries. A later pair with the same source name
            // replaces an earlier one.
            foreach (string[] pair in names)
                map[pair[0]] = pair[1];

            XmlDocument res = new XmlDocument();

            string nameOfDocumentElement;

            // A name that is not in the map keeps its original name.
            if (!map.TryGetValue(doc.DocumentElement.Name, out nameOfDocumentElement))
                nameOfDocumentElement = doc.DocumentElement.Name;
            
            XmlElement documentElement = res.CreateElement(nameOfDocumentElement);
            
            res.AppendChild(documentElement);

            // Every child of the document element must be an element. A text or comment child
            // fails the cast.
            foreach (XmlElement xe in doc.DocumentElement.ChildNodes)
            {
                string nameOfCurrentElement;

                if (!map.TryGetValue(xe.Name, out nameOfCurrentElement))
                    nameOfCurrentElement = xe.Name;
                
                XmlElement item = res.CreateElement(nameOfCurrentElement);
                // The new item is empty here, so it gets a value only when xe has no children.
                // Otherwise CopyMapped below fills it recursively.
                XmlHelper.CopyAttributesAndValue(xe, item);
                
                documentElement.AppendChild(item);
                CopyMapped(xe, res, item, map);
            }
            return res.DocumentElement.OuterXml;
        }

        /// <summary>
        /// Serialize object to XmlDocument 
        /// </summary>
        /// <param name="value">Object</param>
        /// <param name="doc">XmlDocument</param>
        /// <returns>True if succesfull</returns>
        public static bool SerializeToXml(object value, ref XmlDocument doc)
        {
            // When null is passed, the new document is returned to the caller through ref.
            if (doc == null)
                doc = new XmlDocument();
            Type typ = value.GetType();
            XmlElement root = doc.CreateElement(typ.Name);
            PropertyInfo[] properties = typ.GetProperties();
            if (properties.Length != 0)
            {
                foreach (PropertyInfo property in properties)
                {
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                    {
                        XmlElement node = AddElement(doc, root, property.Name, Convert.ToString(property.GetValue(value, null)));
                        AddAttribute(doc, node, "Type", property.PropertyType.Name);
                    }
                }
            }
            // The document must not already have a root element, or AppendChild throws.
            doc.AppendChild(root);
            return true;
        }

        /// <summary>
        /// Sanitize XML string. Escape XML characters.
        /// </summary>
        /// <param name="val">The string to escape</param>
        /// <returns>Escaped XML string</returns>
        internal static string XmlEncode(string val)
        {
            string result = val;
            if (result == null)
            {
                result = string.Empty;
            }
            else
            {
                //Escape Xml char
                result = result.Replace("&", "&amp;");
                result = result.Replace("<", "&lt;");
                result = result.Replace(">", "&gt;");
                result = result.Replace("'", "&apos;");
                result = result.Replace("\"", "&quot;");
                //Escape ASCII special characters
                string newv = String.Empty;
                foreach (char c in result)
                {
                    // Tab, LF, CR and characters in the allowed ranges pass through. Anything else
                    // becomes a numeric reference, so 0x01 becomes "&#1;". Single surrogate halves
                    // (0xD800-0xDFFF) fall into the else branch too.
                    if (c == '\t' || c == '\n' || c == '\r') 
                        //Allowed chars
                        newv += c.ToString();
                    else if (c >= 0x20 && c <= 0xD7FF || c >= 0xE000 && c <= 0xFFFD)
                        //Allowed chars
                        newv += c.ToString();
                    else
                        // ASCII special chars
                        newv += String.Format(CultureInfo.InvariantCulture, "&#{0};", (int)c);
                }
                return newv;
            }
            return result;
        }

        /// <summary>
        /// Add new atribute to XmlElement node with passed properties
        /// </summary>
        /// <param name="doc">Containing XmlDocument</param>
        /// <param name="node">Element to which will be added attribute</param>
        /// <param name="name">Name</param>
        /// <param name="value">Value</param>
        /// <returns>New attribute</returns>
        private static XmlAttribute AddAttribute(XmlDocument doc, XmlElement node, string name, string value)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.SetNamedItem(attribute);
            return attribute;
        }

        /// <summary>
        /// Add new element to XmlElement node with passed properties
        /// </summary>
        /// <param name="doc">Containing XmlDocument</param>
        /// <param name="node">Element to which will be added this one</param>
        /// <param name="name">Name</param>
        /// <param name="value">Value</param>
        /// <returns>New element</returns>
        private static XmlElement AddElement(XmlDocument doc, XmlElement node, string name, string value)
        {
            XmlElement item = doc.CreateElement(name);
            item.InnerText = (value ?? string.Empty).Trim();
            node.AppendChild(item);
            return item;
        }

        /// <summary>
        /// Copy all childs using mapping
        /// </summary>
        /// <param name="x1">Source element</param>
        /// <param name="doc2">XmlDocument in which destination element is contained</param>
        /// <param name="x2">Destination element</param>
        /// <param name="map">Mappings</param>
        private static void CopyMapped(XmlElement x1, XmlDocument doc2, XmlElement x2, Dictionary<string, string> map)
        {
            if (x1.HasChildNodes)
            {
                foreach (XmlNode xn in x1.ChildNodes)
                {
                    string nodeName;
                    if (!map.TryGetValue(xn.Name, out nodeName))
                        nodeName = xn.Name;
                    
                    // Text nodes are copied as text. Elements are renamed through the map, and
                    // other node kinds are imported as they are.
                    switch (xn.NodeType)
                    {
                        case XmlNodeType.Text:
                            x2.AppendChild(doc2.CreateTextNode(xn.InnerText));
                            break;
                        case XmlNodeType.Element:
                            XmlNode item = doc2.CreateElement(nodeName);
                            
                            // Attributes and a childless value are copied onto the new element.
                            XmlHelper.CopyAttributesAndValue(xn as XmlElement, item as XmlElement);

                            x2.AppendChild(item);
                            CopyMapped(xn as XmlElement, doc2, item as XmlElement, map);
                            break;
                        default:
                            x2.AppendChild(doc2.ImportNode(xn, true));
                            break;
                    }
                }
            }
        }
    }
}
