/*
 * Provides static helpers for refactoring T-SQL: cloning a scripting object through a temporary
 * snapshot file, recording and collecting data sources per statement, qualifying object names with
 * database and schema, matching foreign keys to references, and classifying names and parse-tree
 * tokens. The only shared state is five static word lists. Each list is built on its first lookup
 * under its own lock object and sorted with StringComparer.OrdinalIgnoreCase. Lookups then search
 * it with BinarySearch using that same comparer, so lookups ignore case. Name qualification
 * consults those lists first, so an unqualified aggregate or a listed data-source name keeps its
 * shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Exceptions;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Settings.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Helpers;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
	/// <summary>
	/// All members are static, so every caller on every thread shares the word lists and locks
	/// declared below.
	/// </summary>
	public static class RefactorHelper
	{
		/// <summary>
		/// Symbol and rule indexes of the grammar. They are compared with Symbol.Index of
		/// parse-tree tokens, or passed as rule indexes to ParsedTreeHelper.FindTokens.
		/// </summary>
		private const int ConstraintSymbol = 330;
		private const int WithSymbol = 850;
		private const int LeftParenSymbol = 1236;
		private const int TableHintListRule = 2209;
		private const int TableHintRule = 2211;

		/// <summary>
		/// Each word list has its own lock object, so building one list does not block lookups of
		/// the others.
		/// </summary>
		private static readonly object dsAbbreviationLock = new object();
		private static readonly object hintsLock = new object();
		/// <summary>
		/// Each list stays null until its first lookup. It is then filled and sorted once by its
		/// Initial…/Initialize… method.
		/// </summary>
		private static List<string> s_dsAbbreviation;
		private static List<string> s_tableHints;
		private static List<string> s_symbols;
		private static List<string> s_names;
		private static readonly object s_namesLock = new object();
		private static readonly object s_symbolsLock = new object();
		private static readonly object s_aggregateLock = new object();
		private static List<string> s_aggregate;

		/// <summary>
		/// Clone Scripting object of the metadata helper
		/// </summary>
		/// <param name="metadata">MetadataHelper that holds the scripting object for cloning</param>
		/// <returns>Returns cloned scripting object</returns>
		public static Scripting.Scripting CloneScripting(MetadataHelper metadata)
		{
			// Set file name with temp extension for the save snapshot
			string fileName = Path.GetTempFileName();

			//Create new stream object with the file path and create file if it does not exist
			Stream stream = new FileStream(fileName, FileMode.OpenOrCreate);

			//Take a snapshot with the data for associate scripting object
			metadata.Scripting.CreateSnapshot2(stream);

			//Seek to beginning for the load snapshot
			stream.Seek(0, SeekOrigin.Begin);

			//Create new scripting object used for cloned scripting, and load data in it that is already used in associate
			var scriptingClone = new Scripting.Scripting();

			// The format options and both UseDecry flags are set on the clone before LoadSnapshot
			// reads the stream, so the load runs with the same settings as the source scripting
			// object.
			scriptingClone.FormatProvider.Options = metadata.Scripting.FormatProvider.Options;
			scriptingClone.UseDecry = metadata.Scripting.UseDecry;
			scriptingClone.UseDecry2005 = metadata.Scripting.UseDecry2005;

			scriptingClone.FormatProvider.Options.ScriptCompatibility = metadata.Scripting.FormatProvider.Options.ScriptCompatibility;

			// A false result from LoadSnapshot aborts the clone with a RefactoringException. The
			// Seek above is what lets the load read the snapshot from its start rather than from
			// the end where CreateSnapshot2 left the stream.
			if (!scriptingClone.LoadSnapshot(stream))
			{
				throw new RefactoringException("Can not clone scripting.");
			}

			//Clean stream resource
			stream.Close();

			//Delete temp file
			File.Delete(fileName);

			return scriptingClone;
		}

		/// <summary>
		/// Routes a data source to one of two places. Inside an object body it goes to the local
		/// context's list. Otherwise it goes to the global context, tagged with the current
		/// statement number so GetAdditionalDataSources can filter it later.
		/// </summary>
		internal static void AddDataSource(DataSource ds, GlobalRefactorContext globalContext, RefactorContext localContext)
		{
			if (localContext.InObjectBody)
			{
				// Locking on the context objects themselves matches the locks in
				// GetAdditionalDataSources, so adds and reads of the same context never
				// interleave.
				lock (localContext)
				{
					localContext.BodyDataSources.Add(ds);
				}
			}
			else
			{
				lock (globalContext)
				{
					globalContext.AddDataSource(ds, localContext.StatementNumber);
				}
			}
		}

		/// <summary>
		/// Returns the first foreign key of the reference's FK table that IsCloneOfReference
		/// accepts. It returns null when FKTable is not a SqlTable or when no key matches.
		/// </summary>
		internal static SqlForeignKey FindForeignByReference(SqlReference reference, MetadataHelper metadataHelper)
		{
			SqlTable fkTable = reference.FKTable as SqlTable;

			if (fkTable == null)
			{
				return null;
			}

			foreach (SqlForeignKey foreignKey in fkTable.ForeignKeys)
			{
				// check if foreign key is clone of reference
				if (IsCloneOfReference(foreignKey, reference, metadataHelper))
				{
					return foreignKey;
				}
			}

			return null;
		}

		/// <summary>
		/// Return data source that are registered before or on call of this method.
		/// </summary>
		/// <param name="globalContext">Global context into which register data sources.</param>
		/// <param name="localContext">Local context from which was last registered data source.</param>
		/// <returns>All availible data sources.</returns>
		internal static List<DataSource> GetAdditionalDataSources(GlobalRefactorContext globalContext, RefactorContext localContext)
		{
			// Collects global sources first, then appends the local body sources. The two locks
			// are taken one after the other and are never held together.
			List<DataSource> ds = new List<DataSource>();
			lock (globalContext)
			{
				// With a positive statement number, only sources from strictly earlier statements
				// are kept. For example, at statement 3 the sources tagged 1 and 2 are returned
				// but those tagged 3 are not. A number of zero or below takes every global source.
				if (localContext.StatementNumber > 0)
				{
					foreach (DataSource source in globalContext.AdditionalDataSources)
					{
						if (source.StatementNumber < localContext.StatementNumber)
						{
							ds.Add(source);
						}
					}
				}
				else
				{
					ds.AddRange(globalContext.AdditionalDataSources);
				}
			}

			lock (localContext)
			{
				ds.AddRange(localContext.BodyDataSources);
			}

			return ds;
		}

		/// <summary>
		/// Projects each column to its Name, keeping collection order. Cast throws
		/// InvalidCastException if an element is not an IColumn.
		/// </summary>
		internal static List<string> GetColumnNames(ICollection columns)
		{
			return columns
				.Cast<IColumn>()
				.Select(delegate(IColumn column)
				{
					return column.Name;
				})
				.ToList();
		}

		/// <summary>
		/// Returns the entries of checkingColumns that match some entry of columns under
		/// metadataHelper.EqualsString, in checkingColumns order. The break adds each checking
		/// column at most once per occurrence. For example, columns [A, B] and checking [b, C] give
		/// [b] when EqualsString ignores case.
		/// </summary>
		internal static List<string> GetCrossedColumns(List<string> columns, List<string> checkingColumns, MetadataHelper metadataHelper)
		{
			List<string> result = new List<string>();
			foreach (string checkingColumn in checkingColumns)
			{
				foreach (string column in columns)
				{
					if (metadataHelper.EqualsString(column, checkingColumn))
					{
						result.Add(checkingColumn);
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Picks a display name in priority order: the first alias, then a non-empty Name, then
		/// ObjRef's Name. It returns null when all three are missing. For example, aliases ["o"]
		/// with Name "Orders" yields "o".
		/// </summary>
		internal static string GetDataSourceName(DataSource ds)
		{
			if (ds.Aliases.Count > 0)
			{
				return ds.Aliases[0];
			}

			if (!string.IsNullOrEmpty(ds.Name))
			{
				return ds.Name;
			}

			return ds.ObjRef?.Name;
		}

		/// <summary>
		/// Qualifies with no object type and no default schema.
		/// </summary>
		internal static void InitializeObjectName(ObjectName name, MetadataHelper metadataHelper)
		{
			InitializeObjectName(name, metadataHelper, SqlTypes.None, null);
		}

		/// <summary>
		/// Fills the missing parts of the name in place. Only DatabaseName and SchemaName are ever
		/// set, and ServerName is left as given.
		/// </summary>
		internal static void InitializeObjectName(ObjectName name, MetadataHelper metadataHelper, SqlTypes objectType, string defaultSchemaName)
		{
			// A bare system aggregate name such as COUNT, with no schema, database or server, is
			// left untouched.
			if (string.IsNullOrEmpty(name.SchemaName)
				&& string.IsNullOrEmpty(name.DatabaseName)
				&& string.IsNullOrEmpty(name.ServerName)
				&& IsSystemAggregate(name.Name))
			{
				return;
			}

			// The database is filled before the schema check, so a name that already has a schema
			// still gets the current database. For example, "dbo.Orders" becomes
			// "<db>.dbo.Orders".
			if (string.IsNullOrEmpty(name.DatabaseName))
			{
				name.DatabaseName = metadataHelper.Description.Name;
			}

			if (!string.IsNullOrEmpty(name.SchemaName))
			{
				return;
			}

			// QualifyName decides the schema. When it returns null, the schema falls back to
			// "dbo".
			ObjectName qualifiedName = metadataHelper.QualifyName(name, objectType, defaultSchemaName);

			name.SchemaName = qualifiedName != null ? qualifiedName.SchemaName : "dbo";
		}

		/// <summary>
		/// Same as InitializeObjectName, except that a bare name found in the data-source
		/// abbreviation list (INSERTED, DELETED, UPDATED) is returned unchanged.
		/// </summary>
		internal static void InitializeObjectNameWithCheck(ObjectName name, MetadataHelper metadataHelper, SqlTypes objectType, string defaultSchemaName)
		{
			if (string.IsNullOrEmpty(name.SchemaName)
				&& string.IsNullOrEmpty(name.DatabaseName)
				&& string.IsNullOrEmpty(name.ServerName)
				&& IsDsAbbreviation(name.Name))
			{
				// object name is ds abbreviation, keep without changes
				return;
			}

			InitializeObjectName(name, metadataHelper, objectType, defaultSchemaName);
		}

		/// <summary>
		/// Tables are compared with != on the objects themselves. Column lists must then have equal
		/// counts and match by name under EqualsString. Column order is not compared, so [A, B]
		/// matches [B, A].
		/// </summary>
		internal static bool IsCloneOfReference(SqlForeignKey foreignKey, SqlReference reference, MetadataHelper metadataHelper)
		{
			if (reference.FKTable != foreignKey.FKTable || reference.RefTable != foreignKey.RefTable)
			{
				return false;
			}

			if (reference.RefColumns.Count != foreignKey.RefColumns.Count)
			{
				return false;
			}

			if (reference.FKColumns.Count != foreignKey.FKColumns.Count)
			{
				return false;
			}

			List<string> refColumns_1 = GetColumnNames(reference.RefColumns);
			List<string> refColumns_2 = GetColumnNames(foreignKey.RefColumns);

			// Every entry of the foreign key's list must be found in the reference's list. Because
			// the counts are already equal, a crossed count equal to the reference count means the
			// name lists agree.
			if (GetCrossedColumns(refColumns_1, refColumns_2, metadataHelper).Count != refColumns_1.Count)
			{
				return false;
			}

			List<string> fkColumns_1 = GetColumnNames(reference.FKColumns);
			List<string> fkColumns_2 = GetColumnNames(foreignKey.FKColumns);

			if (GetCrossedColumns(fkColumns_1, fkColumns_2, metadataHelper).Count != fkColumns_1.Count)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// True only when the terminal immediately before the token has the ConstraintSymbol index.
		/// A null token or a missing predecessor gives false.
		/// </summary>
		internal static bool IsConstraintName(TerminalToken token)
		{
			if (token != null
			    && token.PreviousTerminal != null
			    && token.PreviousTerminal.Symbol.Index == ConstraintSymbol)
			{
				return true;
			}

			return false;
		}

		internal static bool IsDsAbbreviation(string name)
		{
			// Only the first lookup builds the list; the lock keeps two threads from building it
			// at once.
			lock (dsAbbreviationLock)
			{
				if (s_dsAbbreviation == null)
				{
					InitialDsAbbreviation();
				}
			}

			// BinarySearch returns a non-negative index only when found. If the list is null, ?.
			// yields null, and null >= 0 is false, so the result is false.
			return s_dsAbbreviation?.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Extension method on ObjectName used to decide whether a name should not be resolved
		/// against metadata.
		/// </summary>
		internal static bool IsInternalFunction(this ObjectName name)
		{
			// A null name or an empty Name counts as internal, so nothing is resolved for it.
			if (name == null || String.IsNullOrEmpty(name.Name))
			{
				return true;
			}

			//Some object names can be 'defaul' or 'cast' or something similar from internal functions,
			// but can be used as a column names(cast AS column), and then parser return that
			// object name and we do not try to resolve it.
			//But if schema name is provided, that means that the object name have to be internal function and whatever
			//we can find out internal functions with schema name like Cast or Convert.
			if (String.IsNullOrEmpty(name.SchemaName) && IsInternalFunction(name.Name))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Case-insensitive membership test against the internal-function list. For example,
		/// "getdate" matches "GETDATE".
		/// </summary>
		internal static bool IsInternalFunction(this string name)
		{
			lock (s_namesLock)
			{
				if (s_names == null)
				{
					InitialInternalFunctions();
				}
			}

			return s_names?.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Case-insensitive membership test against the keyword list built by InitializeSymbols.
		/// </summary>
		internal static bool IsKeyword(this string name)
		{
			lock (s_symbolsLock)
			{
				if (s_symbols == null)
				{
					InitializeSymbols();
				}
			}

			return s_symbols?.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Case-insensitive membership test against the aggregate list, used by
		/// InitializeObjectName to leave bare aggregate names alone.
		/// </summary>
		internal static bool IsSystemAggregate(string name)
		{
			lock (s_aggregateLock)
			{
				if (s_aggregate == null)
				{
					InitialAggregate();
				}
			}

			return s_aggregate?.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Case-insensitive membership test against the table hint list.
		/// </summary>
		internal static bool IsTableHint(string name)
		{
			lock (hintsLock)
			{
				if (s_tableHints == null)
				{
					InitializeTableHints();
				}
			}

			return s_tableHints?.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Searches the subtree under root with the hint-list rule and the hint rule. root must be
		/// a NonterminalToken, and each found token is cast to NonterminalToken in the loop; a
		/// token of another type throws InvalidCastException.
		/// </summary>
		internal static bool IsTableHintList(Token root)
		{
			List<int> indexes = new List<int>();
			indexes.Add(TableHintRule);

			// "FORCESEEK (index_name(column_name ,...n))"
			List<Token> hints = ParsedTreeHelper.FindTokens(
				(NonterminalToken)root, TableHintListRule, indexes, null);

			if (hints.Count > 0)
			{
				foreach (NonterminalToken hint in hints)
				{
					// One hint is enough to return true: either its first child is the WithSymbol
					// token, or its leftmost non-comment terminal text is a known table hint.
					if (hint.Tokens[0].Symbol.Index == WithSymbol ||
						IsTableHint(hint.LeftmostTerminalNonComment.Text))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Walks backwards from the token until the first terminal whose text IsKeyword accepts,
		/// and decides on that terminal alone. If no such terminal exists, the result is false.
		/// </summary>
		internal static bool IsTableSchemaNameInConstraint(TerminalToken token)
		{
			if (token == null)
			{
				return false;
			}

			// constraint CK_table_pct1 CHECK (col2 between -(100.0) and (100.0))
			for (TerminalToken current = token.PreviousTerminal; current != null; current = current.PreviousTerminal)
			{
				if (IsKeyword(current.Text))
				{
					// True when that keyword terminal has the LeftParenSymbol index and the
					// token's own immediate predecessor (not the keyword terminal) is not the text
					// "(".
					if (current.Symbol.Index == LeftParenSymbol &&
						!token.PreviousTerminal.Text.Equals("("))
					{
						return true;
					}

					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Accepts a name whose server and database are either empty or equal, under EqualsString,
		/// to those in the scripting description. A fully unqualified name always passes.
		/// </summary>
		internal static bool IsValidProcessObject(ObjectName name, MetadataHelper metadataHelper)
		{
			if (!(string.IsNullOrEmpty(name.ServerName) ? true :
				metadataHelper.EqualsString(name.ServerName, metadataHelper.Scripting.Description.ServerName)))
			{
				return false;
			}

			return string.IsNullOrEmpty(name.DatabaseName) ||
				metadataHelper.EqualsString(name.DatabaseName, metadataHelper.Scripting.Description.Name);
		}

		/// <summary>
		/// True only when the scripting object reports IsSQL2005 or IsSQL2008 and UseDecry2005 is
		/// set.
		/// </summary>
		internal static bool WasDecryptObjects(Scripting.Scripting scripting)
		{
			return (scripting.IsSQL2005 || scripting.IsSQL2008) && scripting.UseDecry2005;
		}

		private static void InitialAggregate()
		{
			// Bare names in this list skip qualification in InitializeObjectName.
			s_aggregate = new List<string>()
			{
				"AVG",
				"CHECKSUM_AGG",
				"COUNT",
				"COUNT_BIG",
				"GROUPING",
				"MAX",
				"MIN",
				"SUM",
				"STDEV",
				"STDEVP",
				"VAR",
				"VARP",
			};

			// Sorting with the same comparer that IsSystemAggregate passes to BinarySearch is
			// required; with any other order the search can miss entries.
			s_aggregate.Sort(StringComparer.OrdinalIgnoreCase);
		}

		private static void InitialDsAbbreviation()
		{
			// Names that InitializeObjectNameWithCheck keeps unqualified when they appear alone.
			s_dsAbbreviation = new List<string>()
			{
				"INSERTED",
				"DELETED",
				"UPDATED"
			};

			// Sorted with the comparer IsDsAbbreviation searches with.
			s_dsAbbreviation.Sort(StringComparer.OrdinalIgnoreCase);
		}

		private static void InitialInternalFunctions()
		{
			// The entries mix upper and lower case. Sorting and searching both use
			// OrdinalIgnoreCase, so for example "Rank" and "RANK" match each other.
			s_names = new List<string>();

			s_names.Add("DEFAULT");

			// General String
			s_names.Add("LTRIM");
			s_names.Add("RTRIM");
			s_names.Add("TRIM");

			// General Character And String
			s_names.Add("ASCII");
			s_names.Add("NCHAR");
			s_names.Add("SOUNDEX");
			s_names.Add("CHAR");
			s_names.Add("PATINDEX");
			s_names.Add("SPACE");
			s_names.Add("CHARINDEX");
			s_names.Add("REPLACE");
			s_names.Add("STR");
			s_names.Add("DIFFERENCE");
			s_names.Add("QUOTENAME");
			s_names.Add("STUFF");
			s_names.Add("LEFT");
			s_names.Add("REPLICATE");
			s_names.Add("SUBSTRING");
			s_names.Add("LEN");
			s_names.Add("REVERSE");
			s_names.Add("UNICODE");
			s_names.Add("LOWER");
			s_names.Add("RIGHT");
			s_names.Add("UPPER");

			//String Functions (Transact-SQL)
			s_names.Add("TRANSLATE");
			s_names.Add("STRING_AGG");
			s_names.Add("STRING_ESCAPE");
			s_names.Add("STRING_SPLIT");

			// Rowset Functions
			s_names.Add("OPENDATASOURCE");
			s_names.Add("OPENXML");
			s_names.Add("CONTAINSTABLE");
			s_names.Add("FREETEXTTABLE");
			s_names.Add("OPENQUERY");
			s_names.Add("OPENROWSET");

			// Aggregate
			s_names.Add("BINARY_CHECKSUM");
			s_names.Add("CHECKSUM");
			s_names.Add("CHECKSUM_AGG");
			s_names.Add("COUNT_BIG");
			s_names.Add("GROUPING ");
			s_names.Add("VARP");
			s_names.Add("STDEVP");
			s_names.Add("AVG");
			s_names.Add("MAX");
			s_names.Add("MIN");
			s_names.Add("COUNT");
			s_names.Add("STDEV");
			s_names.Add("VAR");
			s_names.Add("SUM");

			// Cursor
			s_names.Add("CURSOR_STATUS");

			// Date and Time
			s_names.Add("DAY");
			s_names.Add("GETDATE");
			s_names.Add("GETUTCDATE");
			s_names.Add("MONTH");
			s_names.Add("YEAR");
			s_names.Add("DATEADD");
			s_names.Add("DATEDIFF");
			s_names.Add("DATENAME");
			s_names.Add("DATEPART");

			// Mathematical
			s_names.Add("ABS");
			s_names.Add("DEGREES");
			s_names.Add("RAND");
			s_names.Add("ACOS");
			s_names.Add("EXP");
			s_names.Add("ROUND");
			s_names.Add("ASIN");
			s_names.Add("FLOOR");
			s_names.Add("SIGN");
			s_names.Add("ATAN");
			s_names.Add("LOG");
			s_names.Add("SIN");
			s_names.Add("ATN2");
			s_names.Add("LOG10");
			s_names.Add("SQUARE");
			s_names.Add("CEILING");
			s_names.Add("PI");
			s_names.Add("SQRT");
			s_names.Add("COS");
			s_names.Add("POWER");
			s_names.Add("TAN");
			s_names.Add("COT");
			s_names.Add("RADIANS");

			// Metadata
			s_names.Add("COL_LENGTH");
			s_names.Add("COL_NAME");
			s_names.Add("FULLTEXTCATALOGPROPERTY");
			s_names.Add("COLUMNPROPERTY");
			s_names.Add("FULLTEXTSERVICEPROPERTY");
			s_names.Add("DATABASEPROPERTY");
			s_names.Add("INDEX_COL");
			s_names.Add("DATABASEPROPERTYEX");
			s_names.Add("INDEXKEY_PROPERTY");
			s_names.Add("DB_ID");
			s_names.Add("INDEXPROPERTY");
			s_names.Add("DB_NAME");
			s_names.Add("OBJECT_ID");
			s_names.Add("FILE_ID");
			s_names.Add("OBJECT_NAME");
			s_names.Add("FILE_NAME");
			s_names.Add("OBJECTPROPERTY");
			s_names.Add("FILEGROUP_ID");
			s_names.Add("FILEGROUP_NAME");
			s_names.Add("SQL_VARIANT_PROPERTY");
			s_names.Add("FILEGROUPPROPERTY");
			s_names.Add("TYPEPROPERTY");
			s_names.Add("FILEPROPERTY");

			// Security
			s_names.Add("IS_SRVROLEMEMBER");
			s_names.Add("SUSER_SID");
			s_names.Add("SUSER_SNAME");
			s_names.Add("USER_ID");
			s_names.Add("HAS_DBACCESS");
			s_names.Add("USER");
			s_names.Add("IS_MEMBER");
			s_names.Add("SUSER_ID");
			s_names.Add("SUSER_NAME");

			// System
			s_names.Add("APP_NAME");
			s_names.Add("CASE");
			s_names.Add("CAST");
			s_names.Add("CONVERT");
			s_names.Add("COALESCE");
			s_names.Add("COLLATIONPROPERTY");
			s_names.Add("CURRENT_TIMESTAMP");
			s_names.Add("CURRENT_USER");
			s_names.Add("DATALENGTH");
			s_names.Add("FORMATMESSAGE");
			s_names.Add("GETANSINULL");
			s_names.Add("HOST_ID");
			s_names.Add("HOST_NAME");
			s_names.Add("IDENT_CURRENT");
			s_names.Add("IDENT_INCR");
			s_names.Add("IDENT_SEED");
			s_names.Add("IDENTITY");
			s_names.Add("ISDATE");
			s_names.Add("ISNULL");
			s_names.Add("ISNUMERIC");
			s_names.Add("NEWID");
			s_names.Add("NULLIF");
			s_names.Add("PARSENAME");
			s_names.Add("PERMISSIONS");
			s_names.Add("ROWCOUNT_BIG");
			s_names.Add("SCOPE_IDENTITY");
			s_names.Add("SERVERPROPERTY");
			s_names.Add("SESSIONPROPERTY");
			s_names.Add("SESSION_USER");
			s_names.Add("STATS_DATE");
			s_names.Add("SYSTEM_USER");
			s_names.Add("USER_NAME");
			s_names.Add("USER");

			// Other - set allways as reserved keyword
			s_names.Add("SETUSER");
			s_names.Add("PATINDEX");
			s_names.Add("TEXTPTR");
			s_names.Add("TEXTVALID");

			s_names.Add("PWDENCRYPT");
			s_names.Add("PWDCOMPARE");
			s_names.Add("ENCRYPT");
			s_names.Add("DECRYPT");
			s_names.Add("GROUPING");

		    // Type names are included as well, so an unqualified "varchar" or "decimal" is
		    // reported as internal and not resolved as an object.
		    s_names.Add("char");
            s_names.Add("binary");
            s_names.Add("nchar");
            s_names.Add("nvarchar");
            s_names.Add("varbinary");
            s_names.Add("varchar");
            s_names.Add("decimal");
            s_names.Add("dec");
            s_names.Add("numeric");

			s_names.Add("TRIGGER_NESTLEVEL");
			s_names.Add("EVENTDATA");
			s_names.Add("FILE_IDEX");
			s_names.Add("OBJECTPROPERTYEX");
			s_names.Add("TYPE_ID");
			s_names.Add("TYPE_NAME");
			s_names.Add("Has_perms_by_name");
			s_names.Add("SCHEMA_ID");
			s_names.Add("SCHEMA_NAME");
			s_names.Add("DATABASE_PRINCIPAL_ID");
			s_names.Add("COLUMNS_UPDATED");
			s_names.Add("ERROR_LINE");
			s_names.Add("ERROR_MESSAGE");
			s_names.Add("ERROR_NUMBER");
			s_names.Add("ERROR_PROCEDURE");
			s_names.Add("ERROR_SEVERITY");
			s_names.Add("ERROR_STATE");
			s_names.Add("UPDATE");
			s_names.Add("XACT_STATE");
			s_names.Add("ROW_NUMBER");
			s_names.Add("DENSE_RANK");
			s_names.Add("Rank");
			s_names.Add("NTILE");
			s_names.Add("EncryptByKey");
			s_names.Add("DecryptByKey");
			s_names.Add("EncryptByPassPhrase");
			s_names.Add("DecryptByPassPhrase");
			s_names.Add("Key_ID");
			s_names.Add("Key_GUID");
			s_names.Add("EncryptByAsymKey");
			s_names.Add("DecryptByAsymKey");
			s_names.Add("EncryptByCert");
			s_names.Add("DecryptByCert");
			s_names.Add("Cert_ID");
			s_names.Add("AsymKey_ID");
			s_names.Add("CertProperty");
			s_names.Add("SignByAsymKey");
			s_names.Add("VerifySignedByAsymKey");
			s_names.Add("SignByCert");
			s_names.Add("VerifySignedByCert");
			s_names.Add("DecryptByKeyAutoCert");
			s_names.Add("ASSEMBLYPROPERTY");
			s_names.Add("PUBLISHINGSERVERNAME");
			s_names.Add("ORIGINAL_LOGIN");
			s_names.Add("APPLOCK_MODE");
			s_names.Add("APPLOCK_TEST");
			s_names.Add("CONNECTIONPROPERTY");
			s_names.Add("CONTEXT_INFO");
			s_names.Add("CURRENT_REQUEST_ID");
			s_names.Add("DecryptByKeyAutoAsymKey");
			s_names.Add("GET_FILESTREAM_TRANSACTION_CONTEXT");
			s_names.Add("GET_TRANSMISSION_STATUS");
			s_names.Add("GROUPING_ID");
			s_names.Add("HashBytes");
			s_names.Add("KILL");
			s_names.Add("LOGINPROPERTY");
			s_names.Add("MIN_ACTIVE_ROWVERSION");
			s_names.Add("NEWSEQUENTIALID");
			s_names.Add("OBJECT_DEFINITION");
			s_names.Add("OBJECT_SCHEMA_NAME");
			s_names.Add("ORIGINAL_DB_NAME");
			s_names.Add("PathName");
			s_names.Add("Predicate");
			s_names.Add("PRINT");
			s_names.Add("RAISERROR");
			s_names.Add("READTEXT");
			s_names.Add("RECEIVE");
			s_names.Add("RECONFIGURE");
			s_names.Add("SWITCHOFFSET");
			s_names.Add("SYSDATETIME");
			s_names.Add("SYSDATETIMEOFFSET");
			s_names.Add("SYSUTCDATETIME");
			s_names.Add("TERTIARY_WEIGHTS");
			s_names.Add("TODATETIMEOFFSET");
			s_names.Add("UPDATETEXT");
			s_names.Add("WITH XMLNAMESPACES");
			s_names.Add("WRITETEXT");
			s_names.Add("xml_schema_namespace");
			s_names.Add("PARSE");
			s_names.Add("TRY_CONVERT");
			s_names.Add("TRY_PARSE");
			s_names.Add("DATEFROMPARTS");
			s_names.Add("DATETIME2FROMPARTS");
			s_names.Add("DATETIMEFROMPARTS");
			s_names.Add("DATETIMEOFFSETFROMPARTS");
			s_names.Add("SMALLDATETIMEFROMPARTS");
			s_names.Add("TIMEFROMPARTS");
			s_names.Add("EOMONTH");
			s_names.Add("CHOOSE");
			s_names.Add("IIF");
			s_names.Add("CERTENCODED");
			s_names.Add("CERTPRIVATEKEY");
			s_names.Add("CERTENCODED");
			s_names.Add("CERTPRIVATEKEY");
			s_names.Add("CRYPT_GEN_RANDOM");
			s_names.Add("CONCAT");
			s_names.Add("FORMAT");
			s_names.Add("CUME_DIST");
			s_names.Add("FIRST_VALUE");
			s_names.Add("LAG");
			s_names.Add("LAST_VALUE");
			s_names.Add("LEAD");
			s_names.Add("PERCENTILE_CONT");
			s_names.Add("PERCENTILE_DISC");
			s_names.Add("PERCENT_RANK");
			s_names.Add("OPENJSON");
			s_names.Add("ISJSON");
			s_names.Add("JSON_VALUE");
			s_names.Add("JSON_QUERY");
			s_names.Add("JSON_MODIFY");
			s_names.Add("CURRENT_TRANSACTION_ID");
			s_names.Add("DECOMPRESS");
			s_names.Add("COMPRESS");
			s_names.Add("SESSION_CONTEXT");
			s_names.Add("IS_ROLEMEMBER");
			s_names.Add("CHOOSE");
			s_names.Add("DATEDIFF_BIG");
			s_names.Add("TRY_CAST");
			s_names.Add("CONCAT_WS");

			// The sort must come after every Add. BinarySearch in IsInternalFunction relies on
			// this order and comparer.
			s_names.Sort(StringComparer.OrdinalIgnoreCase);
		}

		private static void InitializeSymbols()
		{
			// The lowercase words on the first line share the list with the uppercase ones. Case
			// is ignored in both the sort and the search, so "date" also matches "DATE".
			s_symbols = new List<string>(new string[]
			{
				"GO", "sequence", "host", "date", "session", "action", "names", "time", "cycle",
				"year", "month", "zone", "user", "row", "parameter", "path", "value",

				"ADD", "ALL", "ALTER", "AND", "ANY", "AS", "AUTHORIZATION", "BACKUP", "BEGIN",
				"BETWEEN", "BREAK", "ASC", "BROWSE", "BULK", "BY", "CASCADE", "CHECK",
				"CHECKPOINT", "CLOSE", "COLLATE", "COLUMN", "COMMIT", "COMPUTE", "CONSTRAINT",
				"CONTINUE", "CONVERT", "CREATE", "CROSS", "CURRENT", "DATABASE", "DBCC",
				"DEALLOCATE", "DEFAULT", "DELETE", "DENY", "CASE", "CLUSTERED", "CONTAINS", "CURSOR",
				"DATABASE_DEFAULT", "DECLARE", "DESC", "DISTINCT", "CONTAINSTABLE", "DISTRIBUTED",
				"DOUBLE", "ELSE", "END", "ESCAPE", "EXCEPT", "EXEC", "EXECUTE", "EXISTS", "EXIT",
				"EXTERNAL", "FETCH", "FILE", "FILLFACTOR", "FOR", "FOREIGN", "FORCESCAN",
				"FREETEXT", "FULL", "FUNCTION", "GOTO", "GRANT", "DROP", "FREETEXTTABLE", "GROUP", "HAVING",
				"HOLDLOCK", "FROM", "IDENTITY", "IF", "IN", "INDEX", "IDENTITY_INSERT", "INNER", "INSERT",
				"INTERSECT", "IS", "JOIN", "KEY", "KILL", "LEFT", "LIKE", "LOAD", "NATIONAL",
				"NOCHECK", "NONCLUSTERED", "NOLOCK", "NOT", "NULL", "OF", "OFFSETS", "ON", "OPEN",
				"OPENDATASOURCE", "OPENXML", "OPTION", "OUTER", "OVER", "PERCENT", "PIVOT", "PRIMARY",
				"PROC", "PROCEDURE", "RAISERROR", "READ", "INTO", "OFF", "OPENQUERY", "OR", "PLAN", "PRINT",
				"READTEXT", "READUNCOMMITTED", "RECONFIGURE", "REFERENCES", "REPLICATION", "RESTORE",
				"OPENROWSET", "ORDER", "RETURN", "REVERT", "REVOKE", "RIGHT", "ROLLBACK", "ROWCOUNT", "ROWGUIDCOL", "RULE", "SAVE",
				"SELECT", "SCHEMA", "SET", "SETUSER", "SHUTDOWN", "SOME", "STATE", "STATEMENT", "STATIC", "STATISTICS",
				"START", "TABLE", "TABLESAMPLE", "TEXT", "TEXTSIZE", "TO", "TRAN", "TRIGGER", "TRIM", "TRUNCATE", "UNION", "UNPIVOT", "UPDATE",
				"THEN", "TRANSACTION", "UNIQUE", "UPDATETEXT", "USE", "VALUES", "VARYING", "TOP", "VIEW", "WAITFOR", "WHEN", "WITH",
				"WRITETEXT", "WHERE", "WHILE"
			});

			// sort array
			s_symbols.Sort(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Hint words recognised by IsTableHintList through IsTableHint.
		/// </summary>
		private static void InitializeTableHints()
		{
			s_tableHints = new List<string>();

			s_tableHints.Add("FASTFIRSTROW");
			s_tableHints.Add("HOLDLOCK");
			s_tableHints.Add("NOLOCK");
			s_tableHints.Add("PAGLOCK");
			s_tableHints.Add("READCOMMITTED");
			s_tableHints.Add("READPAST");
			s_tableHints.Add("READUNCOMMITTED");
			s_tableHints.Add("REPEATABLEREAD");
			s_tableHints.Add("ROWLOCK");
			s_tableHints.Add("SERIALIZABLE");
			s_tableHints.Add("TABLOCK");
			s_tableHints.Add("TABLOCKX");
			s_tableHints.Add("UPDLOCK");
			s_tableHints.Add("XLOCK");
			s_tableHints.Add("NOEXPAND");
			s_tableHints.Add("KEEPIDENTITY");
			s_tableHints.Add("KEEPDEFAULTS");
			s_tableHints.Add("IGNORE_CONSTRAINTS");
			s_tableHints.Add("IGNORE_TRIGGERS");
			s_tableHints.Add("NOWAIT");
			s_tableHints.Add("READCOMMITTEDLOCK");
			s_tableHints.Add("FORCESEEK");
			s_tableHints.Add("FORCESCAN");

			// Sorted with the comparer IsTableHint searches with; a search over an unsorted list
			// could miss hints.
			s_tableHints.Sort(StringComparer.OrdinalIgnoreCase);
		}
	}
}
