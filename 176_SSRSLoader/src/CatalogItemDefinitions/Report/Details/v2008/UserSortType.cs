/*
 * Exposes the interactive sort settings of a 2008 definition element as three raw strings,
 * SortExpression, SortExpressionScope and SortTarget, each read fresh from its child element.
 */
#region Using Directives

using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class UserSortType : XmlDefinitionBase
    {

        #region Construction

        public UserSortType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// SortExpression is a single string here, unlike the SortExpressions collection that
        /// TablixMemberType builds from repeated elements.
        /// </summary>
        public string SortExpression
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "SortExpression"); }
        }

        public string SortExpressionScope
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "SortExpressionScope"); }
        }

        public string SortTarget
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "SortTarget"); }
        }

        #endregion

    }
}
