/*
 * Models a map data region element, which links a dataset name to a filter list and a map member.
 * The filter list and the map member are each built once through Lazy fields on first access and
 * then reused, and both pass this region's Context and Host into their wrappers.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapDataRegionType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<MapMemberType> m_mapMember;

        public MapDataRegionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapMember = new Lazy<MapMemberType>(GetMapMember);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);

        }

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DATA_SET_NAME);
        public IEnumerable<FilterType> Filters => m_filters.Value;
        public MapMemberType MapMember => m_mapMember.Value;
        /// <summary>
        /// Name comes from an attribute, not a child element, and is read with plain LINQ to XML
        /// calls instead of a Safe helper, so the element must carry a Name attribute for this
        /// property to return a value.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        #region Methods

        private IEnumerable<FilterType> GetFilters()
        {
            var filters = Definition.ElementModelsSafe(
                DefinitionNamespace + Constants.DefinitionProperties.FILTERS,
                DefinitionNamespace + Constants.DefinitionProperties.FILTER,
                x => new FilterType(Context, Host, x));

            return filters;
        }

        private MapMemberType GetMapMember()
        {
            var mapMemberElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.MAP_MEMBER);

            return new MapMemberType(Context, Host, mapMemberElement);
        }

        #endregion
    }
}
