/*
 * Models the Report root element of a definition: its Name, two flag attributes and the top-level
 * nodes. Validate is the entry point that checks the whole tree by recursing into each child.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    [XmlRoot("Report")]
    public class ReportNode : NodeBase
    {
        [XmlElement("Table", typeof(TableNode))]
        [XmlElement("Text", typeof(TextNode))]
        [XmlElement("Title", typeof(TitleNode))]
        [XmlElement("Chart", typeof(ChartNode))]
        [XmlElement("If", typeof(IfNode))]
        [XmlElement("For", typeof(ForNode))]
        [XmlElement("Var", typeof(VarNode))]
        public List<NodeBase> Children { get; set; } = new List<NodeBase>();

        public ReportNode()
        {
        }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// When this attribute is absent, the serializer leaves the bool at its default of false;
        /// the same holds for ReportDetails.
        /// </summary>
        [XmlAttribute]
        public bool IsTemplate { get; set; }

        [XmlAttribute]
        public bool ReportDetails { get; set; }

        /// <summary>
        /// Unlike the nested nodes, this method does not check Children for null before looping.
        /// </summary>
        public override void Validate()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                throw new ApplicationException("Name attribute is required in Report");
            }
            foreach (var child in Children)
            {
                child.Validate();
            }
        }
    }
}
