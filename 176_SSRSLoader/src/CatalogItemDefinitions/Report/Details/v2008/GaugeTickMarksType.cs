/*
 * Wraps the XElement of a gauge tick-mark setting. Its scalar entries are strings read from child
 * elements in DefinitionNamespace on each access. Style and TickMarkImage are nested wrappers,
 * built once on first read and then reused. Both nested wrappers share this object's Context and
 * Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type GaugeTickMarksType.
	/// </summary>
	public class GaugeTickMarksType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		private readonly Lazy<StyleType> m_style;
		/// <summary>
		/// Typed as TopImageType, the same wrapper that LinearGaugeType uses for its TopImage.
		/// </summary>
		private readonly Lazy<TopImageType> m_tickMarkImage;

		#endregion [Fields]

		#region [Construction]

		public GaugeTickMarksType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_style = new Lazy<StyleType>(GetStyle);
			m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
		}

		#endregion [Construction]

		#region [Properties]

		public string DistanceFromScale
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "DistanceFromScale");
			}
		}

		public string EnableGradient
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "EnableGradient");
			}
		}

		public string GradientDensity
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "GradientDensity");
			}
		}

		public string Hidden
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Hidden");
			}
		}

		public string Interval
		{
			get
			{
				// Interval and IntervalOffset come back as the raw element text. For example, an
				// Interval of 10 is the string "10", and this class does no arithmetic with the
				// offset.
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Interval");
			}
		}

		public string IntervalOffset
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "IntervalOffset");
			}
		}

		public string Length
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Length");
			}
		}

		public string Placement
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Placement");
			}
		}

		public string Shape
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Shape");
			}
		}

		/// <summary>
		/// Style is served from m_style, so every read after the first returns the same StyleType
		/// instance.
		/// </summary>
		public StyleType Style{ get { return m_style.Value; } }

		public TopImageType TickMarkImage{ get { return m_tickMarkImage.Value; } }

		public string Width
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Width");
			}
		}


		#endregion [Properties]

		#region [Methods]

		private StyleType GetStyle()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "Style");
			return new StyleType(this.Context, this.Host, element);
		}

		/// <summary>
		/// Reads the TickMarkImage child, not a TopImage child, even though the result is a
		/// TopImageType. The element name and the wrapper type therefore differ.
		/// </summary>
		private TopImageType GetTickMarkImage()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "TickMarkImage");
			return new TopImageType(this.Context, this.Host, element);
		}

		#endregion [Methods]
	}
}
