/*
 * Wraps a numeric indicator element of a gauge in a report definition. Display settings such as
 * digits, colours, sizes, position and sign or zero handling are returned as raw strings read from
 * the XML on each access. The input value, minimum, maximum, action info and style are single
 * child wrappers, and NumericIndicatorRanges is a sequence of NumericIndicatorRangeType objects.
 * All of these are built by private Get methods behind Lazy fields the first time their property
 * is read, and all share this object's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class NumericIndicatorType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        /// <summary>
        /// Three Lazy fields hold GaugeInputValueType: the input value, the maximum and the
        /// minimum, each built from its own child element.
        /// </summary>
        private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;
        private readonly Lazy<GaugeInputValueType> m_maximumValue;
        private readonly Lazy<GaugeInputValueType> m_minimumValue;
        /// <summary>
        /// Caches whatever ElementModelsSafe returns on first read, so later reads of
        /// NumericIndicatorRanges return the same sequence object.
        /// </summary>
        private readonly Lazy<IEnumerable<NumericIndicatorRangeType>> m_numericIndicatorRanges;
        private readonly Lazy<StyleType> m_style;

        public NumericIndicatorType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_style = new Lazy<StyleType>(GetStyle);
            m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
            m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
            m_numericIndicatorRanges = new Lazy<IEnumerable<NumericIndicatorRangeType>>(GetNumericIndicatorRanges);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string DecimalDigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + "DecimalDigitColor");

        /// <summary>
        /// Digits and DecimalDigits come back as text, for example "3", not as numbers; callers
        /// must parse them.
        /// </summary>
        public string DecimalDigits => Definition.ElementValueRawSafe(DefinitionNamespace + "DecimalDigits");

        public string DigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + "DigitColor");
        
        public string Digits => Definition.ElementValueRawSafe(DefinitionNamespace + "Digits");

        public GaugeInputValueType GaugeInputValue => m_gaugeInputValue.Value;

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string IndicatorStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "IndicatorStyle");

        public string LedDimColor => Definition.ElementValueRawSafe(DefinitionNamespace + "LedDimColor");

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        public GaugeInputValueType MaximumValue => m_maximumValue.Value;

        public GaugeInputValueType MinimumValue => m_minimumValue.Value;

        public string Multiplier => Definition.ElementValueRawSafe(DefinitionNamespace + "Multiplier");

        /// <summary>
        /// Requires a Name attribute; a missing one makes Attribute return null, and reading Value
        /// then throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public IEnumerable<NumericIndicatorRangeType> NumericIndicatorRanges => m_numericIndicatorRanges.Value;

        public string OffString => Definition.ElementValueRawSafe(DefinitionNamespace + "OffString");

        public string OutOfRangeString => Definition.ElementValueRawSafe(DefinitionNamespace + "OutOfRangeString");

        /// <summary>
        /// ParentItem is read as the text of a child element and is not resolved to another object
        /// here.
        /// </summary>
        public string ParentItem => Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem");

        public string ResizeMode => Definition.ElementValueRawSafe(DefinitionNamespace + "ResizeMode");

        public string SeparatorColor => Definition.ElementValueRawSafe(DefinitionNamespace + "SeparatorColor");

        public string SeparatorWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "SeparatorWidth");

        public string ShowDecimalPoint => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowDecimalPoint");

        public string ShowLeadingZeros => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowLeadingZeros");

        public string ShowSign => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowSign");

        public string SnappingEnabled => Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingEnabled");

        public string SnappingInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingInterval");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");

        public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        /// <summary>
        /// Meant to run at most once through m_actionInfo; calling it directly would build a
        /// second, uncached ActionInfoType.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.Element(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        private GaugeInputValueType GetGaugeInputValue()
        {
            var definition = Definition.Element(DefinitionNamespace + "GaugeInputValue");

            return new GaugeInputValueType(Context, Host, definition);
        }

        /// <summary>
        /// GetMaximumValue and GetMinimumValue differ only in the element name they look up, so the
        /// two names must stay matched to their properties.
        /// </summary>
        private GaugeInputValueType GetMaximumValue()
        {
            var definition = Definition.Element(DefinitionNamespace + "MaximumValue");

            return new GaugeInputValueType(Context, Host, definition);
        }

        private GaugeInputValueType GetMinimumValue()
        {
            var definition = Definition.Element(DefinitionNamespace + "MinimumValue");

            return new GaugeInputValueType(Context, Host, definition);
        }

        /// <summary>
        /// Passes ElementModelsSafe the NumericIndicatorRanges container name and the
        /// NumericIndicatorRange item name, both namespaced. It also passes a factory that wraps
        /// each matching element as a NumericIndicatorRangeType bound to this object's Context and
        /// Host.
        /// </summary>
        private IEnumerable<NumericIndicatorRangeType> GetNumericIndicatorRanges()
        {
            var definitions = Definition.ElementModelsSafe(
                DefinitionNamespace + "NumericIndicatorRanges",
                DefinitionNamespace + "NumericIndicatorRange",
                x => new NumericIndicatorRangeType(Context, Host, x));

            return definitions;
        }

        /// <summary>
        /// When no Style child exists, XElement.Element yields null and the StyleType constructor
        /// receives that null.
        /// </summary>
        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
