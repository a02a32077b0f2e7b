/*
 * Models a gauge scale pin read from an XML definition element. Scalar settings come back as raw
 * element text, while the PinLabel, Style and TickMarkImage children are wrapped in their own
 * definition objects. The string properties query the element on every read and cache nothing. The
 * three child objects are built once, on first access, through Lazy fields and reused after that.
 * Every child receives the same Context and host as this object.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ScalePinType : XmlDefinitionBase
	{
		/// <summary>
		/// Each Lazy holds a factory method, not a value, so no child element is searched until its
		/// property is first read; later reads return the same instance.
		/// </summary>
		private readonly Lazy<PinLabelType> m_pinLabel;
		private readonly Lazy<StyleType> m_style;
		private readonly Lazy<TopImageType> m_tickMarkImage;

		public ScalePinType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_style = new Lazy<StyleType>(GetStyle);
			m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
			m_pinLabel = new Lazy<PinLabelType>(GetPinLabel);
		}

		public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");
		public string Enable => Definition.ElementValueRawSafe(DefinitionNamespace + "Enable");
		public string EnableGradient => Definition.ElementValueRawSafe(DefinitionNamespace + "EnableGradient");
		public string GradientDensity => Definition.ElementValueRawSafe(DefinitionNamespace + "GradientDensity");
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
		public string Length => Definition.ElementValueRawSafe(DefinitionNamespace + "Length");
		public string Location => Definition.ElementValueRawSafe(DefinitionNamespace + "Location");
		public PinLabelType PinLabel => m_pinLabel.Value;
		public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");
		public string Shape => Definition.ElementValueRawSafe(DefinitionNamespace + "Shape");
		public StyleType Style => m_style.Value;
		/// <summary>
		/// TickMarkImage reuses TopImageType as its model, with the TickMarkImage element as its
		/// source.
		/// </summary>
		public TopImageType TickMarkImage => m_tickMarkImage.Value;
		public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

		private PinLabelType GetPinLabel()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "PinLabel");
			return new PinLabelType(Context, Host, definition);
		}

		private StyleType GetStyle()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "Style");
			return new StyleType(Context, Host, definition);
		}

		private TopImageType GetTickMarkImage()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "TickMarkImage");
			return new TopImageType(Context, Host, definition);
		}
	}
}
