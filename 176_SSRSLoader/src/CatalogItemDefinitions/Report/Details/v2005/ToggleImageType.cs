/*
 * Exposes the InitialState child of a toggle image as raw text, read again on every access with no
 * conversion to a bool or any other type.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class ToggleImageType : XmlDefinitionBase
    {
        public ToggleImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string InitialState => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(InitialState)}");
    }
}
