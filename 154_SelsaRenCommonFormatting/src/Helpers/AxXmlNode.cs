/*
 * Describes an XML element to match or create: a name, the attributes it must carry, and child
 * nodes. The shorter constructors supply fresh empty lists for what they omit. Lists passed in are
 * stored as given, so later changes by the caller show through.
 */
using System.Collections.Generic;
using System.Xml;

namespace SelsaRen.Common.Formatting.Helpers
{
    public class AxXmlNode
    {
        public List<AxXmlAttribute> Attributes { get; }
        public List<XmlNode> ChildNodes { get; }
        public string Name { get; set; }

        public AxXmlNode(string Name, List<AxXmlAttribute> Attributes, List<XmlNode> ChildNodes)
        {
            this.Name = Name;
            this.Attributes = Attributes;
            this.ChildNodes = ChildNodes;
        }

        public AxXmlNode() : this(string.Empty, new List<AxXmlAttribute>(), new List<XmlNode>())
        {
        }

        public AxXmlNode(string Name) : this(Name, new List<AxXmlAttribute>(), new List<XmlNode>())
        {
        }

        public AxXmlNode(string Name, List<AxXmlAttribute> Attributes) : this(Name, Attributes, new List<XmlNode>())
        {
        }

        public AxXmlNode(string Name, List<XmlNode> ChildNodes) : this(Name, new List<AxXmlAttribute>(), ChildNodes)
        {
        }
    }
}
