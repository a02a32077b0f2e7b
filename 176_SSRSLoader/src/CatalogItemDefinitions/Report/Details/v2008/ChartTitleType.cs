/*
 * Wraps a chart title definition. Simple settings come back as raw child-element text, read fresh
 * on each access, and Name comes from an attribute. The action info, the element position and the
 * style are each wrapped lazily and cached. Every nested wrapper receives this object's Context
 * and Host unchanged, so all of them refer to the same host catalog item.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartTitleType : XmlDefinitionBase
    {
        #region Constructors

        public ChartTitleType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            // The three Lazy fields are independent: reading Style never constructs the
            // ActionInfoType or the position wrapper, and each factory runs at most once per
            // instance.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        #endregion

        #region Properties

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");

        public ChartElementPositionType ChartElementPosition => m_chartElementPosition.Value;

        public string DockOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOffset");

        public string DockOutsideChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideChartArea");

        public string DockToChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + "DockToChartArea");

        /// <summary>
        /// Hidden is returned as raw text, so any string, not only true or false, reaches the
        /// caller unparsed.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        /// <summary>
        /// Expects a Name attribute with no namespace. When that attribute is absent,
        /// XElement.Attribute returns null and reading Value throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public StyleType Style => m_style.Value;

        public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "TextOrientation");

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        #endregion

        #region Instance Members

        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        private readonly Lazy<StyleType> m_style;

        private ActionInfoType GetActionInfo()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, xml);
        }

        private ChartElementPositionType GetChartElementPosition()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "ChartElementPosition");
            return new ChartElementPositionType(Context, Host, xml);
        }

        private StyleType GetStyle()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, xml);
        }

        #endregion
    }
}
