/*
 * Wraps one indicator state XElement, which holds a name, a text value and four nested wrappers.
 * The start and end of the state's range are two separate GaugeInputValueType objects, read from
 * the StartValue and EndValue children. Each nested wrapper is built lazily, once, with this
 * object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type IndicatorStateType.
	/// </summary>
	public class IndicatorStateType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		private readonly Lazy<GaugeInputValueType> m_endValue;
		private readonly Lazy<GaugeInputValueType> m_startValue;
		private readonly Lazy<StateImageType> m_stateImage;
		private readonly Lazy<StyleType> m_style;

		#endregion [Fields]

		#region [Construction]

		public IndicatorStateType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_style = new Lazy<StyleType>(GetStyle);
			// StartValue and EndValue use distinct Lazy fields and distinct child elements.
			// Reading one never builds the other, and the two are never the same instance.
			m_startValue = new Lazy<GaugeInputValueType>(GetStartValue);
			m_endValue = new Lazy<GaugeInputValueType>(GetEndValue);
			m_stateImage = new Lazy<StateImageType>(GetStateImage);
		}

		#endregion [Construction]

		#region [Properties]

		public GaugeInputValueType EndValue{ get { return m_endValue.Value; } }

		public string Name
		{
			get
			{
				// Throws NullReferenceException if the Name attribute is absent, because Attribute
				// then returns null.
				return Definition.Attribute("Name").Value;
			}
		}

		public GaugeInputValueType StartValue{ get { return m_startValue.Value; } }

		public StateImageType StateImage{ get { return m_stateImage.Value; } }

		public StyleType Style{ get { return m_style.Value; } }

		public string Text
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Text");
			}
		}


		#endregion [Properties]

		#region [Methods]

		private GaugeInputValueType GetEndValue()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "EndValue");
			return new GaugeInputValueType(this.Context, this.Host, element);
		}

		private GaugeInputValueType GetStartValue()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "StartValue");
			return new GaugeInputValueType(this.Context, this.Host, element);
		}

		/// <summary>
		/// Wraps the StateImage child in a StateImageType. The Lazy in m_stateImage keeps this
		/// single instance for all later reads.
		/// </summary>
		private StateImageType GetStateImage()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "StateImage");
			return new StateImageType(this.Context, this.Host, element);
		}

		private StyleType GetStyle()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "Style");
			return new StyleType(this.Context, this.Host, element);
		}

		#endregion [Methods]
	}
}
