/*
 * Models a map color scale element, which has eighteen scalar settings returned as raw strings and
 * five nested parts (action info, title, location, size, style) returned as typed wrappers. Each
 * nested part has its own Lazy field and private factory. The constructor only registers the
 * factories, so a child element is located and wrapped the first time its property is read, and
 * that wrapper is reused afterwards. Every wrapper receives this object's Context and Host, which
 * carry the shared context and the catalog item down the tree.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    public class MapColorScaleType : XmlDefinitionBase
    {
        /// <summary>
        /// One Lazy per nested element; the order of registration in the constructor does not
        /// matter, because no factory runs until its property is read.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<MapColorScaleTitleType> m_mapColorScaleTitle;
        private readonly Lazy<MapLocationType> m_mapLocation;
        private readonly Lazy<MapSizeType> m_mapSize;
        private readonly Lazy<StyleType> m_style;

        public MapColorScaleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
            m_mapSize = new Lazy<MapSizeType>(GetMapSize);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_mapColorScaleTitle = new Lazy<MapColorScaleTitleType>(GetMapColorScaleTitle);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;
        public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.BOTTOM_MARGIN);
        public string ColorBarBorderColor => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.COLOR_BAR_BORDER_COLOR);
        public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DOCK_OUTSIDE_VIEWPORT);
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.HIDDEN);
        /// <summary>
        /// HideEndLabels, LabelInterval and LabelPlacement use literal element names rather than
        /// Constants entries, so renaming those elements means editing these strings.
        /// </summary>
        public string HideEndLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "HideEndLabels");
        public string LabelBehavior => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LABEL_BEHAVIOR);
        public string LabelFormat => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LABEL_FORMAT);
        public string LabelInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelInterval");
        public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement");
        public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEFT_MARGIN);
        public MapColorScaleTitleType MapColorScaleTitle => m_mapColorScaleTitle.Value;
        public MapLocationType MapLocation => m_mapLocation.Value;
        public MapSizeType MapSize => m_mapSize.Value;
        public string NoDataText => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.NO_DATA_TEXT);
        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.POSITION);
        public string RangeGapColor => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.RANGE_GAP_COLOR);
        public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.RIGHT_MARGIN);
        public StyleType Style => m_style.Value;
        public string TickMarkLength => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.TICK_MARK_LENGTH);
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.TOOL_TIP);
        public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.TOP_MARGIN);
        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.Z_INDEX);

        #region Methods

        private ActionInfoType GetActionInfo()
        {
            // The wrapper is built from the ElementSafe result without checking it, so how a
            // missing ActionInfo child is handled depends on ElementSafe and ActionInfoType.
            var actionInfoElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.ACTION_INFO);

            return new ActionInfoType(Context, Host, actionInfoElement);


        }

        private MapColorScaleTitleType GetMapColorScaleTitle()
        {
            // Wraps the title child as a MapColorScaleTitleType, which lazily exposes its own
            // Caption and Style, so a title's style sits two lazy steps below this object.
            var mapColorScaleTitleElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.MAP_COLOR_SCALE_TITLE);

            return new MapColorScaleTitleType(Context, Host, mapColorScaleTitleElement);
        }

        private MapLocationType GetMapLocation()
        {
            var mapLocationElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.MAP_LOCATION);

            return new MapLocationType(Context, Host, mapLocationElement);
        }

        private MapSizeType GetMapSize()
        {
            var mapSizeElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.MAP_SIZE);

            return new MapSizeType(Context, Host, mapSizeElement);
        }

        /// <summary>
        /// Same shape as the other factories: one ElementSafe lookup by namespaced name, then one
        /// wrapper that shares Context and Host.
        /// </summary>
        private StyleType GetStyle()
        {
            var styleElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.STYLE);

            return new StyleType(Context, Host, styleElement);
        }

        #endregion

    }
}
