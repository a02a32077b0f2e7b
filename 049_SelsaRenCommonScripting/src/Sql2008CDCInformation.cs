using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Change data capture settings of a SQL Server 2008 table (one capture instance).
	/// </summary>
	public class Sql2008CDCInformation
	{
		private readonly List<Sql2008CapturedColumn> capturedColumns = new List<Sql2008CapturedColumn>();

		public Sql2008CDCInformation() {}

		public int ObjectId { get; set; }
		public string CaptureInstance { get; set; }
		public bool SupportNetChanges { get; set; }
		public string RoleName { get; set; }
		public string IndexName { get; set; }
		public string FilegroupName { get; set; }

		public IList<Sql2008CapturedColumn> CapturedColumns
		{
			get { return capturedColumns; }
		}

		internal virtual Sql2008CapturedColumn CreateCapturedColumn()
		{
			return new Sql2008CapturedColumn();
		}

		public void AddCaptureColumn(Sql2008CapturedColumn column)
		{
			capturedColumns.Add(column);
			capturedColumns.Sort((a, b) => a.ColumnOrdinal.CompareTo(b.ColumnOrdinal));
		}

		/// <summary>
		/// Writes the sys.sp_cdc_enable_table call that sets this capture instance up again.
		/// </summary>
		internal void ScriptEnable(StreamWriter script, SqlTable table)
		{
			IScriptFormatProvider formater = table.Formater;
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat(CultureInfo.InvariantCulture, "EXEC sys.sp_cdc_enable_table @source_schema = {0}, @source_name = {1}, @role_name = {2}",
				formater.SqlQuoted(table.Owner), formater.SqlQuoted(table.Name), string.IsNullOrEmpty(RoleName) ? "NULL" : formater.SqlQuoted(RoleName));
			if (!string.IsNullOrEmpty(CaptureInstance))
				builder.AppendFormat(CultureInfo.InvariantCulture, ", @capture_instance = {0}", formater.SqlQuoted(CaptureInstance));
			builder.AppendFormat(CultureInfo.InvariantCulture, ", @supports_net_changes = {0}", SupportNetChanges ? 1 : 0);
			if (!string.IsNullOrEmpty(IndexName))
				builder.AppendFormat(CultureInfo.InvariantCulture, ", @index_name = {0}", formater.SqlQuoted(IndexName));
			if (capturedColumns.Count > 0)
			{
				List<string> names = capturedColumns.ConvertAll(c => formater.SquareQuoted(c.Name));
				builder.AppendFormat(CultureInfo.InvariantCulture, ", @captured_column_list = {0}", formater.SqlQuoted(string.Join(", ", names.ToArray())));
			}
			if (!string.IsNullOrEmpty(FilegroupName))
				builder.AppendFormat(CultureInfo.InvariantCulture, ", @filegroup_name = {0}", formater.SqlQuoted(FilegroupName));
			script.Write(builder.ToString());
			script.Write(formater.Delimiter);
		}
	}

	/// <summary>
	/// A column captured by change data capture.
	/// </summary>
	public class Sql2008CapturedColumn
	{
		public Sql2008CapturedColumn() {}

		public int ColumnId { get; set; }
		public string Name { get; set; }
		public int ColumnOrdinal { get; set; }
	}
}
