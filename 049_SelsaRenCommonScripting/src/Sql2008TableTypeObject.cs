using System.Text;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// The columns, keys and indexes of a SQL Server 2008 table type; the type itself is the
	/// Sql2008Type that owns it.
	/// </summary>
	public class Sql2008TableTypeObject : Sql2008Table
	{
		internal Sql2008TableTypeObject() {}

		public Sql2008Type TableType { get; internal set; }

		/// <summary>
		/// The text after CREATE TYPE name: AS TABLE with the columns, then the primary key, unique
		/// and check constraints inline.
		/// </summary>
		public override string ScriptTableBody()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("AS TABLE (\r\n");
			sb.Append(TypeColumnsList());
			if (PrimaryKey != null)
			{
				sb.AppendFormat(",{0}{1}PRIMARY KEY {2}({3})", Formater.Cr, Formater.Tab,
					PrimaryKey.IsClustered ? "CLUSTERED " : "NONCLUSTERED ", PrimaryKey.ColList);
			}
			foreach (SqlUnique unique in Uniques)
			{
				sb.AppendFormat(",{0}{1}UNIQUE {2}({3})", Formater.Cr, Formater.Tab,
					unique.IsClustered ? "CLUSTERED " : "NONCLUSTERED ", unique.ColList);
			}
			foreach (SqlCheckConstraint check in Checks)
			{
				sb.AppendFormat(",{0}{1}CHECK {2}", Formater.Cr, Formater.Tab, check.Body);
			}
			sb.AppendFormat("{0})", Formater.Cr);
			return sb.ToString();
		}
	}
}
