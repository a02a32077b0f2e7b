/*
 * Wraps a map line template element, which both a line layer and each individual line can hold.
 * Label text and placement, offsets, width, tooltip, visibility and data element settings are all
 * read as strings from child elements on each access. Style and ActionInfo are nested definitions,
 * each built on first access through a Lazy and cached, sharing this template's Context and Host.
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

    public class MapLineTemplateType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        public MapLineTemplateType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string DataElementLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementLabel");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement");

        /// <summary>
        /// OffsetX and OffsetY come back as separate unparsed strings, so any parsing, including of
        /// units, is up to the caller.
        /// </summary>
        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        /// <summary>
        /// GetActionInfo and GetStyle are meant to run only as Lazy factories; calling either
        /// directly would build a second wrapper that is not the cached one.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var actionInfo = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, actionInfo);
        }

        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
