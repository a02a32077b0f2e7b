/*
 * Models one named range on a gauge scale from its XML element, exposing raw text settings, the
 * range's Name attribute and wrapped children for actions, style and the start and end bounds.
 * Text properties re-read the element every time, while ActionInfo, Style, StartValue and EndValue
 * are created on first use and then cached. StartValue and EndValue share one model type,
 * GaugeInputValueType, and differ only in which child element they wrap.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ScaleRangeType : XmlDefinitionBase
	{
		/// <summary>
		/// These Lazy fields use the default ExecutionAndPublication mode of Lazy&lt;T&gt;, so
		/// concurrent first reads build a child only once. If a factory throws, that exception is
		/// cached and rethrown on later reads.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;
		private readonly Lazy<GaugeInputValueType> m_endValue;
		private readonly Lazy<GaugeInputValueType> m_startValue;
		private readonly Lazy<StyleType> m_style;

		public ScaleRangeType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_style = new Lazy<StyleType>(GetStyle);
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_startValue = new Lazy<GaugeInputValueType>(GetStartValue);
			m_endValue = new Lazy<GaugeInputValueType>(GetEndValue);
		}

		public ActionInfoType ActionInfo => m_actionInfo.Value;
		public string BackgroundGradientType => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientType");
		public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");
		public GaugeInputValueType EndValue => m_endValue.Value;
		public string EndWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "EndWidth");
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
		public string InRangeBarPointerColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeBarPointerColor");
		public string InRangeLabelColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeLabelColor");
		public string InRangeTickMarksColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeTickMarksColor");
		/// <summary>
		/// Reads the unqualified Name attribute, not a namespaced element. If the attribute is
		/// absent, Attribute returns null and reading Value throws NullReferenceException.
		/// </summary>
		public string Name => Definition.Attribute("Name").Value;
		public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");
		public GaugeInputValueType StartValue => m_startValue.Value;
		public string StartWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "StartWidth");
		public StyleType Style => m_style.Value;
		public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

		private ActionInfoType GetActionInfo()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
			return new ActionInfoType(Context, Host, definition);
		}

		private GaugeInputValueType GetEndValue()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "EndValue");
			return new GaugeInputValueType(Context, Host, definition);
		}

		private GaugeInputValueType GetStartValue()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "StartValue");
			return new GaugeInputValueType(Context, Host, definition);
		}

		private StyleType GetStyle()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "Style");
			return new StyleType(Context, Host, definition);
		}
	}
}
