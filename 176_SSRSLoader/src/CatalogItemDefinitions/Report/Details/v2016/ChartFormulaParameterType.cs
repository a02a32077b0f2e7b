/*
 * Exposes one chart formula parameter's name, source and value straight from its XML element, with
 * no caching, so each property access reads the element again.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartFormulaParameterType : XmlDefinitionBase
    {
        public ChartFormulaParameterType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// Requires a Name attribute: Attribute returns null when it is absent, and reading Value
        /// then throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;
        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
