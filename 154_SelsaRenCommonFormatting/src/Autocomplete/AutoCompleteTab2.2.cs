/*
 * Collects tables, views, procedures, functions, types and select-derived result sets declared in
 * the edited script so autocomplete can offer them as hints. As the base tab walks the tokens of a
 * go block, SELECT, WITH and CREATE tokens trigger a recovery point, a one-statement grammar parse
 * through m_parser with AnalyzeStatement as its callback, and then a rollback, so the base walk
 * continues unchanged. Parsed objects gather in m_objects and are appended to the block's
 * ScriptContext. The two ignore locations keep statements already covered by an enclosing view,
 * select or schema from being parsed again. A background processor rebinds objects to the default
 * database when the connection changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Tab containing information about the script
    /// Parses given script for tables, views, types, stored procedures and functions
    /// Parsed content is used for further hints
    /// </summary>
    class AutoCompleteTab2 : BaseAutoCompleteTab
    {
        #region Fields

        #region Grammar symbols

        /// <summary>
        /// Indices of grammar terminals, compared against Symbol.Index of the current token; they
        /// must agree with the grammar loaded by GrammarLoader, which the parser is built from.
        /// </summary>
        private const int CREATE_SYMBOL = 353;
        private const int FUNCTION_SYMBOL = 782;
        private const int IDENTIFIER_SYMBOL = 829;
        private const int PROC_SYMBOL = 1173;
        private const int PROCEDURE_SYMBOL = 1175;
        private const int SCHEMA_SYMBOL = 1318;
        private const int SELECT_SYMBOL = 1341;
        private const int TABLE_SYMBOL = 1470;
        private const int TYPE_SYMBOL = 1526;
        private const int VIEW_SYMBOL = 1576;
        private const int WITH_SYMBOL = 1594;

        /// <summary>
        /// Indices of grammar nonterminals looked up in the parse tree that AnalyzeStatement
        /// receives.
        /// </summary>
        private const int CREATE_FUNCTION_STATEMENT = 1957;
        private const int CREATE_PROCEDURE_STATEMENT = 1974;
        private const int CREATE_SCHEMA_STATEMENT = 1983;
        private const int CREATE_TABLE_STATEMENT = 2002;
        private const int CREATE_TYPE_STATEMENT = 2003;
        private const int CREATE_VIEW_STATEMENT = 2005;
        private const int OBJECT_NAME = 2398;
        private const int SCHEMA_ELEMENT_BOUNDARY = 2561;
        private const int SCHEMA_NAME_CLAUSE = 2562;
        private const int SELECT_STATEMENT = 2568;
        private const int QUERY_BODY_EXPRESSION = 2741;

        #endregion

        /// <summary>
        /// Description of the database that objects without an explicit database name are bound to;
        /// it is set at the start of each go block and copied into every object by
        /// InitializeScriptObject.
        /// </summary>
        private DbDescription m_currentDbDescription;

        #region Hints

        /// <summary>
        /// Contains all created script objects
        /// </summary>
        private readonly List<ScriptObject> m_objects = new List<ScriptObject>();
        /// <summary>
        /// Script object provider
        /// </summary>
        private readonly ScriptObjectsDataSource m_scriptDataSource = new ScriptObjectsDataSource();

        #endregion

        #region Background change connection

        /// <summary>
        /// Change connection processor
        /// </summary>
        private readonly BackgroundProcessorOnDelegate<string> m_changeConnectionProcessor =
            new BackgroundProcessorOnDelegate<string>();

        /// <summary>
        /// Grammar parser reused for every statement parse; ParseStatement configures it again
        /// before each run, and Dispose releases it.
        /// </summary>
        private SelsaRen.Common.GrammarParser.Parser m_parser;
        /// <summary>
        /// Database name given to objects that don't name their own. It starts as the USE database
        /// found for the block, and a later USE declaration in the block replaces it.
        /// </summary>
        private string m_currentDatabase = string.Empty;
        /// <summary>
        /// True while m_currentDatabase came from the connection's default rather than from a USE
        /// declaration; it is copied to IsDefaultDatabase so ProcessChangeConnection knows which
        /// objects to rebind.
        /// </summary>
        private bool m_currentDatabaseIsDefaultTabDatabase = true;

        #endregion

        #region Behavior

        /// <summary>
        /// Ignores parsing all statements in range. Used for inline views contained in create/alter view statement
        /// </summary>
        private SelsaRen.Common.GrammarParser.Location m_ignoreSelectStatement = new SelsaRen.Common.GrammarParser.Location(-1, -1, -1);
        /// <summary>
        /// Ignores all statements in range. Used to ignore statements inside create schema statement
        /// </summary>
        private SelsaRen.Common.GrammarParser.Location m_ignoreCreateStatement = new SelsaRen.Common.GrammarParser.Location(1, -1, -1);

        #endregion

        #endregion

        #region Construction & finalization

        public AutoCompleteTab2(object key, SelsaRen.Common.Formatting.Autocomplete.Autocomplete autoComplete) : base(key, autoComplete)
        {
            // Connection strings queued by ChangeConnection are handed to ProcessChangeConnection
            // by this processor; the handler is set before Initialize is called.
            m_changeConnectionProcessor.ProcessWorkHandler = ProcessChangeConnection;
            m_changeConnectionProcessor.Initialize("Change connection thread");

            Tokenizer tokenizer = null;
            try
            {
                // The local is cleared once the parser has been built from the tokenizer, so the
                // finally block disposes the tokenizer only when building the parser threw. A
                // failure in the Tokenizer constructor leaves the variable null, with nothing to
                // dispose.
                tokenizer = new Tokenizer(GrammarLoader.Grammar);
                m_parser = new SelsaRen.Common.GrammarParser.Parser(tokenizer);
                tokenizer = null;
            }
            finally
            {
                if (tokenizer != null)
                    tokenizer.Dispose();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets collection of script objects held by current tab
        /// </summary>
        public SortedCollection<ObjectItem> ScriptObjects
        {
            // Exposes the sorted object list of the shared data source, which is the same metadata
            // every ScriptObject created here is constructed with.
            get { return m_scriptDataSource.Metadata.Objects; }
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Called when connection has changed
        /// </summary>
        /// <param name="connectionString">new connection</param>
        internal override void ChangeConnection(string connectionString)
        {
            base.ChangeConnection(connectionString);
            // The string is queued rather than handled inline; ProcessChangeConnection acts on it
            // only if it still equals CurrentConnection when the task runs.
            m_changeConnectionProcessor.AddTask(connectionString);
        }

        /// <summary>
        /// Deletes script objects
        /// </summary>
        /// <param name="scriptObjects">Script objects to delete</param>
        internal override void DeleteScriptObjects(IEnumerable<BaseScriptObject> scriptObjects)
        {
            m_scriptDataSource.RemoveObjects(scriptObjects);
        }

        /// <summary>
        /// Adds script objects
        /// </summary>
        /// <param name="scriptObjects">Script objects to add</param>
        internal override void AddScriptObjects(IEnumerable<BaseScriptObject> scriptObjects)
        {
            // After adding, objects that fall under the database in force at the block end are
            // rebound to that database.
            m_scriptDataSource.AddObjects(scriptObjects);

            // The last database declaration before the block end decides which database the
            // objects belong to; null means no USE declaration precedes it.
            Declaration currentDatabase = GlobalScriptContext.Databases.FindItemBefore(ScriptContext.Block.EndLocation);

            bool isDefaultDatabase;
            string databaseName = string.Empty;
            DbDescription dbDescription;
            Location usedDatabaseStartLocation;

            if (currentDatabase == null)
            {
                isDefaultDatabase = true;
                dbDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection, string.Empty);
                if (dbDescription != null)
                    databaseName = dbDescription.Name;

                // With no USE declaration, the second boundary passed to IsInRange below is the
                // maximum location.
                usedDatabaseStartLocation = new Location(int.MaxValue, int.MaxValue, int.MaxValue);
            }
            else
            {
                isDefaultDatabase = false;
                databaseName = currentDatabase.Name;
                // The declared name is the fallback; when the connection manager knows the
                // database, its own Name replaces it.
                dbDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection,
                    currentDatabase.Name);
                if (dbDescription != null)
                    databaseName = dbDescription.Name;
                // The USE declaration's location becomes the second boundary for IsInRange below.
                usedDatabaseStartLocation = new Location(currentDatabase.Location);
            }


            bool recalculate = false;
            // Only objects that GoBlockChangesTracker.IsInRange places relative to the block end
            // and that boundary get the database name, its description and the default flag. Any
            // such object causes one refilter after the loop.
            foreach (ScriptObject scriptObject in GlobalScriptContext.Objects)
            {
                if (
                    GoBlockChangesTracker.IsInRange(scriptObject.Location, ScriptContext.Block.EndLocation,
                        usedDatabaseStartLocation))
                {
                    scriptObject.IsDefaultDatabase = isDefaultDatabase;
                    scriptObject.DbDescription = dbDescription;
                    scriptObject.DatabaseName = databaseName;
                    recalculate = true;
                }
            }

            // RefilterDataSource runs once, and only if some object was changed.
            if (recalculate)
                m_scriptDataSource.RefilterDataSource();
        }

        /// <summary>
        /// Finishes changes, frees resources
        /// </summary>
        internal override void FinishProcessScriptChanges()
        {
        }

        /// <summary>
        /// Gets script object hint datasource
        /// </summary>
        /// <returns>Script objects data source</returns>
        internal override IMetadataHintDataSource GetScriptObjectHintDataSource(Location location)
        {
            // Each call returns a new filtered view over the same shared data source. The view
            // gets a new Location built from the argument, so it does not hold the caller's
            // instance.
            return new ScriptObjectsFilteredDataSource(m_scriptDataSource, new Location(location));
        }

        internal override void AddScriptDataSource(IScriptDataSource scriptDataSource)
        {
            if (scriptDataSource == null)
                return;

            // The new source is pointed at this tab's metadata at once, before any go block
            // post-processing refreshes it again.
            scriptDataSource.ChangeMetadata(m_scriptDataSource);

            // Here and in PostProcessGoBlock, AdditionalScriptSources is touched under its own
            // lock, so adding a source cannot interleave with the refresh loop.
            lock (AdditionalScriptSources)
            {
                AdditionalScriptSources.Add(scriptDataSource);
            }
        }

        internal override void PostProcessGoBlock()
        {
            base.PostProcessGoBlock();

            lock (AdditionalScriptSources)
            {
                // Disposed sources are gathered first and removed after the loop, since removing
                // them inside the foreach would change the collection being enumerated.
                List<IScriptDataSource> disposed = new List<IScriptDataSource>();

                foreach (IScriptDataSource additionalScriptSource in AdditionalScriptSources)
                {
                    if (!additionalScriptSource.IsDisposed)
                    {
                        // Live sources get the updated metadata after each go block.
                        additionalScriptSource.ChangeMetadata(m_scriptDataSource);
                    }
                    else
                    {
                        disposed.Add(additionalScriptSource);
                    }
                }

                foreach (IScriptDataSource scriptDataSource in disposed)
                {
                    AdditionalScriptSources.Remove(scriptDataSource);
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Releases used resources
        /// </summary>
        /// <param name="disposing">TRUE when called method was Dispose method; otherwise False</param>
        protected override void Dispose(bool disposing)
        {
            // The change-connection worker is stopped before base disposal. The parser is released
            // afterwards and the field is cleared, so no later parse can use it.
            if (!Disposed && disposing && m_changeConnectionProcessor != null)
                m_changeConnectionProcessor.Dispose();

            base.Dispose(disposing);

            if (!Disposed && disposing && m_parser != null)
            {
                m_parser.Dispose();
                m_parser = null;
                // Forces a garbage collection after the parser is released.
                GC.Collect();
            }
        }

        protected override void BeginProcessGoBlock()
        {
            // Both ignore locations are reset at the start of each block, so a range left over
            // from the previous block doesn't suppress statements in this one.
            m_ignoreSelectStatement = new SelsaRen.Common.GrammarParser.Location(-1, -1, -1);
            m_ignoreCreateStatement = new SelsaRen.Common.GrammarParser.Location(-1, -1, -1);

            // The USE database in force at the block's base location is read under a lock. An
            // empty result means the tab falls back to the connection's default database.
            m_currentDatabase = InternalGetUseDatabaseWithLock(GetBaseLocation());
            m_currentDatabaseIsDefaultTabDatabase = false;

            if (string.IsNullOrEmpty(m_currentDatabase))
            {
                m_currentDatabaseIsDefaultTabDatabase = true;
                // The default description's Name becomes the current database. When no description
                // is available, the name stays empty and the description stays null.
                var desc = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection, string.Empty);
                if (desc!=null)
                    m_currentDatabase = desc.Name;

                m_currentDbDescription = desc;
            }
            else
            {
                // For an explicit database the description is looked up by name, and its Name
                // replaces the written name when the description is found.
                m_currentDbDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection, m_currentDatabase);
                if (m_currentDbDescription != null)
                    m_currentDatabase = m_currentDbDescription.Name;
            }
        }

        protected override void ProcessUseDatabaseDeclaration(string useDatabase)
        {
            // Objects initialized after this USE declaration get the named database and are no
            // longer marked as default, so a later connection change leaves them alone.
            m_currentDatabase = useDatabase;
            m_currentDatabaseIsDefaultTabDatabase = false;
        }

        protected override void ProcessAnyToken(BaseTerminalEnumerator terminalEnumerator)
        {
            // Tokens at or before m_ignoreSelectStatement belong to a select or view that was
            // already parsed and are skipped. For example, after a CREATE VIEW whose body ends at
            // position 120, a SELECT at position 80 inside it gives 80 <= 120 and produces no
            // extra object.
            if (terminalEnumerator.Current != null && terminalEnumerator.Current.Location.Position > m_ignoreSelectStatement.Position)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case SELECT_SYMBOL:
                        // The recovery point and the rollback leave the enumerator where it was,
                        // so the base processing below still sees the SELECT or WITH token.
                        terminalEnumerator.AddRecoveryPoint();
                        ParseStatement(terminalEnumerator);
                        terminalEnumerator.RollbackToRecoveryPoint();
                        break;
                    case WITH_SYMBOL:
                        terminalEnumerator.AddRecoveryPoint();
                        ParseStatement(terminalEnumerator);
                        terminalEnumerator.RollbackToRecoveryPoint();
                        break;
                }
            }

            base.ProcessAnyToken(terminalEnumerator);
        }

        protected override void CreateAlterStatementProcess(TerminalEnumerator2 terminalEnumerator)
        {
            // Only CREATE tokens past m_ignoreCreateStatement are examined, so table and view
            // statements inside a CREATE SCHEMA that AnalyzeStatement already handled are not
            // parsed twice.
            if (terminalEnumerator.Current != null && terminalEnumerator.Current.Symbol.Index == CREATE_SYMBOL &&
                terminalEnumerator.Current.Location.Position > m_ignoreCreateStatement.Position)
            {
                terminalEnumerator.AddRecoveryPoint();
                // Peeks at the next meaningful token after CREATE to decide whether this is an
                // object kind the tab records.
                terminalEnumerator.MoveNext();
                ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);

                // At end of input the method returns early, skipping both the rollback and the
                // base processing.
                if (terminalEnumerator.Current == null)
                    return;

                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case FUNCTION_SYMBOL:
                    case PROC_SYMBOL:
                    case PROCEDURE_SYMBOL:
                    case SCHEMA_SYMBOL:
                    case TABLE_SYMBOL:
                    case TYPE_SYMBOL:
                    case VIEW_SYMBOL:
                        // Rolling back and setting a new recovery point restarts the parse at
                        // CREATE, and the rollback after the switch returns there once more for
                        // the base processing. For other kinds, that single rollback undoes the
                        // peek.
                        terminalEnumerator.RollbackToRecoveryPoint();
                        terminalEnumerator.AddRecoveryPoint();
                        ParseStatement(terminalEnumerator);
                        break;
                }

                terminalEnumerator.RollbackToRecoveryPoint();
            }
            base.CreateAlterStatementProcess(terminalEnumerator);
        }

        private void ParseStatement(BaseTerminalEnumerator terminalEnumerator)
        {
            // Each run parses tokens split by statement and hands each statement to
            // AnalyzeStatement, which stops the parser after the first one.
            m_parser.States = SelsaRen.Common.GrammarParser.Parser.OptionStates.SplitByStatement;
            m_parser.StatementAction = AnalyzeStatement;
            m_parser.Mode = SelsaRen.Common.GrammarParser.Parser.TokenMode.TokensOnly;
            terminalEnumerator.GetSameTerminalOnNextRead = true;

            // m_objects holds only this run's results, so clearing it keeps earlier objects from
            // being added to ScriptContext twice.
            m_objects.Clear();

            m_parser.Run(terminalEnumerator);

            // The objects parsed from this statement are added to the current block's context.
            ScriptContext.Objects.AddRange(m_objects);
        }

        private void AnalyzeStatement(ParserState state, SelsaRen.Common.GrammarParser.Location location, NonterminalToken root,
                                      string errorStatement)
        {
            // A null root yields no object, but the parser is still stopped below.
            if (root != null)
            {
                // The set lists every statement kind this tab records; the node FindToken returns
                // for these kinds decides which branch runs below.
                BitSet lookup = new BitSet();
                lookup.SetBit(CREATE_SCHEMA_STATEMENT);
                lookup.SetBit(CREATE_TABLE_STATEMENT);
                lookup.SetBit(CREATE_VIEW_STATEMENT);
                lookup.SetBit(CREATE_FUNCTION_STATEMENT);
                lookup.SetBit(CREATE_PROCEDURE_STATEMENT);
                lookup.SetBit(CREATE_TYPE_STATEMENT);
                lookup.SetBit(SELECT_STATEMENT);
                lookup.SetBit(QUERY_BODY_EXPRESSION);

                NonterminalToken node =
                    root.FindToken(lookup) as NonterminalToken;

                if (node != null)
                {
                    if (node.Symbol.Index == CREATE_SCHEMA_STATEMENT)
                    {
                        NonterminalToken schemaNameClause =
                            node.FindTokenNonRecursive(new[] {SCHEMA_NAME_CLAUSE}) as NonterminalToken;
                        // "dbo" is used as the schema when the schema name clause has no leading
                        // identifier.
                        string schemaName = "dbo";
                        if (schemaNameClause != null && schemaNameClause.LeftmostTerminalNonComment != null &&
                            schemaNameClause.LeftmostTerminalNonComment.Symbol.Index == IDENTIFIER_SYMBOL)
                        {
                            schemaName = ObjectName.GetObjectName(schemaNameClause.LeftmostTerminalNonComment).Name;
                        }

                        // Only table and view statements found in the schema become objects, each
                        // getting this schema unless it names its own. SCHEMA_ELEMENT_BOUNDARY is
                        // passed to the search along with them.
                        foreach (NonterminalToken statement in
                            node.FindTokens(
                            new[]
                                    {
                                        CREATE_TABLE_STATEMENT,
                                        CREATE_VIEW_STATEMENT
                                    }, new[] {SCHEMA_ELEMENT_BOUNDARY}, null))
                        {
                            ScriptObject scriptObject = ProcessStatement(statement, schemaName);

                            if (scriptObject != null)
                                m_objects.Add(scriptObject);
                        }
                        // CreateAlterStatementProcess afterwards ignores every CREATE up to the
                        // end of this statement, so the inner CREATE TABLE and CREATE VIEW tokens
                        // don't produce duplicates.
                        m_ignoreCreateStatement = root.RightmostTerminal.Location;
                    }
                    else
                    {
                        // Statements outside CREATE SCHEMA default to the "dbo" schema.
                        ScriptObject scriptObject = ProcessStatement(node, "dbo");

                        if (scriptObject != null)
                            m_objects.Add(scriptObject);
                    }
                }
            }

            // The parser stops after the first statement, so each ParseStatement call handles one
            // statement.
            m_parser.IsStopRequired = true;
        }
        
        private ScriptObject ProcessStatement(NonterminalToken statement, string defaultSchema)
        {
            switch (statement.Symbol.Index)
            {
                case SELECT_STATEMENT:
                case QUERY_BODY_EXPRESSION:
                    // Setting the ignore location to the select's end keeps its nested SELECT and
                    // WITH tokens from being parsed again by ProcessAnyToken.
                    m_ignoreSelectStatement = statement.RightmostTerminal.Location;
                    // When the helper returns no name, null is returned and nothing is recorded.
                    ObjectName selectStatementObjectName = LoadScriptMetadataHelper.ProcessSelectStatement(statement);
                    if (selectStatementObjectName !=null)
                    {
                        // The select is recorded as a table-type object with an empty script. Its
                        // location is set to the statement end instead of the start, and its
                        // columns come from the generated select data.
                        ScriptObject temporaryObject = new ScriptObject(AutoComplete,
                            m_scriptDataSource.Metadata);
                        InitializeScriptObject(temporaryObject, selectStatementObjectName, statement,
                            "dbo");

                        temporaryObject.Script = string.Empty;
                        temporaryObject.Type = HintType.Table;
                        temporaryObject.Location = new Location(ParsedTreeHelper.GetEndLocation(statement, false));
                        temporaryObject.SetSelectStatementData(
                            LoadColumnsHelper.GenerateSelectStatementData(statement));

                        return temporaryObject;
                    }
                    return null;
            }

            // For CREATE statements an object is returned even when no OBJECT_NAME node or name is
            // found. It then carries only its constructor state, and the caller adds it anyway.
            ScriptObject scriptObject = new ScriptObject(AutoComplete, m_scriptDataSource.Metadata);

            NonterminalToken temp = statement.FindToken(new[] {OBJECT_NAME}) as NonterminalToken;

            if (temp != null)
            {
                ObjectName objectName = ObjectName.GetObjectName(temp);

                if (objectName != null)
                {
                    InitializeScriptObject(scriptObject, objectName, statement, defaultSchema);

                    // The statement's text is kept as the object's script.
                    scriptObject.Script = ((SelsaRen.Common.GrammarParser.Tokens.Token) statement).TextWithGarbage;

                    switch (statement.Symbol.Index)
                    {
                        case CREATE_TABLE_STATEMENT:
                            {
                                scriptObject.Type = HintType.Table;
                                LoadScriptMetadataHelper.ParseTableColumns(statement, scriptObject);
                                break;
                            }
                        case CREATE_VIEW_STATEMENT:
                            {
                                scriptObject.Type = HintType.View;
                                LoadScriptMetadataHelper.ParseViewDeclaration(statement, scriptObject);
                                // The view's end becomes the select ignore location, so its
                                // defining query is not recorded as a separate select object.
                                m_ignoreSelectStatement = statement.RightmostTerminal.Location;
                                break;
                            }
                        case CREATE_FUNCTION_STATEMENT:
                            {
                                // Unlike the other kinds, no Type is assigned here for functions.
                                LoadScriptMetadataHelper.ParseFunctionDeclaration(statement, scriptObject);
                                break;
                            }
                        case CREATE_PROCEDURE_STATEMENT:
                            {
                                scriptObject.Type = HintType.Procedure;
                                LoadScriptMetadataHelper.ParseProcedureDeclaration(statement, scriptObject);
                                break;
                            }
                        case CREATE_TYPE_STATEMENT:
                            {
                                scriptObject.Type = HintType.DataType;
                                LoadScriptMetadataHelper.ParseTypeDeclaration(statement, scriptObject);
                                break;
                            }
                    }
                }
            }

            return scriptObject;
        }

        private void InitializeScriptObject(ScriptObject scriptObject, ObjectName objectName, SelsaRen.Common.GrammarParser.Tokens.Token statement,
                                            string defaultSchema)
        {
            // Names missing from the statement are filled in from context: the schema from
            // defaultSchema and the database from the block's current database. For example,
            // CREATE TABLE t in a block after USE Db1 gets schema "dbo" and database "Db1", with
            // IsDefaultDatabase false.
            scriptObject.Name = objectName.Name;
            scriptObject.SchemaName = objectName.SchemaName;
            if (string.IsNullOrEmpty(scriptObject.SchemaName))
                scriptObject.SchemaName = defaultSchema;

            scriptObject.DatabaseName = objectName.DatabaseName;
            if (string.IsNullOrEmpty(scriptObject.DatabaseName))
            {
                scriptObject.DatabaseName = m_currentDatabase;
                // IsDefaultDatabase is set only when the database is taken from context; a
                // database name written in the statement leaves the flag as the constructor left
                // it.
                scriptObject.IsDefaultDatabase = m_currentDatabaseIsDefaultTabDatabase;
            }

            // The object's location is the statement's start; select objects overwrite it with the
            // end afterwards.
            scriptObject.Location = new Location(statement.Location);
            scriptObject.DbDescription = m_currentDbDescription;
        }

        private void ProcessChangeConnection(string newConnectionString)
        {
            // Runs on the background processor. A queued string that no longer equals
            // CurrentConnection is dropped, so only the latest connection change rebinds objects.
            if (string.Equals(newConnectionString, CurrentConnection, StringComparison.Ordinal))
            {
                var currentDatabaseDescription =
                        AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(newConnectionString, string.Empty);

                // Locks GlobalScriptContext while its objects are changed from the background
                // thread.
                lock (GlobalScriptContext)
                {
                    foreach (ScriptObject obj in GlobalScriptContext.Objects)
                    {
                        // Only objects marked as default-database are rebound. Each gets the new
                        // default description and its Name, or an empty name when the connection
                        // has no description.
                        if (obj.IsDefaultDatabase)
                        {
                            obj.DbDescription = currentDatabaseDescription;
                            obj.DatabaseName = currentDatabaseDescription!=null?currentDatabaseDescription.Name:string.Empty;
                        }
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
