/*
 * Builds autocomplete entries for objects that a script defines itself, by re-parsing single
 * statements out of the token stream as the base tab walks it. BeginProcessGoBlock settles the
 * database in effect for a block. CreateAlterStatementProcess and ProcessAnyToken spot trigger
 * tokens and call ParseStatement, whose parser calls AnalyzeStatement back. AnalyzeStatement then
 * uses ProcessStatement and InitializeScriptObject to turn the found create or select statement
 * into ScriptObject entries in the script context. The two ignore locations stop tokens inside an
 * already handled statement from being parsed again. Connection changes are queued to a background
 * processor that rebinds objects using the default database, and m_scriptDataSource feeds the hint
 * and additional data sources.
 */
using System.Collections.Generic;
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
using Location = SelsaRen.Common.GrammarParser.Location;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Represents a helper for autocompletion for a specific script
    /// </summary>
    internal class AutoCompleteTab2 : BaseAutoCompleteTab
    {
        /// <summary>
        /// Database description in effect for the current go block, copied onto every script object
        /// built afterwards; it may be null when the connection has no description.
        /// </summary>
        private DbDescription m_currentDbDescription;
        /// <summary>
        /// Queues connection strings so ProcessChangeConnection runs on its own worker rather than
        /// on the caller's thread.
        /// </summary>
        private readonly BackgroundProcessorOnDelegate<string> m_changeConnectionProcessor = new BackgroundProcessorOnDelegate<string>();
        /// <summary>
        /// Objects gathered during one ParseStatement run; AnalyzeStatement appends to it and
        /// ParseStatement clears it first and then copies it into ScriptContext.Objects.
        /// </summary>
        private readonly List<ScriptObject> m_objects = new List<ScriptObject>();
        private Parser m_parser;
        private readonly ScriptObjectsDataSource m_scriptDataSource = new ScriptObjectsDataSource();
        /// <summary>
        /// Database name given to objects whose name carries no database part.
        /// </summary>
        private string m_currentDatabase = string.Empty;
        /// <summary>
        /// True when m_currentDatabase came from the connection's default rather than from a use
        /// declaration; copied into IsDefaultDatabase so connection changes can rebind those
        /// objects.
        /// </summary>
        private bool m_currentDatabaseIsDefaultTabDatabase = true;
        /// <summary>
        /// A create token is only re-parsed when its position is greater than this location's
        /// position, so tokens inside an already parsed schema statement are skipped.
        /// </summary>
        private Location m_ignoreCreateStatement = new Location(1, -1, -1);
        /// <summary>
        /// Same guard for the select-related tokens handled in ProcessAnyToken; it is moved to the
        /// end of each select or view statement that is processed.
        /// </summary>
        private Location m_ignoreSelectStatement = new Location(-1, -1, -1);

        public AutoCompleteTab2(object key, SelsaRen.Common.Formatting.Autocomplete.Autocomplete autoComplete)
            : base(key, autoComplete)
        {
            m_changeConnectionProcessor.ProcessWorkHandler = ProcessChangeConnection;
            m_changeConnectionProcessor.Initialize("Change connection thread");

            // If the Tokenizer or Parser constructor throws, the finally block disposes the
            // tokenizer. Once the parser is built the local is nulled, so the tokenizer stays
            // alive for the parser to use.
            Tokenizer tokenizer = null;
            try
            {
                tokenizer = new Tokenizer(GrammarLoader.Grammar);
                m_parser = new Parser(tokenizer);
                tokenizer = null;
            }
            finally
            {
                tokenizer?.Dispose();
            }
        }

        /// <summary>
        /// Exposes the object collection held in the shared script data source's metadata.
        /// </summary>
        public SortedCollection<ObjectItem> ScriptObjects
        {
            get
            {
                return m_scriptDataSource.Metadata.Objects;
            }
        }

        protected override void BeginProcessGoBlock()
        {
            // Both guards are reset at the start of every block, so no position from an earlier
            // block suppresses parsing.
            m_ignoreSelectStatement = new Location(-1, -1, -1);
            m_ignoreCreateStatement = new Location(-1, -1, -1);

            // An empty result is treated as no use declaration, and the connection's default
            // database is looked up instead.
            m_currentDatabase = InternalGetUseDatabaseWithLock(GetBaseLocation());
            m_currentDatabaseIsDefaultTabDatabase = false;

            if (string.IsNullOrEmpty(m_currentDatabase))
            {
                m_currentDatabaseIsDefaultTabDatabase = true;
                var databaseDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection, string.Empty);
                if (databaseDescription != null)
                {
                    // When a description is found, its name replaces the empty name. Otherwise
                    // m_currentDatabase stays empty and m_currentDbDescription is set to null.
                    m_currentDatabase = databaseDescription.Name;
                }

                m_currentDbDescription = databaseDescription;
            }
            else
            {
                m_currentDbDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection, m_currentDatabase);
                if (m_currentDbDescription != null)
                {
                    // The description's name replaces the name as written in the script. If no
                    // description is found, the written name is kept.
                    m_currentDatabase = m_currentDbDescription.Name;
                }
            }
        }

        protected override void CreateAlterStatementProcess(TerminalEnumerator2 terminalEnumerator)
        {
            // Only a token with symbol 353 that lies past the last parsed create statement is
            // examined further.
            if (terminalEnumerator.Current != null && terminalEnumerator.Current.Symbol.Index == 353)
            {
                if (terminalEnumerator.Current.Location.Position > m_ignoreCreateStatement.Position)
                {
                    // Marks the trigger token so it can be returned to after looking ahead at the
                    // next significant token.
                    terminalEnumerator.AddRecoveryPoint();

                    //read next token
                    terminalEnumerator.MoveNext();
                    ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);
                    if (terminalEnumerator.Current == null)
                    {
                        // If there is no token after the keyword, the method returns here without
                        // calling the base processing.
                        return;
                    }

                    switch (terminalEnumerator.Current.Symbol.Index)
                    {
                        case 782:
                        case 1173:
                        case 1175:
                        case 1318:
                        case 1470:
                        case 1526:
                        case 1576:
                            // Rewinds to the trigger token so the parse starts at it, then sets a
                            // fresh recovery point so that, after the parse, the enumerator can be
                            // returned there once more.
                            terminalEnumerator.RollbackToRecoveryPoint();
                            terminalEnumerator.AddRecoveryPoint();
                            ParseStatement(terminalEnumerator);
                            break;
                    }

                    // Each AddRecoveryPoint is matched by one rollback, so base processing sees
                    // the same token this method received.
                    terminalEnumerator.RollbackToRecoveryPoint();
                }
            }

            base.CreateAlterStatementProcess(terminalEnumerator);
        }

        protected override void Dispose(bool disposing)
        {
            if (!Disposed && disposing)
            {
                // The worker is disposed before base disposal, and the parser after it. The parser
                // reference is then nulled so it is not disposed twice.
                m_changeConnectionProcessor?.Dispose();
            }

            base.Dispose(disposing);

            if (!Disposed && disposing)
            {
                if (m_parser != null)
                {
                    m_parser.Dispose();
                    m_parser = null;

                    System.GC.Collect();
                }
            }
        }

        protected override void ProcessAnyToken(BaseTerminalEnumerator terminalEnumerator)
        {
            if (terminalEnumerator.Current != null)
            {
                // Tokens at or before the end of the last handled select or view statement are
                // skipped, so a nested select is not turned into a second object.
                if (terminalEnumerator.Current.Location.Position > m_ignoreSelectStatement.Position)
                {
                    switch (terminalEnumerator.Current.Symbol.Index)
                    {
                        // Both trigger symbols take the same path: mark, parse from here, then
                        // rewind so the base class keeps walking from this token.
                        case 1341:
                            terminalEnumerator.AddRecoveryPoint();
                            ParseStatement(terminalEnumerator);
                            terminalEnumerator.RollbackToRecoveryPoint();
                            break;
                        case 1594:
                            terminalEnumerator.AddRecoveryPoint();
                            ParseStatement(terminalEnumerator);
                            terminalEnumerator.RollbackToRecoveryPoint();
                            break;
                    }
                }
            }

            base.ProcessAnyToken(terminalEnumerator);
        }

        /// <summary>
        /// A use declaration from the script clears the default flag, so these objects keep their
        /// declared database when the connection changes.
        /// </summary>
        protected override void ProcessUseDatabaseDeclaration(string useDatabase)
        {
            m_currentDatabase = useDatabase;
            m_currentDatabaseIsDefaultTabDatabase = false;
        }

        internal override void AddScriptDataSource(IScriptDataSource scriptDataSource)
        {
            // A null source is ignored. Otherwise the source is pointed at this tab's metadata now
            // and kept so PostProcessGoBlock can point it again after every block.
            if (scriptDataSource != null)
            {
                scriptDataSource.ChangeMetadata(m_scriptDataSource);

                // Taken because PostProcessGoBlock enumerates and prunes the same list under this
                // lock.
                lock (AdditionalScriptSources)
                {
                    AdditionalScriptSources.Add(scriptDataSource);
                }
            }
        }

        internal override void AddScriptObjects(IEnumerable<SelsaRen.Common.Formatting.Metadata.BaseScriptObject> scriptObjects)
        {
            m_scriptDataSource.AddObjects(scriptObjects);

            // Finds the last database declaration before the end of the current block; null means
            // the block runs under the connection's default database.
            var declaration = GlobalScriptContext.Databases.FindItemBefore(ScriptContext.Block.EndLocation);

            bool isDefaultDatabase;
            string databaseName = string.Empty;
            DbDescription databaseDescription;
            SyntaxHighlighting.Location databaseLocation;

            //if default script database
            if (declaration == null)
            {
                isDefaultDatabase = true;
                databaseDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection, string.Empty);
                if (databaseDescription != null)
                {
                    databaseName = databaseDescription.Name;
                }
                // With no declaration, a location at int.MaxValue stands in for the declaration
                // position in the range check below.
                databaseLocation = new SyntaxHighlighting.Location(int.MaxValue, int.MaxValue, int.MaxValue);
            }
            else
            {
                isDefaultDatabase = false;
                // The declared name is kept as written unless the connection knows a description
                // for it, in which case the description's name is used.
                databaseName = declaration.Name;
                databaseDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(CurrentConnection, declaration.Name);
                if (databaseDescription != null)
                {
                    databaseName = databaseDescription.Name;
                }
                databaseLocation = new SyntaxHighlighting.Location(declaration.Location);
            }

            bool isChanged = false;
            // Every global object that IsInRange reports for this block end and declaration
            // location is rebound to the resolved database. The data source is refiltered only
            // when at least one object changed.
            foreach (ScriptObject scriptObject in GlobalScriptContext.Objects)
            {
                if (GoBlockChangesTracker.IsInRange(scriptObject.Location, ScriptContext.Block.EndLocation, databaseLocation))
                {
                    scriptObject.IsDefaultDatabase = isDefaultDatabase;
                    scriptObject.DbDescription = databaseDescription;
                    scriptObject.DatabaseName = databaseName;
                    isChanged = true;
                }
            }

            if (isChanged)
            {
                m_scriptDataSource.RefilterDataSource();
            }
        }

        internal override void ChangeConnection(string connectionString)
        {
            base.ChangeConnection(connectionString);
            // Only the string is queued. ProcessChangeConnection ignores it unless it still equals
            // CurrentConnection when the task runs, so after a change to A and then quickly to B,
            // the stale A task does nothing.
            m_changeConnectionProcessor.AddTask(connectionString);
        }

        internal override void DeleteScriptObjects(IEnumerable<SelsaRen.Common.Formatting.Metadata.BaseScriptObject> scriptObjects)
        {
            m_scriptDataSource.RemoveObjects(scriptObjects);
        }

        internal override void FinishProcessScriptChanges()
        {
        }

        internal override SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.IMetadataHintDataSource GetScriptObjectHintDataSource(SyntaxHighlighting.Location location)
        {
            // A new filtered view is built on each call. It wraps the shared data source with its
            // own copy of the location.
            ScriptObjectsFilteredDataSource rv = new ScriptObjectsFilteredDataSource(m_scriptDataSource, new SyntaxHighlighting.Location(location));
            return rv;
        }

        internal override void PostProcessGoBlock()
        {
            base.PostProcessGoBlock();
            lock (AdditionalScriptSources)
            {
                // Disposed sources are collected first and removed after the loop, because List<T>
                // throws if it is modified during foreach.
                List<IScriptDataSource> disposedSources = new List<IScriptDataSource>();
                foreach (IScriptDataSource scriptSource in AdditionalScriptSources)
                {
                    if (!scriptSource.IsDisposed)
                    {
                        scriptSource.ChangeMetadata(m_scriptDataSource);
                    }
                    else
                    {
                        disposedSources.Add(scriptSource);
                    }
                }

                foreach (IScriptDataSource disposedSource in disposedSources)
                {
                    AdditionalScriptSources.Remove(disposedSource);
                }

            }
        }

        /// <summary>
        /// Parser callback for one statement. It looks for the first node matching one of the
        /// listed statement symbols and turns it into script objects. A schema statement may yield
        /// several objects, while any other statement yields at most one.
        /// </summary>
        private void AnalyzeStatement(ParserState state, Location location, NonterminalToken root, string errorStatement)
        {
            if (root != null)
            {
                BitSet createStatementBitSet = new BitSet();
                //create schema
                createStatementBitSet.SetBit(1983);
                //create table
                createStatementBitSet.SetBit(2002);
                //create view
                createStatementBitSet.SetBit(2005);
                //create function
                createStatementBitSet.SetBit(1957);
                //create procedure
                createStatementBitSet.SetBit(1974);
                //create type
                createStatementBitSet.SetBit(2003);
                //select statement
                createStatementBitSet.SetBit(2568);
                //select statement
                createStatementBitSet.SetBit(2741);

                NonterminalToken statement = root.FindToken(createStatementBitSet) as NonterminalToken;
                if (statement != null)
                {
                    if (statement.Symbol.Index == 1983) //create schema
                    {
                        NonterminalToken schemaDeclaration = statement.FindTokenNonRecursive(new int[] { 2562 }) as NonterminalToken;
                        // Objects in a schema statement fall back to dbo unless the schema
                        // declaration starts with a name terminal (829), whose name is then used.
                        string schema = "dbo";
                        if (schemaDeclaration != null)
                        {
                            if (schemaDeclaration.LeftmostTerminalNonComment != null && schemaDeclaration.LeftmostTerminalNonComment.Symbol.Index == 829)
                            {
                                schema = ObjectName.GetObjectName(schemaDeclaration.LeftmostTerminalNonComment).Name;
                            }
                        }

                        NonterminalToken[] declarations = statement.FindTokens(new int[] { 2002, 2005 }, new int[] { 2561 }, null);
                        foreach (var nonterminalToken in declarations)
                        {
                            ScriptObject scriptObject = ProcessStatement(nonterminalToken, schema);
                            if (scriptObject != null)
                            {
                                m_objects.Add(scriptObject);
                            }
                        }
                        // The whole parsed statement, up to its rightmost terminal, is marked as
                        // handled, so the create tokens of nested tables and views are not parsed
                        // again on their own.
                        m_ignoreCreateStatement = root.RightmostTerminal.Location;
                    }
                    else
                    {

                        ScriptObject scriptObject = ProcessStatement(statement, "dbo");
                        if (scriptObject != null)
                        {
                            m_objects.Add(scriptObject);
                        }
                    }
                }
            }

            // Set in every case, including a null root, so each ParseStatement run covers only the
            // statement it started on.
            m_parser.IsStopRequired = true;
        }

        /// <summary>
        /// Fills name parts, falling back to defaultSchema for a missing schema and to
        /// m_currentDatabase for a missing database. For example, a bare name T gets schema dbo and
        /// the current database, while a name with its own database part keeps it and leaves
        /// IsDefaultDatabase untouched.
        /// </summary>
        private void InitializeScriptObject(ScriptObject scriptObject, ObjectName objectName, Token statement, string defaultSchema)
        {
            scriptObject.Name = objectName.Name;
            scriptObject.SchemaName = objectName.SchemaName;
            if (string.IsNullOrEmpty(scriptObject.SchemaName))
            {
                scriptObject.SchemaName = defaultSchema;
            }
            scriptObject.DatabaseName = objectName.DatabaseName;
            if (string.IsNullOrEmpty(scriptObject.DatabaseName))
            {
                scriptObject.DatabaseName = m_currentDatabase;
                scriptObject.IsDefaultDatabase = m_currentDatabaseIsDefaultTabDatabase;
            }

            // The start of the statement is used as the object's location. Select-based objects
            // overwrite this afterwards.
            scriptObject.Location = new SyntaxHighlighting.Location(statement.Location);
            scriptObject.DbDescription = m_currentDbDescription;
        }

        private void ParseStatement(BaseTerminalEnumerator terminalEnumerator)
        {
            // The shared parser is reconfigured on every call, because StatementAction and options
            // must be in place before Run.
            m_parser.States = Parser.OptionStates.TrimReductions | Parser.OptionStates.IgnoreGarbage;
            m_parser.StatementAction = AnalyzeStatement;
            m_parser.Mode = Parser.TokenMode.KeepAllTokens;
            terminalEnumerator.GetSameTerminalOnNextRead = true;

            // Cleared because AnalyzeStatement only appends; otherwise objects from the previous
            // statement would be added twice.
            m_objects.Clear();
            m_parser.Run(terminalEnumerator);

            ScriptContext.Objects.AddRange(m_objects);
        }

        private void ProcessChangeConnection(string newConnectionString)
        {
            // Acts only on the newest connection. Objects tied to an explicit database keep their
            // binding, and a missing description leaves default-database objects with an empty
            // database name.
            if (string.Equals(newConnectionString, CurrentConnection, System.StringComparison.Ordinal))
            {
                DbDescription databaseDescription = AutoComplete.DatabaseConnectionManager.GetDatabaseDescription(newConnectionString, string.Empty);
                // Locked so the object list is not changed while this background worker walks it.
                lock (GlobalScriptContext)
                {
                    foreach (ScriptObject item in GlobalScriptContext.Objects)
                    {
                        if (item.IsDefaultDatabase)
                        {
                            item.DbDescription = databaseDescription;
                            item.DatabaseName = databaseDescription != null ? databaseDescription.Name : string.Empty;
                        }
                    }
                }
            }
        }

        private ScriptObject ProcessStatement(NonterminalToken statement, string defaultSchema)
        {
            switch (statement.Symbol.Index)
            {
                case 2568:
                case 2741:
                    // Set before the name check, so tokens inside this select are skipped later
                    // even when no object is created from it.
                    m_ignoreSelectStatement = statement.RightmostTerminal.Location;
                    ObjectName selectStatementObjectName = LoadScriptMetadataHelper.ProcessSelectStatement(statement);
                    // A select statement yields a table-like object only when the helper finds a
                    // name for it; otherwise null is returned and nothing is added.
                    if (selectStatementObjectName != null)
                    {
                        ScriptObject rv = new ScriptObject(AutoComplete, m_scriptDataSource.Metadata);
                        InitializeScriptObject(rv, selectStatementObjectName, statement, "dbo");
                        rv.Script = string.Empty;
                        rv.Type = HintType.Table;
                        // Replaces the start location set by InitializeScriptObject with the end
                        // of the statement.
                        rv.Location = new SyntaxHighlighting.Location(ParsedTreeHelper.GetEndLocation(statement, false));
                        rv.SetSelectStatementData(LoadColumnsHelper.GenerateSelectStatementData(statement));
                        return rv;
                    }
                    else
                    {
                        return null;
                    }
            }

            // For non-select statements an object is always returned, and it stays without names
            // when no name node (2398) or parsed name is found.
            ScriptObject scriptObject = new ScriptObject(AutoComplete, m_scriptDataSource.Metadata);

            NonterminalToken objectNameDecl = statement.FindToken(new int[] { 2398 }) as NonterminalToken;
            if (objectNameDecl != null)
            {
                ObjectName objectName = ObjectName.GetObjectName(objectNameDecl);
                if (objectName != null)
                {
                    InitializeScriptObject(scriptObject, objectName, statement, defaultSchema);
                    scriptObject.Script = statement.TextWithGarbage;

                    switch (statement.Symbol.Index)
                    {
                        // Symbol 2004 gets a name and script but no type and no further parsing.
                        case 2004:
                            {
                                break;
                            }
                        case 2002: //create table
                            {
                                scriptObject.Type = HintType.Table;
                                LoadScriptMetadataHelper.ParseTableColumns(statement, scriptObject);
                                break;
                            }
                        case 2005: //create view
                            {
                                scriptObject.Type = HintType.View;
                                LoadScriptMetadataHelper.ParseViewDeclaration(statement, scriptObject);
                                // The view's body is marked as handled, so its inner select does
                                // not become a separate object.
                                m_ignoreSelectStatement = statement.RightmostTerminal.Location;
                                break;
                            }
                        case 1957: //create function
                            {
                                LoadScriptMetadataHelper.ParseFunctionDeclaration(statement, scriptObject);
                                break;
                            }
                        case 1974: //create procedure
                            {
                                scriptObject.Type = HintType.Procedure;
                                LoadScriptMetadataHelper.ParseProcedureDeclaration(statement, scriptObject);
                                break;
                            }
                        case 2003: //create type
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
    }
}
