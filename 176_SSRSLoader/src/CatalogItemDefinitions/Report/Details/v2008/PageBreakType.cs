/*
 * Wraps a page break element of a report definition and exposes its BreakLocation child as raw
 * text, read from the XML on each access; it holds no cached state.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class PageBreakType : XmlDefinitionBase
    {
        #region Constructors

        public PageBreakType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        #endregion

        #region Properties

        public string BreakLocation
        {
            get
            {
                // The value is returned unparsed, so a location comes back exactly as the text
                // written in the definition.
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "BreakLocation");
            }
        }

        #endregion
    }
}
