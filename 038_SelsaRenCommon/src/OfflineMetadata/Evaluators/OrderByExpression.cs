namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	/// <summary>
	/// One ORDER BY term: which column, which direction, and whether strings are compared
	/// ordinally.
	/// </summary>
	public struct OrderByExpression
	{
		internal bool IsAscending { get; }

		internal string ColumnName { get; }

		internal bool OrdinalCompare { get; }

		/// <summary>
		/// Public callers always get the column type's default comparison, because OrdinalCompare
		/// is set to false here.
		/// </summary>
		public OrderByExpression(bool isAscending, string columnName)
		{
			IsAscending = isAscending;
			ColumnName = columnName;
			OrdinalCompare = false;
		}

		internal OrderByExpression(bool isAscending, string columnName, bool ordinalCompare)
		{
			IsAscending = isAscending;
			ColumnName = columnName;
			OrdinalCompare = ordinalCompare;
		}
	}
}
