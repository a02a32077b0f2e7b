/*
 * Models one data grouping. It can hold a Grouping definition, sort expressions, custom
 * properties, further DataGrouping children of its own type, and Static and Subtotal flags. The
 * four nested parts are built lazily and cached, so creating one grouping does not walk its
 * descendants; a nested level is only built when DataGroupings is read at the level above it. The
 * two flags are parsed from the XML on each access.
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
    public class DataGroupingType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<IEnumerable<DataGroupingType>> m_dataGroupings;
        private readonly Lazy<GroupingType> m_grouping;
        private readonly Lazy<IEnumerable<SortByType>> m_sorting;
        /// <summary>
        /// The recursive DataGroupings list sits behind a Lazy, so this constructor does no work
        /// that grows with the depth of the XML tree.
        /// </summary>
        public DataGroupingType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_grouping = new Lazy<GroupingType>(GetGrouping);
            m_sorting = new Lazy<IEnumerable<SortByType>>(GetSorting);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
            m_dataGroupings = new Lazy<IEnumerable<DataGroupingType>>(GetDataGroupings);
        }
        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;
        public IEnumerable<DataGroupingType> DataGroupings => m_dataGroupings.Value;
        public GroupingType Grouping => m_grouping.Value;
        public IEnumerable<SortByType> Sorting => m_sorting.Value;

        /// <summary>
        /// Static and Subtotal go through bool.Parse on every read; for example, "TRUE" gives true,
        /// while "1" is not a form bool.Parse accepts.
        /// </summary>
        public bool Static => Definition.ElementValueSafe(DefinitionNamespace + "Static", bool.Parse);

        public bool Subtotal => Definition.ElementValueSafe(DefinitionNamespace + "Subtotal", bool.Parse);


        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty", x => new CustomPropertyType(Context, Host, x));
        }

        private IEnumerable<DataGroupingType> GetDataGroupings()
        {
            // Each child becomes a new DataGroupingType, so reading DataGroupings on the result
            // repeats the same pattern one level deeper.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataGroupings", DefinitionNamespace + "DataGrouping",
                x => new DataGroupingType(Context, Host, x));
        }

        private GroupingType GetGrouping()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Grouping");

            return new GroupingType(Context, Host, element);
        }

        private IEnumerable<SortByType> GetSorting()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "Sorting",
                DefinitionNamespace + "SortBy", x => new SortByType(Context, Host, x));
        }
    }
}
