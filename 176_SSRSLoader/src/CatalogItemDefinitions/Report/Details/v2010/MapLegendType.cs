/*
 * Models a map legend element. Scalar settings such as margins, layout, position and visibility
 * are read on each access from same-named child elements in DefinitionNamespace and returned as
 * strings, so callers do their own parsing. Nested parts (style, location, size, action info and
 * title) are each wrapped in their own definition object, created on first use through a Lazy and
 * then cached, all sharing this legend's Context and Host. The legend's Name comes from an
 * attribute rather than a child element.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    #endregion

    public class MapLegendType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<MapLegendTitleType> m_mapLegendTitle;
        private readonly Lazy<MapLocationType> m_mapLocation;
        private readonly Lazy<MapSizeType> m_mapSize;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// The constructor only registers factories and reads no XML, so building a legend stays
        /// cheap even when most nested parts are never used.
        /// </summary>
        public MapLegendType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
            m_mapSize = new Lazy<MapSizeType>(GetMapSize);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_mapLegendTitle = new Lazy<MapLegendTitleType>(GetMapLegendTitle);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string AutoFitTextDisabled => Definition.ElementValueRawSafe(DefinitionNamespace + "AutoFitTextDisabled");

        public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "BottomMargin");

        public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideViewport");

        public string EquallySpacedItems => Definition.ElementValueRawSafe(DefinitionNamespace + "EquallySpacedItems");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string InterlacedRows => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRows");

        public string InterlacedRowsColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRowsColor");

        public string Layout => Definition.ElementValueRawSafe(DefinitionNamespace + "Layout");

        public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "LeftMargin");

        /// <summary>
        /// Title settings live in a nested MapLegendTitle element, so they are reached through this
        /// wrapper rather than as properties of the legend itself.
        /// </summary>
        public MapLegendTitleType MapLegendTitle => m_mapLegendTitle.Value;

        public MapLocationType MapLocation => m_mapLocation.Value;

        public MapSizeType MapSize => m_mapSize.Value;

        public string MinFontSize => Definition.ElementValueRawSafe(DefinitionNamespace + "MinFontSize");

        /// <summary>
        /// Name is read from an attribute with no namespace, unlike the child elements. Attribute
        /// returns null when the attribute is missing, so reading Name on an element without it
        /// throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute((XName) "Name").Value;

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "RightMargin");

        public StyleType Style => m_style.Value;

        public string TextWrapThreshold => Definition.ElementValueRawSafe(DefinitionNamespace + "TextWrapThreshold");

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "TopMargin");

        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        /// <summary>
        /// Each Get method below runs at most once per legend, as the factory of its Lazy field; if
        /// one throws, the Lazy keeps that exception and rethrows it on later reads.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var actionInfo = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, actionInfo);
        }

        private MapLegendTitleType GetMapLegendTitle()
        {
            var mapLegendTitle = Definition.ElementSafe(DefinitionNamespace + "MapLegendTitle");
            return new MapLegendTitleType(Context, Host, mapLegendTitle);
        }

        private MapLocationType GetMapLocation()
        {
            var mapLocation = Definition.ElementSafe(DefinitionNamespace + "MapLocation");
            return new MapLocationType(Context, Host, mapLocation);
        }

        private MapSizeType GetMapSize()
        {
            var mapSize = Definition.ElementSafe(DefinitionNamespace + "MapSize");
            return new MapSizeType(Context, Host, mapSize);
        }

        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
