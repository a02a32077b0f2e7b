/*
 * Describes a subtotal of a 2005 report grouping: three raw string settings read on demand, plus a
 * nested Style that is built once on first access and then reused.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class SubtotalType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public SubtotalType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string DataElementName => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(DataElementName)}");

        public string DataElementOutput => Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(DataElementOutput)}");

        public string Position => Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Position)}");

        public StyleType Style => m_style.Value;

        /// <summary>
        /// The Style child is wrapped in a StyleType whose own nested values are lazy too, so
        /// reading Style costs only one element lookup.
        /// </summary>
        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Style)}");
            return new StyleType(Context, Host, style);
        }
    }
}
