/*
 * Models a chart data label element. Its text settings are read from the XML as raw strings on
 * each access. ActionInfo and Style are child objects created on first read through Lazy fields,
 * then cached, and both get this label's Context and Host.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartDataLabelType
        : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// The constructor only registers the two factories. Neither the ActionInfo nor the Style
        /// element is looked up until its property is read.
        /// </summary>
        public ChartDataLabelType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        /// <summary>
        /// Raw text of the element. Any expression it holds is returned as written and is not
        /// evaluated here.
        /// </summary>
        public string Label
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Label");
            }
        }

        public string Position
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Position");
            }
        }

        /// <summary>
        /// Returned as a string, so a rotation such as "90" must be parsed by the caller.
        /// </summary>
        public string Rotation
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Rotation");
            }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ToolTip
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        /// <summary>
        /// Returned as a string, not a bool, so callers interpret text such as "true" themselves.
        /// Nothing here chooses between this flag and Label.
        /// </summary>
        public string UseValueAsLabel
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "UseValueAsLabel");
            }
        }

        public string Visible
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "Visible");
            }
        }

        /// <summary>
        /// Whatever ElementSafe returns is handed unchecked to ActionInfoType, built with this
        /// label's Context and Host.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// Runs once, on the first Style read, and m_style keeps the result.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
