#pragma warning disable CS1591

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
	using System;
	using System.Xml.Linq;
	using System.Collections.Generic;
	using SSRSLoader.CatalogItemDefinitions.Base;
	using SSRSLoader.Extensions;
	using SSRSLoader.Interfaces.CatalogItems.Base;
	
	/// <summary>
	/// Defines the settings related to a linear scale.
	/// </summary>
	public class LinearScaleType
		: XmlDefinitionBase
	{
		#region Fields (12)

		/// <summary>
		/// Each wrapped element is built on first access and then reused. The default Lazy mode
		/// runs the factory once even under concurrent reads, and caches any exception it throws.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;

		private readonly Lazy<IEnumerable<CustomLabelType>> m_customLabels;

		private readonly Lazy<GaugeTickMarksType> m_gaugeMajorTickMarks;

		private readonly Lazy<GaugeTickMarksType> m_gaugeMinorTickMarks;

		private readonly Lazy<IEnumerable<LinearPointerType>> m_gaugePointers;

		private readonly Lazy<ScalePinType> m_maximumPin;

		private readonly Lazy<GaugeInputValueType> m_maximumValue;

		private readonly Lazy<ScalePinType> m_minimumPin;

		private readonly Lazy<GaugeInputValueType> m_minimumValue;

		private readonly Lazy<ScaleLabelsType> m_scaleLabels;

		private readonly Lazy<IEnumerable<ScaleRangeType>> m_scaleRanges;

		private readonly Lazy<StyleType> m_style;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LinearScaleType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public LinearScaleType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
			// The order of these assignments has no effect, because no factory runs until its
			// property is first read.
			m_style = new Lazy<StyleType>(GetStyle);
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_scaleLabels = new Lazy<ScaleLabelsType>(GetScaleLabels);
			m_gaugeMajorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMajorTickMarks);
			m_gaugeMinorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMinorTickMarks);
			m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
			m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
			m_maximumPin = new Lazy<ScalePinType>(GetMaximumPin);
			m_minimumPin = new Lazy<ScalePinType>(GetMinimumPin);
			m_scaleRanges = new Lazy<IEnumerable<ScaleRangeType>>(GetScaleRanges);
			m_customLabels = new Lazy<IEnumerable<CustomLabelType>>(GetCustomLabels);
			m_gaugePointers = new Lazy<IEnumerable<LinearPointerType>>(GetGaugePointers);
		}

		#endregion

		#region Properties (26)

		/// <summary>
		/// The action to take when a scale is selected in the chart.
		/// </summary>
		public ActionInfoType ActionInfo => m_actionInfo.Value;

		/// <summary>
		/// A collection of <see cref="CustomLabelType"/>.
		/// </summary>
		public IEnumerable<CustomLabelType> CustomLabels => m_customLabels.Value;

		/// <summary>
		/// Specifies the relative ending position of the scale as a percentage of the gauge size.
		/// </summary>
		public string EndMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "EndMargin", null);

		/// <summary>
		/// Defines the settings of the tick marks that appear on a gauge's scale.
		/// </summary>
		public GaugeTickMarksType GaugeMajorTickMarks => m_gaugeMajorTickMarks.Value;

		/// <summary>
		/// Defines the settings of the tick marks that appear on a gauge's scale.
		/// </summary>
		public GaugeTickMarksType GaugeMinorTickMarks => m_gaugeMinorTickMarks.Value;

		/// <summary>
		/// A collection of <see cref="LinearPointerType"/>.
		/// </summary>
		public IEnumerable<LinearPointerType> GaugePointers => m_gaugePointers.Value;

		/// <summary>
		/// Specifies whether the scale is hidden.
		/// </summary>
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden", null);

		/// <summary>
		/// Specifies the interval for labels and tick marks.
		/// </summary>
		public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval", null);

		/// <summary>
		/// Specifies the offset of the labels.
		/// </summary>
		public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset", null);

		/// <summary>
		/// Indicates whether the scale uses logarithmic numbering.
		/// </summary>
		public string Logarithmic => Definition.ElementValueRawSafe(DefinitionNamespace + "Logarithmic", null);

		/// <summary>
		/// Specifies the base of the logarithmic scale.
		/// </summary>
		public string LogarithmicBase => Definition.ElementValueRawSafe(DefinitionNamespace + "LogarithmicBase", null);

		/// <summary>
		/// Defines the settings of the pin at the end of the scale.
		/// </summary>
		public ScalePinType MaximumPin => m_maximumPin.Value;

		/// <summary>
		/// Defines the maximum value of the scale.
		/// </summary>
		public GaugeInputValueType MaximumValue => m_maximumValue.Value;

		/// <summary>
		/// Defines the settings of the pin at the beginning of the scale.
		/// </summary>
		public ScalePinType MinimumPin => m_minimumPin.Value;

		/// <summary>
		/// Defines the minimum value of the scale.
		/// </summary>
		public GaugeInputValueType MinimumValue => m_minimumValue.Value;

		/// <summary>
		/// Multiplies the scale interval by a custom value.
		/// </summary>
		public string Multiplier => Definition.ElementValueRawSafe(DefinitionNamespace + "Multiplier", null);

		/// <summary>
		/// Specifies the name of the scale.
		/// </summary>
		public string Name => Definition.Attribute("Name").Value;

		/// <summary>
		/// Specifies the position of the scale relative to the tick marks.
		/// </summary>
		public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position", null);

		/// <summary>
		/// Indicates whether the scale is reversed.
		/// </summary>
		public string Reversed => Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed", null);

		/// <summary>
		/// Defines the settings of the labels of the major tick marks on the scale.
		/// </summary>
		public ScaleLabelsType ScaleLabels => m_scaleLabels.Value;

		/// <summary>
		/// Specifies the ranges along the scale. Each range has a different color scheme.
		/// </summary>
		public IEnumerable<ScaleRangeType> ScaleRanges => m_scaleRanges.Value;

		/// <summary>
		/// Specifies the relative starting position of the scale as a percentage of the gauge size.
		/// </summary>
		public string StartMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "StartMargin", null);

		/// <summary>
		/// Specifies the line style of the gauge scale.
		/// </summary>
		public StyleType Style => m_style.Value;

		/// <summary>
		/// Indicates whether the tick marks are drawn on top of the scale ranges.
		/// </summary>
		public string TickMarksOnTop => Definition.ElementValueRawSafe(DefinitionNamespace + "TickMarksOnTop", null);

		/// <summary>
		/// Specifies the tooltip to display when the mouse pointer hovers over the scale.
		/// </summary>
		public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip", null);

		/// <summary>
		/// Specifies the width of the scale as a percentage of the gauge size.
		/// </summary>
		public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width", null);

		#endregion

		#region Methods (12)

		/// <summary>
		/// Element returns null when the definition has no ActionInfo child, and that null is
		/// passed to the constructor as it is.
		/// </summary>
		private ActionInfoType GetActionInfo()
		{
			var xml = Definition.Element(DefinitionNamespace + "ActionInfo");
			return new ActionInfoType(Context, Host, xml);
		}

		/// <summary>
		/// The container and item names are passed separately, so only CustomLabel children inside
		/// CustomLabels are mapped, each wrapped with this item's context and host.
		/// </summary>
		private IEnumerable<CustomLabelType> GetCustomLabels()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "CustomLabels",
				DefinitionNamespace + "CustomLabel",
				x => new CustomLabelType(Context, Host, x));
		}

		private GaugeTickMarksType GetGaugeMajorTickMarks()
		{
			var xml = Definition.Element(DefinitionNamespace + "GaugeMajorTickMarks");
			return new GaugeTickMarksType(Context, Host, xml);
		}

		private GaugeTickMarksType GetGaugeMinorTickMarks()
		{
			var xml = Definition.Element(DefinitionNamespace + "GaugeMinorTickMarks");
			return new GaugeTickMarksType(Context, Host, xml);
		}

		/// <summary>
		/// Only LinearPointer children of GaugePointers are mapped. Pointers of other kinds under
		/// the same container are not picked up by this name.
		/// </summary>
		private IEnumerable<LinearPointerType> GetGaugePointers()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "GaugePointers",
				DefinitionNamespace + "LinearPointer",
				x => new LinearPointerType(Context, Host, x));
		}

		private ScalePinType GetMaximumPin()
		{
			var xml = Definition.Element(DefinitionNamespace + "MaximumPin");
			return new ScalePinType(Context, Host, xml);
		}

		private GaugeInputValueType GetMaximumValue()
		{
			var xml = Definition.Element(DefinitionNamespace + "MaximumValue");
			return new GaugeInputValueType(Context, Host, xml);
		}

		private ScalePinType GetMinimumPin()
		{
			var xml = Definition.Element(DefinitionNamespace + "MinimumPin");
			return new ScalePinType(Context, Host, xml);
		}

		private GaugeInputValueType GetMinimumValue()
		{
			var xml = Definition.Element(DefinitionNamespace + "MinimumValue");
			return new GaugeInputValueType(Context, Host, xml);
		}

		/// <summary>
		/// The first ScaleLabels child is used. Element returns null if it is missing.
		/// </summary>
		private ScaleLabelsType GetScaleLabels()
		{
			var xml = Definition.Element(DefinitionNamespace + "ScaleLabels");
			return new ScaleLabelsType(Context, Host, xml);
		}

		/// <summary>
		/// ScaleRange items under ScaleRanges are mapped in document order, sharing this scale's
		/// context and host.
		/// </summary>
		private IEnumerable<ScaleRangeType> GetScaleRanges()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "ScaleRanges",
				DefinitionNamespace + "ScaleRange",
				x => new ScaleRangeType(Context, Host, x));
		}

		/// <summary>
		/// The Style child is looked up in the same namespace as the definition, so a Style element
		/// in another namespace is not found and null is passed on.
		/// </summary>
		private StyleType GetStyle()
		{
			var xml = Definition.Element(DefinitionNamespace + "Style");
			return new StyleType(Context, Host, xml);
		}

		#endregion
	}
}

#pragma warning restore CS1591
