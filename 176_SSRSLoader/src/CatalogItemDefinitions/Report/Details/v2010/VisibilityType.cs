/*
 * Reads the Hidden and ToggleItem children of a visibility element as strings on every access.
 * Hidden is not parsed to a bool, so callers get the text and must interpret it themselves.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class VisibilityType : XmlDefinitionBase
    {
        public VisibilityType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string ToggleItem => Definition.ElementValueRawSafe(DefinitionNamespace + "ToggleItem");
    }
}
