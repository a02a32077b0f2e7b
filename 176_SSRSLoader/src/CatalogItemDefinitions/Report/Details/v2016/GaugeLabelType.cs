/*
 * Wraps a gauge label element. The label text, placement, size, visibility and shadow settings are
 * raw child-element text re-read on each access, and the name comes from a Name attribute. The
 * ActionInfo and Style children become ActionInfoType and StyleType wrappers, each built once on
 * first access through its own Lazy field. Both wrappers get this label's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class GaugeLabelType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        public GaugeLabelType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            // The two Lazy fields are independent, so reading Style never builds the ActionInfo
            // wrapper, and reading ActionInfo never builds the Style wrapper.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string Angle
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Angle)); }
        }

        public string Height
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Height)); }
        }

        public string Hidden
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Hidden)); }
        }

        public string Left
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Left)); }
        }

        public string Name
        {
            // The unqualified Name attribute is required: when it is missing, Attribute returns
            // null and reading Value throws NullReferenceException.
            get { return Definition.Attribute("Name").Value; }
        }

        public string ParentItem
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ParentItem)); }
        }

        public string ResizeMode
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ResizeMode)); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string Text
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Text)); }
        }

        public string TextShadowOffset
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TextShadowOffset)); }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ToolTip)); }
        }

        public string Top
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Top)); }
        }

        /// <summary>
        /// UseFontPercent stays raw text; no boolean parsing happens here.
        /// </summary>
        public string UseFontPercent
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(UseFontPercent)); }
        }

        public string Width
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Width)); }
        }

        public string ZIndex
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ZIndex)); }
        }
        
        private ActionInfoType GetActionInfo()
        {
            // Element returns null when no ActionInfo child exists, and that null is passed on;
            // the wrapper built from it is cached.
            var node = Definition.Element(DefinitionNamespace + nameof(ActionInfo));
            return new ActionInfoType(Context, Host, node);
        }

        private StyleType GetStyle()
        {
            // Style follows the same pattern: a missing Style child yields null, which is passed
            // to StyleType, and the result is cached after the first read.
            var node = Definition.Element(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, node);
        }
    }
}
