/*
 * Wraps a map data region element. The data set name and the Name attribute are read from the XML
 * on each access. The filter list and the map member wrapper are built once, on first use, through
 * Lazy fields and then reused. Both child wrappers receive this object's Context and Host.
 */
using System;
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapDataRegionType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<MapMemberType> m_mapMember;

        public MapDataRegionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Factories run on first access, not here, so constructing this object never touches
            // the MapMember or Filters children.
            m_mapMember = new Lazy<MapMemberType>(GetMapMember);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
        }

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");
        public IEnumerable<FilterType> Filters => m_filters.Value;
        public MapMemberType MapMember => m_mapMember.Value;
        /// <summary>
        /// Needs a Name attribute: Attribute returns null when it is absent, so reading Value would
        /// then throw NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        private IEnumerable<FilterType> GetFilters()
        {
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "Filters",
                DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));
        }

        private MapMemberType GetMapMember()
        {
            // Element returns null when no MapMember child exists, and that null goes to the
            // MapMemberType constructor unchanged.
            var element = Definition.Element(DefinitionNamespace + "MapMember");
            return new MapMemberType(Context, Host, element);
        }
    }
}
