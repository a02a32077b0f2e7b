/*
 * Describes one indicator state. Its color, style, scale factor and name are read straight from
 * the XML on each access. The start value, end value and indicator image are wrapped in child
 * objects that are built once, on first access, and then reused. The children share this object's
 * Context and Host.
 */
using Interfaces = SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class IndicatorStateType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        /// <summary>
        /// EndValue and StartValue use the same GaugeInputValueType wrapper and differ only in the
        /// element name their factory looks up.
        /// </summary>
        private readonly Lazy<GaugeInputValueType> m_endValue;
        private readonly Lazy<IndicatorImageType> m_indicatorImage;
        private readonly Lazy<GaugeInputValueType> m_startValue;

        /// <summary>
        /// A Lazy&lt;T&gt; built with only a factory runs that factory at most once, even under
        /// concurrent reads. If the factory throws, the same exception is rethrown on every later
        /// read.
        /// </summary>
        public IndicatorStateType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_startValue = new Lazy<GaugeInputValueType>(GetStartValue);
            m_endValue = new Lazy<GaugeInputValueType>(GetEndValue);
            m_indicatorImage = new Lazy<IndicatorImageType>(GetIndicatorImage);
        }

        public String Color => Definition.ElementValueRawSafe(DefinitionNamespace + "Color");

        public GaugeInputValueType EndValue => m_endValue.Value;

        public IndicatorImageType IndicatorImage => m_indicatorImage.Value;

        public String IndicatorStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "IndicatorStyle");

        public String Name => Definition.Attribute(nameof(Name)).Value;

        public String ScaleFactor => Definition.ElementValueRawSafe(DefinitionNamespace + "ScaleFactor");

        public GaugeInputValueType StartValue => m_startValue.Value;

        private GaugeInputValueType GetEndValue()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "EndValue");
            return new GaugeInputValueType(Context, Host, el);
        }

        private IndicatorImageType GetIndicatorImage()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "IndicatorImage");
            return new IndicatorImageType(Context, Host, el);
        }

        private GaugeInputValueType GetStartValue()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "StartValue");
            return new GaugeInputValueType(Context, Host, el);
        }
    }
}
