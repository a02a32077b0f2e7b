/*
 * Wraps a title element of a 2005 report, returning Caption and Position as raw strings and its
 * Style as a StyleType built once on first access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class TitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public TitleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Caption => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Caption)}");

        public string Position => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Position)}");

        public StyleType Style => m_style.Value;

        /// <summary>
        /// The StyleType is created from whatever ElementSafe returns for the Style child, and
        /// m_style reuses it for every later read.
        /// </summary>
        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Style)}");
            return new StyleType(Context, Host, style);
        }
    }
}
