/*
 * Models a map distance scale element. Four nested parts (style, location, size and action info)
 * are each wrapped in their own object, created on the first read of the matching property and
 * cached for later reads. The remaining properties return child element text as strings, re-read
 * from the XML on every access. Every nested wrapper shares this object's Context and Host, so
 * they resolve against the same catalog item.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;
using System.Xml.XPath;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapDistanceScaleType : XmlDefinitionBase
    {
        /// <summary>
        /// Lazy with the default mode: the factory runs at most once even under concurrent reads,
        /// and its result, or an exception it throws, is kept for all later reads.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<MapLocationType> m_mapLocation;
        private readonly Lazy<MapSizeType> m_mapSize;
        private readonly Lazy<StyleType> m_style;

        public MapDistanceScaleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Assignment order here does not matter, since no factory runs until its property is
            // first read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
            m_mapSize = new Lazy<MapSizeType>(GetMapSize);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;
        /// <summary>
        /// Margins, position, colors and flags stay raw strings, and callers must parse them
        /// themselves.
        /// </summary>
        public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "BottomMargin");
        public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideViewport");
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
        public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "LeftMargin");
        public MapLocationType MapLocation => m_mapLocation.Value;
        public MapSizeType MapSize => m_mapSize.Value;
        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");
        public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "RightMargin");
        public string ScaleBorderColor => Definition.ElementValueRawSafe(DefinitionNamespace + "ScaleBorderColor");
        public string ScaleColor => Definition.ElementValueRawSafe(DefinitionNamespace + "ScaleColor");
        public StyleType Style => m_style.Value;
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
        public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "TopMargin");
        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        private ActionInfoType GetActionInfo()
        {
            // A missing ActionInfo child yields null from Element, and that null is passed to the
            // wrapper, so the ActionInfo property still returns an object rather than null.
            var element = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, element);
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
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
