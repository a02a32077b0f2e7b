/*
 * Wraps one range entry of a numeric indicator. Its digit colors and name are exposed as raw
 * strings, and its start and end bounds as GaugeInputValueType objects that are built on first
 * read and then reused. NumericIndicatorType creates one instance per NumericIndicatorRange item
 * and hands each the Context and Host it holds.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class NumericIndicatorRangeType : XmlDefinitionBase
    {
        #region Constructors

        public NumericIndicatorRangeType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Start and end come from separate child elements but share the GaugeInputValueType
            // wrapper. Neither factory runs until its property is read, and this class does not
            // check that the start lies below the end.
            m_startValue = new System.Lazy<GaugeInputValueType>(GetStartValue);
            m_endValue = new System.Lazy<GaugeInputValueType>(GetEndValue);
        }

        #endregion

        #region Properties

        public string DecimalDigitColor
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "DecimalDigitColor");
            }
        }

        public string DigitColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DigitColor");
            }
        }

        public GaugeInputValueType EndValue
        {
            get
            {
                return m_endValue.Value;
            }
        }

        public string Name
        {
            get
            {
                // The Name attribute has no namespace and must exist; otherwise Attribute returns
                // null and Value throws NullReferenceException.
                return Definition.Attribute("Name").Value;
            }
        }

        public GaugeInputValueType StartValue
        {
            get
            {
                return m_startValue.Value;
            }
        }

        #endregion
        #region Methods

        private GaugeInputValueType GetEndValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "EndValue");
            return new GaugeInputValueType(Context, Host, element);
        }

        private GaugeInputValueType GetStartValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "StartValue");
            return new GaugeInputValueType(Context, Host, element);
        }

        #endregion
        #region Variables

        private readonly System.Lazy<GaugeInputValueType> m_endValue;
        private readonly System.Lazy<GaugeInputValueType> m_startValue;

        #endregion
    }
}
