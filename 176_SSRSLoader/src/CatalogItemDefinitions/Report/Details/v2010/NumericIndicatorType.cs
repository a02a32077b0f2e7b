using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains numeric indicator information for a <see cref="GaugePanelType"/>
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class NumericIndicatorType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Three of the deferred children are GaugeInputValueType: the input value, the maximum and
		/// the minimum, each read from its own element.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;
		private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;
		private readonly Lazy<GaugeInputValueType> m_maximumValue;
		private readonly Lazy<GaugeInputValueType> m_minimumValue;
		/// <summary>
		/// The ranges are cached as the sequence ElementModelsSafe returns, so later reads of
		/// NumericIndicatorRanges reuse that same sequence object.
		/// </summary>
		private readonly Lazy<IEnumerable<NumericIndicatorRangeType>> m_numericIndicatorRanges;
		private readonly Lazy<StyleType> m_style;

		/// <summary>
		/// Initializes a new instance of the <see cref="NumericIndicatorType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public NumericIndicatorType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// Construction only registers the factories; no child element is read until its
			// property is first accessed.
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_style = new Lazy<StyleType>(GetStyle);
			m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
			m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
			m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
			m_numericIndicatorRanges = new Lazy<IEnumerable<NumericIndicatorRangeType>>(GetNumericIndicatorRanges);
		}

		/// <summary>
		/// Gets the action information.
		/// </summary>
		public ActionInfoType ActionInfo => m_actionInfo.Value;

		/// <summary>
		/// Gets the color of the decimal digit.
		/// </summary>
		public string DecimalDigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.DecimalDigitColor);

		/// <summary>
		/// Gets the decimal digits.
		/// </summary>
		public string DecimalDigits => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.DecimalDigits);

		/// <summary>
		/// Gets the color of the digit.
		/// </summary>
		public string DigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.DigitColor);

		/// <summary>
		/// Gets the digits.
		/// </summary>
		public string Digits => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Digits);

		/// <summary>
		/// Gets the gauge input value.
		/// </summary>
		public GaugeInputValueType GaugeInputValue => m_gaugeInputValue.Value;

		/// <summary>
		/// Gets the height.
		/// </summary>
		public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Height);

		/// <summary>
		/// Gets the hidden.
		/// </summary>
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Hidden);

		/// <summary>
		/// Gets the indicator style.
		/// </summary>
		public string IndicatorStyle => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.IndicatorStyle);

		/// <summary>
		/// Gets the color of the led dim.
		/// </summary>
		public string LedDimColor => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.LedDimColor);

		/// <summary>
		/// Gets the left.
		/// </summary>
		public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Left);

		/// <summary>
		/// Gets the maximum value.
		/// </summary>
		public GaugeInputValueType MaximumValue => m_maximumValue.Value;

		/// <summary>
		/// Gets the minimum value.
		/// </summary>
		public GaugeInputValueType MinimumValue => m_minimumValue.Value;

		/// <summary>
		/// Gets the multiplier.
		/// </summary>
		public string Multiplier => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Multiplier);

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name => Definition.Attribute(KnownAttributeNames.Name).Value;

		/// <summary>
		/// Gets the numeric indicator ranges.
		/// </summary>
		public IEnumerable<NumericIndicatorRangeType> NumericIndicatorRanges => m_numericIndicatorRanges.Value;

		/// <summary>
		/// Gets the off string.
		/// </summary>
		public string OffString => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.OffString);

		/// <summary>
		/// Gets the out of range string.
		/// </summary>
		public string OutOfRangeString => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.OutOfRangeString);

		/// <summary>
		/// Gets the parent item.
		/// </summary>
		public string ParentItem => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ParentItem);

		/// <summary>
		/// Gets the mode of the resize.
		/// </summary>
		public string ResizeMode => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ResizeMode);

		/// <summary>
		/// Gets the color of the separator.
		/// </summary>
		public string SeparatorColor => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.SeparatorColor);

		/// <summary>
		/// Gets the width of the separator.
		/// </summary>
		public string SeparatorWidth => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.SeparatorWidth);

		/// <summary>
		/// Gets the show decimal point.
		/// </summary>
		public string ShowDecimalPoint => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ShowDecimalPoint);

		/// <summary>
		/// Gets the show leading zeros.
		/// </summary>
		public string ShowLeadingZeros => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ShowLeadingZeros);

		/// <summary>
		/// Gets the show sign.
		/// </summary>
		public string ShowSign => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ShowSign);

		/// <summary>
		/// Gets the snapping enabled.
		/// </summary>
		public string SnappingEnabled => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.SnappingEnabled);

		/// <summary>
		/// Gets the snapping interval.
		/// </summary>
		public string SnappingInterval => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.SnappingInterval);

		/// <summary>
		/// Gets the style.
		/// </summary>
		public StyleType Style => m_style.Value;

		/// <summary>
		/// Gets the tool tip.
		/// </summary>
		public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ToolTip);

		/// <summary>
		/// Gets the top.
		/// </summary>
		public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Top);

		/// <summary>
		/// Gets the use font percent.
		/// </summary>
		public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.UseFontPercent);

		/// <summary>
		/// Gets the width.
		/// </summary>
		public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Width);

		/// <summary>
		/// Gets the z index.
		/// </summary>
		public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ZIndex);

		/// <summary>
		/// Runs once per instance through m_actionInfo, so repeated reads of ActionInfo return the
		/// same object.
		/// </summary>
		private ActionInfoType GetActionInfo()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.ActionInfo);
			return new ActionInfoType(Context, Host, node);
		}

		/// <summary>
		/// The input value comes from a KnownNodeNames entry, while the maximum and minimum below
		/// use literal names.
		/// </summary>
		private GaugeInputValueType GetGaugeInputValue()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.GaugeInputValue);
			return new GaugeInputValueType(Context, Host, node);
		}

		/// <summary>
		/// Looks up a literal MaximumValue element name rather than a KnownNodeNames entry.
		/// </summary>
		private GaugeInputValueType GetMaximumValue()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + "MaximumValue");
			return new GaugeInputValueType(Context, Host, node);
		}

		/// <summary>
		/// Looks up a literal MinimumValue element name, mirroring GetMaximumValue.
		/// </summary>
		private GaugeInputValueType GetMinimumValue()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + "MinimumValue");
			return new GaugeInputValueType(Context, Host, node);
		}

		/// <summary>
		/// Reads the NumericIndicatorRange children under the NumericIndicatorRanges container and
		/// wraps each one with this indicator's context and host.
		/// </summary>
		private IEnumerable<NumericIndicatorRangeType> GetNumericIndicatorRanges() => Definition.ElementModelsSafe(DefinitionNamespace + KnownNodeNames.NumericIndicatorRanges, DefinitionNamespace + KnownNodeNames.NumericIndicatorRange, x => new NumericIndicatorRangeType(Context, Host, x));

		/// <summary>
		/// Runs once per instance through m_style; every style read on this indicator goes through
		/// the one object built here.
		/// </summary>
		private StyleType GetStyle()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.Style);
			return new StyleType(Context, Host, node);
		}
	}
}
