/*
 * Models a map marker template. Label, placement, offsets, size, tooltip, visibility and data
 * element settings are raw strings read on each access. Three children (Style, ActionInfo and a
 * single MapMarker) are wrapped in models on first access and cached. Because MapMarkerType also
 * defers its image, reaching the image takes three lazy steps: template, then marker, then image.
 * Each step is built only when read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapMarkerTemplateType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<MapMarkerType> m_mapMarker;
        private readonly Lazy<StyleType> m_style;
    
        /// <summary>
        /// No XML is read here. Each factory runs on the first read of its property, after
        /// construction has finished, and the three assignments can be reordered freely.
        /// </summary>
        public MapMarkerTemplateType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_mapMarker = new Lazy<MapMarkerType>(GetMapMarker);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string DataElementLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementLabel");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement");

        public MapMarkerType MapMarker => m_mapMarker.Value;

        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        /// <summary>
        /// Size is returned as the text written in the element. No number or unit is parsed out of
        /// it.
        /// </summary>
        public string Size => Definition.ElementValueRawSafe(DefinitionNamespace + "Size");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        private ActionInfoType GetActionInfo()
        {
            var maybeActionInfo = Definition.Element(DefinitionNamespace + "ActionInfo");
            var actionInfo = new ActionInfoType(Context, Host, maybeActionInfo);
    
            return actionInfo;
        }

        /// <summary>
        /// A template holds one MapMarker, taken from the first matching direct child, so further
        /// MapMarker siblings are ignored. A missing element still yields a MapMarkerType, built
        /// from null.
        /// </summary>
        private MapMarkerType GetMapMarker()
        {
            var maybeMapMarker = Definition.Element(DefinitionNamespace + "MapMarker");
            var mapMarker = new MapMarkerType(Context, Host, maybeMapMarker);
    
            return mapMarker;
        }

        /// <summary>
        /// Builds the Style model once, through m_style. Every later read of Style returns that
        /// instance.
        /// </summary>
        private StyleType GetStyle()
        {
            var maybeStyle = Definition.Element(DefinitionNamespace + "Style");
            var style = new StyleType(Context, Host, maybeStyle);
    
            return style;
        }
    }
}
