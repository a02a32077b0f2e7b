/*
 * A numbered heading node: its text comes from the XML element content and its level from the Type
 * attribute. Compute evaluates parameter references in the text and asks the context for the next
 * number at that level. It then prefixes that number to the text and applies the matching height
 * and style name. Because numbering lives in the shared GeneratingContext, titles are numbered in
 * the order they are computed.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.InputOutput;
using Telerik.Reporting;

namespace SelsaRen.Monitor.Reporting.Model
{
    public class TitleNode : NodeBase
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAttribute]
        public TitleType Type { get; set; }

        public TitleNode()
        {
            // Big is the level used when the XML omits the Type attribute.
            Type = TitleType.Big;
            Value = "";
        }

        public TitleNode( string value, TitleType type )
        {
            Type = type;
            Value = value;
        }

        public override void Validate()
        {
            if( Value == null )
                throw new ApplicationException( "Value cannot be null" );
        }

        public override ReportItem Compute( GeneratingContext context, string format )
        {
            string text = PlainTextParameterHandler.EvalString( Value, context.Parameters.Parameters );
            TextBox textBox = new TextBox { Width = context.ContentAreaWidth };
            // Each branch reads exactly one numbering property, which advances the shared
            // counters. For example, a Medium title after big title 2 becomes "2.1 text". Any
            // other type throws.
            switch( Type )
            {
                case TitleType.Big:
                    textBox.Value = string.Format( "{0} {1}", context.NextBigTitleNumber, text );
                    textBox.Height = Style.DefaultBigTitleHeight;
                    textBox.StyleName = "BigTitle";
                    break;
                case TitleType.Medium:
                    textBox.Value = string.Format( "{0} {1}", context.NextMediumTitleNumber, text );
                    textBox.Height = Style.DefaultMediumTitleHeight;
                    textBox.StyleName = "MediumTitle";
                    break;
                case TitleType.Small:
                    textBox.Value = string.Format( "{0} {1}", context.NextSmallTitleNumber, text );
                    textBox.Height = Style.DefaultSmallTitleHeight;
                    textBox.StyleName = "SmallTitle";
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "Type" );
            }
            return textBox;
        }
    }
}
