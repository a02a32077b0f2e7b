/*
 * A report node holding literal text bound from the XML element's content. Compute evaluates
 * parameter references in that text against the report parameters. It returns a text box at the
 * default text height that spans the content width.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.InputOutput;
using Telerik.Reporting;

namespace SelsaRen.Monitor.Reporting.Model
{
    public class TextNode : NodeBase
    {
        [XmlText]
        public string Value { get; set; }

        public TextNode()
        {
            // The text starts empty, so a node created without text, including one built by
            // XmlSerializer, passes Validate, which rejects only null.
            Value = "";
        }

        public TextNode( string value )
        {
            Value = value;
        }

        public override void Validate()
        {
            if( Value == null )
                throw new ApplicationException( "Value cannot be null" );
        }

        public override ReportItem Compute( GeneratingContext context, string format )
        {
            TextBox textBox = new TextBox
                              {
                                  Value = PlainTextParameterHandler.EvalString( Value, context.Parameters.Parameters )
                              };
            textBox.Height = Style.DefaultTextHeight;
            textBox.Width = context.ContentAreaWidth;
            return textBox;
        }
    }
}
