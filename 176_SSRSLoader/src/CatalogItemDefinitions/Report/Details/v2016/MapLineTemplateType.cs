/*
 * Exposes a map line template element in two ways. Scalar settings such as label, placement,
 * offsets, width, tooltip and visibility are read as raw strings from child elements. The Style
 * and ActionInfo children are wrapped in models that are created lazily and cached. The string
 * properties are not cached and repeat the element lookup on every read, while the two models are
 * fixed after first access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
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

        /// <summary>
        /// No string property converts its value. Hidden, OffsetX, OffsetY and Width all come back
        /// as text, and any numeric or boolean meaning is left to the caller.
        /// </summary>
        public string DataElementLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementLabel");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement");

        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        /// <summary>
        /// Looks up the ActionInfo child and wraps it, passing null on to the model when the
        /// element is missing. This runs only once, through m_actionInfo.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var maybeActionInfo = Definition.Element(DefinitionNamespace + "ActionInfo");
            var actionInfo = new ActionInfoType(Context, Host, maybeActionInfo);
    
            return actionInfo;
        }

        /// <summary>
        /// The Style model is built from the first direct Style child. Any further Style siblings
        /// are not consulted.
        /// </summary>
        private StyleType GetStyle()
        {
            var maybeStyle = Definition.Element(DefinitionNamespace + "Style");
            var style = new StyleType(Context, Host, maybeStyle);
    
            return style;
        }
    }
}
