/*
 * Builds an ordered list of SQL scripts that fill a surrogate column with generated integer
 * values, one value per distinct combination of natural-key values. A table that already has an
 * identity column cannot take a second one. For such a table, its rows are copied into a temporary
 * table that gains an extra IDENTITY(1,1) column. Otherwise that identity column is added to the
 * table itself. An UPDATE then copies the numbers into the surrogate column by matching natural
 * columns, and a final script drops the temporary table or column. The scripts must run in the
 * returned order.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Diff.Engine.Comments;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
	internal static class IdentityValuesLoadingHelper
	{
		public static List<ScriptItem> GenerateScripts(SqlTable mainTable, IEnumerable<string> naturalColumns, string surrogateColumnName)
		{
			List<ScriptItem> scripts = new List<ScriptItem>();

			// The suffix is the absolute hash of the qualified name; for example a hash of -12345
			// gives tmp_column_12345. The name is escaped only if needed.
			string tmpColumnName = StringHelper.EscapeStringIfNeed(
				string.Format(CultureInfo.InvariantCulture, "tmp_column_{0}", Math.Abs(mainTable.QualifiedName.GetHashCode())));

			// Without an identity column there is no temporary table, so the UPDATE later reads
			// the numbers back from the main table itself under an alias.
			string tmpTableName = mainTable.HasIdentity
				                    ? StringHelper.EscapeStringIfNeed(
					                    string.Format(CultureInfo.InvariantCulture, "tmp_table_{0}",
					                                Math.Abs(mainTable.QualifiedName.GetHashCode())))
				                    : mainTable.QualifiedName;
				
			if (mainTable.HasIdentity)
			{
				scripts.Add(CreateAddTempTableScript(tmpTableName, tmpColumnName, mainTable));
				scripts.Add(CopyDataIntoTempTable(tmpTableName, mainTable));
			}
			else
			{
				scripts.Add(CreateAddTempColumnScript(tmpColumnName, mainTable.QualifiedName, mainTable.Name, mainTable));
			}

			scripts.Add(CreateUpdateSurrogateColumnScript(surrogateColumnName, tmpColumnName, tmpTableName, mainTable, naturalColumns));

			scripts.Add(mainTable.HasIdentity
				            ? CreateDropTempTableScript(tmpTableName, mainTable)
				            : CreateDropTempColumnScript(tmpColumnName, mainTable));

			return scripts;
		}
			
		/// <summary>
		/// Inserts every source row into the temporary table. The same column list is used for both
		/// INSERT and SELECT, so the added identity column is left out and fills itself.
		/// </summary>
		private static ScriptItem CopyDataIntoTempTable(string newTableName, SqlTable sourceTable)
		{
			StringBuilder sb = new StringBuilder();
			foreach (SqlColumn column in sourceTable.Columns)
			{
				sb.AppendFormat("{0}, ", column.QualifiedName);
			}
			if (sb.Length > 0)
			{
				// Removes the trailing ", " after the last column. If the table has no columns,
				// the list stays empty.
				sb.Remove(sb.Length - 2, 2);
			}
			string script = string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0}({1}){2}SELECT {1} FROM {3}", 
				   newTableName, sb, Environment.NewLine, sourceTable.QualifiedName);

			Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_COPY_DATA_INTO_TEMP_TABLE, newTableName),
				ScriptActionType.Alter, sourceTable);

			return new ScriptItem(script, summary);
		}

		private static ScriptItem CreateAddTempColumnScript(string newColumnName, string qualifiedSourceTableName, string sourceTableName, SqlObject mainTable)
		{
			// Adding an IDENTITY(1,1) column numbers the existing rows 1, 2, 3 and so on.
			string script = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} ADD {1} [int] IDENTITY({2},{3}) NOT NULL", 
				qualifiedSourceTableName, newColumnName, 1, 1);
			Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_ADD_TEMP_COLUMN, newColumnName, sourceTableName), 
				ScriptActionType.Add, mainTable);
			return new ScriptItem(script, summary);
		}

		private static ScriptItem CreateAddTempTableScript(string newTableName, string newColumnName, SqlTable sourceTable)
		{
			StringBuilder builder = new StringBuilder();
			foreach (SqlColumn column in sourceTable.Columns)
			{
				builder.AppendFormat("\t{0} {1},{2}", column.QualifiedName, column.TypeStatement, Environment.NewLine);
			}
			// The identity column is appended last and has no trailing comma, so the column list
			// ends cleanly.
			builder.AppendFormat(CultureInfo.InvariantCulture, "\t{0} [int] IDENTITY({1},{2}) NOT NULL", newColumnName, 1, 1);
			
			// Placeholder {1}, the newline, is reused to put the opening bracket, the columns and
			// the closing bracket on separate lines.
			string script = string.Format(CultureInfo.InvariantCulture, "CREATE TABLE {0}{1}({1}{2}{1})", newTableName, Environment.NewLine, builder);
			Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_ADD_TEMP_TABLE, newTableName), 
				ScriptActionType.Alter, sourceTable);
			return new ScriptItem(script, summary);
		}

		private static ScriptItem CreateDropTempColumnScript(string columnName, SqlObject sourceTable)
		{
			string script = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP COLUMN {1}", sourceTable.QualifiedName, columnName);
			Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_TEMP_COLUMN, columnName, sourceTable.Name), 
				ScriptActionType.Add, sourceTable);
			return new ScriptItem(script, summary);
		}

		private static ScriptItem CreateDropTempTableScript(string tableName, SqlTable mainTable)
		{
			string script = string.Format(CultureInfo.InvariantCulture, "DROP TABLE {0}", tableName);
			Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_TEMP_TABLE, tableName), 
				ScriptActionType.Drop, mainTable);
			return new ScriptItem(script, summary);
		}

		private static ScriptItem CreateUpdateSurrogateColumnScript(string	surrogateColumnName, string sourceColumnName, string sourceTableName, SqlTable mainTable,
							IEnumerable<string> naturalColumns)
		{
		    string aliasSecondTable = StringHelper.EscapeStringIfNeed( string.Format(CultureInfo.InvariantCulture, "tmp_alias_{0}", Math.Abs(mainTable.QualifiedName.GetHashCode())));
		    string filterExpression = GenerateFilterExpression(aliasSecondTable, mainTable.QualifiedName, naturalColumns);

			// For each main-table row, takes the largest temporary number among source rows whose
			// natural columns equal its own, so rows that share natural-key values get the same
			// surrogate value. The row break comes from the table's formatter rather than
			// Environment.NewLine.
			string script = string.Format(CultureInfo.InvariantCulture, "UPDATE {0}{1}SET {2} = " +
				@"(select max( {5}.{3} ) {1}FROM {6} {5}{1}WHERE {4})", mainTable.QualifiedName, mainTable.Formater.Cr, surrogateColumnName, 
				sourceColumnName, filterExpression, aliasSecondTable, 
				sourceTableName);
		    Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_SET_DATA_FOR_COLUMN, surrogateColumnName, 
                mainTable.Name), ScriptActionType.Add, mainTable);

			return new ScriptItem(script, summary);
		}

		private static string GenerateFilterExpression(string tableAlias1, string tableAlias2, IEnumerable<string> columns)
		{
			StringBuilder builder = new StringBuilder();			
			foreach (string column in columns)
			{
				if (builder.Length > 0)
				{
					builder.Append(" AND ");
				}
				// Each column is escaped and compared between the alias and the qualified table
				// name. For columns A and B the result is "alias.A = table.A AND alias.B =
				// table.B"; AND goes only between pairs.
				builder.Append(string.Format(CultureInfo.InvariantCulture, "{0}.{2} = {1}.{2}", tableAlias1, tableAlias2, StringHelper.EscapeStringIfNeed  (column)));
			}
			return builder.ToString();
		}
	}
}
