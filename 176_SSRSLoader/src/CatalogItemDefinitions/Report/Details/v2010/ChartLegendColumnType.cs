/*
 * Wraps one legend column of a chart. Its Name comes from an attribute, and the other scalar
 * settings, such as widths, column type and value, are raw strings from namespaced child elements.
 * Style and ActionInfo are each built once, on first access, through Lazy fields. ChartLegendType
 * produces these models, mapping each ChartLegendColumn element to one of them.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartLegendColumnType : XmlDefinitionBase
    {
        #region Fields

        /// <summary>
        /// Each Lazy field resolves on its own, so reading Style never builds ActionInfo, and
        /// reading ActionInfo never builds Style.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        #endregion

        #region Constructors

        public ChartLegendColumnType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        #endregion

        #region Properties

        public ActionInfoType ActionInfo
        {
            get
            {
                return m_actionInfo.Value;
            }
        }

        public string ColumnType
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnType");
            }
        }

        public string MaximumWidth
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumWidth");
            }
        }

        public string MinimumWidth
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumWidth");
            }
        }

        public string Name
        {
            get
            {
                // Reads the unqualified Name attribute directly; when the element has none,
                // Attribute returns null and this getter throws NullReferenceException.
                return Definition.Attribute("Name").Value;
            }
        }

        public string SeriesSymbolHeight
        {
            get
            {
                // Symbol height and width are separate elements returned as raw strings, with no
                // unit conversion here.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "SeriesSymbolHeight");
            }
        }

        public string SeriesSymbolWidth
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "SeriesSymbolWidth");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called once, by m_actionInfo; the resulting ActionInfoType gets the ActionInfo child
        /// along with this column's Context and Host.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        /// <summary>
        /// Called once, by m_style, which caches the resulting StyleType for every later read of
        /// Style.
        /// </summary>
        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }

        #endregion
    }
}
