using System.Text;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 column: adds sparse columns and the XML column set.
	/// </summary>
	public class Sql2008Column : Sql2005Column
	{
		private bool isSparse;
		private bool isColumnSet;

		#region construction: internal constructor
		internal Sql2008Column() {}
		#endregion

		[XmlSerializableAttribute]
		public bool IsSparse
		{
			get { return isSparse; }
			set { isSparse = value; }
		}

		[XmlSerializableAttribute]
		public bool IsColumnSet
		{
			get { return isColumnSet; }
			set { isColumnSet = value; }
		}

		/// <summary>
		/// A column set is written as "name xml COLUMN_SET FOR ALL_SPARSE_COLUMNS"; a sparse column
		/// gets SPARSE (from compatibility 105 on, or for Azure).
		/// </summary>
		internal override string DefinitionInternal(int maxColumnNameLength, bool isAddSparse)
		{
			if (IsColumnSet && ((int)Formater.Options.ScriptCompatibility >= 105 || IsScriptForAzure))
			{
				StringBuilder script = new StringBuilder();
				AddColumnName(maxColumnNameLength, script);
				AddColumnType(script);
				script.Append(" COLUMN_SET FOR ALL_SPARSE_COLUMNS");
				return script.ToString();
			}
			return base.DefinitionInternal(maxColumnNameLength, isAddSparse || IsSparse);
		}
	}
}
