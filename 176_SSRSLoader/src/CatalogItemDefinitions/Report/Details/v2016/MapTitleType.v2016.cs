/*
 * Wraps a map title element of a report definition and exposes its settings as properties read
 * from the XML. Scalar settings come back as raw strings looked up again on every access.
 * ActionInfo, MapLocation, MapSize and Style are child wrappers built once, on first use, through
 * Lazy fields and then reused. Each child receives this object's Context and Host together with
 * the matching child element.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapTitleType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy field runs its Get method at most once, on the first read of the matching
        /// property. The default Lazy mode also caches an exception thrown by that method, so later
        /// reads rethrow it.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<MapLocationType> m_mapLocation;
        private readonly Lazy<MapSizeType> m_mapSize;
        private readonly Lazy<StyleType> m_style;

        public MapTitleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
            m_mapSize = new Lazy<MapSizeType>(GetMapSize);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Element names are qualified with DefinitionNamespace, so a child with the same local
        /// name in another namespace is not matched.
        /// </summary>
        public string Angle => Definition.ElementValueRawSafe(DefinitionNamespace + "Angle");
        
        public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "BottomMargin");

        public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideViewport");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "LeftMargin");

        public MapLocationType MapLocation => m_mapLocation.Value;

        public MapSizeType MapSize => m_mapSize.Value;

        /// <summary>
        /// Requires a Name attribute: XElement.Attribute returns null when it is absent, and
        /// reading Value on that null throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "RightMargin");

        public StyleType Style => m_style.Value;

        public string Text => Definition.ElementValueRawSafe(DefinitionNamespace + "Text");

        public string TextShadowOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "TextShadowOffset");
        
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "TopMargin");

        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        private ActionInfoType GetActionInfo()
        {
            // XElement.Element returns null when there is no ActionInfo child, and that null is
            // what the ActionInfoType constructor receives.
            var definition = Definition.Element(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        private MapLocationType GetMapLocation()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapLocation");

            return new MapLocationType(Context, Host, definition);
        }

        private MapSizeType GetMapSize()
        {
            var definition = Definition.Element(DefinitionNamespace + "MapSize");

            return new MapSizeType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
