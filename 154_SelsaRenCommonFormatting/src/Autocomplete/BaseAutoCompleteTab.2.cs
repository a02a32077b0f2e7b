/*
 * Keeps completion hints in step with what a SQL script declares, using text fetched through the
 * Autocomplete owner for this object's key. RunParser scans a block terminal by terminal and
 * handles routine headers, USE, DECLARE, labels and GO. InternalCheck walks a parse tree and
 * records variables, cursors, labels and USE databases in ScriptContext. RegisterHintCollection
 * copies pending text changes, the GO-block collector and the global script context under locks,
 * then fills the new collection's data sources from those copies.
 * UpdateDataAfterProcessScriptChange moves or retires registered entries as edits arrive, and
 * PostProcessGoBlock refreshes the entries inside the block just processed; where locks nest,
 * TextChangeCollector is taken first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;
    using SelsaRen.Common.GrammarParser;
    using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

    /// <summary>
    /// Derived classes supply the metadata hint source, receive each registered variables source
    /// through AddScriptDataSource, and are told when a block scan starts and when a USE name
    /// passes validation.
    /// </summary>
    internal abstract class BaseAutoCompleteTab : GoBlockChangesTracker
    {
        #region Fields

        /// <summary>
        /// Compared with the scalar returned by SERVERPROPERTY('EngineEdition') in
        /// ChangeConnection; a match selects the SqlAzure parser level and any other value selects
        /// Sql2014.
        /// </summary>
        private const int AZURE_VERSION = 5;

        private readonly List<IScriptDataSource> m_additionalScriptSources = new List<IScriptDataSource>();
        /// <summary>
        /// Every read or write of this list in this class holds a lock on the list itself, because
        /// edits, block post-processing and registration can reach it from different callers.
        /// </summary>
        private readonly List<RegisteredResult> m_registeredCollections = new List<RegisteredResult>();
        /// <summary>
        /// Handed back to Autocomplete.GetTextRange, so the owner can tell which text to return.
        /// </summary>
        private readonly object m_key;

        /// <summary>
        /// Holds the rebuilt connection string, with ApplicationName set, that ChangeConnection
        /// stored; it is null until Create or ChangeConnection runs.
        /// </summary>
        private string m_currentConnection;
        private Autocomplete m_autoComplete;

        #endregion

        #region Constructors

        internal BaseAutoCompleteTab(object key, Autocomplete autoComplete)
        {
            m_key = key;
            m_autoComplete = autoComplete;

            // The base class reads script text through this handler, which returns an empty string
            // once the owner or its GetTextRange delegate is null.
            OnGetTextRange = GetTextRangeHandler;
        }

        #endregion

        #region Internal properties

        internal string CurrentConnection
        {
            get
            {
                return m_currentConnection;
            }
        }

        internal List<IScriptDataSource> AdditionalScriptSources
        {
            get
            {
                return m_additionalScriptSources;
            }
        }

        internal Autocomplete AutoComplete
        {
            get
            {
                return m_autoComplete;
            }
        }

        #endregion

        #region Abstract methods

        internal abstract IMetadataHintDataSource GetScriptObjectHintDataSource(Location location);

        internal abstract void AddScriptDataSource(IScriptDataSource scriptDataSource);

        protected abstract void BeginProcessGoBlock();

        protected abstract void ProcessUseDatabaseDeclaration(string useDatabase);

        #endregion

        #region Internal methods

        internal void Initialize()
        {
            // GetAllText asks for the range from (0,0,0) to int.MaxValue in every part, so the
            // base class is initialized with the whole script.
            Initialize(GetAllText());
        }

        internal string GetUseDatabase(Location location)
        {
            return InternalGetUseDatabaseWithLock(location);
        }

        /// <summary>
        /// Finds the GO block that contains a location and takes account of edits that the shared
        /// collector has not processed yet.
        /// </summary>
        internal GoBlock GetBlock(Location location)
        {
            List<TextRange> changesDataCopy;
            GoBlockCollector goBlockCollectorCopy;

            lock (TextChangeCollector)
            {
                // The pending changes and the Clone result are taken under the same outer lock, so
                // the copy and the list of changes describe one moment.
                changesDataCopy = TextChangeCollector.GetAllChanges();

                lock (GoBlockCollector)
                {
                    goBlockCollectorCopy = GoBlockCollector.Clone();
                }
            }

            // Pending changes are replayed outside the locks, on the cloned collector only, so the
            // shared collector is left as it was.
            foreach (TextRange textRange in changesDataCopy)
            {
                goBlockCollectorCopy.ProcessTextChange(textRange, out _, out _);
            }

            return goBlockCollectorCopy.GetGoBlock(location);
        }

        internal void Create(string connectionString)
        {
            ChangeConnection(connectionString);
        }

        /// <summary>
        /// Stores the new connection string before contacting the server, so if Open or
        /// ExecuteScalar throws, CurrentConnection already holds the new value while the parser
        /// level stays as it was.
        /// </summary>
        internal virtual void ChangeConnection(string connectionString)
        {
            SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(connectionString)
            {
                ApplicationName = "SelsaRen Complete"
            };

            m_currentConnection = scsb.ConnectionString;

            using (SqlConnection cn = new SqlConnection(scsb.ConnectionString))
            using (SqlCommand command = new SqlCommand("SELECT SERVERPROPERTY('EngineEdition')", cn))
            {
                if (cn.State == System.Data.ConnectionState.Closed)
                {
                    cn.Open();
                }

                // The parser level is set through the GrammarParserHelper type, not through this
                // instance; ExecuteScalar's object is cast to int, so a value of 5 gives SqlAzure
                // and a value of 3 gives Sql2014.
                GrammarParserHelper.ComLevel = (int)command.ExecuteScalar() == AZURE_VERSION
                    ? ParserCompatibilityLevel.SqlAzure
                    : ParserCompatibilityLevel.Sql2014;
            }
        }

        internal List<Variable> GetVariables(Location location)
        {
            return InternalGetVariables(location);
        }

        /// <summary>
        /// Attaches fresh variable, cursor and label sources to the collection and fills them for
        /// its location before the script parser next updates them.
        /// </summary>
        internal void RegisterHintCollection(HintCollection hintCollection)
        {
            RegisteredResult result = new RegisteredResult(hintCollection, hintCollection.HintLocation);

            List<TextRange> changesDataCopy;
            GoBlockCollector goBlockCollectorCopy;
            ScriptContext scriptContextCopy;

            lock (TextChangeCollector)
            {
                changesDataCopy = TextChangeCollector.GetAllChanges();
                lock (GoBlockCollector)
                {
                    goBlockCollectorCopy = GoBlockCollector.Clone();
                }

                lock (GlobalScriptContext)
                {
                    scriptContextCopy = GlobalScriptContext.Clone();
                }

                // Remembers the last change known at this moment; until
                // UpdateDataAfterProcessScriptChange sees that same range, the entry's location is
                // not moved and PostProcessGoBlock does not refresh its lists, because the copies
                // above already include that edit.
                result.TargetTextRange = TextChangeCollector.GetLastTextRange();
            }

            // Runs outside all locks and works only on the copies, so a long replay does not block
            // text processing.
            InitializeHintCollectionDataSource(result, goBlockCollectorCopy, changesDataCopy, scriptContextCopy);
            AddScriptDataSource(result.VariablesHintDataSource);

            lock (m_registeredCollections)
            {
                // Added last, so edit and block updates only see the entry after its sources are
                // filled.
                m_registeredCollections.Add(result);
            }
        }

        internal override void RunParser(string text)
        {
            // The server data for the current connection supplies the database list that a USE
            // name is checked against.
            DatabaseConnectionManager.ServerConnectionData connectionData = m_autoComplete
                .DatabaseConnectionManager.GetServerConnectionData(m_currentConnection);

            BeginProcessGoBlock();

            // The block's base location is passed to the enumerator so terminal locations are in
            // whole-script coordinates rather than offsets within the block.
            SelsaRen.Common.GrammarParser.Location baseLocation = new SelsaRen.Common.GrammarParser.Location(GetBaseLocation().Position,
                GetBaseLocation().Line, GetBaseLocation().Column);

            using (TerminalEnumerator2 terminalEnumerator = new TerminalEnumerator2(text, baseLocation))
            {
                // The enumerator is primed once, and the loop runs until a terminal with symbol
                // index 0; each case must advance the enumerator, or the same terminal would be
                // handled again forever.
                terminalEnumerator.MoveNext();

                while (terminalEnumerator.Current.Symbol.Index != 0)
                {
                    TerminalToken terminalToken = terminalEnumerator.Current;

                    switch (terminalToken.Symbol.Index)
                    {
                        // Symbol indices 82 and 353 go to CreateAlterStatementProcess, which reads
                        // routine parameters when the following symbol matches.
                        case 82:
                        case 353:
                            CreateAlterStatementProcess(terminalEnumerator);

                            break;
                        case 1549: //USE
                            // The location is captured before moving on, so the database
                            // declaration is anchored at the USE keyword rather than at the name.
                            Location beginLocation = new Location(terminalToken.Location);

                            terminalEnumerator.MoveNext();

                            string databaseName = ScriptAnalyzeHelper.TryReadIdentifier(terminalEnumerator);
                            // A name longer than 128 characters is dropped, so a 129-character
                            // identifier records nothing.
                            if (databaseName != null && databaseName.Length > 128)
                            {
                                databaseName = null;
                            }

                            // Only names found in the server's database list are recorded; an
                            // unknown name leaves the previous declaration in force for later
                            // positions.
                            if (databaseName != null && 
                                !connectionData.DatabasesHintDataSource.Databases.Select(d => d.Name).Contains(databaseName))
                            {
                                databaseName = null;
                            }

                            if (databaseName != null)
                            {
                                ProcessUseDatabaseDeclaration(databaseName);

                                ScriptContext.Databases.Add(new Declaration(databaseName, beginLocation));
                            }

                            break;
                        case 543: //DECLARE
                            ProcessDeclareStatement(terminalEnumerator);

                            break;
                        case 794: //LABEL_COLON
                            ProcessGotoLabel(terminalEnumerator);

                            break;
                        case 1282:
                            ProcessDeclareStatement(terminalEnumerator);

                            break;
                        case 792: //GO
                            // GO counts as a block separator only when it starts a line; otherwise
                            // it is just skipped like other terminals.
                            if (terminalEnumerator.TerminalOnNewLine)
                            {
                                AddGoLine(terminalToken.Location);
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

        /// <summary>
        /// Walks the parse tree depth first: the token itself is matched by symbol index, then
        /// every child of a non-empty nonterminal is visited in order.
        /// </summary>
        internal override void InternalCheck(Token token)
        {
            switch (token.Symbol.Index)
            {
                case 1570:
                    AddVariable(token);

                    break;
                case 2127:
                    AddCursor(token);

                    break;
                case 794: //LABEL_COLON
                    AddLabel(token as TerminalToken);
                    break;
                case 2720: //USE_STMT
                    Token databaseNameToken = token.AsNonterminal
                        .FindToken(2399); //IDENTIFIER

                    // The identifier's location is shifted by the block's base location, so
                    // ScriptContext holds whole-script positions.
                    ScriptContext.Databases.Add(new Declaration(databaseNameToken.Text,
                        AddBaseLocation(new Location(databaseNameToken.Location))));

                    break;
            }

            if (token is NonterminalToken nonterminalToken)
            {
                if (nonterminalToken.Empty)
                {
                    return;
                }

                for (int i = 0; i < nonterminalToken.Tokens.Length; i++)
                {
                    InternalCheck(nonterminalToken.Tokens[i]);
                }
            }
        }

        internal override void StopThreadProcess()
        {
            //do nothing
        }

        internal override void TraceAlways(ApplicationException exception)
        {
            //do nothing
        }

        /// <summary>
        /// For each registered entry, an edit either releases the entry from waiting for its
        /// registration-time range, retires it, or moves its location.
        /// </summary>
        internal override void UpdateDataAfterProcessScriptChange(TextRange range, Location beginUpdate, Location endUpdate)
        {
            base.UpdateDataAfterProcessScriptChange(range, beginUpdate, endUpdate);

            lock (m_registeredCollections)
            {
                foreach (RegisteredResult resultCollection in m_registeredCollections)
                {
                    if (resultCollection.TargetTextRange != null)
                    {
                        // The change that was last known at registration is already in the entry's
                        // data, so it only clears the wait and does not move the location a second
                        // time.
                        if (resultCollection.TargetTextRange == range)
                        {
                            resultCollection.TargetTextRange = null;
                        }
                    }
                    else if (!resultCollection.Deleted)
                    {
                        // A removal whose span covers the hint location marks the entry as
                        // deleted, and its location is no longer moved or retired by later edits.
                        if (range.OperationType == OperationTypes.Remove &&
                            IsInRange(resultCollection.Location, range.Start, range.End))
                        {
                            resultCollection.Deleted = true;

                            continue;
                        }

                        resultCollection.Location.Change(range);
                    }
                }
            }
        }

        internal override void BeginProcessStatement()
        {
            //do nothing
        }

        internal override void ResumeAllThreadBeforeFree()
        {
            //do nothing
        }

        internal override void AfterWakeupHandler()
        {
            //do nothing
        }

        internal override void BeforeSleepHandler()
        {
            //do nothing
        }

        internal override void PostProcessGoBlock()
        {
            // Until the parser has set ScriptContext, nothing here can be measured against a
            // block, so both the base work and the refresh are skipped.
            if (ScriptContext == null)
            {
                // indicates that parser doesn't initialize yet
                return;
            }

            base.PostProcessGoBlock();

            List<RegisteredResult> resultCollections;

            lock (m_registeredCollections)
            {
                // Entries whose collection returns false for TryChangeCurrentDatabaseName(null)
                // are dropped; the kept ones get a name again in the last loop when a database
                // declaration is found for them.
                m_registeredCollections.RemoveAll(collection =>
                    !collection.HintCollection.TryChangeCurrentDatabaseName(null));

                // FindAll builds a separate list, so the refresh below runs without holding the
                // lock on m_registeredCollections.
                resultCollections = m_registeredCollections
                    .FindAll(collection => IsInRange(collection.Location, ScriptContext.Block.BeginLocation, ScriptContext.Block.EndLocation));
            }

            foreach (RegisteredResult result in resultCollections)
            {
                // Entries still waiting for their registration-time range are skipped, because
                // their location has not caught up with the edits yet.
                if (result.TargetTextRange == null)
                {
                    List<Variable> variables;
                    lock (GlobalScriptContext)
                    {
                        variables = GlobalScriptContext.Variables.FindAllInRange(
                            ScriptContext.Block.BeginLocation,
                            result.Location);
                    }

                    result.VariablesHintDataSource.Update(variables);

                    List<Declaration> cursors;
                    lock (GlobalScriptContext)
                    {
                        cursors = GlobalScriptContext.Cursors.FindAllInRange(
                            ScriptContext.Block.BeginLocation,
                            result.Location);
                    }

                    result.CursorsHintDataSource.Update(cursors);

                    List<Declaration> labels;
                    lock (GlobalScriptContext)
                    {
                        labels = GlobalScriptContext.Labels.FindAllInRange(
                            ScriptContext.Block.BeginLocation,
                            result.Location);
                    }
                    result.LabelsHintDataSource.Update(labels);
                }
            }

            lock (m_registeredCollections)
            {
                // The database name is refreshed for every registered entry, not only those in
                // this block, using the declaration that FindItemBefore returns for the entry's
                // location.
                foreach (RegisteredResult collection in m_registeredCollections)
                {
                    Declaration databaseDeclaration;
                    lock (GlobalScriptContext)
                    {
                        databaseDeclaration = GlobalScriptContext.Databases.FindItemBefore(collection.Location);
                    }

                    if (databaseDeclaration != null)
                    {
                        collection.HintCollection.TryChangeCurrentDatabaseName(databaseDeclaration.Name);
                    }
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The default handler consumes a single terminal; overrides may consume more, but must
        /// advance at least once.
        /// </summary>
        protected virtual void ProcessAnyToken(BaseTerminalEnumerator terminalEnumerator)
        {
            terminalEnumerator.MoveNext();
        }

        /// <summary>
        /// After the keyword, a recovery point lets the look-ahead past whitespace and comments be
        /// undone; for symbols 782, 1173 and 1175 the look-ahead is kept and parameters are read,
        /// otherwise the main loop resumes right after the keyword.
        /// </summary>
        protected virtual void CreateAlterStatementProcess(TerminalEnumerator2 terminalEnumerator)
        {
            terminalEnumerator.MoveNext();

            terminalEnumerator.AddRecoveryPoint();

            ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);

            switch (terminalEnumerator.Current.Symbol.Index)
            {
                case 782:
                case 1173:
                case 1175:
                    terminalEnumerator.CommitToRecoveryPoint();
                    ProcessFunctionDeclaration(terminalEnumerator);

                    break;
                default:
                    terminalEnumerator.RollbackToRecoveryPoint();

                    break;
            }
        }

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

                m_autoComplete = null;
            }
        }

        protected string GetCurrentConnection()
        {
            return m_currentConnection;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Replays each pending change on the copied collector and moves the locations of all four
        /// declaration lists by it, then fills the entry's sources from the GO block that holds its
        /// location.
        /// </summary>
        private static void InitializeHintCollectionDataSource(RegisteredResult registeredResult,
            GoBlockCollector goBlockCollector,
            IEnumerable<TextRange> textChangeCollector,
            ScriptContext context)
        {
            if (registeredResult == null)
            {
                return;
            }

            foreach (TextRange textRange in textChangeCollector)
            {
                goBlockCollector.ProcessTextChange(textRange, out _, out _);

                context.Variables.UpdateLocations(textRange);
                context.Cursors.UpdateLocations(textRange);
                context.Labels.UpdateLocations(textRange);
                context.Databases.UpdateLocations(textRange);
            }

            // The block is looked up only after every change has been replayed, so its bounds and
            // the declaration locations use the same coordinates.
            GoBlock block = goBlockCollector.GetGoBlock(registeredResult.Location);

            List<Variable> variables = context.Variables.FindAllInRange(block.BeginLocation,
                registeredResult.Location);

            registeredResult.VariablesHintDataSource.Update(variables);

            List<Declaration> cursors = context.Cursors.FindAllInRange(block.BeginLocation,
                registeredResult.Location);

            registeredResult.CursorsHintDataSource.Update(cursors);

            List<Declaration> labels = context.Labels.FindAllInRange(block.BeginLocation,
                registeredResult.Location);

            registeredResult.LabelsHintDataSource.Update(labels);

            Declaration databaseDeclaration = context.Databases.FindItemBefore(registeredResult.Location);
            if (databaseDeclaration != null)
            {
                registeredResult.HintCollection.TryChangeCurrentDatabaseName(databaseDeclaration.Name);
            }
        }

        private string GetAllText()
        {
            return GetTextRangeHandler(new Location(0, 0, 0),
                new Location(int.MaxValue, int.MaxValue, int.MaxValue));
        }

        /// <summary>
        /// Returns an empty string when the owner is gone, so the parser runs on empty text instead
        /// of failing after disposal.
        /// </summary>
        private string GetTextRangeHandler(Location beginLocation, Location endLocation)
        {
            if (m_autoComplete == null || m_autoComplete.GetTextRange == null)
            {
                return string.Empty;
            }

            return m_autoComplete.GetTextRange(m_key, beginLocation, endLocation);
        }

        /// <summary>
        /// Reads variable-style symbols as routine parameters, each with an optional AS and a type,
        /// until symbol 1282 or a keyword that starts a new statement.
        /// </summary>
        private void ProcessFunctionDeclaration(BaseTerminalEnumerator terminalEnumerator)
        {
            bool returnType = false;
            terminalEnumerator.AddRecoveryPoint();

            bool goUntilBegin = false;
            while (terminalEnumerator.MoveNext() && terminalEnumerator.Current.Symbol.Index != 0)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case 1570:
                        returnType = true;

                        //function parameters
                        string parameterName = terminalEnumerator.Current.Text;
                        // The parameter's location is taken before moving on and is shifted to
                        // whole-script coordinates.
                        Location parameterLocation = AddBaseLocation(new Location(terminalEnumerator.Current.Location));

                        terminalEnumerator.MoveNext();

                        // A nested recovery point covers the optional AS and the type read; it is
                        // committed whether or not a type was found.
                        terminalEnumerator.AddRecoveryPoint();

                        ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);

                        if (terminalEnumerator.Current.Symbol.Index == 156) //AS
                        {
                            terminalEnumerator.CommitToRecoveryPoint();

                            terminalEnumerator.MoveNext();

                            terminalEnumerator.AddRecoveryPoint();

                            ScriptAnalyzeHelper.SkipWhiteSpacesAndComments(terminalEnumerator);
                        }

                        string parameterType = ScriptAnalyzeHelper.TryReadSqlType(terminalEnumerator);

                        terminalEnumerator.CommitToRecoveryPoint();

                        // A parameter written as "@x" with nothing readable after it is still
                        // recorded, with the resource's unknown-type text as its type.
                        if (parameterType == null)
                        {
                            parameterType = AutocompleteResource.COLUMN_UNKNOWN_TYPE;
                        }

                        ScriptContext.Variables.Add(new Variable(parameterName, parameterType,
                            parameterLocation));

                        break;
                    case 1282:
                        return;
                    default:
                        // A keyword in the FirstKeywordIntoStatement set means the header has
                        // ended without a body marker, so the scan stops there.
                        if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.GetBit(
                            terminalEnumerator.Current.Symbol.Index))
                        {
                            //function without body or begin
                            goUntilBegin = true;
                        }

                        break;
                }

                if (goUntilBegin)
                {
                    break;
                }
            }

            // With at least one parameter the consumed terminals are kept; without any, the
            // enumerator goes back to the outer recovery point and moves one terminal on, so the
            // main loop still advances.
            if (returnType)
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
        /// A cursor is recorded only when a direct child with symbol 2399 is itself a nonterminal;
        /// its name comes from that child, but its location is that of the whole statement.
        /// </summary>
        private void AddCursor(Token token)
        {
            if (token is NonterminalToken nonterminalToken &&
                nonterminalToken.FindTokenNonRecursive(2399)
                    is NonterminalToken cursorNameToken)
            {
                ScriptContext.Cursors.Add(new Declaration(cursorNameToken.Text,
                        AddBaseLocation(new Location(nonterminalToken.Location))));
            }
        }

        private void AddLabel(TerminalToken terminalToken)
        {
            if (terminalToken != null)
            {
                // Every trailing colon is removed, so "retry:" becomes "retry" and "a::" becomes
                // "a".
                string labelName = terminalToken.Text.TrimEnd(':');

                ScriptContext.Labels.Add(new Declaration(labelName,
                    AddBaseLocation(new Location(terminalToken.Location))));
            }
        }

        /// <summary>
        /// The parent symbol decides the kind: for 2125 a TABLE child makes a table variable and
        /// any other form makes a scalar variable, while 2268 and 2462 make parameters; other
        /// parents add nothing.
        /// </summary>
        private void AddVariable(Token token)
        {
            switch (token.Parent.Symbol.Index)
            {
                case 2125:
                    if (token.Parent.FindTokenNonRecursive(1470) != null) //TABLE
                    {
                        TableVariable tableVariable =
                            new TableVariable(token.Text, AddBaseLocation(new Location(token.Location)));

                        Token tableDefinition = token.Parent.FindTokenNonRecursive(2685);
                        if (tableDefinition != null)
                        {
                            // Columns are loaded only when a table definition child (symbol 2685)
                            // is present; otherwise the table variable is recorded without
                            // columns.
                            tableVariable.LoadColumns(tableDefinition.AsNonterminal);
                        }

                        ScriptContext.Variables.Add(tableVariable);
                    }
                    else
                    {
                        Token variableType = token.Parent.FindToken(2616); //DATA_TYPE
                        // The DATA_TYPE text has leading whitespace trimmed, and is empty when no
                        // such token exists.
                        Variable variable = new Variable(token.Text,
                            variableType?.TextWithGarbageNonComment.TrimStart() ?? string.Empty,
                            AddBaseLocation(new Location(token.Location)));

                        ScriptContext.Variables.Add(variable);
                    }

                    break;
                case 2268:
                case 2462:
                    Variable parameter = new Variable(token.Text, AddBaseLocation(new Location(token.Location)));

                    Token parameterType = token.Parent.FindToken(2616); //DATA_TYPE

                    // Unlike the scalar case above, the parameter type text is not trimmed.
                    parameter.Type = parameterType?.TextWithGarbageNonComment ?? string.Empty;

                    ScriptContext.Variables.Add(parameter);

                    break;
            }
        }

        #endregion

        #region Declaration classes

        /// <summary>
        /// Pairs a hint collection with its own location and its variable, cursor and label
        /// sources, and records whether the entry is waiting for its registration-time range or has
        /// been deleted.
        /// </summary>
        private class RegisteredResult
        {
            #region Fields

            private readonly HintCollection m_hintCollection;
            private readonly Location m_location;
            private readonly VariableHintDataSource m_variablesHintDataSource;
            private readonly DeclarationHintDataSource m_cursorsHintDataSource = new DeclarationHintDataSource(HintType.Cursor);
            private readonly DeclarationHintDataSource m_labelsHintDataSource = new DeclarationHintDataSource(HintType.Label);

            private TextRange m_targetTextRange;
            private bool m_deleted;

            #endregion

            #region Constructors

            internal RegisteredResult(HintCollection hintCollection, Location location)
            {
                m_variablesHintDataSource = new VariableHintDataSource(hintCollection.Autocomplete);
                m_hintCollection = hintCollection;
                // The location is built anew from the hint location and is then moved by Change as
                // edits are processed.
                m_location = new Location(location);

                // The three sources are attached here, so Update calls on them change what the
                // collection offers.
                hintCollection.AddDataSource(m_variablesHintDataSource);
                hintCollection.AddDataSource(m_cursorsHintDataSource);
                hintCollection.AddDataSource(m_labelsHintDataSource);

                // The variables source is also set as the collection's own property, besides being
                // one of its attached sources.
                hintCollection.VariablesHintDataSource = m_variablesHintDataSource;
            }

            #endregion

            #region Internal properties

            internal HintCollection HintCollection
            {
                get
                {
                    return m_hintCollection;
                }
            }
            internal Location Location
            {
                get
                {
                    return m_location;
                }
            }
            internal bool Deleted
            {
                get
                {
                    return m_deleted;
                }
                set
                {
                    m_deleted = value;
                }
            }
            internal VariableHintDataSource VariablesHintDataSource
            {
                get
                {
                    return m_variablesHintDataSource;
                }
            }
            internal DeclarationHintDataSource CursorsHintDataSource
            {
                get
                {
                    return m_cursorsHintDataSource;
                }
            }
            internal DeclarationHintDataSource LabelsHintDataSource
            {
                get
                {
                    return m_labelsHintDataSource;
                }
            }
            internal TextRange TargetTextRange
            {
                get
                {
                    return m_targetTextRange;
                }
                set
                {
                    m_targetTextRange = value;
                }
            }

            #endregion
        }

        #endregion
    }
}
