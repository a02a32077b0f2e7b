/*
 * Holds plain element text from the XML. Validate rejects a null value, and Compute adds nothing
 * to the HTML context, so a text node produces no report item.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class TextNode : NodeBase
    {
        public TextNode()
        {
        }

        public TextNode(string value)
        {
            Value = value;
        }

        [XmlText]
        public string Value { get; set; } = string.Empty;

        public override void Validate()
        {
            if (Value == null) { throw new System.ApplicationException("Value cannot be null"); }
        }

        public override void Compute(HtmlContext context, ReportParameters parameters)
        {
        }
    }
}
