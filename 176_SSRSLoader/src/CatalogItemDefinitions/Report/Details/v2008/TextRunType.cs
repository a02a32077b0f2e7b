/*
 * Represents a text run of a 2008 report definition. Label, MarkupType, ToolTip and Value are raw
 * element strings read on each access. The nested Style and ActionInfo children are each wrapped
 * once, when first read, in objects carrying this run's Context and Host.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TextRunType: XmlDefinitionBase
    {

        #region Read-Only Fields

        private readonly Lazy<ActionInfoType> m_actionInfo;

        private readonly Lazy<StyleType> m_style;

        #endregion



        #region Public Properties

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string Label
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Label"); }
        }

        /// <summary>
        /// The property name matches the element it reads: the XML element is MarkupType.
        /// </summary>
        public string MarkupType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "MarkupType"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip"); }
        }

        /// <summary>
        /// Value is the element text unchanged, so an expression such as =Fields!Name.Value comes
        /// back as that literal string rather than an evaluated result.
        /// </summary>
        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
        }

        #endregion



        #region Construction

        public TextRunType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The Style and ActionInfo wrappers are set up independently, so reading one never
            // builds the other.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        #endregion



        #region Private Methods

        private ActionInfoType GetActionInfo()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// Uses the same StyleType as the other styled definitions, so style reads on a run behave
        /// exactly like theirs.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }

        #endregion

    }
}
