/*
 * Models a map distance scale element with the same layout pieces as the color scale: margins,
 * position, docking, visibility, tooltip and z-index as raw strings, plus action info, location,
 * size and style as typed wrappers. The settings found only here are the scale color and the scale
 * border color. Each wrapper sits behind a Lazy field that the constructor wires to a private
 * factory, so the child element is located and wrapped on the first property read and cached after
 * that. All wrappers share this object's Context and Host.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    public class MapDistanceScaleType : XmlDefinitionBase
    {
        /// <summary>
        /// Four Lazy fields, one per nested element; none of them is evaluated during construction,
        /// so building a MapDistanceScaleType touches no child elements.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<MapLocationType> m_mapLocation;
        private readonly Lazy<MapSizeType> m_mapSize;
        private readonly Lazy<StyleType> m_style;

        public MapDistanceScaleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
            m_mapSize = new Lazy<MapSizeType>(GetMapSize);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);

        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;
        public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.BOTTOM_MARGIN);
        public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DOCK_OUTSIDE_VIEWPORT);
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.HIDDEN);
        public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEFT_MARGIN);
        public MapLocationType MapLocation => m_mapLocation.Value;
        public MapSizeType MapSize => m_mapSize.Value;
        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.POSITION);
        public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.RIGHT_MARGIN);
        /// <summary>
        /// Scale colors are returned as the text in the XML; nothing here parses or checks them.
        /// </summary>
        public string ScaleBorderColor => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.SCALE_BORDER_COLOR);
        public string ScaleColor => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.SCALE_COLOR);
        public StyleType Style => m_style.Value;
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.TOOL_TIP);
        public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.TOP_MARGIN);
        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.Z_INDEX);

        #region Methods

        private ActionInfoType GetActionInfo()
        {
            // Looks up the ACTION_INFO child by namespaced name and wraps the result without
            // inspecting it, so how an absent child is represented depends on ElementSafe and
            // ActionInfoType.
            var actionInfoElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.ACTION_INFO);

            return new ActionInfoType(Context, Host, actionInfoElement);


        }

        private MapLocationType GetMapLocation()
        {
            var mapLocationElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.MAP_LOCATION);

            return new MapLocationType(Context, Host, mapLocationElement);
        }

        private MapSizeType GetMapSize()
        {
            // Wraps the MAP_SIZE child; the factory has the same shape as GetMapLocation and
            // GetStyle and differs only in element name and wrapper type.
            var mapSizeElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.MAP_SIZE);

            return new MapSizeType(Context, Host, mapSizeElement);
        }

        private StyleType GetStyle()
        {
            var styleElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.STYLE);

            return new StyleType(Context, Host, styleElement);
        }

        #endregion
    }
}
