/*
 * Wraps a text-run element. Label, MarkupType, ToolTip and Value are read as strings on every get.
 * Style and ActionInfo are child wrappers built once, on first access, and both are handed this
 * object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TextRunType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        #endregion Members

        #region Constructor

        public TextRunType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        #endregion Constructor

        #region Properties

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// The element name comes from nameof, so renaming Label would change which element is
        /// read.
        /// </summary>
        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Label));

        /// <summary>
        /// The element read here is MarkupType, so the string must stay as is if the
        /// property is renamed.
        /// </summary>
        public string MarkupType => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkupType");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ToolTip));

        /// <summary>
        /// Returns the Value child's text as a string; no expression inside it is evaluated here.
        /// </summary>
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Value));

        #endregion Properties

        #region Get Methods

        private ActionInfoType GetActionInfo()
        {
            // Element returns the first ActionInfo child, or null when the run has none. The
            // constructor receives that value unchanged.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(ActionInfo));
            return new ActionInfoType(Context, Host, xmlElement);
        }

        private StyleType GetStyle()
        {
            // Style is looked up in DefinitionNamespace, like every other child of this element.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, xmlElement);
        }

        #endregion Get Methods
    }
}
