/*
 * Models a map legend element. Five nested parts (style, location, size, action info and the
 * title) are each a separate wrapper, produced by a private factory on the first read of the
 * matching property and cached by Lazy. Every other property except Name is a string read from a
 * namespaced child element each time it is called. MapLegendTitle returns a MapLegendTitleType,
 * which wraps its own Style, so styles nest two levels deep.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLegendType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy field is set once in the constructor and its value is fixed after the first
        /// successful read, so if a child element is later replaced in the XML, the cached wrapper
        /// still points at the old one.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<MapLegendTitleType> m_mapLegendTitle;
        private readonly Lazy<MapLocationType> m_mapLocation;
        private readonly Lazy<MapSizeType> m_mapSize;
        private readonly Lazy<StyleType> m_style;

        public MapLegendType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
            m_mapSize = new Lazy<MapSizeType>(GetMapSize);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_mapLegendTitle = new Lazy<MapLegendTitleType>(GetMapLegendTitle);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;
        /// <summary>
        /// Flags and sizes such as AutoFitTextDisabled, MinFontSize and TextWrapThreshold are
        /// returned as raw strings; nothing here parses or validates them.
        /// </summary>
        public string AutoFitTextDisabled => Definition.ElementValueRawSafe(DefinitionNamespace + "AutoFitTextDisabled");
        public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "BottomMargin");
        public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideViewport");
        public string EquallySpacedItems => Definition.ElementValueRawSafe(DefinitionNamespace + "EquallySpacedItems");
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
        public string InterlacedRows => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRows");
        public string InterlacedRowsColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRowsColor");
        public string Layout => Definition.ElementValueRawSafe(DefinitionNamespace + "Layout");
        public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "LeftMargin");
        public MapLegendTitleType MapLegendTitle => m_mapLegendTitle.Value;
        public MapLocationType MapLocation => m_mapLocation.Value;
        public MapSizeType MapSize => m_mapSize.Value;
        public string MinFontSize => Definition.ElementValueRawSafe(DefinitionNamespace + "MinFontSize");
        /// <summary>
        /// Unlike the other properties, Name reads an attribute; a missing Name attribute makes
        /// Attribute return null, so Value throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;
        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");
        public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "RightMargin");
        public StyleType Style => m_style.Value;
        public string TextWrapThreshold => Definition.ElementValueRawSafe(DefinitionNamespace + "TextWrapThreshold");
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
        public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "TopMargin");
        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        private ActionInfoType GetActionInfo()
        {
            var element = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, element);
        }

        private MapLegendTitleType GetMapLegendTitle()
        {
            // Element picks the first MapLegendTitle child, or null when there is none; either way
            // a MapLegendTitleType is returned.
            var element = Definition.Element(DefinitionNamespace + "MapLegendTitle");
            return new MapLegendTitleType(Context, Host, element);
        }

        private MapLocationType GetMapLocation()
        {
            var element = Definition.Element(DefinitionNamespace + "MapLocation");
            return new MapLocationType(Context, Host, element);
        }

        private MapSizeType GetMapSize()
        {
            var element = Definition.Element(DefinitionNamespace + "MapSize");
            return new MapSizeType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            // DefinitionNamespace + "Style" builds an XName, so a Style element in any other
            // namespace does not match and yields null here.
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
