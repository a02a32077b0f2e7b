using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Node for holding a report
    /// </summary>
    [XmlRoot("Report")]
    public class ReportNode : NodeBase
    {
        /// <summary>
        /// Collection of node children
        /// </summary>
        [XmlElement("Table", typeof(TableNode)),
        XmlElement("Text", typeof(TextNode)),
        XmlElement("Title", typeof(TitleNode)),
        XmlElement("Chart", typeof(ChartNode)),
        XmlElement("If", typeof(IfNode)),
        XmlElement("For", typeof(ForNode)),
        XmlElement("Var", typeof(VarNode))]
        public List<NodeBase> Children { get; set; }

        /// <summary>
        /// Name of the report
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ReportNode()
        {
            // Starts empty so a report with no child elements still validates.
            Children = new List<NodeBase>();
        }

        /// <summary>
        /// Validates the node to make sure all required info is supplied
        /// </summary>
        public override void Validate()
        {
            // A report with no name fails before any of its children are checked.
            if (string.IsNullOrWhiteSpace(Name))
                throw new System.ApplicationException("Name attribute is required in Report");

            // Validation runs recursively through nested If and For nodes, so a fault anywhere in
            // the tree fails the report.
            foreach (NodeBase child in Children)
                child.Validate();
        }
    }
}
