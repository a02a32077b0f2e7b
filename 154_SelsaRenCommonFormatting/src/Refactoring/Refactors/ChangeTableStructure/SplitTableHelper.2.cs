using System;
using System.Collections.Generic;
using System.Globalization;
using static SelsaRen.Common.Formatting.Refactoring.Refactoring;
using System.Text;
using System.Xml;

using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;

using Message=SelsaRen.Common.Formatting.Properties.SplitTableMessages;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
using StringHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
	using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;
using Location = SelsaRen.Common.GrammarParser.Location;
using Summary = SelsaRen.Diff.Engine.Comments.Summary;

	/// <summary>
	/// Helper for split table refactoring
	/// </summary>
	internal class SplitTableHelper: ChangeTableStructureHelper
	{
		/// <summary>
		/// What happens to a sub-object of the primary table: None leaves it only on the primary
		/// table, Copy clones it to the secondary table and keeps it, Move clones it and removes it
		/// from the new primary table, and Drop removes it without a clone.
		/// </summary>
		private enum SubObjectAction
		{
			None,
			Copy,
			Move,
			Drop
		}

		/// <summary>
		/// Grammar symbol indexes used to recognise parse tree nodes by Symbol.Index;
		/// GenerateQueryTerminator also uses two of them to index the grammar's symbol table, so
		/// they must match the loaded grammar.
		/// </summary>
		private const int CommaSymbol = 20;
		private const int SemicolonSymbol = 25;
		private const int BulkSymbol = 257;
		private const int DefaultSymbol = 547;
		private const int ExpressionSymbol = 1650;
		private const int OtherDmlStatementSymbol = 1821;
		private const int ComputedColumnSymbol = 1895;
		private const int CheckConstraintSymbol = 1907;
		private const int CreateTriggerSymbol = 1942;
		private const int DeleteStatementSymbol = 2131;
		private const int ProcedureCallSymbol = 2203;
		private const int InsertColumnListSymbol = 2326;
		private const int InsertTargetSymbol = 2328;
		private const int InsertStatementSymbol = 2330;
		private const int InsertQuerySymbol = 2331;
		private const int InsertSourceSymbol = 2332;
		private const int InsertValueListSymbol = 2333;
		private const int InsertValueRowSymbol = 2334;
		private const int ValuesClauseSymbol = 2335;
		private const int MergeStatementSymbol = 2370;
		private const int ObjectNameSymbol = 2398;
		private const int NameListSymbol = 2402;
		private const int IntoSymbol = 2403;
		private const int OutputClauseSymbol = 2435;
		private const int QueryTerminatorSymbol = 2478;
		private const int SelectSpecificationSymbol = 2486;
		private const int SelectListItemSymbol = 2565;
		private const int SelectListSymbol = 2566;
		private const int SelectStatementSymbol = 2568;
		private const int NestedSelectSymbol = 2569;
		private const int QueryExpressionSymbol = 2674;
		private const int UpdateStatementSymbol = 2713;
		private const int StatementSymbol = 2741;

		/// <summary>
		/// Scripting model taken from the metadata helper at construction; ProcessDmlTrigges looks
		/// up the trigger object in it by id when it reports a trigger as dropped.
		/// </summary>
		private readonly SelsaRen.Common.Scripting.Scripting m_sourceScripting;

		/// <summary>
		/// Null until CreateSecondaryTable runs, so every method that reads it, including the
		/// summaries built by AddForeignKey and AddDataItemForSubObject, needs that call first.
		/// </summary>
		private SqlTable m_secondaryTable;
		/// <summary>
		/// Scripts are run in the order they are added: the table body first, then its sub-objects,
		/// then the data transfer if AddTransferDataScript is called after CreateSecondaryTable.
		/// </summary>
		private readonly List<ScriptItem> m_dataManipulationItemsToStart = new List<ScriptItem>();
		/// <summary>
		/// Holds only the foreign key script added by CreateForeignKey, which references both
		/// tables and so must follow their creation and the data copy.
		/// </summary>
		private readonly List<ScriptItem> m_dataManipulationItemsToEnd = new List<ScriptItem>();
		/// <summary>
		/// Filled together with m_foreignColumnsOfPrimaryTable for each copied column, so the same
		/// position in both lists holds the clone and its source column; these pairs become the key
		/// of the secondary table and the foreign key columns.
		/// </summary>
		private readonly List<SqlColumn> m_foreignColumnsOfSecondaryTable = new List<SqlColumn>();
		private readonly List<SqlColumn> m_foreignColumnsOfPrimaryTable = new List<SqlColumn>();
		private SqlTable m_primaryTable;
		/// <summary>
		/// Counterpart of the primary table found by name in the metadata helper's model;
		/// sub-objects, columns and triggers are removed from this object, never from
		/// m_primaryTable, which stays the unchanged source.
		/// </summary>
		private SqlTable m_newPrimaryTable;
		private SecondaryTable m_secondaryTableInfo;
		/// <summary>
		/// Column names the primary table keeps after the split: all original names minus the moved
		/// ones, in the original order.
		/// </summary>
		private readonly List<string> m_primaryTableColumns = new List<string>();
		/// <summary>
		/// Names of every split column, moved or copied, in the order of the split definition.
		/// </summary>
		private readonly List<string> m_secondaryTableColumns = new List<string>();
		/// <summary>
		/// Schema and table name of the new table, each quoted in square brackets and joined with a
		/// dot.
		/// </summary>
		private string m_secondaryTableName;
		/// <summary>
		/// Original trigger objects that ProcessDmlTrigges removed because they reference columns
		/// the primary table no longer has.
		/// </summary>
		private readonly List<SqlObject> m_droppedObjects = new List<SqlObject>();
		private bool m_allowProcessInsertStatement;

		/// <summary>
		/// The secondary table
		/// </summary>
		internal SqlTable SecondaryTable
		{
			get { return m_secondaryTable; }
		}

		/// <summary>
		/// List of data script items to add at the end
		/// </summary>
		internal List<ScriptItem> DataManipulationItemsToEnd
		{
			get { return m_dataManipulationItemsToEnd; }
		}

		/// <summary>
		/// Primary table columns
		/// </summary>
		internal List<string> PrimaryTableColumns
		{
			get { return m_primaryTableColumns; }
		}

		/// <summary>
		/// List of dropped objects
		/// </summary>
		internal List<SqlObject> DroppedObjects
		{
			get { return m_droppedObjects; }
		}

		/// <summary>
		/// List of data script items to add at the start
		/// </summary>
		public List<ScriptItem> DataManipulationItemsToStart
		{
			get { return m_dataManipulationItemsToStart; }
		}

		/// <summary>
		/// Walks up from the given token through its parents and returns the first one that is a
		/// whole statement; when no ancestor is a statement, the token itself is returned, so
		/// callers always get a non-null node for a non-null input.
		/// </summary>
		static private SelsaRen.Common.GrammarParser.Tokens.NonterminalToken
			GetTopSelectStatement(SelsaRen.Common.GrammarParser.Tokens.NonterminalToken childToken)
		{
			for (var current = childToken;
			     current != null;
			     current = current.Parent)
			{
				var currentSymbolIndex = current.Symbol.Index;
				switch (currentSymbolIndex)
				{
					case StatementSymbol:
						return current;
				}
			}

			return childToken;
		}

		/// <summary>
		/// For a nonterminal, starts from its leftmost terminal, so the result is the terminal just
		/// before the whole subtree, skipping comments; GetNextTerminal below does the same from
		/// the rightmost terminal.
		/// </summary>
		static private SelsaRen.Common.GrammarParser.Tokens.TerminalToken  GetPreviousTerminal(SelsaRen.Common.GrammarParser.Tokens.Token token)
		{
			var nonTerminal = token as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (nonTerminal != null)
				return nonTerminal.LeftmostTerminal.PreviousTerminalNonComment;

			return token.AsTerminal.PreviousTerminalNonComment;
		}

		static private SelsaRen.Common.GrammarParser.Tokens.TerminalToken GetNextTerminal(SelsaRen.Common.GrammarParser.Tokens.Token token)
		{
			var nonTerminal = token as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (nonTerminal != null)
				return nonTerminal.RightmostTerminal.NextTerminalNonComment;

			return token.AsTerminal.NextTerminalNonComment;
		}

		/// <summary>
		/// Re-targets a cloned permission to the new table and returns whether it should be kept. A
		/// permission with no column bitmap, or with only zero bytes in it, covers the whole table
		/// and is kept as is.
		/// </summary>
		static private bool ChangeParentOfPermission(
			SqlPermission oldPermission, ISecuredObject oldParent, SqlPermission permission, ISecuredObject newParent)
		{
			if (permission.ColumnsBitMap == null)
				return true;

			if (Array.TrueForAll(permission.ColumnsBitMap, value => value == 0))
				return true;

			var sqlPermission = permission as Sql2005Permission;
			// The bitmap is cleared so that only columns found on the new table are set again
			// below; the old column ids do not match the renumbered ones.
			for (var index = 0;
			     index < permission.ColumnsBitMap.Length;
			     index++)
			{
				permission.ColumnsBitMap[index] = 0;
			}

			var res = false;
			// Columns are matched by exact, case-sensitive name; each match sets the bit for the
			// new column id, and a column-aware permission also gets the column added. The result
			// is true only when at least one column was carried over, so a permission on
			// moved-away columns only is dropped.
			foreach (SqlColumn column in oldParent.Columns)
			{
				if (oldPermission.CheckBit(column.ColumnId))
				{
					SqlColumn newColumn = null;
					foreach (SqlColumn sourceColumn in newParent.Columns)
					{
						if (
							string.Equals(
								sourceColumn.Name, column.Name, StringComparison.Ordinal))
						{
							newColumn = sourceColumn;
							break;
						}
					}

					if (newColumn != null)
					{
						res = true;
						SetBit(permission.ColumnsBitMap, newColumn.ColumnId);
						if (sqlPermission != null)
						{
							sqlPermission.AddColumn(newColumn);
						}
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Sets one bit in a little-endian byte bitmap: bit 10 gives byte 10/8 = 1 and bit 10%8 =
		/// 2, so byte 1 is ORed with 4. A bit beyond the end of the array is ignored and no error
		/// is raised.
		/// </summary>
		static private void SetBit(byte[] columnsBitMap, int bitNum)
		{
			var bitValues = new byte[]
			                	{
			                		1, 2, 4, 8, 16, 32, 64, 128
			                	};

			var byteNum = bitNum/8;
			if (byteNum >= columnsBitMap.Length)
				return;

			var bitNumInByte = bitNum%8;
			columnsBitMap[byteNum] |= bitValues[bitNumInByte];
		}

		/// <summary>
		/// Only properties whose level 0 is SCHEMA or USER are moved to the new parent: level 0
		/// becomes its schema name, or its owner when it is not schema-scoped, and level 1 becomes
		/// its name. Any other level 0 type returns false and the caller discards the clone.
		/// </summary>
		static private bool ChangeParentObjectOfExtendedProperty(SqlExProperty exProperty, SqlObject newParent)
		{
			var sql2005SchemaScopedObject = newParent as ISql2005SchemaScopedObject;

			if (string.Equals(exProperty.Level0Type as string, @"SCHEMA", StringComparison.OrdinalIgnoreCase) ||
			    string.Equals(exProperty.Level0Type as string, @"USER", StringComparison.OrdinalIgnoreCase))
			{
				exProperty.Level0Name = sql2005SchemaScopedObject != null ? sql2005SchemaScopedObject.SchemaName : newParent.Owner;
				exProperty.Level1Name = newParent.Name;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Clones a sub-object by writing it to XML in memory and reading that XML into the new
		/// instance, which then belongs to the given parent.
		/// </summary>
		static private void CloneSubObject(SqlSubObject sqlSubObject, SqlSubObject newSubObject, SqlObject parent)
		{
			var memStream = new System.IO.MemoryStream();
			var writerSetting = new XmlWriterSettings();
			writerSetting.Indent = true;
			writerSetting.OmitXmlDeclaration = false;
			var writer = XmlWriter.Create(memStream, writerSetting);
			sqlSubObject.ToXml(writer);
			writer.Close();
			// The stream is rewound after the writer is closed so the reader starts at the first
			// byte written.
			memStream.Seek(0, System.IO.SeekOrigin.Begin);
			var readerSetting = new XmlReaderSettings();
			readerSetting.IgnoreComments = true;
			readerSetting.IgnoreWhitespace = true;
			var reader = XmlReader.Create(memStream, readerSetting);
			reader.MoveToContent();
			// Parent and formatter are assigned both before and after FromXml, so the object has
			// them while it reads and ends up with them whatever the read sets.
			newSubObject.Parent = parent;
			newSubObject.Formater = parent.Formater;
			newSubObject.FromXml(reader);
			reader.Close();
			newSubObject.Parent = parent;
			newSubObject.Formater = parent.Formater;
			// Extended properties that came along in the XML are pointed at the new parent's owner
			// and name at levels 0 and 1; level 2 is fixed separately, after any rename.
			var newOwnerName = newSubObject.ParentOwnerName;
			var newName = newSubObject.ParentName;
			foreach (SqlExProperty subObject in newSubObject.ExProperties)
			{
				subObject.Level0Name = newOwnerName;
				subObject.Level1Name = newName;
			}
		}

		/// <summary>
		/// Collects the names of a reference column collection in collection order.
		/// </summary>
		static private IEnumerable<string> GetSqlReferenceColumnNames(ColumnsCollection columnsCollection)
		{
			var columns = new List<string>();
			foreach (SqlReferenceColumn column in columnsCollection)
			{
				columns.Add(column.Name);
			}

			return columns;
		}

		/// <summary>
		/// Collects the primary key's column names in key order; CreateForeignKey uses the same
		/// list for both sides of the key.
		/// </summary>
		static private IEnumerable<string> GetPrimaryKeyColumnNames(SqlPrimaryKey primaryKey)
		{
			var columns = new List<string>();
			foreach (IColumn column in primaryKey.Columns)
			{
				columns.Add(column.Name);
			}

			return columns;
		}

		/// <summary>
		/// Replaces the target table name of an INSERT with the secondary table's schema and name
		/// and returns true; it returns false when no object name token is found with InsertTarget
		/// and Into as the out symbols, and the caller then asks for manual changes.
		/// </summary>
		static private bool UpdateInsertStatementDestination(
			SelsaRen.Common.GrammarParser.Tokens.NonterminalToken statementSecondary, SecondaryTable secondaryTable)
		{
			var outSymbols = new[] {InsertTargetSymbol, IntoSymbol};
			var nameToken =
				statementSecondary.FindToken(
					new[] {ObjectNameSymbol}, outSymbols, null) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (nameToken != null)
			{
				var newNameToken = ParsedTreeHelper.CreateObjectName(
					new ObjectName{Name = secondaryTable.TableName, SchemaName = secondaryTable.SchemaName}, nameToken, true);

				ParsedTreeHelper.ReplaceToken(nameToken, newNameToken);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Removes the tokens at the given positions of the list together with one separating comma
		/// each. The list is read by index and not shortened, so the indexes stay valid for every
		/// removal.
		/// </summary>
		static private void DeleteTokens(
			IEnumerable<int> deletedIndexes, List<SelsaRen.Common.GrammarParser.Tokens.Token> tokens)
		{
			foreach (var deletedIndex in deletedIndexes)
			{
				var currentToken = tokens[deletedIndex];

				// The comma before the item is preferred; the first item of a list has none, so
				// the comma after it is taken instead. Example: removing b from "a, b, c" removes
				// ", b"; removing a removes "a,".
				var separatorToken = GetPreviousTerminal(currentToken);
				if (separatorToken == null || separatorToken.Symbol.Index != CommaSymbol)
				{
					separatorToken = GetNextTerminal(currentToken);
				}

				ParsedTreeHelper.RemoveToken(currentToken, false);
				if (separatorToken != null && separatorToken.Symbol.Index == CommaSymbol)
				{
					ParsedTreeHelper.RemoveToken(separatorToken, false);
				}
			}
		}

		/// <summary>
		/// Sets level 2 of each extended property to the sub-object's current name, so it must run
		/// after the clone is renamed.
		/// </summary>
		static private void FixSubObjectNameInExtendedProperties(SqlSubObject subObject)
		{
			if (subObject != null)
			{
				var subObjectName = subObject.Name;
				foreach (SqlExProperty exProperty in subObject.ExProperties)
				{
					exProperty.Level2Name = subObjectName;
				}
			}
		}

		/// <summary>
		/// The secondary table and the split data are set only by CreateSplitTableHelper, which is
		/// why this constructor is private.
		/// </summary>
		private SplitTableHelper(
			MetadataHelper metadataHelper, IProgressInfo progressInfo,
			FormattingLogger logger, ProcessRefactoringError processError, RefactorOutputOptions outputOption)
			: base(metadataHelper, progressInfo, logger, processError, outputOption)
		{
			m_sourceScripting = metadataHelper.Scripting;
			// Registers the INSERT handler, so it is called for each object name the base class
			// finds while processing text objects.
			AddObjectFoundDelegate(ProcessInsertStatement);
		}

		/// <summary>
		/// Creates the helper for splitting the given table
		/// </summary>
		internal static SplitTableHelper CreateSplitTableHelper(
			SqlTable primaryTable, SecondaryTable secondaryTableInfo, MetadataHelper metadataHelper,
			IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError,
			RefactorOutputOptions outputOption)
		{
			var helper = new SplitTableHelper(metadataHelper, progressInfo, logger, processError, outputOption);
			helper.m_secondaryTableInfo = secondaryTableInfo;
			helper.m_primaryTable = primaryTable;
			// Null when the primary table has no counterpart of the same name in the metadata
			// helper's model.
			helper.m_newPrimaryTable = helper.FindNewSqlObject(primaryTable, SqlTypes.Table) as SqlTable;

			foreach (SqlColumn column in primaryTable.Columns)
			{
				helper.PrimaryTableColumns.Add(column.Name);
			}

			// Starts true and is turned off by any copied identity or computed column. Moved
			// columns are removed from PrimaryTableColumns, copied ones stay on both tables.
			helper.m_allowProcessInsertStatement = true;
			foreach (SplitColumnItem item in secondaryTableInfo.Columns)
			{
				helper.m_secondaryTableColumns.Add(item.Column.Name);
				if (!item.IsCopy)
				{
					helper.PrimaryTableColumns.Remove(item.Column.Name);
				}
				else if (item.Column.IsIdentity || item.Column.IsComputed)
				{
					helper.m_allowProcessInsertStatement = false;
				}
			}

			// For schema dbo and table OrderNotes this gives [dbo].[OrderNotes];
			// PrepareSelectScript uses it as the join target.
			helper.m_secondaryTableName = string.Format(
				CultureInfo.InvariantCulture, @"{0}.{1}",
				StringHelper.QuoteString(helper.m_secondaryTableInfo.SchemaName, StringHelper.QuoteType.SquareBracket),
				StringHelper.QuoteString(helper.m_secondaryTableInfo.TableName, StringHelper.QuoteType.SquareBracket));

			return helper;
		}

		internal override RefactorEntryList GetRefactorList()
		{
			return base.GetRefactorList();
		}

		protected override bool NeedAddTodoForToken(SelsaRen.Common.GrammarParser.Tokens.Token token)
		{
			if (token == null)
			{
				return false;
			}

			var symbolIndex = token.Symbol.Index;
			return symbolIndex == UpdateStatementSymbol ||
			       symbolIndex == MergeStatementSymbol ||
			       symbolIndex == DeleteStatementSymbol ||
			       symbolIndex == OtherDmlStatementSymbol ||
			       (symbolIndex == InsertStatementSymbol && !m_allowProcessInsertStatement);
		}

		/// <summary>
		/// Scripts the sub-object's create statement and queues it after the scripts already in the
		/// start list, with a summary that names the secondary table as the affected object.
		/// </summary>
		private void AddDataItemForSubObject(SqlSubObject subObject, ScriptActionType actionType)
		{
			string script;
			subObject.ScriptCreate(out script);

			var summary = new Summary(
				m_secondaryTable.Formater.GetSummaryForObject(actionType, subObject), actionType, m_secondaryTable);

			m_dataManipulationItemsToStart.Add(new ScriptItem(script, summary));
		}

		/// <summary>
		/// Removes the select list items at the given indexes. It returns false, leaving the list
		/// unchanged, when there is no select specification or select list, or when the list does
		/// not have exactly one item per primary table column; that count check is why wildcards
		/// are expanded first.
		/// </summary>
		private bool ProcessSelectList(SelsaRen.Common.GrammarParser.Tokens.NonterminalToken selectStatement, IEnumerable<int> deletedIndexes)
		{
			var selectSpecification = selectStatement.FindTokenNonRecursive(SelectSpecificationSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (selectSpecification == null)
				return false;

			var selectList = selectSpecification.FindToken(SelectListSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (selectList == null)
				return false;

			var selectListTokens = selectList.FindTokens(
				new[] {SelectListItemSymbol}, new[] {SelectListSymbol}, null);
			if (selectListTokens.Count != m_primaryTable.Columns.Count)
				return false;
			DeleteTokens(deletedIndexes, selectListTokens);
			return true;
		}

		/// <summary>
		/// Finds the object of the same name and type in the metadata helper's model and returns
		/// null when none exists.
		/// </summary>
		private SqlObject FindNewSqlObject(ISqlObject sqlObject, SqlTypes types)
		{
			var foundOb = MetadataHelper.FindObject(ObjectName.GetObjectName(sqlObject), types);
			if (foundOb != null)
			{
				return foundOb.Obj;
			}
			return null;
		}

		/// <summary>
		/// Needs CreateSecondaryTable first, which creates the secondary table and fills the copied
		/// column pairs. For OnPrimaryTable the new primary table references the secondary table
		/// through the copied columns.
		/// </summary>
		internal void CreateForeignKey()
		{
			switch (m_secondaryTableInfo.ForeignKeyType)
			{
				case ForeignKeyType.OnPrimaryTable:
					AddForeignKey(m_newPrimaryTable, m_secondaryTable, m_foreignColumnsOfPrimaryTable, m_foreignColumnsOfSecondaryTable);
					break;
				case ForeignKeyType.OnSecondaryTable:
					// For OnSecondaryTable the secondary table references the primary table
					// through its primary key columns, used by name on both sides; without a
					// primary key nothing is added.
					if (m_primaryTable.PrimaryKey != null && m_primaryTable.PrimaryKey.Columns.Count > 0)
					{
						var columns = GetPrimaryKeyColumnNames(m_primaryTable.PrimaryKey);
						AddForeignKey(m_secondaryTable, m_newPrimaryTable, columns, columns);
					}
                    break;
			}
		}

		/// <summary>
		/// The finished key is scripted into the end list, so it is created after both tables exist
		/// and the data has been copied.
		/// </summary>
		private void AddForeignKey(SqlTable fkTable, SqlTable refTable, IEnumerable<string> fkColumnNames, IEnumerable<string> refColumnNames)
		{
			var foreignKey = CreateForeignKeyForSplitTable(fkTable, refTable, fkColumnNames, refColumnNames, GetForeignKeyName(fkTable, refTable));
			string script;
			foreignKey.ScriptCreate(out script);

			var summary = new Summary(
				foreignKey.Formater.GetSummaryForObject(ScriptActionType.Create, foreignKey), ScriptActionType.Create, m_secondaryTable);

			m_dataManipulationItemsToEnd.Add(new ScriptItem(script, summary));
		}

		/// <summary>
		/// Reduces both column lists to names, keeping their order, so the two sides of the key
		/// pair up by position.
		/// </summary>
		private void AddForeignKey(
			SqlTable fkTable, SqlTable refTable, List<SqlColumn> fkColumns, List<SqlColumn> refColumns)
		{
			var fkColumnNames = new List<string>();
			foreach (var column in fkColumns)
			{
				fkColumnNames.Add(column.Name);
			}

			var refColumnNames = new List<string>();
			foreach (var column in refColumns)
			{
				refColumnNames.Add(column.Name);
			}

			AddForeignKey(fkTable, refTable, fkColumnNames, refColumnNames);
		}

		/// <summary>
		/// Builds a checked, enabled key without cascades or replication options under a new object
		/// id from the metadata helper.
		/// </summary>
		private SqlForeignKey CreateForeignKeyForSplitTable(
			SqlTable fkTable, SqlTable refTable,
			IEnumerable<string> fkColumnNames, IEnumerable<string> refColumnNames, string name)
		{
			var foreignKey = new SqlForeignKey
			                 	{
			                 		WithNoCheck = false,
			                 		NotForReplication = false,
			                 		DeleteCascade = false,
			                 		UpdateCascade = false,
			                 		IsDisabled = false,
			                 		Id = MetadataHelper.NextObjectId,
			                 		Name = name,
			                 		Parent = fkTable,
			                 		RefTable = refTable
			                 	};

			// RefKeyId becomes one more than the largest value among the table's existing foreign
			// keys: keys with 1 and 3 give 4, and a table with no foreign keys gives 1.
			var index = 1;
			foreach (SqlForeignKey key in fkTable.ForeignKeys)
			{
				if (index <= key.RefKeyId)
				{
					index = key.RefKeyId + 1;
				}
			}

			foreignKey.RefKeyId = index;
			foreignKey.Formater = refTable.Formater;

			// Column positions start at 1 on each side, so the n-th foreign key column pairs with
			// the n-th referenced column.
			index = 0;
			foreach (var name1 in fkColumnNames)
			{
				index++;
				foreignKey.AddFKColumn(index, name1);
			}

			index = 0;
			foreach (var name2 in refColumnNames)
			{
				index++;
				foreignKey.AddRefColumn(index, name2);
			}

			return foreignKey;
		}

		/// <summary>
		/// Decides whether the data copy uses SELECT DISTINCT. Servers newer than Sql2000 always
		/// qualify, since GetComparableValue casts the types that cannot be compared; on Sql2000
		/// every non-computed split column must have a comparable type.
		/// </summary>
		private bool IsUniqueness()
		{
			if (MetadataHelper.ServerVersion > SelsaRen.Common.Formatting.Refactoring.Enums.ServerVersion.Sql2000)
			{
				return true;
			}

			foreach (var item in m_secondaryTableInfo.Columns)
			{
				if (!item.Column.IsComputed && !IsComparableType(item.Column.NativeTypeName))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// True when any split column, moved or copied, is an identity column;
		/// AddTransferDataScript then wraps its INSERT in IDENTITY_INSERT.
		/// </summary>
		private bool HasIdentity()
		{
			foreach (var item in m_secondaryTableInfo.Columns)
			{
				if (item.Column.IsIdentity)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the column expression used in the DISTINCT copy. Below Sql2005 the name is
		/// returned unchanged; otherwise text, ntext, xml and image columns are cast to a MAX type,
		/// so a text column Notes becomes CAST(Notes AS VARCHAR(MAX)).
		/// </summary>
		private string GetComparableValue(string nativeTypeName, string columnName)
		{
			if (MetadataHelper.ServerVersion < SelsaRen.Common.Formatting.Refactoring.Enums.ServerVersion.Sql2005)
			{
				return columnName;
			}

			if (MetadataHelper.EqualsString(nativeTypeName, @"text"))
			{
				return string.Format(CultureInfo.InvariantCulture, @"CAST({0} AS VARCHAR(MAX))", columnName);
			}
			if (MetadataHelper.EqualsString(nativeTypeName, @"ntext") || MetadataHelper.EqualsString(nativeTypeName, @"xml"))
			{
				return string.Format(CultureInfo.InvariantCulture, @"CAST({0} AS NVARCHAR(MAX))", columnName);
			}
			if (MetadataHelper.EqualsString(nativeTypeName, @"image"))
			{
				return string.Format(CultureInfo.InvariantCulture, @"CAST({0} AS VARBINARY(MAX))", columnName);
			}

			return columnName;
		}

		/// <summary>
		/// Copy or Move for a split column, matched by name through the metadata helper's
		/// comparison; None for a column that is not split.
		/// </summary>
		private SubObjectAction GetColumnAction(string columnName)
		{
			foreach (var secondaryTableColumn in m_secondaryTableInfo.Columns)
			{
				if (MetadataHelper.EqualsString(columnName, secondaryTableColumn.Column.Name))
				{
					return secondaryTableColumn.IsCopy
					       	? SubObjectAction.Copy
					       	: SubObjectAction.Move;
				}
			}

			return SubObjectAction.None;
		}

		/// <summary>
		/// Merges the actions of all columns a sub-object uses. Any unsplit column rules out Copy,
		/// and any moved column rules out staying untouched. Worked cases: all unsplit gives None,
		/// all copied gives Copy, copied plus moved gives Move, and unsplit plus moved gives Drop
		/// in either order.
		/// </summary>
		private SubObjectAction GetColumnGroupAction(IEnumerable<string> columnNames)
		{
			bool? isMovedColumns = null;
			bool? isCopyColumns = null;
			foreach (var columnName in columnNames)
			{
				switch (GetColumnAction(columnName))
				{
					case SubObjectAction.None:
						if (isMovedColumns == null)
						{
							isMovedColumns = true;
						}
						isCopyColumns = false;
						break;
					case SubObjectAction.Copy:
						if (isMovedColumns == null)
						{
							isMovedColumns = true;
						}
						if (isCopyColumns == null)
						{
							isCopyColumns = true;
						}
						break;
					case SubObjectAction.Move:
						isMovedColumns = false;
						if (isCopyColumns == null)
						{
							isCopyColumns = true;
						}
						break;
					case SubObjectAction.Drop:
						isMovedColumns = false;
						isCopyColumns = false;
						break;
				}
				
			}

			// With no columns at all, both flags stay null and the result is Drop, so a sub-object
			// whose dependency list comes back empty is removed from the new primary table.
			if (isMovedColumns != true)
			{
				return isCopyColumns != true
				       	? SubObjectAction.Drop
				       	: SubObjectAction.Move;
			}

			return isCopyColumns != true ? SubObjectAction.None : SubObjectAction.Copy;
		}

		/// <summary>
		/// Keeps only the names of moved columns, in input order; used to name the columns in drop
		/// warnings.
		/// </summary>
		private IEnumerable<string> GetMovedColumns(IEnumerable<string> columnNames)
		{
			var resultNames = new List<string>();

			foreach (var columnName in columnNames)
			{
				if (GetColumnAction(columnName) == SubObjectAction.Move)
				{
					resultNames.Add(columnName);
				}
			}

			return resultNames;
		}

		/// <summary>
		/// Gathers every column an index-like object depends on: key columns, the column of an XML
		/// index, included columns, and for filtered indexes and statistics the columns found in
		/// their scripted filter. A name may appear more than once, which does not change
		/// GetColumnGroupAction's result.
		/// </summary>
		private IEnumerable<string> GetIndexedConstraintColumnNames(ISqlIndexedConstraint index)
		{
			var res = new List<string>();

			foreach (IColumn column in index.Columns)
			{
				res.Add(column.Name);
			}

			var xmlIndex = index as Sql2005XmlIndex;
			if (xmlIndex != null)
			{
				res.Add(xmlIndex.ColumnName);
			}

			var sql2005Index = index as ISql2005IndexedConstraint;
			if (sql2005Index != null)
			{
				foreach (IColumn column in sql2005Index.IncludedColumns)
				{
					res.Add(column.Name);
				}
			}

			var sql2008Index = index as ISql2008IndexedConstraint;
			// The filter is only available as text, so the object's create script is parsed for
			// column references.
			if (sql2008Index != null && !string.IsNullOrEmpty(sql2008Index.FilterDefinition))
			{
				string script;
				((ISqlSubObject) sql2008Index).ScriptCreate(out script);
				foreach (var columnName in GetColumnDependenciesFromScript(script))
				{
					res.Add(columnName);
				}
			}

			var stat = index as Sql2008Statistics;
			if (stat != null && !string.IsNullOrEmpty(stat.FilterDefinition))
			{
				string script;
				stat.ScriptCreate(out script);
				foreach (var columnName in GetColumnDependenciesFromScript(script))
				{
					res.Add(columnName);
				}
			}

			return res;
		}

		/// <summary>
		/// The clone is renamed by appending the secondary table name: CK_Orders_Amount on table
		/// OrderNotes becomes CK_Orders_Amount_OrderNotes.
		/// </summary>
		private SqlCheckConstraint CloneCheckConstraint(SqlCheckConstraint checkConstraint)
		{
			var res = new SqlCheckConstraint();
			CloneSubObject(checkConstraint, res, m_secondaryTable);
			res.Name = string.Format(
				CultureInfo.InvariantCulture, @"{0}_{1}", checkConstraint.Name, m_secondaryTable.Name);
			// The key is rebuilt after the rename and level 2 of the extended properties is set
			// from the new name, so both refer to the final name.
			res.RebuildKey();
			FixSubObjectNameInExtendedProperties(res);

			return res;
		}

		private SqlDefaultConstraint CloneDefaultConstraint(SqlDefaultConstraint defaultConstraint)
		{
			var res = new SqlDefaultConstraint();
			CloneSubObject(defaultConstraint, res, m_secondaryTable);
			res.Name = string.Format(
				CultureInfo.InvariantCulture, @"{0}_{1}", defaultConstraint.Name, m_secondaryTable.Name);
			res.RebuildKey();
			FixSubObjectNameInExtendedProperties(res);

			return res;
		}

		/// <summary>
		/// The clone keeps its foreign key and referenced column names, but its referenced table is
		/// looked up again in the metadata helper's model and is null when no table of that name
		/// exists there.
		/// </summary>
		private SqlForeignKey CloneForeignKey(SqlForeignKey foreignKey)
		{
			var newFK = new SqlForeignKey();
			CloneSubObject(foreignKey, newFK, m_secondaryTable);
			newFK.RefTable = FindNewSqlObject(foreignKey.RefTable, SqlTypes.Table);
			newFK.Name = foreignKey.Name + @"_" + m_secondaryTable.Name;
			// The reference columns get the key's formatter, which CloneSubObject took from the
			// secondary table.
			foreach (SqlReferenceColumn column in newFK.FKColumns)
			{
				column.Formater = newFK.Formater;
			}
			foreach (SqlReferenceColumn column in newFK.RefColumns)
			{
				column.Formater = newFK.Formater;
			}
			FixSubObjectNameInExtendedProperties(newFK);
			return newFK;
		}

		private void CloneIndexedConstraint(SqlIndexedConstraint indexedConstraint, SqlIndexedConstraint res, Boolean copy)
		{
			// A copy stays beside the original on the primary table, so it takes the secondary table
			// name as the other cloned constraints do; a moved one keeps its name.
			if (copy)
			{
				res.Name = string.Format(
					CultureInfo.InvariantCulture, @"{0}_{1}", indexedConstraint.Name, m_secondaryTable.Name);
			}
			// Runs for copies and moves alike, so the key and the extended properties match the
			// name the object ends up with.
			res.RebuildKey();
			FixSubObjectNameInExtendedProperties(res);
		}

		private SqlIndex CloneIndex(SqlIndex index, Boolean copy)
		{
			// The new object is made by the helper for the secondary table, then filled from the
			// original's XML and named by CloneIndexedConstraint; the XML, XML index, unique and
			// statistics clones below follow the same three steps.
			var res = RefactorTextObjectHelper.CreateIndex(m_secondaryTable);
			CloneSubObject(index, res, m_secondaryTable);
			CloneIndexedConstraint(index, res, copy);
			return res;
		}

		private Sql2005XmlIndex CloneXmlIndex(Sql2005XmlIndex index, Boolean copy)
		{
			var res = RefactorTextObjectHelper.CreateXmlIndex(m_secondaryTable);
			CloneSubObject(index, res, m_secondaryTable);
			CloneIndexedConstraint(index, res, copy);
			return res;
		}

		private SqlUnique CloneUnique(SqlUnique unique, Boolean copy)
		{
			var res = RefactorTextObjectHelper.CreateUnique(m_secondaryTable);
			CloneSubObject(unique, res, m_secondaryTable);
			CloneIndexedConstraint(unique, res, copy);
			return res;
		}

		private SqlStatistics CloneStatisitcs(SqlStatistics statistics, Boolean copy)
		{
			var res = RefactorTextObjectHelper.CreateStatistics(m_secondaryTable);
			CloneSubObject(statistics, res, m_secondaryTable);
			CloneIndexedConstraint(statistics, res, copy);
			return res;
		}

		private SqlBoundDefault CloneBoundDefault(SqlBoundDefault boundDefault)
		{
			// Bound defaults and rules keep their names; only the parent changes.
			var res = new SqlBoundDefault();
			CloneSubObject(boundDefault, res, m_secondaryTable);

			return res;
		}

		private SqlBoundRule CloneBoundRule(SqlBoundRule boundRule)
		{
			var res = new SqlBoundRule();
			CloneSubObject(boundRule, res, m_secondaryTable);

			return res;
		}

		/// <summary>
		/// Handler for each object name the base class finds. It acts only when inserts may be
		/// split, the name sits in the target of an INSERT and the context is a table structure
		/// change; otherwise it returns false.
		/// </summary>
		private bool ProcessInsertStatement(RefactorTextObjectGlobalContext context,
			SelsaRen.Common.GrammarParser.Tokens.NonterminalToken statement, SelsaRen.Common.GrammarParser.Tokens.Token nameToken, SqlTypes objectType)
		{
			if (!m_allowProcessInsertStatement)
			{
				return false;
			}

			if (!IsValidTokenParent(nameToken))
			{
				return false;
			}

			if (!(context is ChangeTableStructureContext))
				return false;

			var findedInsertToken = nameToken.FindParent(InsertTargetSymbol);
			if (findedInsertToken == null)
				return false;

			var objName = ObjectName.GetObjectName(nameToken);
			var ownerName = context.ProcessedObjectName != null
			                	? context.ProcessedObjectName.SchemaName
			                	: null;
			// The storage returns data only for names something was stored for;
			// PrepareSelectScript stores it for the primary table, so without that call no INSERT
			// is rewritten.
			var values = updateDataScriptStorage.GetDataSourceScript(objName, ownerName);
			if (RefactorHelper.IsValidProcessObject(objName, MetadataHelper) && values != null)
			{
				var insertItem = nameToken.FindParent(InsertStatementSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
				if (insertItem != null)
				{
					var todo = ProcessInsertStatement(insertItem, context);
					return string.IsNullOrEmpty(todo) ||
						AddToDoToStatement(todo, todo, context, insertItem);
				}

				return false;
			}

			return false;
		}

		private string ProcessInsertStatement(
			SelsaRen.Common.GrammarParser.Tokens.NonterminalToken insertStatement, RefactorTextObjectGlobalContext context)
		{
			if (insertStatement.FindTokenNonRecursive(BulkSymbol) != null)
				return Message.TODO_INSERT_BULK;

			var queryToken =  insertStatement.FindTokenNonRecursive(InsertQuerySymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (queryToken == null)
				return Resource.TODOMODIFYMANUALLY;
				
			if (queryToken.FindTokenNonRecursive(OutputClauseSymbol) != null)
				return Message.TODO_INSERT_WITH_OUTPUT;

			if (queryToken.FindToken(new[] { ProcedureCallSymbol }, new[] { InsertSourceSymbol }, null) != null)
				return Message.TODO_INSERT_WITH_EXECUTE;

			// When the INSERT is wrapped in a statement node, that node is cloned and moved, so a
			// terminator can be placed between the two statements.
			var originalInsert = ((Token)insertStatement).FindParent(StatementSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken ?? insertStatement;

			// The clone becomes the secondary table's INSERT and the original keeps the primary
			// table's columns; qryOrg and qryNew point at the INSERT node inside each.
			var newInsert = ((SelsaRen.Common.GrammarParser.Tokens.Token)originalInsert).Clone() as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			var qryOrg = ((Token)originalInsert).Symbol.Index == StatementSymbol
			             	? originalInsert.FindToken(InsertStatementSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken
			             	: originalInsert;
			var qryNew = ((Token)newInsert).Symbol.Index == StatementSymbol
			             	? newInsert.FindToken(InsertStatementSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken
			             	: newInsert;
											

			if (!UpdateInsertStatementDestination(qryNew, m_secondaryTableInfo))
			{
				return Resource.TODOMODIFYMANUALLY;
			}

			var todo = UpdateInsertedValues(qryNew, m_secondaryTableColumns, context);
			if (!string.IsNullOrEmpty(todo))
			{
				return todo;
			}

			todo = UpdateInsertedValues(qryOrg, m_primaryTableColumns, context);
			if (!string.IsNullOrEmpty(todo))
			{
				return todo;
			}

			SelsaRen.Common.GrammarParser.Tokens.NonterminalToken queryTerminated = null;
			// A detached statement has no parent, so nothing is inserted and the tokens are only
			// registered as generated.
			if (((SelsaRen.Common.GrammarParser.Tokens.Token)originalInsert).Parent != null)
			{
				((SelsaRen.Common.GrammarParser.Tokens.Token)originalInsert).Parent.InsertToken(originalInsert, newInsert, false);
				// Statement-level inserts also get a semicolon terminator placed next to the
				// original, so the two statements stay separate.
				if (((Token)originalInsert).Symbol.Index == StatementSymbol)
				{
					queryTerminated = GenerateQueryTerminator();
					((SelsaRen.Common.GrammarParser.Tokens.Token)originalInsert).Parent.InsertToken(originalInsert, queryTerminated, false);
				}
			}

			AddGeneratedToken(newInsert);
			if (queryTerminated != null) AddGeneratedToken(queryTerminated);
			AddGeneratedToken(originalInsert);

			return string.Empty;
		}

		/// <summary>
		/// Builds a query terminator node holding a single semicolon terminal with an empty
		/// location and no garbage.
		/// </summary>
		private SelsaRen.Common.GrammarParser.Tokens.NonterminalToken GenerateQueryTerminator()
		{
			var token = new SelsaRen.Common.GrammarParser.Tokens.TerminalToken(GrammarLoader.Grammar.GetSymbolTable()[SemicolonSymbol],
			                                                  ";",
			                                                  new Location(),
			                                                  new SelsaRen.Common.GrammarParser.Garbages.GarbageContainer());
			var tokens = new SimpleArray<SelsaRen.Common.GrammarParser.Tokens.Token>(1);
			tokens.Add(token);
			var parentToken = new SelsaRen.Common.GrammarParser.Tokens.NonterminalToken(
				GrammarLoader.Grammar.GetSymbolTable()[QueryTerminatorSymbol], tokens, false);

			return parentToken;
		}

		/// <summary>
		/// Cuts an INSERT down to the given target columns. The same list of removed positions is
		/// applied to the column list, to every VALUES row and to SELECT lists, which keeps columns
		/// and values aligned.
		/// </summary>
		private string UpdateInsertedValues(
			SelsaRen.Common.GrammarParser.Tokens.NonterminalToken statement, IEnumerable<string> newColumns,
			RefactorTextObjectGlobalContext context)
		{
			var queryToken = statement.FindTokenNonRecursive(InsertQuerySymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (queryToken == null)
				return Resource.TODOMODIFYMANUALLY;

			// Column lists can nest, and the loop keeps the innermost one, which holds the column
			// names.
			var columns = queryToken.FindTokenNonRecursive(InsertColumnListSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;

			//find the last columnList
			for (var columnList = queryToken.FindTokenNonRecursive(InsertColumnListSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken; columnList != null; columnList = columnList.FindTokenNonRecursive(InsertColumnListSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken)
			{
				columns = columnList;
			}

			// Without a column list, the values follow the primary table's own column order with
			// identity and computed columns left out, because those cannot be inserted.
			var curColumns = new List<string>();
			SelsaRen.Common.GrammarParser.Tokens.NonterminalToken values;
			if (columns != null && !columns.Empty)
			{
				var foundedColumns = columns.FindTokens(
					new[] {ObjectNameSymbol}, new[] {NameListSymbol}, ObjectNameSymbol);
				foreach (var foundedColumn in foundedColumns)
				{
					curColumns.Add(ObjectName.GetObjectName(foundedColumn).Name);
				}
			}
			else
			{
				foreach (SqlColumn c in m_primaryTable.Columns)
				{
					if (!c.IsIdentity && !c.IsComputed)
					{
						curColumns.Add(c.Name);
					}
				}
			}

			// Example: columns (Id, Name, Photo) with target columns (Id, Photo) give the removed
			// position 1, so the column list becomes (Id, Photo) and VALUES (1, 'a', 0x01) becomes
			// (1, 0x01).
			var deletedColumn = new List<int>();
			for (var i = 0; i < curColumns.Count; i++)
			{
				var foundColumn = false;
				foreach (var newColumn in newColumns)
				{
					if (MetadataHelper.EqualsString(newColumn, curColumns[i]))
					{
						foundColumn = true;
						break;
					}
				}

				if (!foundColumn)
				{
					deletedColumn.Add(i);
				}
			}
			// Positions are removed from the highest down.
			deletedColumn.Reverse();

			// With no explicit column list only the values are cut; no list is added.
			if (columns != null && !columns.Empty)
			{
				var listItems = columns.FindTokens(
					new[] {ObjectNameSymbol}, new[] {NameListSymbol}, ObjectNameSymbol);
				DeleteTokens(deletedColumn, listItems);
			}

			values = queryToken.FindTokenNonRecursive(InsertSourceSymbol) as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken;
			if (values != null)
			{
				for (var i = 0; i < values.Tokens.Length;	i++)
				{
					switch (values.Tokens[i].Symbol.Index)
					{
						case ValuesClauseSymbol:
							// Every row of a multi-row VALUES clause loses the same positions, and
							// a VALUES source always counts as done.
							var valuesItems = values.Tokens[i].AsNonterminal.FindTokens(new[] {InsertValueRowSymbol});
							foreach (var valuesItem in valuesItems)
							{
								var literals = (valuesItem as SelsaRen.Common.GrammarParser.Tokens.NonterminalToken).FindTokens(new[] { DefaultSymbol, ExpressionSymbol }, new[] { InsertValueListSymbol }, null);
								DeleteTokens(deletedColumn, literals);
							}
							return string.Empty;
						case SelectStatementSymbol:
							// A SELECT source succeeds only when every innermost select list could
							// be cut; otherwise the statement needs manual work.
							return (ProcessSelectStatement(values.Tokens[i].AsNonterminal, deletedColumn, context))
							       	? string.Empty
							       	: Resource.TODOMODIFYMANUALLY;
						case DefaultSymbol:
							return Message.TODO_INSERT_DEFAULT_VALUES;
						case ProcedureCallSymbol:
							return Message.TODO_INSERT_WITH_EXECUTE;
					}
				}
			}

			// A source that is none of the handled kinds, or a missing source, needs manual work.
			return Resource.TODOMODIFYMANUALLY;
		}

		/// <summary>
		/// Called for process Select statement
		/// </summary>
		private bool ProcessSelectStatement(
			SelsaRen.Common.GrammarParser.Tokens.NonterminalToken inSelectStatement, IEnumerable<int> deletedIndexes, RefactorTextObjectGlobalContext context)
		{
			// Wildcards are expanded on the whole enclosing statement first, so SELECT * lists
			// show one item per column before items are removed by position.
			var topSelectToken = GetTopSelectStatement(inSelectStatement);
			var contextTrigger = context.ProcessedObject as SqlTrigger;
			// Inside a trigger, the inserted and deleted pseudo-tables are given the columns of
			// the trigger's table for the wildcard expansion.
			var deleteInsertedTable = contextTrigger != null ? contextTrigger.Parent : null;
			ExpandWildcards(topSelectToken, deleteInsertedTable);
			// The given SELECT is added to the nested SELECT statements found under it, so each
			// part of a set query is handled.
			var selectStatements = inSelectStatement.FindTokens(
				new[] {SelectStatementSymbol}, new[] {NestedSelectSymbol, SelectStatementSymbol}, null);
			selectStatements.Add(inSelectStatement);
			foreach (SelsaRen.Common.GrammarParser.Tokens.NonterminalToken selectStatement in selectStatements)
			{
				// Only SELECTs without a nested select are cut; the first one that cannot be cut
				// stops processing and returns false.
				if (selectStatement.FindToken(NestedSelectSymbol) == null &&
					!ProcessSelectList(selectStatement, deletedIndexes))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Runs the wildcard expansion with a fresh context on the metadata helper's model; when a
		/// data source is given, it is registered under the aliases inserted and deleted.
		/// </summary>
		private void ExpandWildcards(SelsaRen.Common.GrammarParser.Tokens.NonterminalToken statement, SqlObject insertedDeletedDs)
		{
			var refactor = new ExpandWildcardsInSelect(Logger);
			var refContext = new GlobalRefactorContext();
			var context = new RefactorContext { MetadataHelper = MetadataHelper };
			if (insertedDeletedDs != null)
			{
				var dataSource = new SelsaRen.Common.Refactoring.Helpers.DataSource(ObjectName.GetObjectName(insertedDeletedDs), MetadataHelper);
				dataSource.AddAlias("inserted");
				dataSource.AddAlias("deleted");
				RefactorHelper.AddDataSource(dataSource, refContext, context);
			}

			refactor.RunFormat(statement, context, refContext);
		}

		/// <summary>
		/// Builds a query that joins the primary table (alias main_source) to the secondary table
		/// (alias source) on the copied columns and returns every original column, and stores it as
		/// the primary table's source script.
		/// </summary>
		internal void PrepareSelectScript()
		{
			var columns = new StringBuilder();

			foreach ( IColumn column in m_primaryTable.Columns )
			{
				// Moved columns are read from source, the secondary table, and every other column
				// from main_source, whatever the flag's name suggests.
				var addFromPrimary = false;
				foreach (SplitColumnItem secondaryColumn in m_secondaryTableInfo.Columns)
				{
					if (!secondaryColumn.IsCopy)
					{
						if (MetadataHelper.EqualsString(column.Name, secondaryColumn.Column.Name))
						{
							addFromPrimary = true;
							break;
						}
					}
				}
				
				var columnPrefix = string.Format(
					CultureInfo.InvariantCulture, @"{0}.{1}", addFromPrimary ? @"source" : @"main_source",
					column.Name.EscapeStringIfNeed());

				if (columns.Length > 0)
				{
					columns.Append(@", ");
				}
				columns.Append(columnPrefix);
			}

			// Copied columns are joined by equality and chained with AND: with copied Id and Code
			// this gives " source.Id = main_source.Id AND source.Code = main_source.Code". With no
			// copied columns the ON clause is empty.
			var equalControl = string.Empty;
			foreach (var item in m_secondaryTableInfo.Columns)
			{
				if (item.IsCopy)
				{
					if (equalControl.Length > 0)
					{
						equalControl = string.Format(
							CultureInfo.InvariantCulture, @"{0} {1}", equalControl, @"AND");
					}
					equalControl = string.Format(
						CultureInfo.InvariantCulture, @"{0} {1}.{2} = {3}.{4}", equalControl,
						@"source", item.Column.Name.EscapeStringIfNeed(), @"main_source", item.Column.Name.EscapeStringIfNeed());
				}
			}

			// The primary table's own name is used as the alias of the outer query, so the result
			// can stand in for the table.
			var primaryKeyName = m_primaryTable.Name.EscapeStringIfNeed();

			var joinQuery = string.Empty;
			// A join type other than these three leaves the word empty and the query reads plain
			// JOIN.
			switch (m_secondaryTableInfo.JoinType)
			{
				case JoinType.Inner:
					joinQuery = @"INNER";
					break;
				case JoinType.Left:
					joinQuery = @"LEFT OUTER";
					break;
				case JoinType.Right:
					joinQuery = @"RIGHT OUTER";
					break;
			}

			// Example: columns Id, Total and Notes, Notes moved, Id copied, inner join: SELECT *
			// FROM (SELECT main_source.Id, main_source.Total, source.Notes FROM <primary> AS
			// main_source INNER JOIN <secondary> AS source ON source.Id = main_source.Id) AS
			// <primary name>.
			var script =
				string.Format(
					CultureInfo.InvariantCulture, @"SELECT * FROM (SELECT {0} FROM {1} AS {4} {7} JOIN {3} AS {5} ON {2}) AS {6} ",
					columns, m_primaryTable.QualifiedName, equalControl, m_secondaryTableName, @"main_source", @"source", primaryKeyName,
					joinQuery);

			// Parse errors are reported one by one and nothing is stored, which also stops later
			// INSERT splitting for this table.
			Parser.Run(script, Tokenizer.DataSource.String);
			if (Parser.Errors.Count > 0)
			{
				foreach (var error in Parser.Errors)
				{
					InternalProcessError(error.Message);
				}

				return;
			}

			// The expression under the first query expression of the parsed text is what is
			// stored.
			var selectQuery = Parser.RootToken.FindToken(
				new[] {QueryExpressionSymbol}, null, QueryExpressionSymbol).AsNonterminal
				.FindTokenNonRecursive(ExpressionSymbol);
			if (selectQuery != null)
			{
				updateDataScriptStorage.Add(m_primaryTable, null, selectQuery.AsNonterminal);
			}
		}

		/// <summary>
		/// Drops triggers of the new primary table that use a column the table no longer has, based
		/// on PrimaryTableColumns, and warns about each.
		/// </summary>
		internal void ProcessDmlTrigges()
		{
			if (m_newPrimaryTable != null)
			{
				// Triggers are collected first and removed afterwards, so the Triggers collection
				// is not changed while it is enumerated.
				var deletedDmlTriggers = new List<SqlObject>();
				foreach (SqlTrigger trigger in m_newPrimaryTable.Triggers)
				{
					foreach (var columnName in GetColumnDependencyOfDmlTrigger(trigger))
					{
						var existsColumn = false;
						foreach (var primaryTableColumn in m_primaryTableColumns)
						{
							if (MetadataHelper.EqualsString(primaryTableColumn, columnName))
							{
								existsColumn = true;
								break;
							}
						}
						if (!existsColumn)
						{
							deletedDmlTriggers.Add(trigger);
							break;
						}
					}
				}

				foreach (SqlTrigger trigger in deletedDmlTriggers)
				{
					// The original trigger is fetched by id from the source scripting model before
					// the trigger is removed from the new table and from the scripting
					// collections.
					DroppedObjects.Add(m_sourceScripting.GetTopObjectById(trigger.Id));
					AddWarning(Message.WARNING_TRIGGER_WILL_BE_DROPPED, trigger, trigger.QualifiedName, trigger.ParentQualifiedName);
					m_newPrimaryTable.Triggers.Remove(trigger.Id);
					MetadataHelper.Scripting.RemoveObjFromCollections(trigger);
				}
			}
		}

		/// <summary>
		/// Column dependencies of the computed columns of the given table
		/// </summary>
		internal Dictionary<string, List<string>> GetColumnDependecyOfComputedColumn(SqlTable table)
		{
			string script;
			table.ScriptCreate(out script);
			// Parser is shared by these dependency methods, and each Run replaces RootToken, so
			// the tree is processed before any other parse. An empty dictionary is returned when
			// nothing could be parsed.
			Parser.Run(script, Tokenizer.DataSource.String);
			if (Parser.RootToken == null)
			{
				return new Dictionary<string, List<string>>();
			}

			var refactorList = new RefactorEntryList();
			refactorList.Add(new RefactorEntry(ComputedColumnSymbol, new ColumnDependencyOfComputedColumnsRefactor(Logger)));

			var refactorContext = new RefactorContext { MetadataHelper = MetadataHelper };
			var dependenciesContext = new ComputedColumnsDependenciesContext(this, table);
			InternalProcessTextObject(Parser.RootToken, refactorList, refactorContext, dependenciesContext);

			return dependenciesContext.ColumnsDependencies;
		}

		/// <summary>
		/// Columns the given DML trigger depends on
		/// </summary>
		internal List<string> GetColumnDependencyOfDmlTrigger(SqlTrigger triger)
		{
			string script;
			triger.ScriptCreate(out script);
			Parser.Run(script, Tokenizer.DataSource.String);
			if (Parser.RootToken == null)
			{
				return new List<string>();
			}

			var refactorList = new RefactorEntryList();
			// One dependency refactor is registered for every kind of statement, so column uses
			// are collected from SELECT, DELETE, UPDATE, MERGE and INSERT statements alike.
			var selectDependencies = new SelectStatementDependenciesRefactor(Logger);
			refactorList.Add(new RefactorEntry(SelectStatementSymbol, selectDependencies));
			refactorList.Add(new RefactorEntry(StatementSymbol, selectDependencies));
			refactorList.Add(new RefactorEntry(DeleteStatementSymbol, selectDependencies));
			refactorList.Add(new RefactorEntry(UpdateStatementSymbol, selectDependencies));
			refactorList.Add(new RefactorEntry(MergeStatementSymbol, selectDependencies));
			refactorList.Add(new RefactorEntry(InsertStatementSymbol, selectDependencies));

			// The trigger's wildcards are expanded so that SELECT * adds its columns as
			// dependencies.
			var expandWildcards = new ExpandWildcardsInTrigger(Logger);
			refactorList.Add(new RefactorEntry(CreateTriggerSymbol, expandWildcards));

			var refactorContext = new RefactorContext { MetadataHelper = MetadataHelper };
			var dependenciesContext = new DmlTriggerColumnDependenciesContext(this, triger);
			InternalProcessTextObject(Parser.RootToken, refactorList, refactorContext, dependenciesContext);

			return dependenciesContext.ColumnsDependencies;
		}

		/// <summary>
		/// Columns the given check constraint depends on
		/// </summary>
		internal List<string> GetColumnDependencyOfCheckConstraint(ISqlSubObject obj)
		{
			string script;
			obj.ScriptCreate(out script);
			Parser.Run(script, Tokenizer.DataSource.String);
			if (Parser.RootToken == null)
			{
				return new List<string>();
			}

			var refactorList = new RefactorEntryList();
			// The refactor is registered only for check constraints; the context is built for the
			// object's parent table.
			if (obj is SqlCheckConstraint)
			{
				refactorList.Add(new RefactorEntry(CheckConstraintSymbol, new CheckConstraintColumnDependenciesRefactor(Logger)));
			}

			var refactorContext = new RefactorContext { MetadataHelper = MetadataHelper };
			var dependenciesContext = new DmlTriggerColumnDependenciesContext(this, obj.Parent as SqlObject);
			InternalProcessTextObject(Parser.RootToken, refactorList, refactorContext, dependenciesContext);

			return dependenciesContext.ColumnsDependencies;
		}

		/// <summary>
		/// Whether values of the given type can be compared
		/// </summary>
		internal bool IsComparableType(string nativeTypeName)
		{
			// xml, text, ntext and image values cannot be compared directly, so DISTINCT on them
			// needs the casts in GetComparableValue.
			return !MetadataHelper.EqualsString(nativeTypeName, @"xml") &&
			       !MetadataHelper.EqualsString(nativeTypeName, @"text") &&
			       !MetadataHelper.EqualsString(nativeTypeName, @"ntext") &&
			       !MetadataHelper.EqualsString(nativeTypeName, @"image");
		}

		/// <summary>
		/// Builds the secondary table in memory from the primary table and the split definition,
		/// sorts each sub-object into copy, move or drop, and queues the create scripts. It must
		/// run before CreateForeignKey, AddTransferDataScript and any read of SecondaryTable.
		/// </summary>
		internal void CreateSecondaryTable()
		{
			// The table is created by the helper from the primary table, then named from the split
			// definition, with owner and formatter from the primary table and, on schema-aware
			// tables, the chosen schema.
			m_secondaryTable = RefactorTextObjectHelper.CreateTable(m_primaryTable);
			SecondaryTable.Formater = m_primaryTable.Formater;
			SecondaryTable.Name = m_secondaryTableInfo.TableName;
			SecondaryTable.Owner = m_primaryTable.Owner;

			var secondaryTable2005 = SecondaryTable as Sql2005Table;
			if (secondaryTable2005 != null)
			{
				secondaryTable2005.SchemaName = m_secondaryTableInfo.SchemaName;
				secondaryTable2005.Schema = MetadataHelper.FindObject(
					new ObjectName(m_secondaryTableInfo.SchemaName), SqlTypes.Schema).Obj as ISql2005Schema;
			}

			SecondaryTable.RebuildKey();
			// The key is rebuilt after naming, and the table gets a new object id from the
			// metadata helper.
			SecondaryTable.Id = MetadataHelper.NextObjectId;

			// Column ids are renumbered from 1 in split order, so the third split column gets id 3
			// whatever its id on the primary table.
			var columnId = 0;
			foreach (SplitColumnItem item in m_secondaryTableInfo.Columns)
			{
				var newColumn = item.Column;
				// Items without a column are skipped and take no id.
				if (newColumn == null)
				{
					continue;
				}

				newColumn = CloneColumn(newColumn, m_primaryTable, SecondaryTable);
				// An identity column takes the primary table's seed and increment.
				if (newColumn.IsIdentity)
				{
					m_secondaryTable.IdentIncr = m_primaryTable.IdentIncr;
					m_secondaryTable.IdentSeed = m_primaryTable.IdentSeed;
				}

				columnId++;
				newColumn.ColumnId = columnId;
				// Copied columns become the secondary table's primary key, so they are made
				// non-nullable and stored rather than computed.
				if (item.IsCopy)
				{
					newColumn.IsNullable = false;
					newColumn.IsComputed = false;
				}
				SecondaryTable.AddColumn(newColumn);

				// Column extended properties are cloned onto the table and kept only when
				// ChangeParentObjectOfExtendedProperty accepts them.
				foreach (SqlExProperty exProperty in newColumn.ExProperties)
				{
					var newExProperty = new SqlExProperty();
					CloneSubObject(exProperty, newExProperty, m_secondaryTable);
					if (ChangeParentObjectOfExtendedProperty(newExProperty, m_secondaryTable))
					{
						m_secondaryTable.AddExtendedProperty(newExProperty);
					}
				}

				if (item.IsCopy)
				{
					m_foreignColumnsOfSecondaryTable.Add(newColumn);
					m_foreignColumnsOfPrimaryTable.Add(item.Column);
				}
			}

			// Only table-level properties, those with no level 2 type, are cloned; column and
			// sub-object properties are skipped here.
			foreach (SqlExProperty exProperty in m_primaryTable.ExProperties)
			{
				if (!string.IsNullOrEmpty(exProperty.Level2Type as string))
				{
					continue;
				}

				var newExProperty = new SqlExProperty();
				CloneSubObject(exProperty, newExProperty, m_secondaryTable);
				if (ChangeParentObjectOfExtendedProperty(newExProperty, m_secondaryTable))
				{
					m_secondaryTable.AddExtendedProperty(newExProperty);
				}
			}

			// Partition settings are copied only when both tables are schema-aware tables.
			var primaryTable2005 = m_primaryTable as Sql2005Table;
			if (primaryTable2005 != null && secondaryTable2005 != null)
			{
				secondaryTable2005.PartitionColumn = primaryTable2005.PartitionColumn;
				secondaryTable2005.PartitionScheme = primaryTable2005.PartitionScheme;
			}

			// Each permission is cloned and kept only when it covers the whole table or at least
			// one column that exists on the secondary table.
			foreach (SqlPermission permission in m_primaryTable.Permissions)
			{
				var newPermission = RefactorTextObjectHelper.CreatePermission(m_secondaryTable);
				CloneSubObject(permission, newPermission, m_secondaryTable);
				if (ChangeParentOfPermission(permission, m_primaryTable, newPermission, m_secondaryTable))
				{
					m_secondaryTable.Permissions.Add(newPermission.CollectionKey, newPermission);
				}
			}

			// Column-level checks, those with a column name, are skipped; table-level checks
			// follow the group action of the columns their expression uses.
			foreach (SqlCheckConstraint check in m_primaryTable.Checks)
			{
				if (!string.IsNullOrEmpty(check.ColumnName))
				{
					continue;
				}

				var dependencies = GetColumnDependencyOfCheckConstraint(check);
				var action = GetColumnGroupAction(dependencies);
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddCheck(CloneCheckConstraint(check));
				}

				// For Drop, one warning is raised per moved column the check uses, naming the
				// check, the table and that column.
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(check);
					foreach (var movedColumn in GetMovedColumns(dependencies))
					{
						var checkName = StringHelper.QuoteString(check.Name, StringHelper.QuoteType.SquareBracket);
						var columnName = StringHelper.QuoteString(movedColumn, StringHelper.QuoteType.SquareBracket);
						if (action == SubObjectAction.Drop)
						{
							AddWarning(Message.WARNING_DROP_CHECK_CONSTRAINT, m_primaryTable, checkName, check.Parent.QualifiedName, columnName);
						}
					}
				}
			}

			// Only defaults bound to a column are handled, and each follows that single column's
			// action.
			foreach (SqlDefaultConstraint defaultConstraint in m_primaryTable.Defaults)
			{
				if (string.IsNullOrEmpty(defaultConstraint.ColumnName))
				{
					continue;
				}

				var action = GetColumnAction(defaultConstraint.ColumnName);
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddDefault(CloneDefaultConstraint(defaultConstraint));
				}
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(defaultConstraint);
				}
				if (action == SubObjectAction.Drop)
				{
					var defaultName = StringHelper.QuoteString(defaultConstraint.Name, StringHelper.QuoteType.SquareBracket);
					AddWarning(Message.WARNING_DROP_DEFAULT_CONSTRAINT, m_primaryTable, defaultName, defaultConstraint.Parent.QualifiedName, defaultConstraint.ColumnName);
				}
			}

			// The primary key is named PK_ plus the table name and is clustered and unique. Its
			// columns are the copied columns in split order, with key positions from 0 and Rows
			// set to their count.
			var primaryKey = RefactorTextObjectHelper.CreatePrimaryKey(SecondaryTable);
			primaryKey.Id = 1;
			primaryKey.Name = string.Format(CultureInfo.InvariantCulture, @"PK_{0}", SecondaryTable.Name);
			primaryKey.Formater = SecondaryTable.Formater;
			primaryKey.Parent = SecondaryTable;
			primaryKey.IsClustered = true;
			primaryKey.IsUnique = true;

			var keyNo = 0;
			foreach (var keyColumn in m_foreignColumnsOfSecondaryTable)
			{
				var indexColumn = RefactorTextObjectHelper.CreateIndexColumn(m_secondaryTable);
				indexColumn.ColumnId = keyColumn.ColumnId;
				indexColumn.KeyNo = (short)keyNo;
				indexColumn.Name = keyColumn.Name;
				indexColumn.Formater = primaryKey.Formater;
				indexColumn.IsDescending = false;
				primaryKey.AddColumn(indexColumn);
				keyNo++;
			}
			primaryKey.Rows = keyNo;
			SecondaryTable.AddPrimaryKey(primaryKey);

			// Filegroup settings for data and image storage are taken from the primary table.
			m_secondaryTable.FileGroup = m_primaryTable.FileGroup;
			m_secondaryTable.FileGroupId = m_primaryTable.FileGroupId;
			m_secondaryTable.FileGroupImage = m_primaryTable.FileGroupImage;
			m_secondaryTable.FileGroupImageId = m_primaryTable.FileGroupImageId;
			m_secondaryTable.FileGroupImageName = m_primaryTable.FileGroupImageName;
			m_secondaryTable.FileGroupName = m_primaryTable.FileGroupName;

			// Foreign keys follow the group action of their own columns; a dropped one gets a
			// warning on the new primary table.
			foreach (SqlForeignKey foreignKey in m_primaryTable.ForeignKeys)
			{
				var action = GetColumnGroupAction(GetSqlReferenceColumnNames(foreignKey.FKColumns));
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddForeignKey(CloneForeignKey(foreignKey));
				}
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(foreignKey);
				}
				if (action == SubObjectAction.Drop)
				{
					var foreignKeyName = StringHelper.QuoteString(foreignKey.Name, StringHelper.QuoteType.SquareBracket);
					AddWarning(Message.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, @"foreign key", foreignKeyName);
				}
			}

			// Indexes, XML indexes, unique constraints and statistics follow the group action of
			// every column they use, including included and filter columns; copies get the
			// secondary table name appended.
			foreach (SqlIndex index in m_primaryTable.Indexes)
			{
				var action = GetColumnGroupAction(GetIndexedConstraintColumnNames(index));
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddIndex(CloneIndex(index, action == SubObjectAction.Copy));
				}
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(index);
				}
				if (action == SubObjectAction.Drop)
				{
					var indexName = StringHelper.QuoteString(index.Name, StringHelper.QuoteType.SquareBracket);
					AddWarning(Message.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, @"index", indexName);
				}
			}

			// XML indexes are handled only when both tables are schema-aware tables.
			if (primaryTable2005 != null && secondaryTable2005 != null)
			{
				foreach (Sql2005XmlIndex xmlIndex in primaryTable2005.XmlIndexes)
				{
					var action = GetColumnGroupAction(GetIndexedConstraintColumnNames(xmlIndex));
					if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
					{
						secondaryTable2005.AddXmlIndex(CloneXmlIndex(xmlIndex, action == SubObjectAction.Copy));
					}
					if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
					{
						m_newPrimaryTable.RemoveSubObject(xmlIndex);
					}
					if (action == SubObjectAction.Drop)
					{
						var xmlIndexName = StringHelper.QuoteString(xmlIndex.Name, StringHelper.QuoteType.SquareBracket);
						AddWarning(Message.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, @"xml index", xmlIndexName);
					}
				}
			}

			foreach (SqlUnique unique in m_primaryTable.Uniques)
			{
				var action = GetColumnGroupAction(GetIndexedConstraintColumnNames(unique));
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddUnique(CloneUnique(unique, action == SubObjectAction.Copy));
				}
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(unique);
				}
				if (action == SubObjectAction.Drop)
				{
					var uniqueName = StringHelper.QuoteString(unique.Name, StringHelper.QuoteType.SquareBracket);
					AddWarning(Message.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, @"unique constraint", uniqueName);
				}
			}

			foreach (SqlStatistics statistics in m_primaryTable.Statistics)
			{
				var action = GetColumnGroupAction(GetIndexedConstraintColumnNames(statistics));
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddStatistics(CloneStatisitcs(statistics, action == SubObjectAction.Copy));
				}
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(statistics);
				}
				if (action == SubObjectAction.Drop)
				{
					var statisticsName = StringHelper.QuoteString(statistics.Name, StringHelper.QuoteType.SquareBracket);
					AddWarning(Message.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, @"statistics", statisticsName);
				}
			}

			// Bound defaults and rules follow the action of their single column.
			foreach (SqlBoundDefault boundDefault in m_primaryTable.BoundDefaults)
			{
				var action = GetColumnAction(boundDefault.ColumnName);
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddBoundDefault(CloneBoundDefault(boundDefault));
				}
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(boundDefault);
				}
				if (action == SubObjectAction.Drop)
				{
					var boundDefaultName = StringHelper.QuoteString(boundDefault.Name, StringHelper.QuoteType.SquareBracket);
					AddWarning(Message.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, @"bound default", boundDefaultName);
				}
			}

			foreach (SqlBoundRule boundRule in m_primaryTable.BoundRules)
			{
				var action = GetColumnAction(boundRule.ColumnName);
				if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
				{
					m_secondaryTable.AddBoundRule(CloneBoundRule(boundRule));
				}
				if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
				{
					m_newPrimaryTable.RemoveSubObject(boundRule);
				}
				if (action == SubObjectAction.Drop)
				{
					var boundRuleName = StringHelper.QuoteString(boundRule.Name, StringHelper.QuoteType.SquareBracket);
					AddWarning(Message.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, @"bound rule", boundRuleName);
				}
			}

			// The table body is queued first because every following script adds to the table.
			var tableSummary = new Summary(
				m_secondaryTable.Formater.GetSummaryForObject(ScriptActionType.Create, m_secondaryTable), ScriptActionType.Create, m_secondaryTable);
			var tableScript = m_secondaryTable.ScriptTableBody();
			m_dataManipulationItemsToStart.Add(new ScriptItem(tableScript, tableSummary));

			foreach (SqlSubObject subObject in m_secondaryTable.PrimaryKeys)
			{
				// Primary key scripts are queued only when the source scripting server version is
				// below 120.
				if (m_sourceScripting.Description.ServerVersion < 120)
				{
					AddDataItemForSubObject(subObject, ScriptActionType.Add);
				}
			}

			foreach (SqlSubObject subObject in m_secondaryTable.Checks)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Add);
			}

			foreach (SqlSubObject subObject in m_secondaryTable.Defaults)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Add);
			}

			// Unique constraints get their own scripts only when the formatter's script
			// compatibility is below 90.
			if ((int)m_secondaryTable.Formater.Options.ScriptCompatibility < 90)
			{
				foreach (SqlSubObject subObject in m_secondaryTable.Uniques)
				{
					AddDataItemForSubObject(subObject, ScriptActionType.Add);
				}
			}

			foreach (SqlSubObject subObject in m_secondaryTable.Indexes)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Create);
			}

			if (secondaryTable2005 != null)
			{
				foreach (SqlSubObject subObject in secondaryTable2005.XmlIndexes)
				{
					AddDataItemForSubObject(subObject, ScriptActionType.Create);
				}
			}

			foreach (SqlSubObject subObject in m_secondaryTable.Statistics)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Create);
			}

			foreach (SqlSubObject subObject in m_secondaryTable.BoundDefaults)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Bind);
			}

			foreach (SqlSubObject subObject in m_secondaryTable.BoundRules)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Bind);
			}

			// Foreign keys are queued after the indexes, and permissions and extended properties
			// come last.
			foreach (SqlSubObject subObject in m_secondaryTable.ForeignKeys)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Create);
			}

			foreach (SqlSubObject subObject in m_secondaryTable.Permissions)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Add);
			}

			foreach (SqlSubObject subObject in m_secondaryTable.ExProperties)
			{
				AddDataItemForSubObject(subObject, ScriptActionType.Create);
			}
		}

		/// <summary>
		/// Queues an INSERT ... SELECT that copies the split columns from the primary table into
		/// the secondary table; it must run after CreateSecondaryTable, whose table names it uses.
		/// </summary>
		internal void AddTransferDataScript()
		{
			var destinationColumns = new StringBuilder();
			// DISTINCT collapses duplicate values of the copied columns, which form the new
			// table's primary key.
			var sourceColumns = new StringBuilder(IsUniqueness() ? @"DISTINCT " : string.Empty);

			foreach (var item in m_secondaryTableInfo.Columns)
			{
				// Computed columns are left out of both lists; if no other column remains, nothing
				// is queued.
				if (!item.Column.IsComputed)
				{
					if (destinationColumns.Length > 0)
					{
						destinationColumns.Append(@", ");
						sourceColumns.Append(@", ");
					}

					var columnName = item.Column.Name.EscapeStringIfNeed();
					destinationColumns.Append(columnName);
					sourceColumns.Append(GetComparableValue(item.Column.NativeTypeName, columnName));
				}
			}

			if (destinationColumns.Length == 0)
			{
				return;
			}

			var summary = new Summary(
				string.Format(CultureInfo.InvariantCulture, Message.SUMMARY_COPY_DATA_FROM_TO, m_primaryTable.QualifiedName, m_secondaryTable.QualifiedName), ScriptActionType.Create, m_secondaryTable);

			// Example: split columns Id and Notes (text) on Sql2005 or later give INSERT INTO
			// <secondary>(Id, Notes), then SELECT DISTINCT Id, CAST(Notes AS VARCHAR(MAX)), then
			// FROM <primary>, on separate lines.
			var script = string.Format(
				CultureInfo.InvariantCulture, @"INSERT INTO {2}({4}){0}SELECT {3}{0}FROM {1}", Environment.NewLine,
				m_primaryTable.QualifiedName, m_secondaryTable.QualifiedName,
				sourceColumns, destinationColumns);

			// Any identity split column needs IDENTITY_INSERT switched on around the INSERT so the
			// original values can be written.
			if (HasIdentity())
			{
				script = string.Format(
					CultureInfo.InvariantCulture, @"SET IDENTITY_INSERT {1} ON{0}{2}{0}SET IDENTITY_INSERT {1} OFF",
					Environment.NewLine, m_secondaryTable.QualifiedName, script);
			}

			m_dataManipulationItemsToStart.Add(new ScriptItem(script, summary));
		}

		/// <summary>
		/// Removes moved columns from the new primary table, matched by name; copied columns stay.
		/// </summary>
		internal void RemoveMovedColumns()
		{
			var tempList = new List<SqlColumn>();
			foreach (var item in m_secondaryTableInfo.Columns)
			{
				if (!item.IsCopy)
				{
					foreach (SqlColumn column in m_newPrimaryTable.Columns)
					{
						if (MetadataHelper.EqualsString(column.Name, item.Column.Name))
						{
							tempList.Add(column);
							break;
						}
					}
				}
			}

			// Matches are collected first and removed afterwards, so the Columns collection is not
			// changed while it is enumerated.
			foreach (var column in tempList)
			{
				m_newPrimaryTable.RemoveColumn(column);
			}

			m_newPrimaryTable.Columns.ColList = null;
		}

		/// <summary>
		/// For each computed split column, reads the dependency map of its table and warns for
		/// every column of a trigger's entry that is not among the secondary table's columns.
		/// </summary>
		internal void AddDmlTriggerDependencyFromComputedColumn()
		{
			foreach (var item in m_secondaryTableInfo.Columns)
			{
				var newComputedColumn = item.Column as SqlColumn;
				if (newComputedColumn != null && newComputedColumn.IsComputed)
				{
					var dependencyColumn = GetColumnDependecyOfComputedColumn(newComputedColumn.Parent as SqlTable);
					foreach (SqlTrigger trigger in m_newPrimaryTable.Triggers)
					{
						// The map is read with each trigger name of the new primary table as the
						// key.
						foreach (var column in dependencyColumn[trigger.Name])
						{
							var findedColumnForSecondaryTable = false;
							foreach (var column2 in m_secondaryTableColumns)
							{
								if (MetadataHelper.EqualsString(column, column2))
								{
									findedColumnForSecondaryTable = true;
									break;
								}
							}

							if (!findedColumnForSecondaryTable)
							{
								AddWarning(Message.WARNING_TRIGGER_REQUIRES_COLUMN_FOR_COMPUTED, trigger, trigger.QualifiedName, trigger.ParentQualifiedName, column);
							}
						}
					}
				}
			}
		}
	}
}
