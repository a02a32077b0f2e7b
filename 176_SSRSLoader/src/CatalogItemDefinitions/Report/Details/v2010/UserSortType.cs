/*
 * Exposes the three settings of a user sort element, namely expression, expression scope and
 * target, as strings read from the XML on every access, with no caching and no child wrappers.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class UserSortType : XmlDefinitionBase
    {
        public UserSortType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string SortExpression => Definition.ElementValueRawSafe(DefinitionNamespace + "SortExpression");

        public string SortExpressionScope =>
            Definition.ElementValueRawSafe(DefinitionNamespace + "SortExpressionScope");

        public string SortTarget => Definition.ElementValueRawSafe(DefinitionNamespace + "SortTarget");
    }
}
