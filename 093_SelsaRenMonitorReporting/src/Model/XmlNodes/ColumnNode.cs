/*
 * A column element whose XML inner text is its Value; validation requires only that Value is not
 * null.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using System;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class ColumnNode : NodeBase
    {
        [XmlText]
        public string Value { get; set; } = string.Empty;

        public ColumnNode()
        {
        }

        public ColumnNode(string value)
        {
            Value = value;
        }

        public override void Validate()
        {
            // Only null fails; an empty string passes, and it is the default when the element has
            // no text.
            if (Value == null)
            {
                throw new ApplicationException("Value cannot be null");
            }
        }
    }
}
