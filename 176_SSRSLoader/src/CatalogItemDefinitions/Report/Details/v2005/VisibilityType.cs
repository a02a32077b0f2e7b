/*
 * Exposes Hidden and ToggleItem of a visibility element as raw strings; Hidden is not parsed as a
 * bool, so its text is returned exactly as written.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class VisibilityType : XmlDefinitionBase
    {
        public VisibilityType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string Hidden => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Hidden)}");

        public string ToggleItem => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(ToggleItem)}");
    }
}
