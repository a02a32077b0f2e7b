/*
 * Presents a polygon template element as string properties for label, offset, scale, visibility,
 * tooltip and data-output settings. Its Style and ActionInfo models are built lazily from their
 * child elements and cached. The same type backs both the layer-level template in
 * MapPolygonLayerType and the per-polygon template in MapPolygonType.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    public class MapPolygonTemplateType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        public MapPolygonTemplateType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
            // Nothing is read here. Style and ActionInfo are each built once, on first access,
            // through the default thread-safe Lazy.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Offsets, scale factor and the Hidden and ShowLabel flags come back as raw text, so a
        /// value such as "true" or "0.5" must be parsed by the caller.
        /// </summary>
        public string CenterPointOffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "CenterPointOffsetX");

        public string CenterPointOffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "CenterPointOffsetY");

        public string DataElementLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementLabel");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement");

        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        public string ScaleFactor => Definition.ElementValueRawSafe(DefinitionNamespace + "ScaleFactor");

        public string ShowLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowLabel");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// ActionInfo is always a constructed object, never null, whatever the lookup returned.
        /// </summary>
        private ActionInfoType GetActionInfo() =>
            new ActionInfoType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "ActionInfo"));

        private StyleType GetStyle() =>
            new StyleType(
                Context,
                Host,
                Definition.ElementSafe(DefinitionNamespace + "Style"));
    }
}
