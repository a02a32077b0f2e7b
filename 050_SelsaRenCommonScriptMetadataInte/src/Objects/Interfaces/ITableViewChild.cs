namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for objects bound to Table or View and having their OwnerName containing Table or View and Schema name properties
	/// </summary>
	internal interface ITableViewChild
	{
		/// <summary>
		/// Gets/sets table or view name object
		/// </summary>
		ObjectName Table { get; set; }

		/// <summary>
		/// Gets/sets table identificator
		/// </summary>
		int TableId { get; set; }

		/// <summary>
		/// Indicates whether current object contains only Table or Name (View) property and SchemaName
		/// </summary>
		bool HasOnlyTable { get; }
	}
}
