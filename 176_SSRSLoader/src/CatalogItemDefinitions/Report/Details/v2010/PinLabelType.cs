using System;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains information about a label for MapDistanceScaleType
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class PinLabelType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Only the style is deferred; the other label properties read their element again on every
		/// access.
		/// </summary>
		private readonly Lazy<StyleType> m_style;

		/// <summary>
		/// Initializes a new instance of the <see cref="PinLabelType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public PinLabelType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// Construction only registers the factory; the style element is not read until Style
			// is first accessed.
			m_style = new Lazy<StyleType>(GetStyle);
		}

		/// <summary>
		/// Gets the allow upside down.
		/// </summary>
		public string AllowUpsideDown => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.AllowUpsideDown);

		/// <summary>
		/// Gets the distance from scale.
		/// </summary>
		public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.DistanceFromScale);

		/// <summary>
		/// Gets the font angle.
		/// </summary>
		public string FontAngle => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.FontAngle);

		/// <summary>
		/// Gets the placement.
		/// </summary>
		public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Placement);

		/// <summary>
		/// Gets the rotate label.
		/// </summary>
		public string RotateLabel => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.RotateLabel);

		/// <summary>
		/// Gets the style.
		/// </summary>
		public StyleType Style => m_style.Value;

		/// <summary>
		/// Gets the text.
		/// </summary>
		public string Text => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Text);

		/// <summary>
		/// Gets the use font percent.
		/// </summary>
		public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.UseFontPercent);

		/// <summary>
		/// Runs once per instance through m_style, so repeated reads of Style return the same
		/// object.
		/// </summary>
		private StyleType GetStyle()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.Style);
			return new StyleType(Context, Host, node);
		}
	}
}
