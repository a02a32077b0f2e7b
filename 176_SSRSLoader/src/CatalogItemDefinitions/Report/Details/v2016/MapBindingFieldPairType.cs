#pragma warning disable CS1591

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
	using System.Xml.Linq;
	using SSRSLoader.CatalogItemDefinitions.Base;
	using SSRSLoader.Extensions;
	using SSRSLoader.Interfaces.CatalogItems.Base;
	
	/// <summary>
	/// Defines the binding between a data field and dataset name.
	/// </summary>
	public class MapBindingFieldPairType
		: XmlDefinitionBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapBindingFieldPairType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapBindingFieldPairType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
		}

		#endregion

		#region Properties (2)

		/// <summary>
		/// Specifies a resolved expression for a binding field.
		/// </summary>
		public string BindingExpression => Definition.ElementValueRawSafe(DefinitionNamespace + "BindingExpression", null);

		/// <summary>
		/// Specifies the name of a field in the data source that will be mapped to business or analytical information.
		/// </summary>
		public string FieldName => Definition.ElementValueRawSafe(DefinitionNamespace + "FieldName", null);

		#endregion
	}
}

#pragma warning restore CS1591
