/*
 * Plain data holders that describe an XML element by its name, its attribute name/value pairs and
 * its child nodes. The helper methods in this namespace use an AxXmlNode as one step of a path, or
 * as a pattern, and match it against real elements by name and by their set of attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Class for working with XML Attributes
    /// </summary>
    public class AxXmlAttribute
    {
        /// <summary>
        /// XML attribute name
        /// </summary>   
        public string Name
        { get; set; }

        public string Value
        { get; set; }

        /// <summary>
        /// Both properties start as empty strings rather than null, so code that reads Name or
        /// Value without checking gets empty text.
        /// </summary>
        public AxXmlAttribute()
        {
            Name = String.Empty;
            Value = String.Empty;
        }

        public AxXmlAttribute(string Name, string Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
    }

    public class AxXmlNode
    {
        public string Name
        { get; set;}

        public List<AxXmlAttribute> Attributes
        { get; private set; }

        public List<XmlNode> ChildNodes
        { get; private set; }


        /// <summary>
        /// The given list references are stored as they are: later changes through the caller's
        /// lists show up here, and a null argument leaves that property null.
        /// </summary>
        public AxXmlNode(string Name, List<AxXmlAttribute> Attributes, List<XmlNode> ChildNodes)
        {
            this.Name = Name;
            this.Attributes = Attributes;
            this.ChildNodes = ChildNodes;
        }

        /// <summary>
        /// The lists cannot be replaced after construction because their setters are private, but
        /// their contents can still be changed.
        /// </summary>
        public AxXmlNode()
        {
            this.Name = String.Empty;
            this.Attributes = new List<AxXmlAttribute>();
            this.ChildNodes = new List<XmlNode>();
        }

       
        public AxXmlNode(string Name)
        {
            this.Name = Name;
            this.Attributes = new List<AxXmlAttribute>();
            this.ChildNodes = new List<XmlNode>();
        }

        public AxXmlNode(string Name, List<AxXmlAttribute> Attributes)
        {
            this.Name = Name;
            this.Attributes = Attributes;
            this.ChildNodes = new List<XmlNode>();
        }
        

        public AxXmlNode(string Name, List<XmlNode> ChildNodes)
        {
            this.Name = Name;
            this.Attributes = new List<AxXmlAttribute>();
            this.ChildNodes = ChildNodes;
        }
    }
}
