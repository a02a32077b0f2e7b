/*
 * Reads a user sort element and returns SortExpression, SortExpressionScope and SortTarget as raw
 * strings, each fetched from its child element on every access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class UserSortType : XmlDefinitionBase
    {

        public UserSortType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// The expression is returned as text and is not evaluated here.
        /// </summary>
        public String SortExpression => Definition.ElementValueRawSafe(DefinitionNamespace + "SortExpression");

        public String SortExpressionScope => Definition.ElementValueRawSafe(DefinitionNamespace + "SortExpressionScope");

        public String SortTarget => Definition.ElementValueRawSafe(DefinitionNamespace + "SortTarget");

    }
}
