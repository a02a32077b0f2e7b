/*
 * Gives the three settings of a user sort element as raw strings: SortExpression,
 * SortExpressionScope and SortTarget. Each property reads its child element again on access, with
 * the element names taken from the property names through nameof.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class UserSortType : XmlDefinitionBase
    {
        public UserSortType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string SortExpression => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(SortExpression)}");

        public string SortExpressionScope => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(SortExpressionScope)}");

        public string SortTarget => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(SortTarget)}");
    }
}
