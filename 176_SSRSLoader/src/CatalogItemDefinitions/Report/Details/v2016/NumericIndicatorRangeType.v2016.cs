/*
 * Wraps one numeric indicator range element and exposes its digit colours as raw strings. Its
 * start and end bounds are GaugeInputValueType objects, built lazily from the StartValue and
 * EndValue children with this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class NumericIndicatorRangeType : XmlDefinitionBase
    {
        private readonly Lazy<GaugeInputValueType> m_endValue;
        private readonly Lazy<GaugeInputValueType> m_startValue;

        public NumericIndicatorRangeType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_startValue = new Lazy<GaugeInputValueType>(GetStartValue);
            m_endValue = new Lazy<GaugeInputValueType>(GetEndValue);
        }
        
        public string DecimalDigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + "DecimalDigitColor");

        public string DigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + "DigitColor");

        public GaugeInputValueType EndValue => m_endValue.Value;

        /// <summary>
        /// Needs a Name attribute; without it Attribute returns null and reading Value throws
        /// NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public GaugeInputValueType StartValue => m_startValue.Value;

        /// <summary>
        /// StartValue and EndValue use the same wrapper type, so only the element name looked up
        /// here distinguishes them.
        /// </summary>
        private GaugeInputValueType GetEndValue()
        {
            var definition = Definition.Element(DefinitionNamespace + "EndValue");

            return new GaugeInputValueType(Context, Host, definition);
        }

        private GaugeInputValueType GetStartValue()
        {
            var definition = Definition.Element(DefinitionNamespace + "StartValue");

            return new GaugeInputValueType(Context, Host, definition);
        }
    }
}
