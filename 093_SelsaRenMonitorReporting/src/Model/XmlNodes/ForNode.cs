/*
 * Models a For element of a report definition read by XmlSerializer: the loop variable name, the
 * source named by In and any nested report nodes. Validate checks these, and
 * ReportGenerator.ComputeForNode does the evaluation.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class ForNode : NodeBase
    {
        /// <summary>
        /// Each listed element name maps to one node type, so the serializer fills Children in
        /// document order with a mix of those types.
        /// </summary>
        [XmlElement("Table", typeof(TableNode))]
        [XmlElement("Text", typeof(TextNode))]
        [XmlElement("Title", typeof(TitleNode))]
        [XmlElement("Chart", typeof(ChartNode))]
        [XmlElement("If", typeof(IfNode))]
        [XmlElement("For", typeof(ForNode))]
        [XmlElement("Var", typeof(VarNode))]
        public List<NodeBase> Children { get; set; } = new List<NodeBase>();

        public ForNode()
        {
        }

        [XmlAttribute]
        public string Var { get; set; }

        [XmlAttribute]
        public string In { get; set; }

        public override void Validate()
        {
            if (Children == null)
            {
                throw new ApplicationException("Children cannot be null");
            }

            // validate attributes

            if (Var == null)
            {
                throw new ApplicationException("For: Var required");
            }

            // Var is rejected only when it is absent, so an empty Var passes, while In must
            // contain at least one non-whitespace character.
            if (string.IsNullOrWhiteSpace(In))
            {
                throw new ApplicationException("For: In required");
            }

            // validate children

            foreach (var child in Children)
            {
                child.Validate();
            }
        }

        public override void Compute(HtmlContext context, ReportParameters parameters)
        {
            InputOutput.ReportGenerator.ComputeForNode(context, this, parameters);
        }
    }
}
