/*
 * Reads a visibility element and returns its Hidden and ToggleItem children as raw strings, looked
 * up in DefinitionNamespace each time either property is read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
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
