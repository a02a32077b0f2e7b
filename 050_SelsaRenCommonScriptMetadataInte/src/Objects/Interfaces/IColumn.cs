namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for column objects
	/// </summary>
	internal interface IColumn
	{
		/// <summary>
		/// Column id from system table
		/// </summary>
		int ColumnId { get; }
	}
}
