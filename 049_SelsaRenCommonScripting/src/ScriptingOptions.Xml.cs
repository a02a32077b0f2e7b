using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
    public partial class ScriptingOptions
    {
        private const string XML_ROOT = "ScriptingOptions";

        /// <summary>
        /// The options as an XML document: one element per public read/write property of a simple
        /// type (bool, number, enum, string). Setting it reads the same elements back; unknown or
        /// missing elements are skipped.
        /// </summary>
        public XmlDocument AsXml
        {
            get
            {
                XmlDocument document = new XmlDocument();
                XmlElement root = document.CreateElement(XML_ROOT);
                document.AppendChild(root);
                foreach (PropertyInfo property in GetXmlProperties())
                {
                    object value = property.GetValue(this, null);
                    XmlElement element = document.CreateElement(property.Name);
                    element.InnerText = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
                    root.AppendChild(element);
                }
                return document;
            }
            set
            {
                if (value == null || value.DocumentElement == null || value.DocumentElement.Name != XML_ROOT)
                    return;
                foreach (PropertyInfo property in GetXmlProperties())
                {
                    XmlNode node = value.DocumentElement[property.Name];
                    if (node == null)
                        continue;
                    Type type = property.PropertyType;
                    object result = type.IsEnum
                        ? Enum.Parse(type, node.InnerText)
                        : Convert.ChangeType(node.InnerText, type, CultureInfo.InvariantCulture);
                    property.SetValue(this, result, null);
                }
            }
        }

        private PropertyInfo[] GetXmlProperties()
        {
            return Array.FindAll(GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance),
                p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 &&
                     (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)));
        }
    }
}
