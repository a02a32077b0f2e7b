using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains a numeric indicator range for a <see cref="NumericIndicatorType"/>
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class NumericIndicatorRangeType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Start and end bounds use the same GaugeInputValueType and differ only in which child
		/// element each factory reads.
		/// </summary>
		private readonly Lazy<GaugeInputValueType> m_endValue;
		private readonly Lazy<GaugeInputValueType> m_startValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="NumericIndicatorRangeType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public NumericIndicatorRangeType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// Only the two bound wrappers are deferred; the colour properties read the XML again
			// on every access.
			m_startValue = new Lazy<GaugeInputValueType>(GetStartValue);
			m_endValue = new Lazy<GaugeInputValueType>(GetEndValue);
		}

		/// <summary>
		/// Gets the color of the decimal digit.
		/// </summary>
		public string DecimalDigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.DecimalDigitColor);

		/// <summary>
		/// Gets the color of the digit.
		/// </summary>
		public string DigitColor => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.DigitColor);

		/// <summary>
		/// Gets the end value.
		/// </summary>
		public GaugeInputValueType EndValue => m_endValue.Value;

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name => Definition.Attribute(KnownAttributeNames.Name).Value;

		/// <summary>
		/// Gets the start value.
		/// </summary>
		public GaugeInputValueType StartValue => m_startValue.Value;

		/// <summary>
		/// Looks up a literal EndValue element name rather than a KnownNodeNames entry.
		/// </summary>
		private GaugeInputValueType GetEndValue()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + "EndValue");
			return new GaugeInputValueType(Context, Host, node);
		}

		/// <summary>
		/// Looks up a literal StartValue element name; it mirrors GetEndValue so the two bounds are
		/// read the same way.
		/// </summary>
		private GaugeInputValueType GetStartValue()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + "StartValue");
			return new GaugeInputValueType(Context, Host, node);
		}
	}
}
