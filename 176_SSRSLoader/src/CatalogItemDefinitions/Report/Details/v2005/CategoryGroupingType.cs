/*
 * Models a chart category grouping that can hold a DynamicCategories child and a list of
 * StaticMember items. Both are built lazily on first property access and then cached, so every
 * read of StaticCategories returns the same sequence object produced by the first call. Each
 * wrapper receives this object's Context and Host.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class CategoryGroupingType : XmlDefinitionBase
    {
        private readonly Lazy<DynamicCategoriesType> m_dynamicCategories;
        private readonly Lazy<IEnumerable<StaticMemberType>> m_staticCategories;
        public CategoryGroupingType(Context context, ICatalogItem host, XElement definition) : base(context,
            host, definition)
        {
            m_dynamicCategories = new Lazy<DynamicCategoriesType>(GetDynamicCategories);
            m_staticCategories = new Lazy<IEnumerable<StaticMemberType>>(GetStaticCategories);
        }

        public DynamicCategoriesType DynamicCategories => m_dynamicCategories.Value;
        public IEnumerable<StaticMemberType> StaticCategories => m_staticCategories.Value;

        private DynamicCategoriesType GetDynamicCategories()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "DynamicCategories");

            return new DynamicCategoriesType(Context, Host, element);
        }

        /// <summary>
        /// Reads StaticMember items under the StaticCategories container, so an item placed
        /// directly under this element is not picked up.
        /// </summary>
        private IEnumerable<StaticMemberType> GetStaticCategories()
        {
            // The container name and the item name are passed separately. Each matching item
            // becomes a StaticMemberType through the lambda, which captures this instance's
            // Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "StaticCategories",
                DefinitionNamespace + "StaticMember", x => new StaticMemberType(Context, Host, x));
        }
    }
}
