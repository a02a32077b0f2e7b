using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSql;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.CoreProject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Refactoring.Helpers;
using UDScriptDependencyInfo = Refactoring.Helpers.UpdateDataScriptStorage.UDScriptDependencyInfo;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class ChangeTableStructureHelper : RefactorTextObjectHelper
    {
        //these token are processed To do
        private readonly List<Token> m_processedTodoTokens;

        /// <summary>
        /// Tokens this helper has put into parsed trees as replacements. Entries are compared by
        /// reference. AddGeneratedToken and NotRefactor lock on this list, so reads and writes
        /// happen one at a time.
        /// </summary>
        private readonly List<Token> m_generatedTokens = new List<Token>();

        /// <summary>
        /// Optional error callback; it may be null, and InternalProcessError then does nothing.
        /// </summary>
        private readonly ProcessRefactoringError m_processError;
        /// <summary>
        /// The one storage this helper uses for data-source scripts, column dependency info and
        /// modify-data scripts. The contexts made by ProcessObject share it.
        /// </summary>
        protected readonly UpdateDataScriptStorage updateDataScriptStorage;

        internal ChangeTableStructureHelper(MetadataHelper metadataHelper, IProgressInfo progressInfo,
            FormattingLogger logger,
            ProcessRefactoringError processError, RefactorOutputOptions outputOption)
            : base(metadataHelper, progressInfo, logger, outputOption)
        {
            updateDataScriptStorage = new UpdateDataScriptStorage(metadataHelper);
            // The base pass calls these for each object name and column name it finds. Both
            // callbacks read updateDataScriptStorage, which is assigned on the line above.
            AddObjectFoundDelegate(ObjectFound);
            AddColumnFoundDelegate(ColumnFound);
            m_processError = processError;

            m_processedTodoTokens = new List<Token>();
            // For Azure11 and Azure12 the delegate is left unassigned, so
            // OnUpdateTableDataDelegate is not hooked up on those server versions.
            if (metadataHelper.ServerVersion != ServerVersion.Azure11 &&
                metadataHelper.ServerVersion != ServerVersion.Azure12)
                DiffUpdateTableDataDelegate = OnUpdateTableDataDelegate;
        }

        public bool IsNewColumnName(SqlTable table, string name)
        {
            return IsNewColumnName(table, name, MetadataHelper);
        }

        /// <summary>
        /// Returns false as soon as any existing column matches under metadataHelper.EqualsString,
        /// whatever rules that comparison applies. A table with no columns accepts any name.
        /// </summary>
        public static bool IsNewColumnName(SqlTable table, string name, MetadataHelper metadataHelper)
        {
            foreach (SqlColumn column in table.Columns)
            {
                if (metadataHelper.EqualsString(column.Name, name))
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Converts both column lists to names and keeps their order. The private overload numbers
        /// both lists from 1, so fkColumns[i] is paired with refColumns[i].
        /// </summary>
        protected void AddForeignKey(SqlTable fkTable, SqlTable refTable, List<SqlColumn> fkColumns,
            List<SqlColumn> refColumns, string name)
        {
            var index1 = new List<string>();
            foreach (SqlColumn c in fkColumns)
            {
                index1.Add(c.Name);
            }

            var index2 = new List<string>();
            foreach (SqlColumn c in refColumns)
            {
                index2.Add(c.Name);
            }

            AddForeignKey(fkTable, refTable, index1, index2, name);
        }
        
        protected void AddGeneratedToken(NonterminalToken modifyDsQuery)
        {
            lock (m_generatedTokens)
            {
                m_generatedTokens.Add(modifyDsQuery);
            }
        }
        
        protected static void AddIndex(SqlTable table)
        {
            AddIndex(table, false);
        }
        
        /// <summary>
        /// Adds one index with Id 1 named after the table plus "index"; table Orders gives
        /// "Ordersindex". The index covers every table column in column order, uses the table's
        /// filegroup, is never unique, and is clustered only when asked.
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

            int iKeyNo = 1;
            foreach (SqlColumn column in table.Columns)
            {
                var sqlIndexColumn = CreateIndexColumn(table);
                sqlIndexColumn.ColumnId = column.ColumnId;
                sqlIndexColumn.Name = column.Name;
                sqlIndexColumn.Formater = column.Formater;

                // Key numbers follow column order starting at 1; a table with three columns gets
                // KeyNo 1, 2 and 3.
                sqlIndexColumn.KeyNo = iKeyNo;
                iKeyNo++;
                index.AddColumn(sqlIndexColumn);
            }

            table.AddIndex(index);
        }
        
        protected bool AddToDoToStatement(string todoText, string warningText, RefactorTextObjectGlobalContext context,
            Token parent)
        {
            if (AddToDoInText)
            {
                Token nonTerminal = parent.AsNonterminal.LeftmostTerminalNonComment;
                lock (m_processedTodoTokens)
                {
                    foreach (Token token in m_processedTodoTokens)
                    {
                        //ignore this token if it's already processed
                        if (token == nonTerminal)
                        {
                            return false;
                        }
                    }

                    //Prevent another thease to add TO do to the same token
                    m_processedTodoTokens.Add(nonTerminal);
                }

                ParsedTreeHelper.GenerateTodoAsComment(parent.AsNonterminal.LeftmostTerminalNonComment, todoText);
            }

            // The warning is recorded against the context's processed object, whether or not a
            // comment was written into the text.
            AddWarning(warningText, context.ProcessedObject);
            return true;
        }
        
        /// <summary>
        /// Uses the resource texts that ask for the statement to be changed by hand.
        /// </summary>
        protected bool AddToDoToStatement(RefactorTextObjectGlobalContext context, Token parent)
        {
            return AddToDoToStatement(Properties.Resource.TODOMODIFYMANUALLY,
                Properties.Resource.WARNINGMODIFYMANUALLY, context, parent);
        }
        
        /// <summary>
        /// Always collects the columns named in expressions of the table's sub-objects. With the
        /// flag set, it also adds columns from the fulltext index, statistics and indexes. Names
        /// are appended as found, so the result can hold duplicates.
        /// </summary>
        protected List<string> FindNotDropColumnsInTextDefinitions(SqlTable table, bool addColumnNotInExpression)
        {
            var result = new List<string>();
            ProcessTableNotDropColumns(table, result);
            if (addColumnNotInExpression)
            {
                if (table.FulltextIndex != null)
                    result.AddRange(GetColumnNames(table.FulltextIndex.Columns));
                foreach (SqlStatistics statistics in table.Statistics)
                {
                    result.AddRange(GetColumnNames(statistics.Columns));
                }

                foreach (SqlIndex sqlIndex in table.Indexes)
                {
                    result.AddRange(GetColumnNames(sqlIndex.Columns));
                }
            }

            return result;
        }
        
        /// <summary>
        /// The name itself is tried first, then three-digit suffixes starting at 000. If "Id" and
        /// "Id000" are taken, the result is "Id001". Past 999 the suffix just grows longer.
        /// </summary>
        protected string GenerateNewColumnName(SqlTable table, string name)
        {
            int i = 0;
            string newName = name;
            while (!IsNewColumnName(table, newName))
            {
                newName = name + i.ToString("000", CultureInfo.InvariantCulture);
                i++;
            }

            return newName;
        }
        
        /// <summary>
        /// Each item in columns must be an IColumn, or the foreach cast throws.
        /// </summary>
        protected static List<string> GetColumnNames(ICollection columns)
        {
            var result = new List<string>();
            foreach (IColumn column in columns)
            {
                result.Add(column.Name);
            }

            return result;
        }

        /// <summary>
        /// The same owner gives FK_Orders_Customers. Different owners put each owner before its
        /// table, for example FK_sales_Orders_dbo_Customers.
        /// </summary>
        protected string GetForeignKeyName(SqlTable fkTable, SqlTable refTable)
        {
            if (MetadataHelper.EqualsString(fkTable.Owner, refTable.Owner))
            {
                return string.Format(CultureInfo.InvariantCulture, "FK_{0}_{1}", fkTable.Name, refTable.Name);
            }

            return string.Format(CultureInfo.InvariantCulture, "FK_{0}_{1}_{2}_{3}", fkTable.Owner, fkTable.Name,
                refTable.Owner, refTable.Name);
        }
        
        protected void InternalProcessError(string errorMessage)
        {
            m_processError?.Invoke(errorMessage);
        }
        
        /// <summary>
        /// Walks from the token up through each Parent to the root. It fails if the token or any
        /// ancestor is a generated token, so names inside an inserted data-source query are not
        /// rewritten again. A null token passes.
        /// </summary>
        protected bool IsValidTokenParent(Token token)
        {
            for (Token current = token; current != null; current = current.Parent)
            {
                if (NotRefactor(current))
                {
                    return false;
                }
            }

            return true;
        }
        
        protected virtual bool NeedAddTodoForToken(Token token)
        {
            return token != null && (token.Symbol.Index == (int) SqlNonterminalSymbol.NONTERM_MERGE_STATEMENT ||
                                     token.Symbol.Index == (int) SqlNonterminalSymbol.NONTERM_UPDATE_STATEMENT ||
                                     token.Symbol.Index == (int) SqlNonterminalSymbol.NONTERM_INSERT_STATEMENT ||
                                     token.Symbol.Index == (int) SqlNonterminalSymbol.NONTERM_MODIFY_DS_QUERIES ||
                                     token.Symbol.Index == (int) SqlNonterminalSymbol.NONTERM_DELETE_STATEMENT);
        }

        /// <summary>
        /// Matches by reference against the generated-token list with a linear scan under the lock.
        /// </summary>
        protected override bool NotRefactor(Token token)
        {
            lock (m_generatedTokens)
            {
                foreach (Token createToken in m_generatedTokens)
                {
                    if (createToken == token)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// Makes a copy of the column by writing it to XML in memory and reading that into a new
        /// column created for currentParentTable. Parent and Formater are set from newParent before
        /// FromXml runs.
        /// </summary>
        internal static SqlColumn CloneColumn(SqlColumn column, SqlTable currentParentTable, SqlObject newParent)
        {
            var result = CreateColumn(currentParentTable);
            var ms = new MemoryStream();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = false;

            XmlWriter writer = XmlWriter.Create(ms, settings);
            if (writer != null)
            {
                column.ToXml(writer);
                writer.Close();
            }

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreComments = true;
            readerSettings.IgnoreWhitespace = true;

            // Rewinds the stream after writing, so the reader starts at the beginning.
            ms.Position = 0;
            XmlReader reader = XmlReader.Create(ms, readerSettings);
            // The writer keeps the XML declaration (OmitXmlDeclaration is false), so MoveToContent
            // moves past it to the column element before FromXml.
            reader.MoveToContent();

            result.Parent = newParent;
            result.Formater = newParent.Formater;
            result.FromXml(reader);
            reader.Close();
            return result;
        }
        
        /// <summary>
        /// Returns an empty list when the script does not parse. Unlike GetColumnsFromScript, it
        /// returns KeyColumns even when the context is not Modified.
        /// </summary>
        internal List<string> GetColumnDependenciesFromScript(string script)
        {
            var context = GetColumnDependenciesContextFromScript(script);
            return context == null ? new List<string>() : context.KeyColumns;
        }

        
        internal override RefactorEntryList GetRefactorList()
        {
            RefactorEntryList result = base.GetRefactorList();

            // One SurrogateKeySelectObjectRefactor instance is registered for all six statement
            // symbols below.
            SelectObjectRefactor selectObject = new SurrogateKeySelectObjectRefactor(base.Logger);
            result.Add(new RefactorEntry((int)SqlNonterminalSymbol.NONTERM_TABLE_SOURCE_ITEM_JOINED, selectObject));
            result.Add(new RefactorEntry((int)SqlNonterminalSymbol.NONTERM_INSERT_STATEMENT_VALUE, selectObject));
            result.Add(new RefactorEntry((int)SqlNonterminalSymbol.NONTERM_MODIFY_DS_QUERIES, selectObject));
            result.Add(new RefactorEntry((int)SqlNonterminalSymbol.NONTERM_UPDATE_STATEMENT, selectObject));
            result.Add(new RefactorEntry((int)SqlNonterminalSymbol.NONTERM_INSERT_STATEMENT, selectObject));
            result.Add(new RefactorEntry((int)SqlNonterminalSymbol.NONTERM_MERGE_STATEMENT, selectObject));

            return result;
        }
        
        /// <summary>
        /// For a table with modify-data scripts, returns a SET-options header followed by the
        /// combined scripts, plus one Summary per script. Each Summary has the script's caption and
        /// ScriptActionType.None. Any other object, or a table with no scripts, gives an empty
        /// string and an empty array.
        /// </summary>
        internal string OnUpdateTableDataDelegate(SqlObject obj, bool fullRecreatetable,
            out Summary[] summmaries)
        {
            if (obj is SqlTable)
            {
                List<ScriptItem> modifyDataQuerys = updateDataScriptStorage.GetModifyDataScript(ObjectName.GetObjectName(obj));
                if (modifyDataQuerys.Count == 0)
                {
                    summmaries = new Summary[0];
                    return string.Empty;
                }

                // Formats as "SET ANSI_NULLS ON", Cr, "SET QUOTED_IDENTIFIER ON", Cr, "SET
                // ANSI_PADDING ON", then the formatter's Delimiter before the scripts.
                string result = String.Format(CultureInfo.InvariantCulture,
                    @"SET ANSI_NULLS ON{0}SET QUOTED_IDENTIFIER ON{0}SET ANSI_PADDING ON{1}",
                    obj.Formater.Cr, obj.Formater.Delimiter);

                string scripts = StringHelper.GenerateRefactorScripts(obj.Formater, modifyDataQuerys);

                result = string.Format(CultureInfo.InvariantCulture, "{0}{1}", result, scripts);
                // The summaries array has one slot per script, filled in the same order as
                // modifyDataQuerys.
                summmaries = new Summary[modifyDataQuerys.Count];
                int i = 0;
                foreach (ScriptItem item in modifyDataQuerys)
                {
                    var summary = new Summary(item.Summary.Caption,
                        ScriptActionType.None, obj);
                    summary.UpdateSubOrder();
                    summmaries[i] = summary;
                    i++;
                }

                return result;
            }

            summmaries = new Summary[0];
            return string.Empty;
        }
        
        internal void ProcessObject(SqlCommentedObject inObj, Parser currentParser, RefactorEntryList refactors)
        {
            // Each processed object gets its own context through the generator, and all of them
            // share this helper and updateDataScriptStorage.
            ProcessTextObject(inObj, refactors, new RefactorParameter.ChangeTableStructureContextGenerator(this, inObj, updateDataScriptStorage),
                currentParser);
        }
        
        /// <summary>
        /// Builds a SqlForeignKey on the FK table and a matching SqlReference on the referenced
        /// table. The two share id, name, RefKeyId and column lists. All flags are off: checked,
        /// cascades off, enabled, replicated.
        /// </summary>
        private void AddForeignKey(SqlTable fkTable, SqlTable refTable, IEnumerable<string> fkColumnNames,
            IEnumerable<string> refColumnNames, string name)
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
            int keyId = 1;
            // RefKeyId ends up one more than the highest RefKeyId on the FK table, and at least 1;
            // existing values 1 and 3 give 4.
            foreach (SqlForeignKey fk in fkTable.ForeignKeys)
            {
                if (keyId <= fk.RefKeyId)
                {
                    keyId = fk.RefKeyId + 1;
                }
            }

            foreignKey.RefKeyId = keyId;
            reference.RefKeyId = keyId;
            foreignKey.Formater = refTable.Formater;
            reference.Formater = refTable.Formater;
            // keyId is reused as a 1-based column position, restarted for each list, so the FK and
            // referenced columns line up by position.
            keyId = 0;
            foreach (var column in fkColumnNames)
            {
                keyId++;
                foreignKey.AddFKColumn(keyId, column);
                reference.AddFKColumn(keyId, column);
            }

            keyId = 0;
            foreach (var column in refColumnNames)
            {
                keyId++;
                foreignKey.AddRefColumn(keyId, column);
                reference.AddRefColumn(keyId, column);
            }

            fkTable.AddForeignKey(foreignKey);
            refTable.AddReference(reference);
        }

        /// <summary>
        /// Returns false when the context is not a ChangeTableStructureContext or the object name
        /// derived from the column name is not a valid process object. Otherwise it returns true,
        /// whether or not the token was renamed.
        /// </summary>
        private bool ColumnFound(RefactorTextObjectGlobalContext context,
            NonterminalToken statement, Token nameToken,
            SqlTypes objectType, string defaultSchema)
        {
            if (!(context is ChangeTableStructureContext))
            {
                return false;
            }
            
            ObjectName columnName = ObjectName.GetObjectName(nameToken);
            ObjectName objectName = GetParentObjectName(columnName);
            if (objectName == null)
            {
                return false;
            }

            // An empty defaultSchema falls back to the schema of the object being processed.
            string schema = string.IsNullOrEmpty(defaultSchema)
                ? context.ProcessedObjectName.SchemaName
                : defaultSchema;
            UDScriptDependencyInfo info = updateDataScriptStorage.Find(objectName, schema);
            if (info != null)
            {
                // Server and database parts are cleared before renaming, so the rewritten
                // reference carries neither.
                columnName.ServerName = string.Empty;
                columnName.DatabaseName = string.Empty;
                RenameToken(nameToken, columnName);
            }

            return true;
        }


        private static Token FindAvailableParent(Token token)
        {
            var availableParent = new List<int>
                {
                    (int) SqlNonterminalSymbol.NONTERM_TABLE_SOURCE_ITEM_JOINED,
                    (int) SqlNonterminalSymbol.NONTERM_MERGE_STATEMENT,
                    (int) SqlNonterminalSymbol.NONTERM_DELETE_STATEMENT,
                    (int) SqlNonterminalSymbol.NONTERM_UPDATE_STATEMENT,
                    (int) SqlNonterminalSymbol.NONTERM_MODIFY_DS_QUERIES,
                    (int) SqlNonterminalSymbol.NONTERM_INSERT_STATEMENT,
                };
            return ParsedTreeHelper.FindParent(token, availableParent.ToArray());
        }

        /// <summary>
        /// Searches the ancestors for any of these kinds. It returns the match only when it is a
        /// plain table source; if another listed kind such as a MERGE source or OUTPUT item is
        /// matched, the result is null.
        /// </summary>
        private static Token FindParentTableSource(Token token)
        {
            var parent = new List<int>();
            parent.Add((int) SqlNonterminalSymbol.NONTERM_MERGE_USING_RESULT);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_MERGE_TABLE_SOURCE);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_DELETING_ROW_SOURCE);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_OUTPUT_TABLE_ITEM);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_NOLABEL_MODIFY_STATEMENT);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_LABEL_MODIFY_STATEMENT);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_LABELED_WAITFOR_STATEMENT);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_NONLABELED_WAITFOR_STATEMENT);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_MODIFY_STATEMENT_FROM);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_UPDATE_STATEMENT_VALUE);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_SET_UPDATE_SET_ITEM);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_TABLE_SOURCE_ITEM_JOINED);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_INSERT_STATEMENT);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_UPDATE_STATEMENT);
            parent.Add((int) SqlNonterminalSymbol.NONTERM_TABLE_SOURCE);
            Token modifyDsQuery = ParsedTreeHelper.FindParent(token, parent.ToArray());
            return modifyDsQuery == null || modifyDsQuery.Symbol.Index != (int) SqlNonterminalSymbol.NONTERM_TABLE_SOURCE
                ? null
                : modifyDsQuery;
        }
        
        /// <summary>
        /// Runs this helper's shared Parser, which replaces its RootToken, so the parse cannot
        /// overlap another use of Parser. Only ColumnsInExpressionsRefactor is registered, for four
        /// expression-bearing symbols. The fresh context has no processed object and no storage,
        /// and callers read KeyColumns and Modified from it.
        /// </summary>
        private ChangeTableStructureContext GetColumnDependenciesContextFromScript(string script)
        {
            Parser.Run(script, DataSource.Script);
            if (Parser.RootToken == null)
            {
                return null;
            }

            RefactorEntryList refactors = new RefactorEntryList();
            Refactor columnInExpressionRefactor = new ColumnsInExpressionsRefactor(Logger);
            refactors.Add(new RefactorEntry((int) SqlNonterminalSymbol.NONTERM_FULLTEXT_INDEX_SPECIFICATION,
                columnInExpressionRefactor));
            refactors.Add(new RefactorEntry((int) SqlNonterminalSymbol.NONTERM_INDEX_OPTIONS,
                columnInExpressionRefactor));
            refactors.Add(new RefactorEntry(
                (int) SqlNonterminalSymbol.NONTERM_COLUMN_STORAGE_PROPERTIES_ALGORITHM_EXPRESSION,
                columnInExpressionRefactor));
            refactors.Add(new RefactorEntry((int) SqlNonterminalSymbol.NONTERM_ALTER_TABLE_TABLE_COLUMN_SYMBOL,
                columnInExpressionRefactor));


            RefactorContext refactorContext = new RefactorContext()
                                                  { MetadataHelper = MetadataHelper };
            ChangeTableStructureContext context = new ChangeTableStructureContext(this, null, null);
            InternalProcessTextObject(Parser.RootToken, refactors, refactorContext, context);
            return context;
        }
        
        /// <summary>
        /// Returns an empty list when parsing fails or the pass left the context unmodified;
        /// otherwise returns its KeyColumns.
        /// </summary>
        private List<string> GetColumnsFromScript(string script)
        {
            var context = GetColumnDependenciesContextFromScript(script);
            if (context == null)
            {
                return new List<string>();
            }

            if (!context.Modified)
            {
                return new List<string>();
            }

            return context.KeyColumns;
        }

        private ObjectName GetParentObjectName(ObjectName objectName)
        {
            // Works on a clone, so the caller's column name is left unchanged. Returns null when
            // the derived name is not a valid process object.
            ObjectName parent = objectName.Clone();
            parent.MoveRight();
            if (!RefactorHelper.IsValidProcessObject(parent, MetadataHelper))
            {
                return null;
            }

            return parent;
        }

        /// <summary>
        /// Returns the first column matching under MetadataHelper.EqualsString, or null if none
        /// matches.
        /// </summary>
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
        
        private bool ObjectFound(RefactorTextObjectGlobalContext context,
            NonterminalToken statement, Token nameToken,
            SqlTypes objectType)
        {
            if (!IsValidTokenParent(nameToken))
            {
                return false;
            }

            if (!(context is ChangeTableStructureContext))
            {
                return false;
            }

            ObjectName tableName = ObjectName.GetObjectName(nameToken);
            // The schema is null when the context has no processed object name, as with the
            // context made while reading column dependencies.
            string schema = context.ProcessedObjectName != null ? context.ProcessedObjectName.SchemaName : null;

            NonterminalToken token = updateDataScriptStorage.GetDataSourceScript(tableName, schema);
            if (!RefactorHelper.IsValidProcessObject(tableName, MetadataHelper) || token == null)
            {
                return false;
            }

            Token parent = FindAvailableParent(nameToken);
            if (NeedAddTodoForToken(parent))
            {
                //We can't fix this statement
                return AddToDoToStatement(context, parent);
            }

            // Only a table reference inside a joined table source item can be replaced.
            if (parent == null || parent.Symbol.Index != (int) SqlNonterminalSymbol.NONTERM_TABLE_SOURCE_ITEM_JOINED)
            {
                return false;
            }

            parent = FindParentTableSource(nameToken);
            if (parent == null)
            {
                return false;
            }

            NonterminalToken tableSource = parent.AsNonterminal;
            // Works on a clone, so the stored template stays unchanged and each replacement is a
            // separate token tree.
            token = token.Clone() as NonterminalToken;
            // Moves any WITH table hints from the original table source onto matching table
            // references in the cloned query.
            ProcessTableOptions(token, tableSource, tableName, objectType, schema);
            // Without an alias, the table name is added as one, so references qualified by that
            // name still resolve against the inserted query.
            if (tableSource.FindTokenNonRecursive((int) SqlNonterminalSymbol.NONTERM_TABLE_ALIAS) == null)
            {
                ParsedTreeHelper.AddAliasIntoTableSource(tableSource, StringHelper.EscapeStringIfNeed(tableName.Name));
            }

            Token original =
                tableSource.FindTokenNonRecursive((int) SqlNonterminalSymbol.NONTERM_TABLE_NAME);
            if (original == null)
            {
                return false;
            }

            // A table name that is itself a generated token is left alone.
            if (NotRefactor(original))
            {
                return false;
            }

            // The clone is recorded before it goes into the tree, so later passes skip it; the
            // check keeps the list free of duplicates.
            if (!NotRefactor(token))
            {
                AddGeneratedToken(token);
            }

            ParsedTreeHelper.ReplaceToken(original, token);
            return true;
        }

        /// <summary>
        /// A SqlColumn's script is its parent table body, which is scripted only once no matter how
        /// many column sub-objects there are. Other sub-objects use ScriptCreate and are skipped
        /// when it returns false. Names parsed from each script are filtered to the table's real
        /// columns and appended.
        /// </summary>
        private void ProcessTableNotDropColumns(SqlTable table, List<string> columns)
        {

            var procesedSubObjectList = GetSubObjectsWithExpression(table);

            bool columnProceseced = false;
            foreach (ISqlSubObject subObject in procesedSubObjectList)
            {
                var column = subObject as SqlColumn;
                string script = null;
                if (column != null || subObject.ScriptCreate(out script))
                {
                    if (column != null)
                    {
                        if (columnProceseced)
                        {
                            continue;
                        }

                        // The column's Parent must be a SqlTable, or this cast throws.
                        script = ((SqlTable) column.Parent).ScriptTableBody();
                        columnProceseced = true;
                    }

                    var items = this.GetColumnsFromScript(script);
                    
                    SelectTableColumns(table, ref items);

                    columns.AddRange(items);
                }
            }
        }

        /// <summary>
        /// Does nothing when the original table source has no WITH hints. Otherwise it removes them
        /// and attaches a clone to every table source in the query whose resolved name equals the
        /// target. With "Orders WITH (NOLOCK)", each Orders reference in the query gets NOLOCK.
        /// </summary>
        private void ProcessTableOptions(NonterminalToken modifyDsQuery, NonterminalToken tableSourceToken, ObjectName targetTableName,
            SqlTypes objectType, string defaultSchemaName)
        {
            Token optionToken = tableSourceToken.FindTokenNonRecursive((int) SqlNonterminalSymbol.NONTERM_WITH_TABLE_HINTS);
            if (optionToken == null)
            {
                return;
            }

            // The hints are removed even if no table source in the query matches, so in that case
            // they are dropped.
            tableSourceToken.Tokens.Remove(optionToken);
            ObjectName targetName = targetTableName.Clone();
            RefactorHelper.InitializeObjectNameWithCheck(targetName, MetadataHelper, objectType,
                defaultSchemaName);
            foreach (Token token in modifyDsQuery.FindTokens((int) SqlNonterminalSymbol.NONTERM_TABLE_SOURCE))
            {
                Token tableName =
                    token.AsNonterminal.FindTokenNonRecursive((int) SqlNonterminalSymbol.NONTERM_TABLE_NAME);
                if (tableName != null)
                {
                    ObjectName name = ObjectName.GetObjectName(tableName);
                    // Names inside the query resolve as a view or table, while the target resolves
                    // with the caller's objectType; matches are compared through MetadataHelper.
                    RefactorHelper.InitializeObjectNameWithCheck(name, MetadataHelper, SqlTypes.View | SqlTypes.Table,
                        defaultSchemaName);
                    if (name.Equals(targetName, MetadataHelper))
                    {
                        // Each match gets its own clone of the hint token.
                        token.AsNonterminal.Tokens.Add(optionToken.Clone() as Token);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only names that match a column of the table, in the same order and with duplicates
        /// kept, and replaces the caller's list through ref.
        /// </summary>
        private void SelectTableColumns(ITabledObject table, ref List<string> columnsNames)
        {
            List<string> tempColumnNames = new List<string>();
            foreach (var columName in columnsNames)
            {
                if (GetTableColumnByName(table, columName) != null)
                {
                    tempColumnNames.Add(columName);
                }
            }

            columnsNames = tempColumnNames;
        }
    }
}
