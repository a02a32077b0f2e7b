/*
 * Tracks edits to a script and re-parses the changed blocks on a low-priority background thread,
 * passing each parsed statement to the registered token processors. Edits arrive through
 * ChangeTextProcess as delete and insert ranges queued in a TextChangeCollector, and a one-shot
 * timer wakes the worker WaitInterval milliseconds after the last edit. The worker first applies
 * each queued range to the GoBlockCollector and the global script context. It then repeatedly
 * takes a modified block, fetches its text through OnGetTextRange and parses it. Statement
 * callbacks split blocks at GO lines and collect declarations into a per-block ScriptContext,
 * which is merged into the global context when its block ends. Manual-reset events handle pausing,
 * in-progress edits and start-up, and queries such as InternalGetVariables work on clones so they
 * can run while the worker updates shared state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using Variable = SelsaRen.Common.Formatting.Autocomplete.Types.Variable;
using ScriptObject = SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ScriptObject;
using StringHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public class GoBlockChangesTrackerSingle : IDisposable
    {
        #region Fields

        /// <summary>
        /// Measures the duration of each RunCheck so the parser-finished log message can report the
        /// elapsed time.
        /// </summary>
        private readonly TimerHelper m_timerHelper = new TimerHelper();
        /// <summary>
        /// Wakes the worker. The timer callback sets it, and so do Initialize and
        /// FreeInternalThreads; the worker resets it when no modified block is left, so it then
        /// sleeps until the next edit.
        /// </summary>
        private readonly ManualResetEvent m_existsChangesEvent = new ManualResetEvent(false);
        /// <summary>
        /// Starts set. Pause resets it so the worker blocks at its next wait point; a parse that is
        /// already running is not interrupted.
        /// </summary>
        private readonly ManualResetEvent m_notPauseEvent = new ManualResetEvent(true);
        /// <summary>
        /// Starts set and is reset only while ChangeTextProcess records a change, so the worker
        /// never pops ranges or reads block text in the middle of an edit.
        /// </summary>
        private readonly ManualResetEvent m_nonChangedTextEvent = new ManualResetEvent(true);
        /// <summary>
        /// One-time gate that the worker waits on before entering its loop. StartWork sets it and
        /// Free resets it, so a restarted worker waits for StartWork again.
        /// </summary>
        private readonly ManualResetEvent m_startWorkEvent = new ManualResetEvent(false);
        /// <summary>
        /// Guarded by locking the list itself; ProcessToken invokes a snapshot so that handlers can
        /// be added or removed during a parse.
        /// </summary>
        private readonly List<ProcessTokenHandler> m_tokenProcessors = new List<ProcessTokenHandler>();
        /// <summary>
        /// Makes each add or remove, together with the Free and Initialize it may trigger, run as a
        /// single step.
        /// </summary>
        private readonly object m_tokenProcessorAddingLock = new object();
        /// <summary>
        /// Merged declarations for the whole script in whole-script coordinates. Code locks on this
        /// instance before touching it, and Dispose sets it to null.
        /// </summary>
        private GlobalScriptContext m_globalScriptContext = new AutocompleteGlobalScriptContext();
        /// <summary>
        /// Holds block boundaries and their Modified or Processed status; it is locked on its own
        /// instance and replaced in Initialize.
        /// </summary>
        private GoBlockCollector m_goBlockCollector = new GoBlockCollector();
        private const int DEFAULT_WAIT_INTERVAL = 500;
        /// <summary>
        /// Debounce delay in milliseconds between the last edit and the worker waking up.
        /// </summary>
        private int m_waitInterval = DEFAULT_WAIT_INTERVAL;
        private bool m_disposed;

        private IProgressInfo m_progressInfo;
        private ScriptContext m_scriptContext;
        private Parser m_parser;
        private TextChangeCollector m_textChangeCollector;
        private Thread m_processActionsThread;
        /// <summary>
        /// True from Initialize until FreeInternalThreads; every worker loop checks it so that
        /// clearing it lets the thread finish.
        /// </summary>
        private bool m_processChanges;
        /// <summary>
        /// Start of the block currently being parsed. Parser locations are relative to the text
        /// passed to RunCheck, and AddBaseLocation shifts them by this offset.
        /// </summary>
        private Location m_baseLocation;
        /// <summary>
        /// Created once in Initialize. Each Change call uses Timeout.Infinite as the period, so the
        /// timer restarts its countdown and fires only once after the last edit.
        /// </summary>
        private Timer m_textChangeTimer;

        #endregion

        #region Events

        internal event FinishProcessScriptChangesEventHandler OnFinishProcessScriptChanges;
        internal event StopThreadProcessEventHandler OnStopThreadProcess;
        internal event TraceAlwaysEventHandler OnTraceAlways;
        internal event BeginProcessStatementEventHandler OnBeginProcessStatement;
        internal event AfterWakeupEventHandler OnAfterWakeup;
        internal event UpdateDataAfterProcessScriptChangeEventHandler OnUpdateDataAfterProcessScriptChange;
        internal event EndProcessGoBlockEventHandler OnEndProcessGoBlock;
        internal event ErrorActionHandler OnErrorAction;
        public event PostProcessAfterRunCheckEventHandler OnPostProcessAfterRunCheck;
        internal event BeforeInitializationEventHandler OnBeforeInitialization;
        internal event AfterInitializationEventHandler OnAfterInitialization;
        internal event InitializeBeforeRunCheckEventHandler OnInitializeBeforeRunCheck;

        #endregion

        #region Properties

        /// <summary>
        /// Supplies script text for a location range; when it is unset, GetText returns
        /// string.Empty, so Initialize and block checks see no text.
        /// </summary>
        public GetTextRangeEvent OnGetTextRange { get; set; }

        /// <summary>
        /// A new value applies from the next timer restart; a countdown already running keeps its
        /// old delay.
        /// </summary>
        public int WaitInterval
        {
            get { return m_waitInterval; }
            set { m_waitInterval = value; }
        }

        [CLSCompliant(false)]
        public IProgressInfo ProgressInfo
        {
            get { return m_progressInfo; }
            set { m_progressInfo = value; }
        }

        internal GlobalScriptContext GlobalScriptContext
        {
            get { return m_globalScriptContext; }
        }

        internal ScriptContext ScriptContext
        {
            get { return m_scriptContext; }
        }

        internal TextChangeCollector TextChangeCollector
        {
            get { return m_textChangeCollector; }
        }

        internal GoBlockCollector GoBlockCollector
        {
            get { return m_goBlockCollector; }
        }

        internal Location BaseLocation
        {
            get
            {
                return m_baseLocation;
            }
            set
            {
                m_baseLocation = value;
            }
        }

        /// <summary>
        /// Each read removes and returns the next queued change under the collector lock; the
        /// worker treats null as an empty queue.
        /// </summary>
        private TextRange ChangesRange
        {
            get { lock (TextChangeCollector) return TextChangeCollector.Pop(); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets the non-changed-text event for the duration of the recording so the worker waits
        /// instead of reading a half-updated queue. Either pair of locations may be null to record
        /// only an insert or only a delete; a replacement passes both.
        /// </summary>
        public void ChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation, Location insertStartLocation, Location insertEndLocation)
        {
            BeginProcessChangeText();
            InternalChangeTextProcess(deleteStartLocation, deleteEndLocation, insertStartLocation, insertEndLocation);
            FinishProcessChangeText();
        }

        public void Pause()
        {
            m_notPauseEvent.Reset();
        }

        public void Resume()
        {
            m_notPauseEvent.Set();
        }

        /// <summary>
        /// m_disposed is set after Dispose(true), so later calls return at once from Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            m_disposed = true;
            GC.SuppressFinalize(this);  
        }

        /// <summary>
        /// Only the disposing path releases anything. The worker thread is stopped first because it
        /// waits on the events closed below.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {            
            if (m_disposed) return; 
            
            if (disposing)
            {
                // Dispose managed resources.
                if (m_processActionsThread != null && m_processActionsThread.IsAlive) FreeInternalThreads();

                m_startWorkEvent.Close();
                m_existsChangesEvent.Close();
                m_notPauseEvent.Close();
                m_nonChangedTextEvent.Close();
                if (m_textChangeTimer != null) m_textChangeTimer.Dispose();
                if (m_parser != null)
                {
                    m_parser.Dispose();
                    m_parser = null;
                }
                m_globalScriptContext = null;

                GC.Collect(); //this only works useful when Dispose is called manually
            }
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Calls Dispose(false), which releases nothing beyond the disposed check.
        /// </summary>
        ~GoBlockChangesTrackerSingle()
        {
            Dispose(false);
        }

        #endregion

        #region Delegates

        internal delegate void InitializeFreeChangesTrackerEventsHandler(GoBlockChangesTrackerSingle changesTracker);
        internal delegate void ProcessTokenHandler(Token token);
        internal delegate void FinishProcessScriptChangesEventHandler();
        internal delegate void StopThreadProcessEventHandler();
        internal delegate void TraceAlwaysEventHandler(ApplicationException exception);
        internal delegate void BeginProcessStatementEventHandler();
        internal delegate void AfterWakeupEventHandler();
        internal delegate void UpdateDataAfterProcessScriptChangeEventHandler(TextRange range, Location beginUpdate, Location endUpdate);
        internal delegate void EndProcessGoBlockEventHandler(GoBlock endProcessingBlock, GoBlock beginProcessingBlock);
        public delegate void PostProcessAfterRunCheckEventHandler();
        internal delegate void BeforeInitializationEventHandler();
        internal delegate void AfterInitializationEventHandler();
        internal delegate void InitializeBeforeRunCheckEventHandler(GoBlock block);
        /// <summary>
        /// Lets the static ProcessDeclareStatement shift locations by the instance's base location
        /// without holding a reference to the tracker.
        /// </summary>
        internal delegate Location AddBaseLocationHandler(Location location);
        #endregion

        #region Internal methods

        internal static Location AddBaseLocation(Location location, Location baseLocation)
        {            
            location.Position += baseLocation.Position;
            location.Line += baseLocation.Line;

            if (location.Line == baseLocation.Line)
            {
                location.Column += baseLocation.Column;
            }
            return location;
        }

        internal Location AddBaseLocation(Location location)
        {
            return AddBaseLocation(location, m_baseLocation);
        }

        /// <summary>
        /// Marks the whole text as changed and restarts the debounce timer, so the worker wakes one
        /// WaitInterval later.
        /// </summary>
        internal void ChangeTextProcess()
        {
            lock (m_textChangeCollector) m_textChangeCollector.SetTextChanged();
            m_textChangeTimer.Change(m_waitInterval, Timeout.Infinite);           
        }

        /// <summary>
        /// When processing is already running, Free stops the worker and clears all state. The
        /// caller's handler then subscribes to events before the processor is added, and Initialize
        /// restarts from the full text. Every addition therefore restarts analysis, and StartWork
        /// must be called afterwards to let the new thread run.
        /// </summary>
        internal void AddTokenProcessor(ProcessTokenHandler processTokenHandler, InitializeFreeChangesTrackerEventsHandler initializeFreeChangesTrackerEventsHandler)
        {
            lock (m_tokenProcessorAddingLock)
            {
                if (m_processChanges) Free();

                if (initializeFreeChangesTrackerEventsHandler != null) initializeFreeChangesTrackerEventsHandler(this);
                AddTokenProcessor(processTokenHandler);
            }            
        }

        /// <summary>
        /// Stops the worker only when the handler was actually removed and the list is now empty;
        /// removing an unknown handler leaves processing running.
        /// </summary>
        internal void RemoveTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            lock (m_tokenProcessorAddingLock)
            {
                bool isEmpty;
                lock (m_tokenProcessors)
                {
                    isEmpty = m_tokenProcessors.Remove(processTokenHandler) && (m_tokenProcessors.Count <= 0);
                }
                
                if (isEmpty) Free();
            }
        }

        /// <summary>
        /// Adds without restarting the worker; returns false and changes nothing when the handler
        /// is already registered.
        /// </summary>
        internal bool InternalAddTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            lock (m_tokenProcessors)
            {
                if (m_tokenProcessors.Contains(processTokenHandler)) return false;
                m_tokenProcessors.Add(processTokenHandler);
                return true;
            }
        }

        /// <summary>
        /// Never stops the worker, even when the list becomes empty.
        /// </summary>
        internal void InternalRemoveTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            lock (m_tokenProcessors)
            {
                m_tokenProcessors.Remove(processTokenHandler);
            }
        }

        /// <summary>
        /// The action is shifted into whole-script coordinates before it is stored, because its
        /// locations are relative to the block being parsed.
        /// </summary>
        internal void AddScriptAction(ScriptAction action)
        {
            lock (GlobalScriptContext)
            {
                action.AddBaseLocation(BaseLocation);
                GlobalScriptContext.AddAction(action);
            }
        }

        /// <summary>
        /// Both ends are shifted by the current base location before the region is stored.
        /// </summary>
        internal void AddScriptRegion(Location beginLocation, Location endLocation)
        {
            lock (GlobalScriptContext)
            {
                beginLocation = AddBaseLocation(beginLocation);
                endLocation = AddBaseLocation(endLocation);
                GlobalScriptContext.AddRegion(beginLocation, endLocation);
            }
        }

        /// <summary>
        /// Synchronous full parse on the caller's thread. Global state is cleared first, the base
        /// location is zero, and a single block spans up to Int32.MaxValue so no location falls
        /// outside it. The final block context is merged in InternalPostProcessAfterRunCheck.
        /// </summary>
        internal void CheckScript(string script)
        {
            Clear();

            InitializeParser();

            BaseLocation = new Location(0, 0, 0);

            InitializeBeforeRunCheck(new GoBlock(BaseLocation, new Location(Int32.MaxValue, Int32.MaxValue, Int32.MaxValue)));            
            RunCheck(script);
        }        

        /// <summary>
        /// Works on a clone of the global context and replays the pending text changes the worker
        /// has not applied yet, so database locations match the current text. Returns the name of
        /// the last USE before the location, or string.Empty when there is none.
        /// </summary>
        internal string InternalGetUseDatabaseWithLock(Location location)
        {
            List<TextRange> textChanges;
            lock (TextChangeCollector) textChanges = TextChangeCollector.GetAllChanges();

            ScriptContext scriptContext;
            lock (m_globalScriptContext) scriptContext = m_globalScriptContext.Clone();

            foreach (TextRange range in textChanges) scriptContext.Databases.UpdateLocations(range);

            var managedLocation = scriptContext.Databases.FindItemBefore(location);

            if (managedLocation != null) return managedLocation.Name;
            return string.Empty;
        }

        /// <summary>
        /// Reads the live global context without locks or pending changes, so locations may lag
        /// behind recent edits.
        /// </summary>
        internal string InternalGetUseDatabase(Location location)
        {
            var managedLocation = m_globalScriptContext.Databases.FindItemBefore(location);

            if (managedLocation != null) return managedLocation.Name;
            return string.Empty;
        }

        internal List<Variable> InternalGetVariables(Location location)
        {
            return InternalGetVariables(location, true);
        }

        /// <summary>
        /// Records into the current block's ScriptContext, so it only makes sense while a block
        /// context exists, that is, during a parse.
        /// </summary>
        internal void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator)
        {
            ProcessDeclareStatement(terminalEnumerator, AddBaseLocation, ScriptContext);
        }

        /// <summary>
        /// inThread selects locked snapshots of the shared collectors; see InternalGetVariables.
        /// </summary>
        internal ScriptObjectMetadataHelper GetTableVariableMetadata(Location location, bool inThread, MetadataHelper databaseMetadata)
        {
            return GetTableVariableMetadata(InternalGetVariables(location, inThread), databaseMetadata);
        }

        /// <summary>
        /// Goes into the current block's context, not the global one; it reaches the global context
        /// when the block is post-processed.
        /// </summary>
        internal void AddUseStatement(Location location, string databaseName)
        {
            location = AddBaseLocation(location);
            ScriptContext.Databases.Add(new Declaration(databaseName, location));
        }

        /// <summary>
        /// Blocks the caller until no ChangeTextProcess call is recording a change.
        /// </summary>
        internal void WaitNonChangedText()
        {
            m_nonChangedTextEvent.WaitOne();
        }

        /// <summary>
        /// Has no effect before Initialize or after Free, because m_processChanges is false then.
        /// </summary>
        internal void StartWork()
        {
            if (m_processChanges) m_startWorkEvent.Set();
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Builds column metadata only for variables that have columns. A TableVariable uses its
        /// declared columns. Any other variable's type name is looked up as a DataType and included
        /// only when that type has columns. Scalar variables are skipped, and every object produced
        /// is typed as a table variable.
        /// </summary>
        private static ScriptObjectMetadataHelper GetTableVariableMetadata(IEnumerable<Variable> variables, MetadataHelper databaseMetadata)
        {
            var scriptObjectMetadata = new ScriptObjectMetadataHelper();
            var scriptObjects = new List<ScriptObject>();
            foreach (var variable in variables)
            {
                var tableVariable = variable as TableVariable;
                if (tableVariable != null)
                {
                    var scriptObject = new ScriptObject(null, scriptObjectMetadata)
                                       {
                                           Name = tableVariable.Name,
                                           NeedReloadColumns = false,
                                           ObjectType = SqlTypes.TableVariable,
                                           IsDropped = false
                                       };

                    foreach (var column in tableVariable.Columns)
                    {
                        scriptObject.AddColumn(column.Name, column.Type);
                    }

                    scriptObjects.Add(scriptObject);
                }
                else
                {
                    var dataType = databaseMetadata.FindObject(new ObjectName(variable.Type), SqlTypes.DataType);
                    if ((dataType != null) && (dataType.Columns.Count > 0))
                    {
                        var scriptObject = new ScriptObject(null, scriptObjectMetadata)
                                           {
                                               Name = variable.Name,
                                               NeedReloadColumns = false,
                                               ObjectType = SqlTypes.TableVariable,
                                               IsDropped = false
                                           };

                        foreach (ColumnItem column in dataType.Columns)
                        {
                            scriptObject.AddColumn(column.Name, column.ColumnType);
                        }

                        scriptObjects.Add(scriptObject);
                    }
                }
            }

            scriptObjectMetadata.AddObjects(scriptObjects.ToArray());
            return scriptObjectMetadata;
        }

        private static void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator, AddBaseLocationHandler addBaseLocationHandler, ScriptContext scriptContext)
        {            
            bool isDeclare = false;

            terminalEnumerator.MoveNext();
            terminalEnumerator.AddRecoveryPoint();

            var variablesMustStop = false;

            // Comment terminals are stepped over. Any other unexpected terminal sets
            // variablesMustStop and ends the scan.
            while (terminalEnumerator.Current != null && terminalEnumerator.Current.Symbol.Index != (int)SymbolIndex.END_OF_FILE)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    // Each variable is recorded, then terminals are skipped up to the next
                    // declaration. A variable terminal counts as the next declaration only after
                    // an AS has been seen since the current one, and a statement-starting keyword
                    // ends the whole declare.
                    case (int)SymbolIndex.IDENTIFIER_VAR:
                        isDeclare = true;

                        while (terminalEnumerator.Current.Symbol.Index != (int)SymbolIndex.END_OF_FILE)
                        {
                            if (variablesMustStop ||
                                terminalEnumerator.Current.Symbol.Index != (int)SymbolIndex.IDENTIFIER_VAR)
                            {
                                break;
                            }

                            var location = addBaseLocationHandler(new Location(terminalEnumerator.Current.Location));
                            var name = terminalEnumerator.Current.Text;
                            // When no type can be parsed, a plain Variable is stored with only its
                            // name and shifted location.
                            var variable = ScriptAnalyzeHelper.TryParseVariableType(name, location, terminalEnumerator) ?? new Variable(name, location);

                            scriptContext.Variables.Add(variable);

                            var isDone = false;
                            var beginParsingType = false;
                            
                            while (terminalEnumerator.Current.Symbol.Index != (int)SymbolIndex.END_OF_FILE)
                            {
                                switch (terminalEnumerator.Current.Symbol.Index)
                                {
                                    case (int)SymbolIndex.KEYWORD_AS:
                                        beginParsingType = true;
                                        break;

                                    case (int)SymbolIndex.IDENTIFIER_VAR:
                                        if (beginParsingType)
                                        {
                                            isDone = true;
                                        }
                                        break;

                                    default:

                                        if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.GetBit(terminalEnumerator.Current.Symbol.Index))
                                        {
                                            isDone = true;
                                            variablesMustStop = true;
                                        }
                                        break;
                                }

                                if (isDone) break;

                                // Running out of terminals also ends the outer scan.
                                if (!terminalEnumerator.MoveNext())
                                {
                                    variablesMustStop = true;
                                    break;
                                }
                            }
                        } 
                        break;

                    // A plain identifier is taken as a cursor name with its quotes stripped; only
                    // one is read, because variablesMustStop ends the scan.
                    case (int)SymbolIndex.IDENTIFIER:
                        variablesMustStop = true;
                        isDeclare = true;

                        scriptContext.Cursors.Add(new Declaration(StringHelper.ExtractQuoteString(terminalEnumerator.Current.Text), addBaseLocationHandler(new Location(terminalEnumerator.Current.Location))));                        
                        break;

                    // comment
                    case (int)SymbolIndex.T_COMMENT_ANSI:
                        break;

                    // comment ansi begin
                    case (int)SymbolIndex.T_BEGIN_COMMENT:
                    case (int)SymbolIndex.T_END_COMMENT:
                        break;

                    // Any other terminal means the declare has ended.
                    default:
                        variablesMustStop = true;
                        break;
                }

                if (variablesMustStop) break;

                terminalEnumerator.MoveNext();
            }

            // Committing keeps the enumerator past the consumed terminals; rolling back returns it
            // to where the scan began.
            if (isDeclare)
            {
                terminalEnumerator.CommitToRecoveryPoint();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Resets the start gate after stopping the worker so that a thread started later waits for
        /// StartWork again.
        /// </summary>
        private void Free()
        {
            FreeInternalThreads();
            m_startWorkEvent.Reset();

            GC.Collect();
        }

        /// <summary>
        /// The parser reports a long value, and it is cast to int for the 0–100 progress range set
        /// in InitializeParser.
        /// </summary>
        private void OnProgressInfoActionHandler(long progress)
        {
            if (ProgressInfo == null) return;
            ProgressInfo.SetTo((int)progress);
        }

        /// <summary>
        /// Parser callback for each statement. A GO-line statement closes the current block at its
        /// KEYWORD_GO token before the statement is handed to the token processors. Exceptions are
        /// logged to the progress text instead of being rethrown, so one bad statement does not end
        /// the parse.
        /// </summary>
        private void OnStatementActionHandler(ParserState action, SelsaRen.Common.GrammarParser.Location location, NonterminalToken statementRoot, string errorStatement)
        {
            try
            {
                if (statementRoot == null) return;

                if (statementRoot.Symbol.Index == (int) SymbolIndex.STATEMENT_GO_LINE)
                {
                    var token = statementRoot.FindTokenNonRecursive((int)SymbolIndex.KEYWORD_GO);
                    if (token != null) AddGoLine(token.Location);
                }

                InternalBeginProcessStatement();

                ProcessToken(statementRoot);
            }
            catch (Exception e)
            {
                InternalException ex = new InternalException(e);
                Log(ex.InnerException.ToString());
            }
        }
      
        /// <summary>
        /// Takes the global context lock before the collector lock, and other nested uses should
        /// keep the same order. The collector returns the finished block as Key and the newly
        /// started block as Value.
        /// </summary>
        private void AddGoLine(SelsaRen.Common.GrammarParser.Location location)
        {
            lock (m_globalScriptContext)
            {
                lock (GoBlockCollector)
                {
                    var blocks = GoBlockCollector.AddGoLine(AddBaseLocation(new Location(location)));
                    InternalEndProcessGoBlock(blocks.Key, blocks.Value);
                } 
            }                  
        }

        /// <summary>
        /// Paired with FinishProcessChangeText; the worker's WaitOne calls on this event block
        /// between the two calls.
        /// </summary>
        private void BeginProcessChangeText()
        {
            m_nonChangedTextEvent.Reset();
        }

        private void FinishProcessChangeText()
        {
            m_nonChangedTextEvent.Set();
        }

        /// <summary>
        /// Messages reach the user only through the progress info text, and are dropped when it is
        /// unset.
        /// </summary>
        private void Log(string message)
        {
            if (m_progressInfo != null) m_progressInfo.SetText(message);
        }

        private void InternalFinishProcessScriptChanges()
        {
            if (OnFinishProcessScriptChanges != null) OnFinishProcessScriptChanges();
        }

        private void InternalStopThreadProcess()
        {
            if (OnStopThreadProcess != null) OnStopThreadProcess();
        }

        private void InternalTraceAlways(ApplicationException exception)
        {
            if (OnTraceAlways != null) OnTraceAlways(exception);
        }

        /// <summary>
        /// Each handler runs asynchronously through BeginInvoke, and all of them are waited for, so
        /// handlers run in parallel while this call returns only after every handler has finished
        /// with the token.
        /// </summary>
        private void ProcessToken(Token token)
        {
            List<ProcessTokenHandler> tokenProcessorsCopy;
            lock (m_tokenProcessors) tokenProcessorsCopy = new List<ProcessTokenHandler>(m_tokenProcessors);

            tokenProcessorsCopy
                .Select(processTokenHandler => processTokenHandler.BeginInvoke(token, null, null))
                .ToList()
                .ForEach(result => result.AsyncWaitHandle.WaitOne());
        }

        private void InternalBeginProcessStatement()
        {
            if (OnBeginProcessStatement != null) OnBeginProcessStatement();
        }

        private void InternalAfterWakeup()
        {
            if (OnAfterWakeup != null) OnAfterWakeup();
        }

        /// <summary>
        /// The global context is updated under its lock before subscribers are notified, so they
        /// see the shifted locations.
        /// </summary>
        private void InternalUpdateDataAfterProcessScriptChange(TextRange range, Location beginUpdate, Location endUpdate)
        {
            lock (m_globalScriptContext) m_globalScriptContext.UpdateLocations(range, beginUpdate, endUpdate);

            if (OnUpdateDataAfterProcessScriptChange != null) OnUpdateDataAfterProcessScriptChange(range, beginUpdate, endUpdate);
        }

        /// <summary>
        /// Merges the finished block's declarations, then starts a fresh context for the next
        /// block, or sets it to null when the collector reports no next block.
        /// </summary>
        private void InternalEndProcessGoBlock(GoBlock endProcessingBlock, GoBlock beginProcessingBlock)
        {
            if (m_scriptContext != null) PostProcessGoBlock();
            
            m_scriptContext = beginProcessingBlock != null ? new ScriptContext(beginProcessingBlock) : null;

            if (OnEndProcessGoBlock != null) OnEndProcessGoBlock(endProcessingBlock, beginProcessingBlock);
        }

        /// <summary>
        /// The last block has no trailing GO line, so its context is merged here under the global
        /// lock.
        /// </summary>
        private void InternalPostProcessAfterRunCheck()
        {
            if (m_scriptContext != null)
            {
                lock (m_globalScriptContext) PostProcessGoBlock();
            }
            
            if (OnPostProcessAfterRunCheck != null) OnPostProcessAfterRunCheck();
        }

        /// <summary>
        /// An existing parser is reused, and only ErrorAction is refreshed because subscribers to
        /// OnErrorAction may have changed since it was created. A new parser splits the input by
        /// statement and reports each statement to OnStatementActionHandler.
        /// </summary>
        private void InitializeParser()
        {
            if (m_parser != null)
            {
                m_parser.ErrorAction = OnErrorAction;
                return;
            }
            
            Grammar grammar = GrammarLoader.Grammar;  
          
            m_parser = new Parser(new Tokenizer(grammar), ProgressInfo);

            m_parser.DisableTrimForToken((int) SymbolIndex.RULE_EXPR_UNIT);
            m_parser.DisableEliminatedRecursionForToken((int) SymbolIndex.RULE_EXPR_UNIT);
            m_parser.Mode = Parser.TokenMode.TokensOnly;
            m_parser.States = Parser.OptionStates.SplitByStatement;
            m_parser.TokenAction = null;
            m_parser.ReductionAction = null;
            m_parser.StatementAction = null;
            m_parser.ProgressInfoAction = OnProgressInfoActionHandler;
            m_parser.ErrorAction = OnErrorAction;            
            m_parser.StatementAction = OnStatementActionHandler;

            if (ProgressInfo != null)
            {
                ProgressInfo.SetMin(0);
                ProgressInfo.SetMax(100);
                ProgressInfo.SetTo(0);
            }
        }

        /// <summary>
        /// Order matters. The flag is cleared first so the loops exit, the parser is asked to stop,
        /// and every event the worker can block on inside its loop is set to release it. The thread
        /// then gets 300 ms to finish before it is aborted and the abort is logged.
        /// </summary>
        private void FreeInternalThreads()
        {
            m_processChanges = false;

            Clear();
            if (m_parser != null) m_parser.IsStopRequired = true;
            m_existsChangesEvent.Set();
            Resume();
            FinishProcessChangeText();

            if (m_processActionsThread != null && m_processActionsThread.IsAlive)
            {
                var stopped = m_processActionsThread.Join(300);
                if (!stopped)
                {
                    m_processActionsThread.Abort();
                    FormattingLogger.Instance.Error("Thread processActionsThread was aborted");
                }
            }
        }

        private void AddChangeInTextChangeCollector(TextRange range)
        {
            lock (m_textChangeCollector) m_textChangeCollector.AddTextChange(range);
        }

        private void InternalChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation, Location insertStartLocation, Location insertEndLocation)
        {
            if (!m_textChangeCollector.UseBufferForTextChanges)
            {
                m_existsChangesEvent.Reset();
                InternalStopThreadProcess();
                m_textChangeTimer.Change(m_waitInterval, Timeout.Infinite);
            }

            if (deleteStartLocation != null && deleteEndLocation != null)
            {
                if (deleteStartLocation.CompareTo(deleteEndLocation) > 0)
                {
                    var temp = deleteEndLocation;
                    deleteEndLocation = deleteStartLocation;
                    deleteStartLocation = temp;
                }

                AddChangeInTextChangeCollector(new TextRange(deleteStartLocation, deleteEndLocation,
                                     deleteEndLocation.Line - deleteStartLocation.Line,
                                     deleteEndLocation.Position - deleteStartLocation.Position,
                                     OperationTypes.Remove));
            }
            if (insertStartLocation != null && insertEndLocation != null)
            {
                if (insertStartLocation.CompareTo(insertEndLocation) > 0)
                {
                    var temp = insertEndLocation;
                    insertEndLocation = insertStartLocation;
                    insertStartLocation = temp;
                }

                AddChangeInTextChangeCollector(new TextRange(insertStartLocation, insertEndLocation,
                                     insertEndLocation.Line - insertStartLocation.Line,
                                     insertEndLocation.Position - insertStartLocation.Position,
                                     OperationTypes.Add));
            }
        }

        /// <summary>
        /// Replaces the current block context without merging it; callers merge earlier contexts
        /// through PostProcessGoBlock first.
        /// </summary>
        private void InitializeBeforeRunCheck(GoBlock block)
        {
            m_scriptContext = new ScriptContext(block);
            if (OnInitializeBeforeRunCheck != null) OnInitializeBeforeRunCheck(block);
        }

        /// <summary>
        /// Callers hold the global context lock. Every global entry inside the block's bounds is
        /// removed before the block's own entries are added, so re-parsing a block replaces its
        /// declarations instead of duplicating them.
        /// </summary>
        private void PostProcessGoBlock()
        {
            if (m_scriptContext == null) return;

            m_globalScriptContext.Cursors.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
            m_globalScriptContext.Variables.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
            m_globalScriptContext.Labels.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
            m_globalScriptContext.Databases.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
            m_globalScriptContext.Objects.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);
            m_globalScriptContext.AddNew(m_scriptContext);
        }

        private void InternalBeforeInitialization()
        {
            if (OnBeforeInitialization != null) OnBeforeInitialization();
        }

        private void InternalAfterInitialization()
        {
            if (OnAfterInitialization != null) OnAfterInitialization();
        }

        /// <summary>
        /// Clones the block collector and the global context, replays the pending text changes on
        /// the clones, and returns the variables declared from the start of the block containing
        /// the location up to the location itself. Locks are taken only when inThread is true and a
        /// collector exists. For example, a location in the second block returns only the earlier
        /// declarations in that block.
        /// </summary>
        private List<Variable> InternalGetVariables(Location location, bool inThread)
        {
            if (TextChangeCollector == null) inThread = false;

            List<TextRange> textChanges;
            GoBlockCollector goBlockCollector;
            ScriptContext scriptContext;

            if (inThread)
            {
                lock (TextChangeCollector) textChanges = TextChangeCollector.GetAllChanges();
                lock (GoBlockCollector) goBlockCollector = GoBlockCollector.Clone();
                lock (m_globalScriptContext) scriptContext = m_globalScriptContext.Clone();
            }
            else
            {
                goBlockCollector = GoBlockCollector.Clone();
                scriptContext = m_globalScriptContext.Clone();
                textChanges = TextChangeCollector != null ? TextChangeCollector.GetAllChanges() : new List<TextRange>();
            }


            foreach (TextRange textRange in textChanges)
            {
                Location beginLocation, endLocation;

                goBlockCollector.ProcessTextChange(textRange, out beginLocation, out endLocation);

                scriptContext.Variables.UpdateLocations(textRange);
            }

            var block = goBlockCollector.GetGoBlock(location);

            return scriptContext.Variables.FindAllInRange(block.BeginLocation, location);
        }

        /// <summary>
        /// The text collector is null before the first Initialize, so it is cleared only when it
        /// exists.
        /// </summary>
        private void Clear()
        {
            lock (m_globalScriptContext) m_globalScriptContext.Clear();
            if (m_textChangeCollector != null) m_textChangeCollector.Clear();
            lock (GoBlockCollector) GoBlockCollector.Clear();
        }

        /// <summary>
        /// m_processChanges is set before the thread starts so its loops run. The exists-changes
        /// event is reset before the start and set after it, so the first wake-up processes the
        /// initial text once StartWork opens the start gate. The timer is created only once and
        /// reused across restarts.
        /// </summary>
        private void Initialize(string sourceScript)
        {
            InternalBeforeInitialization();

            m_processChanges = true;

            m_textChangeCollector = new TextChangeCollector(sourceScript, GetText);

            lock (m_goBlockCollector) m_goBlockCollector = new GoBlockCollector();

            Clear();
            InitializeParser();

            m_existsChangesEvent.Reset();
                        
            m_processActionsThread = new Thread(ProcessActions) {Name = "Process actions thread", Priority = ThreadPriority.Lowest };

            m_processActionsThread.Start();

            m_existsChangesEvent.Set();

            if (m_textChangeTimer == null) m_textChangeTimer = new Timer(EnableProcess);

            InternalAfterInitialization();
        }

        private string GetText(Location beginLocation, Location endLocation)
        {
            if (OnGetTextRange != null) return OnGetTextRange(beginLocation, endLocation);
            return string.Empty;
        }

        /// <summary>
        /// Has no duplicate check, unlike InternalAddTokenProcessor. It then restarts with the
        /// whole text, fetched with a range from the origin to Int32.MaxValue.
        /// </summary>
        private void AddTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            lock (m_tokenProcessors)
            {
                m_tokenProcessors.Add(processTokenHandler);
            }
            Initialize(GetText(new Location(0, 0, 0), new Location(Int32.MaxValue, Int32.MaxValue, Int32.MaxValue)));
        }

        /// <summary>
        /// Worker loop in three phases: wait for the wake-up event, apply every queued text range
        /// to the blocks and the global context, then parse modified blocks one at a time. The last
        /// phase ends when no modified block remains, which puts the worker to sleep, or when a new
        /// edit arrives, which sends it back to the first phase.
        /// </summary>
        private void ProcessActions()
        {
            m_startWorkEvent.WaitOne();

            while (m_processChanges)
            {
                m_existsChangesEvent.WaitOne(); // Wait change text event

                InternalAfterWakeup();
                InternalStopThreadProcess();

                while (m_processChanges) // If exists changes
                {
                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();
                    TextRange range = ChangesRange;
                    if (range == null) break;
                    Location beginUpdate;
                    Location endUpdate;


                    lock (GoBlockCollector) GoBlockCollector.ProcessTextChange(range, out beginUpdate, out endUpdate);

                    InternalUpdateDataAfterProcessScriptChange(range, beginUpdate, endUpdate);
                }

                InternalFinishProcessScriptChanges();

                while (m_processChanges)
                {
                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();
                    // Queued edits take priority, so the worker leaves to apply them before
                    // parsing again.
                    if (!TextChangeCollector.IsEmpty) break; // If exists any change

                    // Taken before the text is fetched; a change recorded after this moment means
                    // the fetched text may be stale, and the block is skipped.
                    var oldDateTime = DateTime.Now;

                    GoBlock block;
                    lock (GoBlockCollector)
                    {
                        block = GoBlockCollector.GetModifiedBlock();

                        // Resetting inside the collector lock puts the worker to sleep until the
                        // timer signals the next edit.
                        if (block == null)
                        {
                            m_existsChangesEvent.Reset();
                            break;
                        }
                    }

                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();
                    var scriptText = GetText(block.BeginLocation, block.EndLocation);

                    // TextChangeCollector.LastChangeTime - used for stopping actual process when shoud process new block...
                    if (oldDateTime < m_textChangeCollector.LastChangeTime) break;

                    // After the run, every block still marked Processed gets the result status:
                    // Modified when the parser was canceled or no text came back, so the block is
                    // retried, and Processed otherwise.
                    block.Status = GoBlockState.Processed; // Used for indicate current process begins
                    
                    var goBlockState = GoBlockState.Modified;
                    if (scriptText != null)
                    {
                        InitializeBeforeRunCheck(block);
                        // Parser locations start at zero for the fetched text, so they are shifted
                        // by the block's start.
                        m_baseLocation = new Location(block.BeginLocation);
                        RunCheck(scriptText);

                        goBlockState = (m_parser.IsCanceled) ? GoBlockState.Modified : GoBlockState.Processed;
                    }

                    lock (GoBlockCollector)
                    {
                        foreach (GoBlock blockInCollection in GoBlockCollector)
                        {                            
                            if (blockInCollection.Status == GoBlockState.Processed) blockInCollection.Status = goBlockState;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the text and merges the last block's context. The elapsed time is logged only
        /// when there are no errors. ApplicationException is reported through OnTraceAlways, other
        /// exceptions propagate, and progress always resets to zero.
        /// </summary>
        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        private void RunCheck(string text)
        {
            try
            {
                m_timerHelper.Start();
                m_parser.Run(text, Tokenizer.DataSource.String);
                InternalPostProcessAfterRunCheck();
                if ((m_parser != null) && (m_parser.Errors.Count == 0))
                {
                    var message = string.Format(CultureInfo.InvariantCulture, Resource.LOG_MESSAGE_PARSER_FINISH, m_timerHelper.ElapsedTime);
                    Log(LoggerHelper.GetFormattedMessage(message));
                }
            }
            catch (ApplicationException e)
            {
                InternalTraceAlways(e); return;
            }
            finally
            {
                if (m_progressInfo != null) m_progressInfo.SetTo(0);
            }
      }

        /// <summary>
        /// Runs on a thread-pool thread when the debounce timer fires; it only wakes the worker.
        /// </summary>
        private void EnableProcess(object stateInfo)
        {
            m_existsChangesEvent.Set();
        }
        #endregion     
    }
}
