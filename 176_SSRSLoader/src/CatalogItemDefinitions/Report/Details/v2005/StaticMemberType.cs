/*
 * Wraps one static member of a series grouping and exposes its Label child as the raw element
 * text, read again on each access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class StaticMemberType : XmlDefinitionBase
    {
        public StaticMemberType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Label =>
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Label)}");
    }
}
