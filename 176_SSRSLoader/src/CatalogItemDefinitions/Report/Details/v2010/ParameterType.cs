using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains information about parameters for a <see cref="ListType"/>
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class ParameterType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public ParameterType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name => Definition.Attribute(KnownAttributeNames.Name).Value;

		/// <summary>
		/// Gets the omit.
		/// </summary>
		public string Omit => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Omit);

		/// <summary>
		/// Gets the value.
		/// </summary>
		public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Value);
	}
}
