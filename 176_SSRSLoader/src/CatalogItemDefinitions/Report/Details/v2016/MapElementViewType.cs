/*
 * Wraps a map element view. LayerName and Zoom are read as strings on each access. The binding
 * field pairs are built as MapBindingFieldPairType objects once, on first read, by handing each
 * pair element to a factory.
 */
using System;
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;
using System.Xml.XPath;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapElementViewType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapBindingFieldPairType>> m_mapBindingFieldPairs;

        public MapElementViewType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);
        }

        public string LayerName => Definition.ElementValueRawSafe(DefinitionNamespace + "LayerName");
        public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;
        public string Zoom => Definition.ElementValueRawSafe(DefinitionNamespace + "Zoom");

        private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs()
        {
            // Passes the container name and the item name, each qualified with the definition
            // namespace, along with a factory that builds each wrapper with this object's Context
            // and Host.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "MapBindingFieldPairs",
                DefinitionNamespace + "MapBindingFieldPair",
                x => new MapBindingFieldPairType(Context, Host, x));
        }
    }
}
