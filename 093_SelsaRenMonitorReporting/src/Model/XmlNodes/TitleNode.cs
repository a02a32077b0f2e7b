/*
 * XML-bound title element whose text may contain parameter expressions. Compute evaluates the text
 * against the report parameters and adds a Title with the node's size to the HTML context. Of the
 * attributes, Compute reads only Type.
 */
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Title;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ReportItem = SelsaRen.Monitor.Reporting.Model.HtmlModels.Base.ReportItem;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class TitleNode : NodeBase
    {
        public TitleNode()
        {
        }
        public TitleNode(string value, TitleType type)
        {
            Type = type;
            Value = value;
        }
        [XmlAttribute]
        public int Id { get; set; }
        [XmlAttribute]
        public FilterOptions FilterOptions { get; set; }
        [XmlAttribute]
        public int ResourcesCategory { get; set; }
        [XmlAttribute]
        public List<Guid> Resources { get; set; }
        [XmlAttribute]
        public List<Guid> Sources { get; set; }
        [XmlAttribute]
        public int AlertState { get; set; }
        [XmlAttribute]
        public int AlertSeverity { get; set; }
        [XmlAttribute]
        public int Fragmentation { get; set; }
        [XmlAttribute]
        public TitleType Type { get; set; }

        /// <summary>
        /// Defaults to an empty string, so a title without text still passes Validate.
        /// </summary>
        [XmlText]
        public string Value { get; set; } = string.Empty;

        public override void Validate()
        {
            if (Value == null) { throw new System.ApplicationException("Value cannot be null"); }
        }

        public override void Compute(HtmlContext context, ReportParameters reportParams)
        {
            // Evaluation happens here, once, so the Title holds final text and does no further
            // parameter handling.
            Title titleItem = new Title
            {
                Name = PlainTextParameterHandler.EvalString(Value, reportParams.Parameters),
                Type = Type
            };

            context.ReportItems.Add(titleItem);
        }
    }
}
