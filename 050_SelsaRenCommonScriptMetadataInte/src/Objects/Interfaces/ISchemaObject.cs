namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for schema objects
	/// </summary>
	internal interface ISchemaObject
	{
		/// <summary>
		/// Schema name
		/// </summary>
		string SchemaName { get; set; }

		/// <summary>
		/// Schema id
		/// </summary>
		int SchemaId { get; set; }
	}
}
