/*
 * Models one text run element. Label, markup type, tooltip and value come back as strings read on
 * each access, while the Style and ActionInfo children are each wrapped once, on first use.
 * ActionInfo reuses the ActionInfoType from the v2008 namespace, so a v2010 text run hands its
 * action element to that wrapper with the same Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TextRunType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        public TextRunType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        /// <summary>
        /// This reads the MarkupType element.
        /// </summary>
        public string MarkupType => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkupType");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// The value is returned as a string; this class does not evaluate or format it.
        /// </summary>
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        private ActionInfoType GetActionInfo()
        {
            // The lookup uses this element's DefinitionNamespace, even though the wrapper type
            // comes from the v2008 namespace.
            var element = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
