/*
 * Tracks the text of a T-SQL script for autocomplete. RunParser walks the tokens of each GO block
 * and records variables, cursors, labels, GO lines and USE databases into ScriptContext, and
 * InternalCheck collects the same kinds of declaration from a parsed token tree. A hint collection
 * is registered against snapshots of the go-block collector and the global script context, with
 * pending text changes replayed onto them, and its variable, cursor and label sources are filled
 * from the start of its go block up to its location. Later, PostProcessGoBlock refreshes those
 * registrations and UpdateDataAfterProcessScriptChange keeps their locations in step with edits.
 * Locks guard the shared collectors and contexts because several callers reach them.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Subclasses supply BeginProcessGoBlock, AddScriptDataSource, GetScriptObjectHintDataSource
    /// and ProcessUseDatabaseDeclaration, and may override ProcessAnyToken and
    /// CreateAlterStatementProcess to look at more statements.
    /// </summary>
    abstract class BaseAutoCompleteTab : GoBlockChangesTracker
    {
        /// <summary>
        /// Called once at the start of every RunParser pass, before the first token of the block is
        /// read.
        /// </summary>
        protected abstract void BeginProcessGoBlock();

        /// <summary>
        /// Opaque key handed back to AutoComplete.GetTextRange, so the host can tell which
        /// document's text to return.
        /// </summary>
        private readonly object m_key;
        /// <summary>
        /// Registrations made by RegisterHintCollection. Every read and write of this list takes a
        /// lock on the list itself.
        /// </summary>
        private readonly List<RegisteredResult> m_registeredCollections = new List<RegisteredResult>();
        internal List<IScriptDataSource> AdditionalScriptSources { get; } = new List<IScriptDataSource>();
        /// <summary>
        /// Azure SQL Database engine edition
        /// For more information, checkout https://learn.microsoft.com/en-us/sql/t-sql/functions/serverproperty-transact-sql?view=sql-server-ver16#return-types
        /// </summary>
        private const int AZURE_VERSION = 5;

        /// <summary>
        /// Points OnGetTextRange at GetTextRangeHandler, so the base tracker reads script text
        /// through AutoComplete. No connection is opened here; Create or ChangeConnection must run
        /// before RunParser can look up server data.
        /// </summary>
        internal BaseAutoCompleteTab(object key, Autocomplete autoComplete)
        {
            m_key = key;
            AutoComplete = autoComplete;
            OnGetTextRange = GetTextRangeHandler;
        }

        internal Autocomplete AutoComplete { get; private set; }
        internal string CurrentConnection { get; private set; }

        

        /// <summary>
        /// Steps past CREATE or ALTER and skips whitespace under a recovery point. Only PROCEDURE,
        /// VIEW or FUNCTION commits the lookahead and hands over to ProcessFunctionDeclaration. Any
        /// other word, such as CREATE TABLE, rolls back, so RunParser's loop goes on from the token
        /// right after CREATE.
        /// </summary>
        protected virtual void CreateAlterStatementProcess(TerminalEnumerator2 terminalEnumerator)
        {
            terminalEnumerator.MoveNext();
            terminalEnumerator.AddRecoveryPoint();
            ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);
            switch (terminalEnumerator.Current.Symbol.Index)
            {
                case SqlparserConst.PROCEDURE:
                case SqlparserConst.VIEW:
                case SqlparserConst.FUNCTION:
                    terminalEnumerator.CommitToRecoveryPoint();
                    ProcessFunctionDeclaration(terminalEnumerator);
                    return;
                default:
                    break;
            }
            terminalEnumerator.RollbackToRecoveryPoint();
        }

        /// <summary>
        /// The base class disposes first. The disposing branch then empties the registrations under
        /// their lock and detaches AutoComplete.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (Disposed)
            {
                return;
            }

            if (disposing)
            {
                lock (m_registeredCollections)
                {
                    m_registeredCollections.Clear();
                }

                // With AutoComplete null, GetTextRangeHandler returns string.Empty from now on.
                AutoComplete = null;
            }
        }

        protected string GetCurrentConnection()
        {
            return CurrentConnection;
        }

        /// <summary>
        /// The default handling consumes exactly one token, which keeps RunParser's loop moving
        /// forward. Overrides must also advance the enumerator at least once.
        /// </summary>
        protected virtual void ProcessAnyToken(BaseTerminalEnumerator terminalEnumerator)
        {
            terminalEnumerator.MoveNext();
        }

        /// <summary>
        /// This tab needs no work on these lifecycle hooks, so they are left empty.
        /// </summary>
        internal override void AfterWakeupHandler()
        {
        }

        internal override void BeforeSleepHandler()
        {
        }

        internal override void BeginProcessStatement()
        {
        }

        /// <summary>
        /// Makes a synchronous round trip to the server. Exceptions from parsing the connection
        /// string, from Open or from ExecuteScalar reach the caller.
        /// </summary>
        internal virtual void ChangeConnection(string connectionString)
        {
            var sqlBuilder = new SqlConnectionStringBuilder(connectionString);
            // This will allow us to detect SelsaRen Complete connections in sp_who, etc
            sqlBuilder.ApplicationName = "SelsaRen Complete";

            // CurrentConnection is stored with the application name already set. It is assigned
            // before the query runs, so it keeps the new value even if the server call then fails.
            CurrentConnection = sqlBuilder.ConnectionString;

            using (var connection = new SqlConnection(sqlBuilder.ConnectionString))
            {
                using (var command = new SqlCommand("SELECT SERVERPROPERTY('EngineEdition')", connection))
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                    {
                        connection.Open();

                    }
                    // ComLevel is set through the helper type, not this instance, so the
                    // connection changed most recently decides it for all parsing. An engine
                    // edition equal to AZURE_VERSION selects the Azure grammar; any other value
                    // falls back to Sql120.
                    GrammarParserHelper.ComLevel = (int) command.ExecuteScalar() == AZURE_VERSION
                        ? ParserCompatibilityLevel.Azure
                        : ParserCompatibilityLevel.Sql120;
                }
            }

        }

        /// <summary>
        /// Public entry point for the first connection; it simply reuses ChangeConnection.
        /// </summary>
        internal void Create(string connectionString)
        {
            ChangeConnection(connectionString);
        }

        /// <summary>
        /// Takes the pending changes and a clone of the go-block collector under locks, always
        /// TextChangeCollector before GoBlockCollector, the same order RegisterHintCollection uses.
        /// The changes are then replayed on the clone outside the locks. The live collector is
        /// never altered, and the block returned is in the coordinates of the current text.
        /// </summary>
        internal GoBlock GetBlock(Location location)
        {
            List<TextRange> textChanges;
            GoBlockCollector currentGoBlockCollector;
            lock (TextChangeCollector)
            {
                textChanges = TextChangeCollector.GetAllChanges();
                lock (GoBlockCollector)
                {
                    currentGoBlockCollector = GoBlockCollector.Clone();
                }
            }

            foreach (TextRange textChange in textChanges)
            {
                Location beginLocation;
                Location endLocation;
                currentGoBlockCollector.ProcessTextChange(textChange, out beginLocation, out endLocation);
            }
            return currentGoBlockCollector.GetGoBlock(location);
        }

        internal string GetUseDatabase(Location location)
        {
            return InternalGetUseDatabaseWithLock(location);
        }

        internal List<Variable> GetVariables(Location location)
        {
            return InternalGetVariables(location);
        }

        /// <summary>
        /// Fetches the whole document through GetAllText and passes it to the base Initialize.
        /// </summary>
        internal void Initialize()
        {
            Initialize(GetAllText());
        }

        /// <summary>
        /// Walks a parsed token tree depth first. Each token is first matched by symbol, then its
        /// children are visited. All recorded locations are shifted by the base location, so they
        /// are absolute within the document.
        /// </summary>
        internal override void InternalCheck(Token token)
        {
            switch (token.Symbol.Index)
            {
                case SqlparserConst.Variable:
                    AddVariable(token);
                    break;
                case SqlparserConst.CursorName:
                    AddCursor(token);
                    break;
                case SqlparserConst.ID_WITH_COLON:
                    AddLabel(token as TerminalToken);
                    break;
                case SqlparserConst.ALLOW_SNAPSHOT_ISOLATION:
                    // For an ALLOW_SNAPSHOT_ISOLATION clause, the database identifier inside it is
                    // recorded as a database declaration. Later hints can then resolve their
                    // current database from it with FindItemBefore.
                    var databaseIdentifierToken = token.AsNonterminal.FindToken(SqlparserConst.DatabaseIdentifier);
                    ScriptContext.Databases.Add(
                        new Declaration(
                            databaseIdentifierToken.Text,
                            AddBaseLocation(new Location(databaseIdentifierToken.Location))));
                    break;
            }

            var nonterminalToken = token as NonterminalToken;
            // A terminal token (the cast gives null) or an empty nonterminal ends the recursion at
            // this branch.
            if (nonterminalToken?.Empty ?? true)
            {
                return;
            }
            for (var i = 0; i < nonterminalToken.Tokens.Length; i++)
            {
                InternalCheck(nonterminalToken.Tokens[i]);
            }
        }

        /// <summary>
        /// Refreshes registered hints after a go block has been parsed.
        /// </summary>
        internal override void PostProcessGoBlock()
        {
            // With no ScriptContext, nothing was parsed, so even the base post-processing is
            // skipped.
            if (ScriptContext == null)
            {
                return;
            }
            base.PostProcessGoBlock();

            List<RegisteredResult> targetRegisteredCollection;

            lock (m_registeredCollections)
            {
                // Every entry's hint collection is called with a null database name, and entries
                // whose call returns false are dropped. Survivors have a name applied again in the
                // final loop whenever a database declaration comes before their location.
                m_registeredCollections.RemoveAll(collection => !collection.HintCollection.TryChangeCurrentDatabaseName(null));
                // Only registrations whose location lies inside the block just parsed get their
                // declaration lists rebuilt below.
                targetRegisteredCollection =
                    m_registeredCollections.FindAll(
                        collection =>
                            IsInRange(collection.Location, ScriptContext.Block.BeginLocation,
                                ScriptContext.Block.EndLocation));
            }

            List<Variable> variables;
            List<Declaration> labels;
            List<Declaration> cursors;

            foreach (RegisteredResult registeredResult in targetRegisteredCollection)
            {
                // A null TargetTextRange means the change that was pending at registration has now
                // been applied, so the location and GlobalScriptContext agree. Entries still
                // waiting keep the data computed by InitializeHintCollectionDataSource.
                if (registeredResult.TargetTextRange == null)
                {
                    // Each lookup takes its own lock on GlobalScriptContext, so the three lists
                    // are read separately, not as one snapshot.
                    lock (GlobalScriptContext)
                    {
                        variables =
                            GlobalScriptContext.Variables.FindAllInRange(ScriptContext.Block.BeginLocation,
                                registeredResult.Location);
                    }

                    registeredResult.VariablesHintDataSource.Update(variables);

                    lock (GlobalScriptContext)
                    {
                        cursors =
                            GlobalScriptContext.Cursors.FindAllInRange(ScriptContext.Block.BeginLocation,
                                registeredResult.Location);
                    }

                    registeredResult.CursorsHintDataSource.Update(cursors);

                    lock (GlobalScriptContext)
                    {
                        labels =
                            GlobalScriptContext.Labels.FindAllInRange(ScriptContext.Block.BeginLocation,
                                registeredResult.Location);
                    }

                    registeredResult.LabelsHintDataSource.Update(labels);
                }
            }

            // The database name is set again for every registration, not just those in the current
            // block, because a USE statement can affect hints in later blocks.
            lock (m_registeredCollections)
            {
                foreach (RegisteredResult registeredResult in m_registeredCollections)
                {
                    Declaration databaseContext;
                    lock (GlobalScriptContext)
                    {
                        databaseContext = GlobalScriptContext.Databases.FindItemBefore(registeredResult.Location);
                    }
                    if (databaseContext != null)
                    {
                        registeredResult.HintCollection.TryChangeCurrentDatabaseName(databaseContext.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Binds a new hint collection to this script. The location comes from
        /// hintCollection.HintLocation, which is in the coordinates of the current editor text.
        /// </summary>
        internal void RegisterHintCollection(HintCollection hintCollection)
        {
            var registeredResult = new RegisteredResult(hintCollection, hintCollection.HintLocation);

            List<TextRange> textChanges;
            GoBlockCollector goBlockCollector;
            ScriptContext scriptContext;

            // The pending changes, both clones and the last text range are taken under one
            // TextChangeCollector lock, so they describe the same moment.
            lock (TextChangeCollector)
            {
                textChanges = TextChangeCollector.GetAllChanges();
                lock (GoBlockCollector)
                {
                    goBlockCollector = GoBlockCollector.Clone();
                }
                lock (GlobalScriptContext)
                {
                    scriptContext = GlobalScriptContext.Clone();
                }
                // This exact range instance is recorded. UpdateDataAfterProcessScriptChange
                // matches it by reference, and when it is applied the registration switches to
                // live updates.
                registeredResult.TargetTextRange = TextChangeCollector.GetLastTextRange();
            }

            // The clones are private to this call, so replaying changes onto them runs outside
            // every lock.
            InitializeHintCollectionDataSource(registeredResult, goBlockCollector, textChanges, scriptContext);
            AddScriptDataSource(registeredResult.VariablesHintDataSource);
            lock (m_registeredCollections)
            {
                m_registeredCollections.Add(registeredResult);
            }
        }

        internal override void ResumeAllThreadBeforeFree()
        {
        }

        /// <summary>
        /// Scans one block of text with a TerminalEnumerator2 that starts at the base location, so
        /// token locations are absolute. The loop only ends at EOF, which means every branch must
        /// consume at least one token.
        /// </summary>
        internal override void RunParser(string text)
        {
            // Server data is looked up once per pass, keyed by CurrentConnection, and is used
            // below to check USE targets.
            SelsaRen.Common.Formatting.Autocomplete.Helpers.DatabaseConnectionManager.ServerConnectionData connectionData = AutoComplete.DatabaseConnectionManager.GetServerConnectionData(CurrentConnection);
            BeginProcessGoBlock();
            // The base location is rebuilt as the grammar parser's own Location type, which the
            // enumerator expects.
            SelsaRen.Common.GrammarParser.Location newLocation =
                new SelsaRen.Common.GrammarParser.Location(GetBaseLocation().Position, GetBaseLocation().Line,
                    GetBaseLocation().Column);
            using (SelsaRen.Common.Formatting.Autocomplete.Helpers.TerminalEnumerator2 terminalEnumerator = new SelsaRen.Common.Formatting.Autocomplete.Helpers.TerminalEnumerator2(text, newLocation))
            {
                terminalEnumerator.MoveNext();
                while (terminalEnumerator.Current.Symbol.Index != SqlparserConst.EOF)
                {
                    SelsaRen.Common.GrammarParser.Tokens.TerminalToken terminal = terminalEnumerator.Current;
                    switch (terminal.Symbol.Index)
                    {
                        case SqlparserConst.CREATE:
                        case SqlparserConst.ALTER:
                            CreateAlterStatementProcess(terminalEnumerator);
                            break;
                        case SqlparserConst.USE:
                            {
                                // The declaration is placed at the USE keyword, captured before
                                // MoveNext steps past it.
                                SelsaRen.Common.Formatting.SyntaxHighlighting.Location location =
                                                               new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(terminal.Location);

                                terminalEnumerator.MoveNext();
                                var databaseName = ScriptAnalyzeHelper.TryReadIdentifier(terminalEnumerator);
                                // SQL Server identifiers are at most 128 characters. A longer
                                // name, such as one of 129 characters, is discarded, and no
                                // declaration is made.
                                if ((databaseName?.Length ?? 0) > 128)
                                {
                                    databaseName = null;
                                }
                                if (databaseName != null)
                                {
                                    // The name must also match a database known for this
                                    // connection. Contains uses default string equality, which is
                                    // ordinal, so "Master" does not match "master".
                                    if (
                                        !connectionData.DatabasesHintDataSource.Databases.Select(d => d.Name).Contains(
                                            databaseName))
                                    {
                                        databaseName = null;
                                    }
                                }
                                if (databaseName != null)
                                {
                                    // The subclass is told about the USE, and a declaration is
                                    // added so FindItemBefore can resolve the database for hints
                                    // placed after it.
                                    ProcessUseDatabaseDeclaration(databaseName);
                                    ScriptContext.Databases.Add(
                                        new SelsaRen.Common.Formatting.Autocomplete.Types.Declaration(
                                            databaseName, location));
                                }
                            }
                            break;
                        case SqlparserConst.DECLARE:
                            ProcessDeclareStatement(terminalEnumerator);
                            break;
                        case SqlparserConst.ID_WITH_COLON:
                            ProcessGotoLabel(terminalEnumerator);
                            break;
                        // ProcessFunctionDeclaration returns while standing on RETURNS without
                        // consuming it, so the main loop sees RETURNS next and lands here.
                        case SqlparserConst.RETURNS:
                            ProcessDeclareStatement(terminalEnumerator);
                            break;
                        case SqlparserConst.GO:
                            // GO counts as a batch separator only when it starts its line. In
                            // "SELECT 1 GO", no go line is added, but the token is still consumed.
                            if (terminalEnumerator.TerminalOnNewLine)
                            {
                                AddGoLine(terminal.Location);
                            }
                            terminalEnumerator.MoveNext();
                            break;
                        default:
                            ProcessAnyToken(terminalEnumerator);
                            break;
                    }
                }
            }
        }

        internal override void StopThreadProcess()
        {
        }
        internal override void TraceAlways(ApplicationException exception)
        {
        }

        /// <summary>
        /// Runs after the base class has applied a text change, and keeps registered locations in
        /// step with it.
        /// </summary>
        internal override void UpdateDataAfterProcessScriptChange(TextRange range, Location beginUpdate,
            Location endUpdate)
        {
            base.UpdateDataAfterProcessScriptChange(range, beginUpdate, endUpdate);
            lock (m_registeredCollections)
            {
                foreach (RegisteredResult registeredResult in m_registeredCollections)
                {
                    if (registeredResult.TargetTextRange != null)
                    {
                        // While an entry waits, its location is not shifted. Changes up to and
                        // including the target were already in place when the hint was registered,
                        // as InitializeHintCollectionDataSource replays them before using
                        // Location.
                        if (ReferenceEquals(registeredResult.TargetTextRange, range))
                        {
                            registeredResult.TargetTextRange = null;
                        }
                    }
                    else
                        if (!registeredResult.Deleted)
                        {
                            // A removal whose span holds the location marks the entry deleted, and
                            // it is not shifted again. Any other change moves the location in
                            // place.
                            if ((range.OperationType == SyntaxHighlighting.Enum.OperationTypes.Remove) &&
                                IsInRange(registeredResult.Location, range.Start, range.End))
                            {
                                registeredResult.Deleted = true;
                            }
                            else
                            {
                                registeredResult.Location.Change(range);
                            }
                        }
                }
            }
        }

        /// <summary>
        /// The name comes from a direct DatabaseIdentifier child. The stored location, though, is
        /// that of the whole cursor token, not the name. A terminal token records nothing.
        /// </summary>
        private void AddCursor(Token token)
        {
            var nonterminalToken = token as NonterminalToken;
            var nameToken = nonterminalToken?.FindTokenNonRecursive(SqlparserConst.DatabaseIdentifier) as
                NonterminalToken;
            if (nameToken != null)
            {
                ScriptContext.Cursors.Add(
                    new Declaration(nameToken.Text,
                        AddBaseLocation(new Location(nonterminalToken.Location))));
            }
        }

        private void AddLabel(TerminalToken terminalToken)
        {
            if (terminalToken == null)
            {
                return;
            }
            // Strips the trailing colon of a label such as "retry:" to give "retry". TrimEnd
            // removes every trailing colon.
            var name = terminalToken.Text.TrimEnd(':');
            ScriptContext.Labels.Add(
                new Declaration(name,
                    AddBaseLocation(new Location(terminalToken.Location))));
        }

        /// <summary>
        /// What is recorded depends on the parent rule. A table declaration with a TABLE child
        /// becomes a TableVariable with columns loaded from ViewColumns when present. Other
        /// table-rule declarations and local or SET variables become scalar Variables typed from
        /// ScalarType text, or an empty string if none is found. Any other parent records nothing.
        /// </summary>
        private void AddVariable(Token token)
        {
            Variable variable;
            var parentToken = token.Parent;

            switch (parentToken.Symbol.Index)
            {
                case SqlparserConst.DECLARE_TABLE_VARIABLE:
                    {
                        if (token.Parent.FindTokenNonRecursive(SqlparserConst.TABLE) != null)
                        {
                            var tableVariable = new TableVariable(token.Text, AddBaseLocation(new Location(token.Location)));
                            var viewColumnsToken = token.Parent.FindTokenNonRecursive(SqlparserConst.ViewColumns);
                            if (viewColumnsToken != null)
                            {
                                tableVariable.LoadColumns(viewColumnsToken.AsNonterminal);
                            }
                            ScriptContext.Variables.Add(tableVariable);
                        }
                        else
                        {
                            var typeToken = token.Parent.FindToken(SqlparserConst.ScalarType);
                            variable = new Variable(token.Text,
                                (typeToken?.TextWithGarbageNonComment.TrimStart()) ?? string.Empty,
                                AddBaseLocation(new Location(token.Location)));
                            ScriptContext.Variables.Add(variable);
                        }

                    }
                    break;
                case SqlparserConst.DECLARE_LOCAL_VARIABLE:
                case SqlparserConst.SET_IDENTIFIER:
                    {
                        variable = new Variable(token.Text, AddBaseLocation(new Location(token.Location)));
                        var typeToken = token.Parent.FindToken(SqlparserConst.ScalarType);
                        variable.Type = typeToken?.TextWithGarbageNonComment ?? string.Empty;
                        ScriptContext.Variables.Add(variable);
                    }
                    break;
            }
        }

        private string GetAllText()
        {
            // Asks for everything from the origin to int.MaxValue in every coordinate, so the
            // range covers a document of any size.
            return GetTextRangeHandler(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue));
        }

        /// <summary>
        /// Returns an empty string once disposed, or when the host provides no GetTextRange
        /// callback.
        /// </summary>
        private string GetTextRangeHandler(Location beginLocation, Location endLocation)
        {
            if (AutoComplete == null || AutoComplete.GetTextRange == null)
            {
                return string.Empty;
            }
            return AutoComplete.GetTextRange(m_key, beginLocation, endLocation);
        }

        private static void InitializeHintCollectionDataSource(RegisteredResult registeredResult,
            GoBlockCollector goBlockCollector, IEnumerable<TextRange> textChangeCollector, ScriptContext context)
        {
            if (registeredResult == null)
            {
                return;
            }

            foreach (TextRange textChange in textChangeCollector)
            {
                Location beginLocation, endLocation;
                goBlockCollector.ProcessTextChange(textChange, out beginLocation, out endLocation);

                context.Variables.UpdateLocations(textChange);
                context.Cursors.UpdateLocations(textChange);
                context.Labels.UpdateLocations(textChange);
                context.Databases.UpdateLocations(textChange);
            }

            GoBlock goBlock = goBlockCollector.GetGoBlock(registeredResult.Location);

            List<Variable> variables = context.Variables.FindAllInRange(goBlock.BeginLocation,
                registeredResult.Location);
            registeredResult.VariablesHintDataSource.Update(variables);

            List<Declaration> cursors = context.Cursors.FindAllInRange(goBlock.BeginLocation,
                registeredResult.Location);
            registeredResult.CursorsHintDataSource.Update(cursors);

            List<Declaration> labels = context.Labels.FindAllInRange(goBlock.BeginLocation,
                registeredResult.Location);
            registeredResult.LabelsHintDataSource.Update(labels);

            Declaration databaseContext = context.Databases.FindItemBefore(registeredResult.Location);
            if (databaseContext != null)
            {
                registeredResult.HintCollection.TryChangeCurrentDatabaseName(databaseContext.Name);
            }
        }

        /// <summary>
        /// Reads the parameter list after PROCEDURE, VIEW or FUNCTION, while the enumerator still
        /// stands on that keyword. It stops at RETURNS, at a keyword that starts a statement, or at
        /// EOF.
        /// </summary>
        private void ProcessFunctionDeclaration(BaseTerminalEnumerator terminalEnumerator)
        {
            var terminalExpected = false;

            terminalEnumerator.AddRecoveryPoint();
            var statementBreak = false;
            while (terminalEnumerator.MoveNext() && terminalEnumerator.Current.Symbol.Index != SqlparserConst.EOF)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case SqlparserConst.RETURNS:
                        return;

                    case SqlparserConst.Variable:
                        {
                            terminalExpected = true;
                            var variableName = terminalEnumerator.Current.Text;
                            var location =
                                AddBaseLocation(new Location(terminalEnumerator.Current.Location));

                            terminalEnumerator.MoveNext();
                            // The nested recovery point brackets the lookahead. An optional AS is
                            // committed and skipped, so both "@a INT" and "@a AS INT" yield the
                            // type INT.
                            terminalEnumerator.AddRecoveryPoint();
                            ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);

                            if (terminalEnumerator.Current.Symbol.Index == SqlparserConst.AS)
                            {
                                terminalEnumerator.CommitToRecoveryPoint();
                                terminalEnumerator.MoveNext();
                                terminalEnumerator.AddRecoveryPoint();
                                ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);
                            }

                            var type = ScriptAnalyzeHelper.TryReadSqlType(terminalEnumerator);
                            terminalEnumerator.CommitToRecoveryPoint();

                            if (type == null)
                            {
                                // A parameter whose type cannot be read, for example a bare "@a",
                                // is still recorded, with the resource's unknown-type text.
                                type = AutocompleteResource.COLUMN_UNKNOWN_TYPE;
                            }
                            ScriptContext.Variables.Add(new Variable(variableName, type, location));
                        }
                        break;
                    default:
                        // A keyword that opens a new statement ends the parameter list. That token
                        // is left for RunParser to dispatch.
                        if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.GetBit(terminalEnumerator.Current.Symbol.Index))
                        {
                            statementBreak = true;
                        }
                        break;
                }
                if (statementBreak)
                {
                    break;
                }
            }
            // If at least one parameter was read, the scan position is kept. Otherwise the
            // enumerator goes back to the PROCEDURE, VIEW or FUNCTION keyword and steps one token
            // past it, so the main loop does not see that keyword again.
            if (terminalExpected)
            {
                terminalEnumerator.CommitToRecoveryPoint();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
                terminalEnumerator.MoveNext();
            }
        }

        /// <summary>
        /// Ties one hint collection to its variable, cursor and label sources, its own location,
        /// the change it is still waiting for and a deleted flag.
        /// </summary>
        private class RegisteredResult
        {
            internal RegisteredResult(HintCollection hintCollection, Location location)
            {
                VariablesHintDataSource = new VariableHintDataSource(hintCollection.Autocomplete);
                HintCollection = hintCollection;
                // The location is copied, so in-place shifts from
                // UpdateDataAfterProcessScriptChange affect only this registration.
                Location = new Location(location);
                hintCollection.AddDataSource(VariablesHintDataSource);
                hintCollection.AddDataSource(CursorsHintDataSource);
                hintCollection.AddDataSource(LabelsHintDataSource);
                // The variables source is also published on the hint collection, beside being
                // added as an ordinary data source.
                hintCollection.VariablesHintDataSource = VariablesHintDataSource;
            }

            internal bool Deleted { get; set; }
            internal HintCollection HintCollection { get; }
            internal Location Location { get; }
            /// <summary>
            /// Non-null while the change pending at registration has not yet been applied; set to
            /// null when UpdateDataAfterProcessScriptChange meets that instance.
            /// </summary>
            internal TextRange TargetTextRange { get; set; }
            internal VariableHintDataSource VariablesHintDataSource { get; }
            internal DeclarationHintDataSource CursorsHintDataSource { get; } = new DeclarationHintDataSource(HintType.Cursor);
            internal DeclarationHintDataSource LabelsHintDataSource { get; } = new DeclarationHintDataSource(HintType.Label);
        }


        /// <summary>
        /// Called by RegisterHintCollection with each new variables source.
        /// </summary>
        internal abstract void AddScriptDataSource(IScriptDataSource scriptDataSource);
        internal abstract IMetadataHintDataSource GetScriptObjectHintDataSource(Location location);
        /// <summary>
        /// Called by RunParser for each USE target that passes the length and known-database
        /// checks.
        /// </summary>
        protected abstract void ProcessUseDatabaseDeclaration(string useDatabase);
    }
}
