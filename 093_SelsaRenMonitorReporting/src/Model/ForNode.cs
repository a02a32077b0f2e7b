using System.Collections.Generic;
using System.Xml.Serialization;

using SelsaRen.Monitor.Reporting.InputOutput;

using Telerik.Reporting;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Node for looping over an enumerable and generating children for each entry
    /// </summary>
    public class ForNode : NodeBase
    {
        /// <summary>
        /// Name of the var to create via loop
        /// </summary>
        [XmlAttribute]
        public string Var { get; set; }

        /// <summary>
        /// The name of the enumerable having the entries to loop for
        /// </summary>
        [XmlAttribute]
        public string In { get; set; }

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
        /// Default constructor
        /// </summary>
        public ForNode()
        {
            // Children starts empty so a loop with no child elements in the XML still validates.
            Children = new List<NodeBase>();
        }

        /// <summary>
        /// Validates the node to make sure all required info is supplied
        /// </summary>
        public override void Validate()
        {
            // The list is checked because its public setter allows null, even though the
            // constructor always sets it.
            if (Children == null)
                throw new System.ApplicationException("Children cannot be null");

            // Only null is rejected for Var, so an empty or blank loop variable name gets through,
            // unlike In.
            if (Var == null)
                throw new System.ApplicationException("For: Var required");

            if (string.IsNullOrWhiteSpace(In))
                throw new System.ApplicationException("For: In required");

            // Children are validated recursively, so one bad node nested at any depth fails the
            // whole template.
            foreach (NodeBase child in Children)
                child.Validate();
        }

        /// <summary>
        /// Delegates controls generation to Generator.ComputeForNode
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override ReportItem Compute(GeneratingContext context, string format)
        {
            // The loop writes its children's output through the context; the loop node itself
            // returns no item.
            Generator.ComputeForNode(context, this, format);
            return null;
        }
    }
}
