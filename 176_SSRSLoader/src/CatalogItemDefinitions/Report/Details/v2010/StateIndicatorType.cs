/*
 * Models a gauge state indicator from its XML element. Layout, transformation and display settings
 * are returned as raw element text, read afresh on each property access. The tracked value, its
 * minimum and maximum, the image, style, action and the list of indicator states are wrapped as
 * child models. These are built on first access and cached for the life of this object. Each child
 * gets the same Context and host, so the whole tree below shares them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class StateIndicatorType : XmlDefinitionBase
	{
		private readonly Lazy<ActionInfoType> m_actionInfo;
		private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;
		private readonly Lazy<IndicatorImageType> m_indicatorImage;
		/// <summary>
		/// Unlike the other Lazy fields, this one caches a sequence. Its factory goes through
		/// ElementModelsSafe with both a container name and an item name rather than a single child
		/// lookup.
		/// </summary>
		private readonly Lazy<IEnumerable<IndicatorStateType>> m_indicatorStates;
		private readonly Lazy<GaugeInputValueType> m_maximumValue;
		private readonly Lazy<GaugeInputValueType> m_minimumValue;
		private readonly Lazy<StyleType> m_style;

		public StateIndicatorType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_style = new Lazy<StyleType>(GetStyle);
			m_indicatorImage = new Lazy<IndicatorImageType>(GetIndicatorImage);
			// GaugeInputValue, MinimumValue and MaximumValue all use GaugeInputValueType and
			// differ only in the child element name their factory looks up. A swapped name would
			// return the wrong bound with no error.
			m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
			m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
			m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
			m_indicatorStates = new Lazy<IEnumerable<IndicatorStateType>>(GetIndicatorStates);
		}

		public ActionInfoType ActionInfo => m_actionInfo.Value;
		public string Angle => Definition.ElementValueRawSafe(DefinitionNamespace + "Angle");
		public GaugeInputValueType GaugeInputValue => m_gaugeInputValue.Value;
		public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
		public IndicatorImageType IndicatorImage => m_indicatorImage.Value;
		public IEnumerable<IndicatorStateType> IndicatorStates => m_indicatorStates.Value;
		public string IndicatorStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "IndicatorStyle");
		public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");
		public GaugeInputValueType MaximumValue => m_maximumValue.Value;
		public GaugeInputValueType MinimumValue => m_minimumValue.Value;
		/// <summary>
		/// Name is an attribute without a namespace. If it is missing, Attribute returns null and
		/// this getter throws NullReferenceException.
		/// </summary>
		public string Name => Definition.Attribute("Name").Value;
		public string ParentItem => Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem");
		public string ResizeMode => Definition.ElementValueRawSafe(DefinitionNamespace + "ResizeMode");
		public string ScaleFactor => Definition.ElementValueRawSafe(DefinitionNamespace + "ScaleFactor");
		public string StateDataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "StateDataElementName");
		public string StateDataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "StateDataElementOutput");
		public StyleType Style => m_style.Value;
		public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
		public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");
		public string TransformationScope => Definition.ElementValueRawSafe(DefinitionNamespace + "TransformationScope");
		public string TransformationType => Definition.ElementValueRawSafe(DefinitionNamespace + "TransformationType");
		public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
		public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

		private ActionInfoType GetActionInfo()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
			return new ActionInfoType(Context, Host, definition);
		}

		private GaugeInputValueType GetGaugeInputValue()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "GaugeInputValue");
			return new GaugeInputValueType(Context, Host, definition);
		}

		private IndicatorImageType GetIndicatorImage()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "IndicatorImage");
			return new IndicatorImageType(Context, Host, definition);
		}

		private IEnumerable<IndicatorStateType> GetIndicatorStates()
		{
			// Passes the IndicatorStates container name, the IndicatorState item name and a
			// factory that wraps each matched element as an IndicatorStateType with this object's
			// Context and host.
			return Definition.ElementModelsSafe(DefinitionNamespace + "IndicatorStates", DefinitionNamespace + "IndicatorState", x => new IndicatorStateType(Context, Host, x));
		}
		/// <summary>
		/// Looks up MaximumValue in the definition namespace. The resulting model is stored by
		/// m_maximumValue and returned by MaximumValue from then on.
		/// </summary>
		private GaugeInputValueType GetMaximumValue()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "MaximumValue");
			return new GaugeInputValueType(Context, Host, definition);
		}

		private GaugeInputValueType GetMinimumValue()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "MinimumValue");
			return new GaugeInputValueType(Context, Host, definition);
		}

		private StyleType GetStyle()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "Style");
			return new StyleType(Context, Host, definition);
		}
	}
}
