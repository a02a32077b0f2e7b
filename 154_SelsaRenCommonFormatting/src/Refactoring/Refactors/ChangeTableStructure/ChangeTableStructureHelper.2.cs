using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using static SelsaRen.Diff.Engine.CoreProject;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using static SelsaRen.Common.Formatting.Refactoring.Refactoring;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
using Summary = SelsaRen.Diff.Engine.Comments.Summary;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
	using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

	internal class ChangeTableStructureHelper : RefactorTextObjectHelper
	{
		/// <summary>
		/// Holds the data-source and modify-data scripts per table; ObjectFound, ColumnFound and
		/// OnUpdateTableDataDelegate read it, and ProcessObject passes the same instance to each
		/// context generator.
		/// </summary>
		protected readonly UpdateDataScriptStorage updateDataScriptStorage;
		/// <summary>
		/// Subtrees inserted by ObjectFound, compared by reference in NotRefactor so names inside
		/// an inserted query are not processed a second time; every access is under a lock on the
		/// list.
		/// </summary>
		private readonly List<Token> m_generatedTokens = new List<Token>();
		private readonly List<Token> m_processedTodoTokens;
		/// <summary>
		/// Optional error callback; it may be null, and InternalProcessError checks for that before
		/// calling it.
		/// </summary>
		private readonly ProcessRefactoringError m_processError;

		internal ChangeTableStructureHelper(MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError, RefactorOutputOptions outputOption) : base(metadataHelper, progressInfo, logger, outputOption)
		{
			updateDataScriptStorage = new UpdateDataScriptStorage(metadataHelper);
			AddObjectFoundDelegate(ObjectFound);
			AddColumnFoundDelegate(ColumnFound);
			m_processError = processError;
			m_processedTodoTokens = new List<Token>();
			// The update-data delegate is hooked up only when the server version is neither
			// Azure11 nor Azure12, so those targets get no script from OnUpdateTableDataDelegate.
			if (metadataHelper.ServerVersion != ServerVersion.Azure11 && metadataHelper.ServerVersion != ServerVersion.Azure12)
			{
				DiffUpdateTableDataDelegate = OnUpdateTableDataDelegate;
			}
		}

		private bool ObjectFound(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType)
		{
			// Rejects names lying anywhere under a subtree this helper generated earlier, which
			// stops it from rewriting the query it just inserted.
			if (!IsValidTokenParent(nameToken))
			{
				return false;
			}

			if (!(context is ChangeTableStructureContext))
			{
				return false;
			}

			var objectName = ObjectName.GetObjectName(nameToken);
			// The processed object's schema becomes the default for unqualified names; it is null
			// when no processed object name is set.
			var defaultSchema = context.ProcessedObjectName != null ? context.ProcessedObjectName.SchemaName : null;

			var modifyDsQuery = updateDataScriptStorage.GetDataSourceScript(objectName, defaultSchema);
			// Only valid objects that have a stored data-source script are rewritten.
			if (!RefactorHelper.IsValidProcessObject(objectName, MetadataHelper) || modifyDsQuery == null)
			{
				return false;
			}

			var parent = FindAvailableParent(nameToken);
			if (NeedAddTodoForToken(parent))
			{
				return AddToDoToStatement(context, parent);
			}

			if (parent == null || parent.Symbol.Index != (int)SymbolType.select_item)
			{
				return false;
			}

			// Accepted only if the ancestor FindParentTableSource yields is a query_specification;
			// any other kind returns null and the name is skipped.
			parent = FindParentTableSource(nameToken);
			if (parent == null)
			{
				return false;
			}

			NonterminalToken tableSource = parent.AsNonterminal;
			// Cloning keeps the stored script intact for later matches and gives each reference
			// its own subtree.
			modifyDsQuery = modifyDsQuery.Clone() as NonterminalToken;
			ProcessTableOptions(modifyDsQuery, tableSource, objectName, objectType, defaultSchema);

			// Without an alias, the table name becomes the alias, so references qualified by that
			// name can still bind to the inserted query.
			if (tableSource.FindTokenNonRecursive((int)SymbolType.table_alias) == null)
			{
				ParsedTreeHelper.AddAliasIntoTableSource(tableSource, objectName.Name.EscapeStringIfNeed());
			}

			Token token = tableSource.FindTokenNonRecursive((int)SymbolType.object_name);
			if (token == null)
			{
				return false;
			}

			if (NotRefactor(token))
			{
				return false;
			}


			// Registering the inserted query before it enters the tree lets IsValidTokenParent
			// reject names inside it on later callbacks.
			if (!NotRefactor(modifyDsQuery))
			{
				AddGeneratedToken(modifyDsQuery);
			}


			ParsedTreeHelper.ReplaceToken(token, modifyDsQuery);
			return true;
		}

		protected void AddGeneratedToken(NonterminalToken modifyDsQuery)
		{
			lock (m_generatedTokens)
			{
				m_generatedTokens.Add(modifyDsQuery);
			}
		}

		protected bool AddToDoToStatement(string todoText, string warningText, RefactorTextObjectGlobalContext context, Token parent)
		{
			if (AddToDoInText)
			{
				Token token = parent.AsNonterminal.LeftmostTerminalNonComment;
				// The check and the add share one lock so two callers cannot both mark the same
				// token.
				lock (m_processedTodoTokens)
				{
					foreach (Token to in m_processedTodoTokens)
					{
						if (to == token) return false;
					}
					m_processedTodoTokens.Add(token);
				}
				ParsedTreeHelper.GenerateTodoAsComment(parent.AsNonterminal.LeftmostTerminalNonComment, todoText);
			}
			AddWarning(warningText, context.ProcessedObject);
			return true;
		}
		protected bool AddToDoToStatement(RefactorTextObjectGlobalContext context, Token parent)
		{
			// Uses the resource texts that ask for manual modification.
			return AddToDoToStatement(Properties.Resource.TODOMODIFYMANUALLY, Properties.Resource.WARNINGMODIFYMANUALLY, context, parent);
		}

		/// <summary>
		/// Moves table options from the outer table source onto every query_specification of the
		/// data-source query whose object name resolves to the same table; with no options present
		/// nothing changes.
		/// </summary>
		private void ProcessTableOptions(NonterminalToken modifyDsQuery, NonterminalToken tableSourceToken, ObjectName targetTableName, SqlTypes objectType, string defaultSchemaName)
		{
			Token tableOptions = tableSourceToken.FindTokenNonRecursive((int)SymbolType.table_options);
			if (tableOptions == null)
			{
				return;
			}
			// Removed from the outer source before copying, so the options are not applied to both
			// the outer reference and the inner query.
			tableSourceToken.Tokens.Remove(tableOptions);
			// use data source without table options, and select all rows
			var targetName = targetTableName.Clone();
			// The target name is cloned so it can be fully qualified without changing the caller's
			// object.
			RefactorHelper.InitializeObjectNameWithCheck(targetName, MetadataHelper, objectType, defaultSchemaName);

			foreach (Token dataSourceSelect in modifyDsQuery.FindTokens((int)SymbolType.query_specification))
			{
				Token modifyName = dataSourceSelect.AsNonterminal.FindTokenNonRecursive((int)SymbolType.object_name);
				if (modifyName != null)
				{
					ObjectName name = ObjectName.GetObjectName(modifyName);
					// Inner names are resolved as either view or table with the same default
					// schema, so Equals compares names qualified the same way.
					RefactorHelper.InitializeObjectNameWithCheck(name, MetadataHelper, SqlTypes.View | SqlTypes.Table, defaultSchemaName);
					if (name.Equals(targetName, MetadataHelper))
					{
						// Each matching inner select gets its own clone, because one token cannot
						// sit in several places of the tree.
						dataSourceSelect.AsNonterminal.Tokens.Add(tableOptions.Clone() as Token);

					}
				}
			}
		}

		/// <summary>
		/// Returns false only for a foreign context or an invalid parent table; otherwise it
		/// returns true even when no rename happened.
		/// </summary>
		private bool ColumnFound(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType, string defaultSchema)
		{
			if (!(context is ChangeTableStructureContext))
			{
				return false;
			}

			var columnName = ObjectName.GetObjectName(nameToken);
			var tableName = GetParentObjectName(columnName);
			if (tableName == null)
			{
				return false;
			}

			// A schema passed by the caller wins; an empty or null one falls back to the processed
			// object's schema.
			var schemaName = string.IsNullOrEmpty(defaultSchema) ? context.ProcessedObjectName.SchemaName : defaultSchema;
			if (updateDataScriptStorage.Find(tableName, schemaName) != null)
			{
				// Server and database parts are cleared before the token text is rewritten from
				// the changed name.
				columnName.ServerName = string.Empty;
				columnName.DatabaseName = string.Empty;
				RefactorTextObjectHelper.RenameToken(nameToken, columnName);
			}
			return true;
		}

		/// <summary>
		/// Finds the nearest select item or expression-like ancestor; ObjectFound feeds the result
		/// to NeedAddTodoForToken and then checks for select_item.
		/// </summary>
		private static Token FindAvailableParent(Token token)
		{
			var availableParents = new List<int>
			{
				(int)SymbolType.select_item,
				(int)SymbolType.expression,
				(int)SymbolType.expression_function_method_call,
				(int)SymbolType.expression_in_order_by,
				(int)SymbolType.expression_in_select_list,
				(int)SymbolType.in_expression_type_expression
			};
			return ParsedTreeHelper.FindParent(token, availableParents.ToArray());
		}

		protected virtual bool NeedAddTodoForToken(Token token)
		{
			return token != null && (token.Symbol.Index == (int) SymbolType.expression
			       || token.Symbol.Index == (int) SymbolType.expression_in_order_by
			       || token.Symbol.Index == (int) SymbolType.in_expression_type_expression
			       || token.Symbol.Index == (int) SymbolType.expression_in_select_list
			       || token.Symbol.Index == (int) SymbolType.expression_function_method_call);
		}
		private static Token FindParentTableSource(Token token)
		{
			var findParents = new List<int>
			{
				(int)SymbolType.table_source,
				(int)SymbolType.pivot_table_source,
				(int)SymbolType.table_or_view_name_table_source,
				(int)SymbolType.ddl_trigger_object,
				(int)SymbolType.open_query_name,
				(int)SymbolType.into_token,
				(int)SymbolType.ddl_object_table_name_create_index,
				(int)SymbolType.ddl_object_table_name_drop_table,
				(int)SymbolType.ddl_functions_sp_rename_object,
				(int)SymbolType.ddl_object_table_name_alter_table,
				(int)SymbolType.dml_object_table_name,
				(int)SymbolType.select_item,
				(int)SymbolType.in_expression_type_expression,
				(int)SymbolType.expression_in_order_by,
				(int)SymbolType.query_specification
			};

			Token result = ParsedTreeHelper.FindParent(token, findParents.ToArray());
			if (result == null || result.Symbol.Index != (int)SymbolType.query_specification)
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Clones the name and shifts its parts with MoveRight to get the owning object; returns
		/// null when that object is not valid for processing.
		/// </summary>
		private ObjectName GetParentObjectName(ObjectName objectName)
		{
			ObjectName parentObjectName = objectName.Clone();
			parentObjectName.MoveRight();
			if (!RefactorHelper.IsValidProcessObject(parentObjectName, MetadataHelper))
			{
				return null;
			}
			return parentObjectName;
		}

		/// <summary>
		/// Each context is built by ChangeTableStructureContextGenerator with this helper and the
		/// shared script storage.
		/// </summary>
		internal void ProcessObject(SqlCommentedObject inObj, Parser currentParser, RefactorEntryList refactors)
		{
			ProcessTextObject(inObj, refactors, new ChangeTableStructureContextGenerator(this, inObj, updateDataScriptStorage), currentParser);
		}

		/// <summary>
		/// One SurrogateKeySelectObjectRefactor instance is registered for select items, column
		/// values and several expression kinds, on top of the base list.
		/// </summary>
		internal override RefactorEntryList GetRefactorList()
		{
			RefactorEntryList result = base.GetRefactorList();
			SelectObjectRefactor objectFoundRefactor = new SurrogateKeySelectObjectRefactor(Logger);
			result.Add(new RefactorEntry((int)SymbolType.select_item, objectFoundRefactor));
			result.Add(new RefactorEntry((int)SymbolType.ColomnValue, objectFoundRefactor));
			result.Add(new RefactorEntry((int)SymbolType.expression_in_select_list, objectFoundRefactor));
			result.Add(new RefactorEntry((int)SymbolType.expression_in_order_by, objectFoundRefactor));
			result.Add(new RefactorEntry((int)SymbolType.in_expression_type_expression, objectFoundRefactor));
			result.Add(new RefactorEntry((int)SymbolType.expression, objectFoundRefactor));
			return result;
		}

		/// <summary>
		/// Reference match against the generated list under its lock; true means the token is one
		/// of this helper's inserted subtrees.
		/// </summary>
		protected override bool NotRefactor(Token token)
		{
			lock (m_generatedTokens)
			{
				foreach (Token generatedToken in m_generatedTokens)
				{
					if (generatedToken == token)
					{
						return true;
					}
				}
			}

			return false;
		}
		/// <summary>
		/// Walks from the token through every ancestor; true only if none of them is a generated
		/// subtree.
		/// </summary>
		protected bool IsValidTokenParent(Token token)
		{
			for (Token parentToken = token; parentToken != null; parentToken = parentToken.Parent)
			{
				if (NotRefactor(parentToken))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Non-tables and tables without modify items produce an empty string and an empty summary
		/// array. Otherwise the result is a SET header plus the generated scripts, with one Alter
		/// summary per item; two items give two summaries.
		/// </summary>
		internal string OnUpdateTableDataDelegate(SqlObject obj, bool fullRecreatetable, out Summary[] summmaries)
		{
			if (obj is SqlTable)
			{
				List<ScriptItem> items = updateDataScriptStorage.GetModifyDataScript(ObjectName.GetObjectName(obj));
				if (items.Count == 0)
				{
					summmaries = new Summary[0];
					return string.Empty;
				}

				// Cr separates the first two SET lines, and the formatter's delimiter ends the
				// header.
				string strRes = string.Format(CultureInfo.InvariantCulture, "SET ANSI_NULLS ON{0}SET QUOTED_IDENTIFIER ON{0}SET ANSI_PADDING ON{1}", obj.Formater.Cr, obj.Formater.Delimiter);
				string res = StringHelper.GenerateRefactorScripts(obj.Formater, items);
				res = string.Format(CultureInfo.InvariantCulture, "{0}{1}", strRes, res);

				summmaries = new Summary[items.Count];

				int cnt = 0;
				foreach (ScriptItem item in items)
				{
					Summary summary = new Summary(item.Summary.Caption, ScriptActionType.Alter, obj);
					summary.UpdateSubOrder();
					summmaries[cnt] = summary;
					cnt++;
				}
				return res;
			}
			summmaries = new Summary[0];
			return string.Empty;
		}

		/// <summary>
		/// Errors are dropped silently when no callback was given.
		/// </summary>
		protected void InternalProcessError(string errorMessage)
		{
			if (m_processError != null)
			{
				m_processError(errorMessage);
			}
		}

		/// <summary>
		/// Tries the name itself first, then appends a three-digit counter. If "Id" and "Id000"
		/// exist, "Id001" is returned.
		/// </summary>
		protected string GenerateNewColumnName(SqlTable table, string name)
		{
			int i = 0;
			string result = name;
			while (!IsNewColumnName(table, result))
			{
				result = name + i.ToString("000", CultureInfo.InvariantCulture);
				i++;
			}
			return result;
		}

		public bool IsNewColumnName(SqlTable table, string name)
		{
			return IsNewColumnName(table, name, MetadataHelper);
		}
		/// <summary>
		/// A name is new when EqualsString matches it against no column of the table; a table
		/// without columns accepts any name.
		/// </summary>
		public static bool IsNewColumnName(SqlTable table, string name, MetadataHelper metadataHelper)
		{
			foreach (SqlColumn c in table.Columns)
			{
				if (metadataHelper.EqualsString(c.Name, name))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Collects names of columns used in sub-object expressions; when asked, also adds
		/// fulltext, statistics and index columns. The list is not deduplicated.
		/// </summary>
		protected List<string> FindNotDropColumnsInTextDefinitions(SqlTable table, bool addColumnNotInExpression)
		{
			List<string> columns = new List<string>();
			ProcessTableNotDropColumns(table, columns);
			if (addColumnNotInExpression)
			{
				if (table.FulltextIndex != null)
				{
					columns.AddRange(GetColumnNames(table.FulltextIndex.Columns));
				}
				foreach (SqlStatistics stat in table.Statistics)
				{
					columns.AddRange(GetColumnNames(stat.Columns));
				}
				foreach (SqlIndex index in table.Indexes)
				{
					columns.AddRange(GetColumnNames(index.Columns));
				}
			}
			return columns;
		}
		/// <summary>
		/// Column sub-objects are covered by parsing the whole table body once, tracked by
		/// parentWasAdd. Other sub-objects use their create script and are skipped when
		/// ScriptCreate fails.
		/// </summary>
		private void ProcessTableNotDropColumns(SqlTable table, List<string> columns)
		{
			var subObjects = GetSubObjectsWithExpression(table);
			bool parentWasAdd = false;
			foreach (ISqlSubObject subObject in subObjects)
			{
				SqlColumn column = subObject as SqlColumn;
				string script = null;
				if (column != null || subObject.ScriptCreate(out script))
				{
					if (column != null)
					{
						if (parentWasAdd)
						{
							continue;
						}

						script = ((SqlTable)column.Parent).ScriptTableBody();
						parentWasAdd = true;
					}

					List<string> columnsName = GetColumnsFromScript(script);
					// Drops parsed names that are not columns of this table, such as names of
					// other objects in the script.
					SelectTableColumns(table, ref columnsName);
					columns.AddRange(columnsName);
				}

			}
		}

		/// <summary>
		/// Parses the script with the shared Parser and returns null on parse failure. It then runs
		/// ColumnsInExpressionsRefactor over value constructors, column expressions and WHEN
		/// clauses, and the context collects the columns into KeyColumns.
		/// </summary>
		private ChangeTableStructureContext GetColumnDependenciesContextFromScript(string script)
		{
			Parser.Run(script, DataSource.String);
			if (Parser.RootToken == null)
			{
				return null;
			}
			RefactorEntryList refactors = new RefactorEntryList();

			Refactor refactor = new ColumnsInExpressionsRefactor(Logger);
			refactors.Add(new RefactorEntry((int)SymbolType.table_value_constructor, refactor));
			refactors.Add(new RefactorEntry((int)SymbolType.column_expression, refactor));
			refactors.Add(new RefactorEntry((int)SymbolType.simple_when_clause, refactor));
			refactors.Add(new RefactorEntry((int)SymbolType.searched_when_clause, refactor));
			RefactorContext refactorContext = new RefactorContext
			{
				MetadataHelper = MetadataHelper
			};
			// The context has no processed object, so ObjectFound and ColumnFound, which need a
			// processed name, are not the route here; only the refactors registered above fill
			// KeyColumns.
			var context = new ChangeTableStructureContext(this, null, null);
			base.InternalProcessTextObject(Parser.RootToken, refactors, refactorContext, context);
			return context;
		}

		private List<string> GetColumnsFromScript(string script)
		{
			var context = GetColumnDependenciesContextFromScript(script);
			if (context == null)
			{
				return new List<string>();
			}
			// Unlike GetColumnDependenciesFromScript, an unmodified context yields an empty list
			// here even if KeyColumns has entries.
			if (!context.Modified)
			{
				return new List<string>();
			}
			return context.KeyColumns;
		}
		internal List<string> GetColumnDependenciesFromScript(string script)
		{
			var context = GetColumnDependenciesContextFromScript(script);
			if (context == null)
			{
				return new List<string>();
			}
			return context.KeyColumns;
		}

		/// <summary>
		/// Keeps, in their original order, only names that match a column of the table, and swaps
		/// the caller's list through ref.
		/// </summary>
		private void SelectTableColumns(ITabledObject table, ref List<string> columnsNames)
		{
			List<string> result = new List<string>();
			foreach (string s in columnsNames)
			{
				if (GetTableColumnByName(table, s) != null)
				{
					result.Add(s);
				}
			}
			columnsNames = result;
		}

		private IColumn GetTableColumnByName(ITabledObject tabledObject, string columnName)
		{
			foreach (SqlColumn column in tabledObject.Columns)
			{
				if (MetadataHelper.EqualsString(columnName, column.Name))
				{
					return column;
				}
			}
			return null;
		}

		/// <summary>
		/// Elements are cast to IColumn, so the collection must hold only column objects.
		/// </summary>
		protected static List<string> GetColumnNames(System.Collections.ICollection columns)
		{
			List<string> names = new List<string>();
			foreach (IColumn column in columns)
			{
				names.Add(column.Name);
			}
			return names;
		}

		/// <summary>
		/// Copies a column by writing it to XML in memory and reading it back into a fresh column
		/// created for the current table, then attached to the new parent.
		/// </summary>
		internal static SqlColumn CloneColumn(SqlColumn column, SqlTable currentParentTable, SqlObject newParent)
		{
			SqlColumn newColumn = CreateColumn(currentParentTable);

			MemoryStream stream = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.OmitXmlDeclaration = false;
			XmlWriter writer = XmlWriter.Create(stream, settings);
			if (writer != null)
			{
				column.ToXml(writer);
				writer.Close();
			}

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			readerSettings.IgnoreComments = true;
			readerSettings.IgnoreWhitespace = true;
			// The stream is rewound so the reader starts at the XML just written.
			stream.Position = 0;
			XmlReader reader = XmlReader.Create(stream, readerSettings);
			reader.MoveToContent();
			// Parent and formatter are set before FromXml so the column is already attached to its
			// new owner while it loads.
			newColumn.Parent = newParent;
			newColumn.Formater = newParent.Formater;

			newColumn.FromXml(reader);
			reader.Close();
			return newColumn;
		}

		protected static void AddIndex(SqlTable table)
		{
			AddIndex(table, false);
		}
		/// <summary>
		/// The index is named by appending "index" to the table name, so Orders gives
		/// "Ordersindex". It gets Id 1 and covers every table column in order, with KeyNo 1 to n.
		/// </summary>
		protected static void AddIndex(SqlTable table, bool isClustered)
		{
			SqlIndex index = CreateIndex(table);

			index.Id = 1;
			index.Name = string.Format(CultureInfo.InvariantCulture, "{0}{1}", table.Name, "index");
			index.Formater = table.Formater;
			index.Parent = table;
			index.FileGroupId = table.FileGroupId;
			index.FileGroup = table.FileGroup;
			index.FillFactor = 0;
			index.IsClustered = isClustered;
			index.IsUnique = false;
			index.Rows = 0;
			index.IsPadIndex = false;
			index.IgnoreDupKeys = false;
			index.NoRecompute = false;
			int ikCount = 1;
			foreach (SqlColumn column in table.Columns)
			{
				SqlIndexColumn indexColumn = CreateIndexColumn(table);
				indexColumn.ColumnId = column.ColumnId;
				indexColumn.Name = column.Name;
				indexColumn.Formater = column.Formater;
				indexColumn.KeyNo = ikCount;
				ikCount++;
				index.AddColumn(indexColumn);
			}
			table.AddIndex(index);
		}

		/// <summary>
		/// Same owner gives FK_Orders_Customers; different owners put each owner before its table,
		/// as FK_sales_Orders_dbo_Customers.
		/// </summary>
		protected string GetForeignKeyName(SqlTable fkTable, SqlTable refTable)
		{
			if (MetadataHelper.EqualsString(fkTable.Owner, refTable.Owner))
			{
				return string.Format(CultureInfo.InvariantCulture, "FK_{0}_{1}", fkTable.Name, refTable.Name);
			}
			return string.Format(CultureInfo.InvariantCulture, "FK_{0}_{1}_{2}_{3}", fkTable.Owner, fkTable.Name, refTable.Owner, refTable.Name);
		}
		/// <summary>
		/// Builds the foreign key on fkTable and a mirror reference on refTable that share id,
		/// name, flags, formatter and RefKeyId.
		/// </summary>
		private void AddForeignKey(SqlTable fkTable, SqlTable refTable, IEnumerable<string> fkColumnNames, IEnumerable<string> refColumnNames, string name)
		{
			SqlForeignKey foreignKey = new SqlForeignKey();
			SqlReference reference = new SqlReference();
			foreignKey.WithNoCheck = false;
			reference.WithNoCheck = false;

			foreignKey.NotForReplication = false;
			reference.NotForReplication = false;

			foreignKey.DeleteCascade = false;
			foreignKey.UpdateCascade = false;

			foreignKey.IsDisabled = false;
			reference.IsDisabled = false;

			foreignKey.Id = MetadataHelper.NextObjectId;
			reference.Id = foreignKey.Id;
			foreignKey.Name = name;
			reference.Name = name;

			foreignKey.Parent = fkTable;
			reference.FKTable = fkTable;
			foreignKey.RefTable = refTable;
			reference.Parent = refTable;

			// RefKeyId becomes one more than the largest on fkTable's foreign keys: existing 1 and
			// 3 give 4, and none gives 1.
			int kid = 1;
			foreach (SqlForeignKey fk in fkTable.ForeignKeys)
			{
				if (kid <= fk.RefKeyId)
				{
					kid = fk.RefKeyId + 1;
				}
			}
			foreignKey.RefKeyId = kid;
			reference.RefKeyId = kid;
			foreignKey.Formater = refTable.Formater;
			reference.Formater = refTable.Formater;
			kid = 0;
			// FK and referenced columns are numbered from 1 in enumeration order, so the two lists
			// pair up by position.
			foreach (string name_here in fkColumnNames)
			{
				kid++;
				foreignKey.AddFKColumn(kid, name_here);
				reference.AddFKColumn(kid, name_here);
			}
			kid = 0;
			foreach (string name_here in refColumnNames)
			{
				kid++;
				foreignKey.AddRefColumn(kid, name_here);
				reference.AddRefColumn(kid, name_here);
			}
			fkTable.AddForeignKey(foreignKey);
			refTable.AddReference(reference);
		}

		/// <summary>
		/// Reduces the column lists to names in their given order and delegates to the name-based
		/// overload.
		/// </summary>
		protected void AddForeignKey(SqlTable fkTable, SqlTable refTable, List<SqlColumn> fkColumns, List<SqlColumn> refColumns, string name)
		{
			List<string> fkColumnNames = new List<string>();
			foreach (SqlColumn column in fkColumns)
			{
				fkColumnNames.Add(column.Name);
			}

			List<string> refColumnNames = new List<string>();
			foreach (SqlColumn column in refColumns)
			{
				refColumnNames.Add(column.Name);
			}
			AddForeignKey(fkTable, refTable, fkColumnNames, refColumnNames, name);
		}
	}
}
