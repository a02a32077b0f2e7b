/*
 * Wraps a paragraph element, exposing its indents, spacing and list settings from the XML. It also
 * builds a Style and a sequence of TextRunType objects lazily, all sharing this object's Context
 * and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ParagraphType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<IEnumerable<TextRunType>> m_textRuns;

        public ParagraphType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_textRuns = new Lazy<IEnumerable<TextRunType>>(GetTextRuns);
        }

        public string HangingIndent => Definition.ElementValueRawSafe(DefinitionNamespace + "HangingIndent");

        public string LeftIndent => Definition.ElementValueRawSafe(DefinitionNamespace + "LeftIndent");

        /// <summary>
        /// Unlike the other settings, ListLevel is converted to int. int.Parse is passed to
        /// ElementValueSafe as the converter, with 0 as the final argument; text "2" parses to 2,
        /// while text "1.5" makes int.Parse throw FormatException.
        /// </summary>
        public int ListLevel => Definition.ElementValueSafe(DefinitionNamespace + "ListLevel", int.Parse, 0);

        public string ListStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "ListStyle");

        public string RightIndent => Definition.ElementValueRawSafe(DefinitionNamespace + "RightIndent");

        public string SpaceAfter => Definition.ElementValueRawSafe(DefinitionNamespace + "SpaceAfter");

        public string SpaceBefore => Definition.ElementValueRawSafe(DefinitionNamespace + "SpaceBefore");

        public StyleType Style => m_style.Value;

        public IEnumerable<TextRunType> TextRuns => m_textRuns.Value;

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }

        /// <summary>
        /// Builds the runs through ElementModelsSafe from the TextRuns container and TextRun item
        /// names, wrapping each element as a TextRunType; m_textRuns keeps the result after the
        /// first read.
        /// </summary>
        private IEnumerable<TextRunType> GetTextRuns()
        {
            var definitions = Definition.ElementModelsSafe(
                DefinitionNamespace + "TextRuns",
                DefinitionNamespace + "TextRun",
                x => new TextRunType(Context, Host, x));

            return definitions;
        }
    }
}
