/*
 * Models an If element. Exactly one comparison attribute out of GreaterThan, EqualTo, NotEqualTo
 * and LessThan holds the right-hand value, Expr holds the expression, and Children holds the nodes
 * guarded by the test. Validate enforces the one-comparison rule and recurses into children,
 * GetComparison returns the chosen comparison with its value, and ReportGenerator.ComputeIfNode
 * does the evaluation.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class IfNode : NodeBase
    {
        [XmlElement("Table", typeof(TableNode))]
        [XmlElement("Text", typeof(TextNode))]
        [XmlElement("Title", typeof(TitleNode))]
        [XmlElement("Chart", typeof(ChartNode))]
        [XmlElement("If", typeof(IfNode))]
        [XmlElement("For", typeof(ForNode))]
        [XmlElement("Var", typeof(VarNode))]
        public List<NodeBase> Children { get; set; } = new List<NodeBase>();

        public IfNode()
        {
        }

        [XmlAttribute]
        public string GreaterThan { get; set; }

        [XmlAttribute]
        public string EqualTo { get; set; }

        [XmlAttribute]
        public string NotEqualTo { get; set; }

        [XmlAttribute]
        public string LessThan { get; set; }

        [XmlAttribute]
        public string Expr { get; set; }

        public override void Validate()
        {
            if (Children == null)
            {
                throw new ApplicationException("Children cannot be null");
            }

            // validate attributes

            if (Expr == null)
            {
                throw new ApplicationException("If: Expr required");
            }

            // Counts the comparison attributes that are set, using IsNullOrEmpty, so a value of
            // only spaces still counts; for example, EqualTo="5" with LessThan="" gives a count of
            // 1 and passes.
            var count = 0;
            if (!string.IsNullOrEmpty(GreaterThan))
            {
                count++;
            }
            if (!string.IsNullOrEmpty(EqualTo))
            {
                count++;
            }
            if (!string.IsNullOrEmpty(NotEqualTo))
            {
                count++;
            }
            if (!string.IsNullOrEmpty(LessThan))
            {
                count++;
            }
            if (count == 0)
            {
                throw new ApplicationException("If: Define a condition");
            }
            // If two comparisons are set, for example GreaterThan and LessThan to express a range,
            // count is 2 and the element is rejected rather than combined.
            if (count > 1)
            {
                throw new ApplicationException("If: Multiple conditions are not supported");
            }

            // validate children

            foreach (var child in Children)
            {
                child.Validate();
            }
        }

        /// <summary>
        /// Returns the first comparison that is set, checked in the order GreaterThan, EqualTo,
        /// NotEqualTo, LessThan, and puts its attribute text in rhs. After Validate passes only one
        /// is set, so the order decides nothing, but on an unvalidated node with several set the
        /// earlier one wins.
        /// </summary>
        public ComparisonType GetComparison(out string rhs)
        {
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
            // This line is reached only when no comparison is set; rhs needs no value because the
            // method throws.
            throw new ApplicationException("If: Define a condition");
        }

        public override void Compute(HtmlContext context, ReportParameters reportParams)
        {
            InputOutput.ReportGenerator.ComputeIfNode(context, this, reportParams);
        }
    }
}
