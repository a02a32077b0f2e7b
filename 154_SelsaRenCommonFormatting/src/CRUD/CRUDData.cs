namespace SelsaRen.Common.Formatting.CRUD
{
	/// <summary>
	///     Represents a CRUDData class.
	/// </summary>
	public class CRUDData
	{
		/// <summary>
		///     Gets or sets the column list.
		/// </summary>
		/// <value>
		///     The column list.
		/// </value>
		public string ColumnList { get; set; }

		/// <summary>
		///     Gets or sets the column list for insert.
		/// </summary>
		/// <value>
		///     The column list.
		/// </value>
		public string ColumnListInsert { get; set; }

		/// <summary>
		///     Gets or sets the input parameter.
		/// </summary>
		/// <value>
		///     The input parameter.
		/// </value>
		public string InputParameter { get; set; }

		/// <summary>
		///     Gets or sets the insert column list.
		/// </summary>
		/// <value>
		///     The insert column list.
		/// </value>
		public string InsertColumnList { get; set; }

		/// <summary>
		///     Gets or sets the insert input parameters.
		/// </summary>
		/// <value>
		///     The insert input parameters.
		/// </value>
		public string InsertInputParameters { get; set; }

		/// <summary>
		///     Gets or sets the insert where clause.
		/// </summary>
		/// <value>
		///     The insert where clause.
		/// </value>
		public string InsertWhereClause { get; set; }

		/// <summary>
		///     Gets or sets the return statement.
		/// </summary>
		/// <value>
		///     The return statement.
		/// </value>
		public string ReturnStatement { get; set; }

		/// <summary>
		///     Gets or sets the name of the schema.
		/// </summary>
		/// <value>
		///     The name of the schema.
		/// </value>
		public string SchemaName { get; set; }

		/// <summary>
		///     Gets or sets the name of the table.
		/// </summary>
		/// <value>
		///     The name of the table.
		/// </value>
		public string TableName { get; set; }

		/// <summary>
		///     Gets or sets the update column list.
		/// </summary>
		/// <value>
		///     The update column list.
		/// </value>
		public string UpdateColumnList { get; set; }

		/// <summary>
		///     Gets or sets the update input parameters.
		/// </summary>
		/// <value>
		///     The update input parameters.
		/// </value>
		public string UpdateInputParameters { get; set; }

		/// <summary>
		///     Gets or sets the where clause.
		/// </summary>
		/// <value>
		///     The where clause.
		/// </value>
		public string WhereClause { get; set; }
	}
}
