using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains a page break for a <see cref="ListType"/>
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class PageBreakType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PageBreakType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public PageBreakType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
		}

		/// <summary>
		/// Gets the break location.
		/// </summary>
		public string BreakLocation => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.BreakLocation);

		/// <summary>
		/// Gets the disabled.
		/// </summary>
		public string Disabled => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Disabled);

		/// <summary>
		/// Gets the reset page number.
		/// </summary>
		public string ResetPageNumber => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ResetPageNumber);
	}
}
