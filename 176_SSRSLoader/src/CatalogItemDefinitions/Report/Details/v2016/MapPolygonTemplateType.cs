/*
 * Models the template for drawing and labeling polygons: offsets, scale, label text and placement,
 * visibility, tooltip and data export names. Every one of these settings is read from the XML as a
 * string on each access. Style and ActionInfo are the only nested models; each is created once
 * through a Lazy field and then reused.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapPolygonTemplateType : XmlDefinitionBase
    {

        public MapPolygonTemplateType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// The center point offsets are read from their own elements, separate from OffsetX and
        /// OffsetY below, and both pairs come back as unparsed text.
        /// </summary>
        public string CenterPointOffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "CenterPointOffsetX");

        public string CenterPointOffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "CenterPointOffsetY");

        public string DataElementLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementLabel");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        /// <summary>
        /// Hidden and ShowLabel return text, not bool, so a caller must interpret a value such as
        /// "true" itself.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement");

        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        /// <summary>
        /// ScaleFactor is also returned as text; it is not parsed or range-checked here.
        /// </summary>
        public string ScaleFactor => Definition.ElementValueRawSafe(DefinitionNamespace + "ScaleFactor");

        public string ShowLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowLabel");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        #region Private Members
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        private ActionInfoType GetActionInfo()
        {
            // When ActionInfo is absent, Element returns null and an ActionInfoType is still
            // constructed with that null.
            var definition = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            // Style is looked up in DefinitionNamespace like every other child, so a Style element
            // in another namespace is not found.
            var definition = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, definition);
        }
        #endregion
    }
}
