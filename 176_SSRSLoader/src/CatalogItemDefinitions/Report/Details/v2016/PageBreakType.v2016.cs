/*
 * Wraps a page break element with three settings, BreakLocation, Disabled and ResetPageNumber.
 * Each is returned as the raw text of its namespaced child and read again on every access; the
 * class holds no cached state.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class PageBreakType : XmlDefinitionBase
    {
        public PageBreakType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }
        
        public string BreakLocation => Definition.ElementValueRawSafe(DefinitionNamespace + "BreakLocation");

        public string Disabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Disabled");

        public string ResetPageNumber => Definition.ElementValueRawSafe(DefinitionNamespace + "ResetPageNumber");
    }
}
