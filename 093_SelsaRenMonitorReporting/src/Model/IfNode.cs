using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using SelsaRen.Monitor.Reporting.InputOutput;

using Telerik.Reporting;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Node for evaluating a condition and conditionally generating things
    /// </summary>
    public class IfNode : NodeBase
    {
        /// <summary>
        /// If defined, sets the condition type to >
        /// </summary>
        [XmlAttribute]
        public string GreaterThan { get; set; }

        /// <summary>
        /// If defined, sets the condition type to ==
        /// </summary>
        [XmlAttribute]
        public string EqualTo { get; set; }

        /// <summary>
        /// If defined, sets the condition type to !=
        /// </summary>
        [XmlAttribute]
        public string NotEqualTo { get; set; }

        /// <summary>
        /// If defined, sets the condition type to &lt;
        /// </summary>
        [XmlAttribute]
        public string LessThan { get; set; }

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
        /// Expression to be evaluated
        /// </summary>
        [XmlAttribute]
        public string Expr { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public IfNode()
        {
            // NotEqualTo is not reset here; it has no initializer, so it still starts as null.
            GreaterThan = null;
            EqualTo = null;
            LessThan = null;
            Children = new List<NodeBase>();
            Expr = null;
        }

        /// <summary>
        /// Validates the node to make sure all required info is supplied
        /// </summary>
        public override void Validate()
        {
            if (Children == null)
                throw new System.ApplicationException("Children cannot be null");

            if (Expr == null)
                throw new System.ApplicationException("If: Expr required");

            // Counts how many comparison attributes are set; exactly one is required.
            int col = 0;
            // An empty attribute value such as EqualTo="" counts as unset, so it cannot be used to
            // compare against an empty string.
            if (!string.IsNullOrEmpty(GreaterThan)) col++;
            if (!string.IsNullOrEmpty(EqualTo)) col++;
            if (!string.IsNullOrEmpty(NotEqualTo)) col++;
            if (!string.IsNullOrEmpty(LessThan)) col++;
            
            if (col == 0)
                throw new System.ApplicationException("If: Define a condition");

            // Several comparisons are rejected, because GetComparison would use only the first one
            // in its own order.
            if (col > 1)
                throw new System.ApplicationException("If: Multiple conditions are not supported");

            foreach (NodeBase child in Children)
                child.Validate();
        }

        /// <summary>
        /// Gets the type of comparison and the RHS to compare against
        /// </summary>
        /// <param name="rhs"></param>
        /// <returns></returns>
        public ComparisonType GetComparison(out string rhs)
        {
            // Checked in the order GreaterThan, EqualTo, NotEqualTo, LessThan; after Validate only
            // one of them is set.
            if (!string.IsNullOrEmpty(GreaterThan))
            {
                rhs = GreaterThan;
                return ComparisonType.GreaterThan;
            }
            
            if (!string.IsNullOrEmpty(EqualTo))
            {
                rhs = EqualTo;
                return ComparisonType.EqualTo;
            }

            if (!string.IsNullOrEmpty(NotEqualTo))
            {
                rhs = NotEqualTo;
                return ComparisonType.NotEqualTo;
            }

            if (!string.IsNullOrEmpty(LessThan))
            {
                rhs = LessThan;
                return ComparisonType.LessThan;
            }

            // Reached only when no comparison is set, which Validate already rejects.
            throw new System.ApplicationException("If: Define a condition");
        }

        /// <summary>
        /// Delegates controls generation to Generator.ComputeIfNode
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override ReportItem Compute(GeneratingContext context, string format)
        {
            // Whether children are generated is decided in ComputeIfNode; this node adds no item
            // of its own.
            Generator.ComputeIfNode(context, this, format);
            return null;
        }
    }
}
