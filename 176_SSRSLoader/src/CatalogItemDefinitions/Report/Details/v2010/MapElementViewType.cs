/*
 * Models a map element view, which names a layer, gives a zoom and lists binding field pairs.
 * Layer name and zoom are raw strings read on each access, while the pair list is built once
 * through a Lazy field and then reused.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapElementViewType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapBindingFieldPairType>> m_mapBindingFieldPairs;

        public MapElementViewType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapBindingFieldPairs = new Lazy<IEnumerable<MapBindingFieldPairType>>(GetMapBindingFieldPairs);

        }

        public string LayerName => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LAYER_NAME);
        public IEnumerable<MapBindingFieldPairType> MapBindingFieldPairs => m_mapBindingFieldPairs.Value;
        public string Zoom => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.ZOOM);

        #region Methods

        private IEnumerable<MapBindingFieldPairType> GetMapBindingFieldPairs()
        {
            // Reads the MAP_BINDING_FIELD_PAIRS container and its MAP_BINDING_FIELD_PAIR items,
            // wrapping each one as a MapBindingFieldPairType that shares this view's Context and
            // Host.
            var mapBindingFieldPairs = Definition.ElementModelsSafe(
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BINDING_FIELD_PAIRS,
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BINDING_FIELD_PAIR,
                x=>new MapBindingFieldPairType(Context, Host, x));

            return mapBindingFieldPairs;
        }

        #endregion
    }
}
