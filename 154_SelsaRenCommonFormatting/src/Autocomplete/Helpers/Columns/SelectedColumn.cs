/*
 * Holds just a settable alias for a selected column.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
	class SelectedColumn
	{
		#region Internal members

		internal string ColumnAlias { get; set; }

		#endregion
	}
}
