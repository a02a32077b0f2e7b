using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.UnicodeCategories;

using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Selectors;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Logger;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Scripting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;

using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Process object processing changes
    /// </summary>
    public class GoBlockChangesTrackerSingle : IDisposable
    {
        #region Members

        /// <summary>
        /// Event to indicate that process has finished and all changes has been processed
        /// </summary>
        private readonly ManualResetEvent m_existsChangesEvent = new ManualResetEvent(false);

        /// <summary>
        /// Event to indicate that all changes wasn't processed
        /// </summary>
        private readonly ManualResetEvent m_nonChangedTextEvent = new ManualResetEvent(true);

        /// <summary>
        /// Event to notify that we should not pause process
        /// </summary>
        private readonly ManualResetEvent m_notPauseEvent = new ManualResetEvent(true);

        /// <summary>
        /// Event to start work of change tracker process
        /// </summary>
        private readonly ManualResetEvent m_startWorkEvent = new ManualResetEvent(false);

        /// <summary>
        /// Timer helper instance
        /// </summary>
        private readonly TimerHelper m_timerHelper = new TimerHelper();

        /// <summary>
        /// The object to add TokenProcessor
        /// </summary>
        private readonly object m_tokenProcessorAddingLock = new object();
        /// <summary>
        /// Handlers that receive each parsed statement root. The list is guarded by locking the
        /// list itself, while m_tokenProcessorAddingLock keeps an add or remove together with the
        /// Free or Initialize it triggers.
        /// </summary>
        private readonly List<ProcessTokenHandler> m_tokenProcessors = new List<ProcessTokenHandler>();

        /// <summary>
        /// The default wait time
        /// </summary>
        private const int DEFAULT_WAIT_INTERVAL = 500;

        /// <summary>
        /// Start of the block being parsed, in whole-script coordinates. Parser locations are
        /// relative to the block text, so AddBaseLocation adds this value to them. CheckScript sets
        /// it to zero.
        /// </summary>
        private Location m_baseLocation;
        /// <summary>
        /// Set only by the public Dispose, after Dispose(true) has run. Dispose(bool) returns early
        /// once it is true.
        /// </summary>
        private bool m_disposed;
        /// <summary>
        /// Created once by InitializeParser and reused for every block and for CheckScript. Dispose
        /// disposes it and sets it to null.
        /// </summary>
        private Parser m_parser;
        /// <summary>
        /// Worker running ProcessActions. Each Initialize replaces it with a new thread, and
        /// FreeInternalThreads stops it.
        /// </summary>
        private Thread m_processActionsThread;
        /// <summary>
        /// True from Initialize until FreeInternalThreads. Every loop in ProcessActions tests it,
        /// and StartWork and AddTokenProcessor use it to tell whether a worker exists.
        /// </summary>
        private bool m_processChanges;
        /// <summary>
        /// One-shot debounce timer that calls EnableProcess. The first Initialize creates it
        /// without a due time, and each edit rearms it with WaitInterval and no period.
        /// </summary>
        private Timer m_textChangeTimer;

        #endregion

        #region Properties

        /// <summary>
        /// Base location in script
        /// </summary>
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
        /// Global script context
        /// </summary>
        internal GlobalScriptContext GlobalScriptContext { get; private set; } = new AutocompleteGlobalScriptContext();

        /// <summary>
        /// Go block collector
        /// </summary>
        internal GoBlockCollector GoBlockCollector { get; private set; } = new GoBlockCollector();

        /// <summary>
        /// Range of changes
        /// </summary>
        private TextRange ChangesRange
        {
            get
            {
                // Locks the collector instance, which is the same lock taken when edits are
                // queued, so a pop never interleaves with an edit being added. Each read removes
                // one change, and ProcessActions treats null as an empty queue.
                lock(TextChangeCollector)
                {
                    return TextChangeCollector.Pop();
                }
            }
        }

        /// <summary>
        /// Wait interval in ms
        /// </summary>
        public int WaitInterval { get; set; } = DEFAULT_WAIT_INTERVAL;

        /// <summary>
        /// Event on get text range from syntax highlighted editor
        /// </summary>
        public GetTextRangeEvent OnGetTextRange { get; set; }

        /// <summary>
        /// Syntax parser progress info
        /// </summary>
        [CLSCompliant(false)]
        public IProgressInfo ProgressInfo { get; set; }

        /// <summary>
        /// Script context
        /// </summary>
        internal ScriptContext ScriptContext { get; private set; }

        /// <summary>
        /// Collector with text changes
        /// </summary>
        internal TextChangeCollector TextChangeCollector { get; private set; }
        #endregion

        #region Events

        /// <summary>
        /// Signatures of the internal events declared further down. AddTokenProcessor passes this
        /// tracker to an InitializeFreeChangesTrackerEventsHandler before Initialize, which is the
        /// point where such handlers can be attached.
        /// </summary>
        internal delegate void BeforeInitializationEventHandler();
        internal delegate void AfterInitializationEventHandler();
        internal delegate void StopThreadProcessEventHandler();
        internal delegate void AfterWakeupEventHandler();
        internal delegate void FinishProcessScriptChangesEventHandler();
        internal delegate void BeginProcessStatementEventHandler();
        /// <summary>
        /// range is the applied edit, and beginUpdate and endUpdate are the locations that
        /// GoBlockCollector.ProcessTextChange reported for it.
        /// </summary>
        internal delegate void UpdateDataAfterProcessScriptChangeEventHandler(TextRange range, Location beginUpdate, Location endUpdate);
        /// <summary>
        /// The first argument is the block that a GO line closes and the second is the block it
        /// opens. The second may be null, and then no ScriptContext is current.
        /// </summary>
        internal delegate void EndProcessGoBlockEventHandler(GoBlock endProcessingBlock, GoBlock beginProcessingBlock);
        public delegate void PostProcessAfterRunCheckEventHandler();
        internal delegate void InitializeBeforeRunCheckEventHandler(GoBlock block);
        internal delegate void TraceAlwaysEventHandler(ApplicationException exception);
        /// <summary>
        /// Called with the root token of each parsed statement. ProcessToken runs all registered
        /// handlers concurrently and waits for every one of them.
        /// </summary>
        internal delegate void ProcessTokenHandler(Token token);
        internal delegate void InitializeFreeChangesTrackerEventsHandler(GoBlockChangesTrackerSingle changesTracker);
        /// <summary>
        /// Matches the instance AddBaseLocation, so the static ProcessDeclareStatement can shift
        /// locations by the current block start.
        /// </summary>
        internal delegate Location AddBaseLocationHandler(Location location);

        /// <summary>
        /// Raised at the end of each RunCheck after the last block's context has been merged into
        /// GlobalScriptContext. It is not raised when the parse throws.
        /// </summary>
        public event PostProcessAfterRunCheckEventHandler OnPostProcessAfterRunCheck;
        #endregion

        #region Public methods

        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Set after Dispose(true) so that Dispose(true) runs its body. Any later Dispose call
            // then does nothing.
            m_disposed = true;
            // The finalizer would only call Dispose(false), which releases nothing, so
            // finalization is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Decisions for processing text changes
        /// </summary>
        /// <param name="deleteStartLocation">Delete start location</param>
        /// <param name="deleteEndLocation">Delete end location</param>
        /// <param name="insertStartLocation">Insert start location</param>
        /// <param name="insertEndLocation">Insert end location</param>
        public void ChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation, Location insertStartLocation, Location insertEndLocation)
        {
            // Resets m_nonChangedTextEvent for the whole call, so the worker and
            // WaitNonChangedText callers block until both ranges are queued.
            BeginProcessChangeText();
            InternalChangeTextProcess(deleteStartLocation, deleteEndLocation, insertStartLocation, insertEndLocation);
            FinishProcessChangeText();
        }

        /// <summary>
        /// Pause tracker work
        /// </summary>
        public void Pause()
        {
            // The worker checks this event before taking each change and before each block, so a
            // pause takes effect at the next such point, not in the middle of a parse.
            m_notPauseEvent.Reset();
        }

        /// <summary>
        /// Resume tracker work
        /// </summary>
        public void Resume()
        {
            m_notPauseEvent.Set();
        }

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

        /// <summary>
        /// Calculate new location from existing location, plus base location
        /// </summary>
        /// <param name="location">Location in script</param>
        /// <returns></returns>
        internal Location AddBaseLocation(Location location)
        {
            // Uses m_baseLocation at the time of the call, so the result depends on which block
            // the worker is parsing.
            return AddBaseLocation(location, m_baseLocation);
        }

        /// <summary>
        /// Add script action
        /// </summary>
        /// <param name="action">Action object</param>
        internal void AddScriptAction(ScriptAction action)
        {
            // GlobalScriptContext doubles as the lock object that the worker and the cloning
            // readers use. The action is shifted by BaseLocation before it is stored.
            lock(GlobalScriptContext)
            {
                action.AddBaseLocation(BaseLocation);
                GlobalScriptContext.AddAction(action);
            }
        }

        /// <summary>
        /// Add script region
        /// </summary>
        /// <param name="beginLocation">Begin location of region</param>
        /// <param name="endLocation">End location of region</param>
        internal void AddScriptRegion(Location beginLocation, Location endLocation)
        {
            lock(GlobalScriptContext)
            {
                // Both ends are moved from block-relative to whole-script coordinates before the
                // region is stored.
                beginLocation = AddBaseLocation(beginLocation);
                endLocation = AddBaseLocation(endLocation);

                GlobalScriptContext.AddRegion(beginLocation, endLocation);
            }
        }

        /// <summary>
        /// Add token processor in change tracking
        /// </summary>
        /// <param name="processTokenHandler">Token processor</param>
        /// <param name="initializeFreeChangesTrackerEventsHandler">Handlers of events associated with initialization of the free changeTracker</param>
        internal void AddTokenProcessor(ProcessTokenHandler processTokenHandler, InitializeFreeChangesTrackerEventsHandler initializeFreeChangesTrackerEventsHandler)
        {
            // Serialized with RemoveTokenProcessor. If a worker is already running, it is stopped
            // and all collected data is cleared, so adding a processor restarts tracking from the
            // full editor text.
            lock (m_tokenProcessorAddingLock)
            {
                if (m_processChanges)
                {
                    Free();
                }

                // Runs before Initialize, so the caller can attach to this tracker's events before
                // the new worker raises any of them.
                initializeFreeChangesTrackerEventsHandler?.Invoke(this);
                // The private overload adds the handler without the duplicate check that
                // InternalAddTokenProcessor makes, then calls Initialize.
                AddTokenProcessor(processTokenHandler);
            }
        }

        /// <summary>
        /// Add use statement
        /// </summary>
        /// <param name="location">Location of use statement</param>
        /// <param name="databaseName">Database name</param>
        internal void AddUseStatement(Location location, string databaseName)
        {
            // The declaration goes into the current block's ScriptContext and reaches
            // GlobalScriptContext only when that block is post-processed. A current ScriptContext
            // must exist.
            location = AddBaseLocation(location);
            ScriptContext.Databases.Add(new Declaration(databaseName, location));
        }

        /// <summary>
        /// Initiate processing of text change
        /// </summary>
        internal void ChangeTextProcess()
        {
            // Marks a pending text change under the collector lock, then restarts the one-shot
            // timer, so the worker wakes only after WaitInterval ms pass with no further call.
            // Initialize must have run, because it creates both the collector and the timer.
            lock(TextChangeCollector)
            {
                TextChangeCollector.SetTextChanged();
            }

            m_textChangeTimer.Change(WaitInterval, Timeout.Infinite);
        }

        /// <summary>
        /// Check script and prepare data
        /// </summary>
        /// <param name="script">Script text</param>
        internal void CheckScript(string script)
        {
            // Runs a full synchronous parse on the calling thread. It clears all collected data,
            // reuses or builds the parser, resets BaseLocation to zero so locations stay exactly
            // as parsed, and starts with one block whose end is Int32.MaxValue in every field.
            Clear();
            InitializeParser();
            BaseLocation = new Location(0, 0, 0);
            InitializeBeforeRunCheck(new GoBlock(BaseLocation, new Location(Int32.MaxValue, Int32.MaxValue, Int32.MaxValue)));
            RunCheck(script);
        }

        /// <summary>
        /// Get ScriptObjectMetadataHelper for the given global context at the given location
        /// </summary>
        /// <param name="location">Location of the tool tip click position</param>
        /// <param name="inThread">Is in the thread</param>
        internal ScriptObjectMetadataHelper GetTableVariableMetadata(Location location, bool inThread, MetadataHelper databaseMetadata)
        {
            // inThread true takes the collector locks while snapshotting; false reads the
            // collectors without locks.
            var variables = InternalGetVariables(location, inThread);

            return GetTableVariableMetadata(variables, databaseMetadata);
        }

        /// <summary>
        /// Add token processor in change tracking
        /// </summary>
        /// <param name="processTokenHandler">Token processor</param>
        /// <returns>Count token processor in collection</returns>
        internal bool InternalAddTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            // Returns false and leaves the list unchanged when an equal delegate is already
            // registered. Delegate equality compares target and method. Unlike the other add path,
            // this does not restart the worker.
            lock (m_tokenProcessors)
            {
                if (m_tokenProcessors.Contains(processTokenHandler))
                {
                    return false;
                }

                m_tokenProcessors.Add(processTokenHandler);
                return true;
            }
        }

        /// <summary>
        /// Request find use statement data at specified location
        /// </summary>
        /// <param name="location">Location of use statement</param>
        /// <returns>Database name</returns>
        internal string InternalGetUseDatabase(Location location)
        {
            // Reads GlobalScriptContext directly, without locks and without replaying pending
            // edits. Returns an empty string when FindItemBefore finds no declaration.
            var declaration = GlobalScriptContext.Databases.FindItemBefore(location);
            return declaration != null ? declaration.Name : String.Empty;
        }

        /// <summary>
        /// Request find use statement data at specified location with locking
        /// </summary>
        /// <param name="location">Location of use statement</param>
        /// <returns>Database name</returns>
        internal string InternalGetUseDatabaseWithLock(Location location)
        {
            List<TextRange> allChanges;
            ScriptContext localGlobalContext;

            // Copies the queued edits and clones the global context, each under its own lock, and
            // then works only on the copies, so the worker is not held while locations are
            // adjusted.
            lock(TextChangeCollector)
            {
                allChanges = TextChangeCollector.GetAllChanges();
            }

            lock(GlobalScriptContext)
            {
                localGlobalContext = GlobalScriptContext.Clone();
            }

            // Replays each edit that the worker has not yet applied onto the clone's database
            // declarations, so their locations match the text now in the editor.
            foreach (var range in allChanges)
            {
                localGlobalContext.Databases.UpdateLocations(range);
            }

            var declaration = localGlobalContext.Databases.FindItemBefore(location);
            return declaration != null ? declaration.Name : String.Empty;
        }

        /// <summary>
        /// Request find variables at specified location
        /// </summary>
        /// <param name="location">Location to find variables</param>
        /// <returns>List of variables</returns>
        internal List<Variable> InternalGetVariables(Location location)
        {
            // Defaults to the locking path.
            return InternalGetVariables(location, true);
        }

        /// <summary>
        /// Remove token processor from change tracking
        /// </summary>
        /// <param name="processTokenHandler">Token processor</param>
        internal void InternalRemoveTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            lock(m_tokenProcessors)
            {
                // Only removes the handler. The worker keeps running even when the list becomes
                // empty, unlike RemoveTokenProcessor.
                m_tokenProcessors.Remove(processTokenHandler);
            }
        }

        /// <summary>
        /// Event that triggered after initialization
        /// </summary>
        internal event AfterInitializationEventHandler OnAfterInitialization;

        /// <summary>
        /// Event that triggered after wakeup
        /// </summary>
        internal event AfterWakeupEventHandler OnAfterWakeup;

        /// <summary>
        /// Event that triggered before initialization
        /// </summary>
        internal event BeforeInitializationEventHandler OnBeforeInitialization;

        /// <summary>
        /// Event that triggered before statement processing
        /// </summary>
        internal event BeginProcessStatementEventHandler OnBeginProcessStatement;

        /// <summary>
        /// Event that triggered after end process script with go statements
        /// </summary>
        internal event EndProcessGoBlockEventHandler OnEndProcessGoBlock;

        /// <summary>
        /// Event that triggered on error in grammar parser
        /// </summary>
        internal event ErrorActionHandler OnErrorAction;

        /// <summary>
        /// Event that triggered after finish process script with changes in text
        /// </summary>
        internal event FinishProcessScriptChangesEventHandler OnFinishProcessScriptChanges;

        /// <summary>
        /// Event that triggered before run check
        /// </summary>
        internal event InitializeBeforeRunCheckEventHandler OnInitializeBeforeRunCheck;

        /// <summary>
        /// Event that triggered on exit process thread
        /// </summary>
        internal event StopThreadProcessEventHandler OnStopThreadProcess;

        /// <summary>
        /// Event that triggered on critical exception in thread process
        /// </summary>
        internal event TraceAlwaysEventHandler OnTraceAlways;

        /// <summary>
        /// Event that triggered after process script change
        /// </summary>
        internal event UpdateDataAfterProcessScriptChangeEventHandler OnUpdateDataAfterProcessScriptChange;

        /// <summary>
        /// Process declare statement in the current script context
        /// </summary>
        /// <param name="terminalEnumerator">Terminal enumerator</param>
        internal void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator)
        {
            // Uses the current block's ScriptContext and the instance AddBaseLocation, so
            // declarations are recorded at whole-script locations for the block being parsed.
            ProcessDeclareStatement(terminalEnumerator, AddBaseLocation, ScriptContext);
        }

        /// <summary>
        /// Remove token processor from change tracking and free resources when none is left
        /// </summary>
        /// <param name="processTokenHandler">Token processor</param>
        internal void RemoveTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            // Frees the worker only when this call actually removed the handler and the list is
            // now empty. Removing an unknown handler, or one of several, leaves the worker
            // running.
            lock (m_tokenProcessorAddingLock)
            {
                bool noProcessorsLeft;

                lock (m_tokenProcessors)
                {
                    noProcessorsLeft = m_tokenProcessors.Remove(processTokenHandler) && m_tokenProcessors.Count == 0;
                }

                if (noProcessorsLeft)
                {
                    Free();
                }
            }
        }

        /// <summary>
        /// Start work of change tracker process
        /// </summary>
        internal void StartWork()
        {
            // With no running worker there is nothing to release, so the call is ignored. The
            // worker waits on m_startWorkEvent before its first pass, and Free resets that event,
            // so StartWork is needed again after each restart.
            if (m_processChanges)
            {
                m_startWorkEvent.Set();
            }
        }

        /// <summary>
        /// Wait until text is not being changed
        /// </summary>
        internal void WaitNonChangedText()
        {
            // Blocks the caller while ChangeTextProcess is recording an edit. Otherwise it returns
            // at once, because the event starts signalled.
            m_nonChangedTextEvent.WaitOne();
        }
        #endregion

        #region Event handlers

        private void OnProgressInfoActionHandler(Int64 progress)
        {
            // Narrows the parser's 64-bit progress to int for the 0 to 100 range set in
            // InitializeParser.
            ProgressInfo?.SetTo((Int32)progress);
        }

        /// <summary>
        /// Parser callback for each statement. A BatchStatement that contains a GO token closes the
        /// current block before the statement is handed to the processors. Every exception is
        /// wrapped in InternalException and caught by the outer handler, so only its text reaches
        /// the progress display and the parse goes on.
        /// </summary>
        private void OnStatementActionHandler(ParserState action, SelsaRen.Common.GrammarParser.Location location, NonterminalToken statementRoot, string errorStatement)
        {
            try
            {
                try
                {
                    // A statement without a root token raises no events and reaches no processor.
                    if (statementRoot == null)
                    {
                        return;
                    }

                    if (statementRoot.Symbol.Index == SqlParser.BatchStatement)
                    {
                        var goToken = statementRoot.FindTokenNonRecursive(SqlParser.SqlGo);

                        if (goToken != null)
                        {
                            // The GO location is relative to the block text; AddGoLine copies it
                            // and shifts it by BaseLocation.
                            AddGoLine(goToken.Location);
                        }
                    }

                    InternalBeginProcessStatement();
                    ProcessToken(statementRoot);
                }
                catch(Exception ex)
                {
                    // Wrapping routes every failure, including an InternalException thrown from
                    // below, into the single outer handler.
                    throw new InternalException(ex);
                }
            }
            catch (InternalException ex)
            {
                // Exception.ToString includes the type, message and stack trace of the wrapped
                // exception.
                var message = ex.InnerException.ToString();
                Log(message);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Add change to changes
        /// </summary>
        /// <param name="range"></param>
        private void AddChangeInTextChangeCollector(TextRange range)
        {
            lock(TextChangeCollector)
            {
                TextChangeCollector.AddTextChange(range);
            }
        }

        private void AddGoLine(SelsaRen.Common.GrammarParser.Location location)
        {
            // Takes GlobalScriptContext before GoBlockCollector, because closing a block merges
            // its context into the global one while the block layout changes. The other code shown
            // locks these objects one at a time.
            lock(GlobalScriptContext)
            {
                lock(GoBlockCollector)
                {
                    // The returned pair's Key is the block that just ended and its Value is the
                    // block that just began.
                    var blocks = GoBlockCollector.AddGoLine(AddBaseLocation(new Location(location)));

                    InternalEndProcessGoBlock(blocks.Key, blocks.Value);
                }
            }
        }

        /// <summary>
        /// Add token processor in change tracking
        /// </summary>
        /// <param name="processTokenHandler">Token processor</param>
        private void AddTokenProcessor(ProcessTokenHandler processTokenHandler)
        {
            lock (m_tokenProcessors)
            {
                m_tokenProcessors.Add(processTokenHandler);
            }

            // Reads the entire editor text, from zero to Int32.MaxValue in every field, and starts
            // a fresh worker on it. Without an OnGetTextRange handler the script is empty.
            Initialize(GetText(new Location(0, 0, 0), new Location(Int32.MaxValue, Int32.MaxValue, Int32.MaxValue)));
        }

        private void BeginProcessChangeText()
        {
            // Unsignalled means an edit is being recorded. The worker waits on this event before
            // touching the change queue or fetching a block.
            m_nonChangedTextEvent.Reset();
        }

        /// <summary>
        /// Clear previous script context
        /// </summary>
        private void Clear()
        {
            // GlobalScriptContext and GoBlockCollector are cleared under their own locks.
            // TextChangeCollector is cleared without a lock and skipped while it is null, which is
            // the case before the first Initialize.
            lock(GlobalScriptContext)
            {
                GlobalScriptContext.Clear();
            }

            TextChangeCollector?.Clear();

            lock(GoBlockCollector)
            {
                GoBlockCollector.Clear();
            }
        }

        private void EnableProcess(object stateInfo)
        {
            // Timer callback that fires WaitInterval ms after the last rearm and lets the worker
            // begin a new pass.
            m_existsChangesEvent.Set();
        }

        private void FinishProcessChangeText()
        {
            m_nonChangedTextEvent.Set();
        }

        /// <summary>
        /// Free processing resources
        /// </summary>
        private void Free()
        {
            FreeInternalThreads();
            // Makes the next worker wait for StartWork again before its first pass.
            m_startWorkEvent.Reset();
            GC.Collect();
        }

        /// <summary>
        /// Free internal threads
        /// </summary>
        private void FreeInternalThreads()
        {
            // Makes every worker loop end at its next check, then releases each event the loop can
            // block on: m_existsChangesEvent, m_notPauseEvent through Resume, and
            // m_nonChangedTextEvent. m_startWorkEvent is not set, so a worker that never received
            // StartWork stays blocked until the join below times out.
            m_processChanges = false;

            Clear();

            if (m_parser != null)
            {
                m_parser.IsStopRequired = true;
            }

            m_existsChangesEvent.Set();
            Resume();

            FinishProcessChangeText();

            if (m_processActionsThread != null && m_processActionsThread.IsAlive)
            {
                // Waits up to 300 ms for the worker to leave ProcessActions; after that the thread
                // is aborted and an error is logged.
                if (!m_processActionsThread.Join(300))
                {
                    m_processActionsThread.Abort();
                    FormattingLogger.Instance.Error("Thread processActionsThread was aborted");
                }
            }
        }

        /// <summary>
        /// Builds a metadata helper that exposes table-shaped variables as TableVariable script
        /// objects with columns. A variable already parsed as a TableVariable uses its own columns.
        /// For any other variable, its type name is looked up as a DataType in databaseMetadata and
        /// used only when it is found with at least one column. Example: a lookup that yields two
        /// columns gives one object named after the variable with those two columns, while a type
        /// that is not found or has no columns is skipped.
        /// </summary>
        private static ScriptObjectMetadataHelper GetTableVariableMetadata(IEnumerable<Variable> variables, MetadataHelper databaseMetadata)
        {
            var tableVariablesHelper = new ScriptObjectMetadataHelper();

            List<ScriptObject> scriptObjects = new List<ScriptObject>();

            foreach (var variable in variables)
            {
                if (variable is TableVariable tableVariable)
                {
                    var scriptObject = new ScriptObject(null, tableVariablesHelper)
                    {
                        Name = tableVariable.Name,
                        NeedReloadColumns = false,
                        ObjectType = SqlTypes.TableVariable,
                        IsDropped = false
                    };

                    foreach (TableVariableColumn column in tableVariable.Columns)
                    {
                        scriptObject.AddColumn(column.Name, column.Type);
                    }

                    scriptObjects.Add(scriptObject);
                }
                else
                {
                    var objectItem = databaseMetadata.FindObject(new ObjectName(variable.Type), SqlTypes.DataType);

                    if (objectItem != null)
                    {
                        if (objectItem.Columns.Count > 0)
                        {
                            var newScriptObject = new ScriptObject(null, tableVariablesHelper)
                            {
                                Name = variable.Name,
                                NeedReloadColumns = false,
                                ObjectType = SqlTypes.TableVariable,
                                IsDropped = false
                            };

                            objectItem.Columns.ForEach(col => { newScriptObject.AddColumn(col.Name, col.ColumnType); });
                            scriptObjects.Add(newScriptObject);
                        }
                    }
                }
            }

            // All collected objects are added in one call after the loop.
            tableVariablesHelper.AddObjects(scriptObjects.ToArray());

            return tableVariablesHelper;
        }

        /// <summary>
        /// Get script text from the syntax highlighted editor
        /// </summary>
        /// <param name="beginLocation">Start location position</param>
        /// <param name="endLocation">End location position</param>
        /// <returns>Script text from the syntax highlighted editor</returns>
        private string GetText(Location beginLocation, Location endLocation)
        {
            // Without a handler the text is an empty string, not null, so a block fetched this way
            // is still parsed.
            if (OnGetTextRange != null)
            {
                return OnGetTextRange(beginLocation, endLocation);
            }

            return String.Empty;
        }

        /// <summary>
        /// Starts tracking from the given full script. It raises OnBeforeInitialization, creates a
        /// new change queue that fetches text through GetText, swaps in an empty GoBlockCollector,
        /// clears the global context, prepares the parser and starts the worker.
        /// m_existsChangesEvent is reset before the thread starts and set right after, so the first
        /// pass runs as soon as StartWork releases the worker. OnAfterInitialization is raised
        /// last.
        /// </summary>
        private void Initialize(string sourceScript)
        {
            InternalBeforeInitialization();
            m_processChanges = true;

            TextChangeCollector = new TextChangeCollector(sourceScript, GetText);

            lock(GoBlockCollector)
            {
                // The assignment happens while the old instance is locked; code that locks
                // afterwards uses the new instance.
                GoBlockCollector = new GoBlockCollector();
            }

            Clear();
            InitializeParser();

            m_existsChangesEvent.Reset();
            m_processActionsThread = new Thread(ProcessActions)
            {
                Name = "Process actions thread",
                Priority = ThreadPriority.Lowest
            };
            m_processActionsThread.Start();
            m_existsChangesEvent.Set();

            // The timer is created once and kept across restarts. No due time is given here, so it
            // first fires after an edit calls Change.
            if (m_textChangeTimer == null)
            {
                m_textChangeTimer = new Timer(EnableProcess);
            }

            InternalAfterInitialization();
        }

        private void InitializeBeforeRunCheck(GoBlock block)
        {
            // Each block gets a fresh ScriptContext, whose declarations replace the block's range
            // in GlobalScriptContext when PostProcessGoBlock runs.
            ScriptContext = new ScriptContext(block);
            OnInitializeBeforeRunCheck?.Invoke(block);
        }

        private void InitializeParser()
        {
            // An existing parser keeps its other callbacks. ErrorAction holds a snapshot of
            // OnErrorAction's handlers at the time of assignment, so it is re-read here to pick up
            // handlers added or removed since then.
            if (m_parser != null)
            {
                m_parser.ErrorAction = OnErrorAction;
                return;
            }

            var grammar = GrammarLoader.Grammar;
            var tokenizer = new Tokenizer(grammar);

            m_parser = new Parser(tokenizer, ProgressInfo);
            m_parser.DisableTrimForToken(SqlParser.SqlSelect);
            m_parser.DisableEliminatedRecursionForToken(SqlParser.SqlSelect);
            // Sets tokenize mode with trimmed reductions, error reporting and one callback per
            // completed statement. TokenAction and ReductionAction stay null, so processors see
            // tokens only through statement roots.
            m_parser.Mode = Parser.TokenMode.Tokenize;
            m_parser.States = Parser.OptionStates.TrimReductions;
            m_parser.States |= Parser.OptionStates.ReportErrors;
            m_parser.States |= Parser.OptionStates.ReportStatements;
            m_parser.TokenAction = null;
            m_parser.ReductionAction = null;
            m_parser.StatementAction = null;
            m_parser.ProgressInfoAction = OnProgressInfoActionHandler;

            m_parser.ErrorAction = OnErrorAction;
            m_parser.StatementAction = OnStatementActionHandler;
            // Progress is reported on a 0 to 100 scale, starting at zero.
            ProgressInfo?.SetMin(0);
            ProgressInfo?.SetMax(100);
            ProgressInfo?.SetTo(0);
        }

        /// <summary>
        /// Internal event that triggered after initialization
        /// </summary>
        private void InternalAfterInitialization()
        {
            OnAfterInitialization?.Invoke();
        }
        /// <summary>
        /// Internal event that triggered after wakeup
        /// </summary>
        private void InternalAfterWakeup()
        {
            OnAfterWakeup?.Invoke();
        }

        /// <summary>
        /// Internal event that triggered before initialization
        /// </summary>
        private void InternalBeforeInitialization()
        {
            OnBeforeInitialization?.Invoke();
        }

        /// <summary>
        /// Internal event that triggered before statement processing
        /// </summary>
        private void InternalBeginProcessStatement()
        {
            OnBeginProcessStatement?.Invoke();
        }

        private void InternalChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation, Location insertStartLocation, Location insertEndLocation)
        {
            // Unless the collector buffers changes, the worker's wake signal is cleared,
            // OnStopThreadProcess is raised and the debounce timer is restarted. A burst of edits
            // therefore leads to a single pass WaitInterval ms after the last one.
            if (!TextChangeCollector.UseBufferForTextChanges)
            {
                m_existsChangesEvent.Reset();
                InternalStopThreadProcess();
                m_textChangeTimer.Change(WaitInterval, Timeout.Infinite);
            }

            if ((deleteStartLocation != null) && (deleteEndLocation != null))
            {
                if (deleteStartLocation.CompareTo(deleteEndLocation) > 0)
                {
                    var temp = deleteEndLocation;
                    deleteEndLocation = deleteStartLocation;
                    deleteStartLocation = temp;
                }

                AddChangeInTextChangeCollector(new TextRange(deleteStartLocation, deleteEndLocation, deleteEndLocation.Line - deleteStartLocation.Line, deleteEndLocation.Position - deleteStartLocation.Position, OperationTypes.Remove));
            }

            if ((insertStartLocation != null) && (insertEndLocation != null))
            {
                if (insertStartLocation.CompareTo(insertEndLocation) > 0)
                {
                    var temp = insertEndLocation;
                    insertEndLocation = insertStartLocation;
                    insertStartLocation = temp;
                }

                AddChangeInTextChangeCollector(new TextRange(insertStartLocation, insertEndLocation, insertEndLocation.Line - insertStartLocation.Line, insertEndLocation.Position - insertStartLocation.Position, OperationTypes.Add));
            }
        }

        private void InternalEndProcessGoBlock(GoBlock endProcessingBlock, GoBlock beginProcessingBlock)
        {
            // The finished block's context is merged before ScriptContext is replaced by the
            // context for the block that follows, or by null.
            if (ScriptContext != null)
            {
                PostProcessGoBlock();
            }

            ScriptContext = beginProcessingBlock != null ? new ScriptContext(beginProcessingBlock) : null;
            OnEndProcessGoBlock?.Invoke(endProcessingBlock, beginProcessingBlock);
        }

        /// <summary>
        /// Internal event that triggered after finish process script with changes in text
        /// </summary>
        private void InternalFinishProcessScriptChanges()
        {
            OnFinishProcessScriptChanges?.Invoke();
        }

        /// <summary>
        /// Get variables before location
        /// </summary>
        /// <param name="location">Location for find scope</param>
        /// <param name="inThread">Is in the thread</param>
        /// <returns>List of variables</returns>
        private List<Variable> InternalGetVariables(Location location, bool inThread)
        {
            // Without a collector there are no pending edits and nothing to lock on, so the
            // lock-free path is taken.
            if (TextChangeCollector == null)
            {
                inThread = false;
            }

            List<TextRange> allChanges;
            GoBlockCollector goBlockCollector;
            ScriptContext localScriptContext;
            if (inThread)
            {
                lock (TextChangeCollector)
                {
                    allChanges = TextChangeCollector.GetAllChanges();
                }

                lock (GoBlockCollector)
                {
                    goBlockCollector = GoBlockCollector.Clone();
                }

                lock (GlobalScriptContext)
                {
                    localScriptContext = GlobalScriptContext.Clone();
                }
            }
            else
            {
                goBlockCollector = GoBlockCollector.Clone();
                localScriptContext = GlobalScriptContext.Clone();
                allChanges = TextChangeCollector != null ? TextChangeCollector.GetAllChanges() : new List<TextRange>();
            }

            // Replays each pending edit onto the cloned block layout and the cloned variable
            // locations, so they line up with the current editor text. The beginUpdate and
            // endUpdate outputs are not used here.
            foreach (var range in allChanges)
            {
                Location beginUpdate, endUpdate;
                goBlockCollector.ProcessTextChange(range, out beginUpdate, out endUpdate);

                localScriptContext.Variables.UpdateLocations(range);
            }

            // Returns the variables from the start of the go block that contains location up to
            // location, so variables declared in earlier blocks are excluded.
            var block = goBlockCollector.GetGoBlock(location);
            return localScriptContext.Variables.FindAllInRange(block.BeginLocation, location);
        }

        /// <summary>
        /// Internal event that triggered after run check
        /// </summary>
        private void InternalPostProcessAfterRunCheck()
        {
            // The last block has no closing GO, so its context is merged here under the global
            // lock.
            if (ScriptContext != null)
            {
                lock(GlobalScriptContext)
                {
                    PostProcessGoBlock();
                }
            }

            OnPostProcessAfterRunCheck?.Invoke();
        }

        /// <summary>
        /// Internal event that triggered on exit process thread
        /// </summary>
        private void InternalStopThreadProcess()
        {
            OnStopThreadProcess?.Invoke();
        }

        /// <summary>
        /// Internal event that triggered on critical exception in thread process
        /// </summary>
        /// <param name="exception">ApplicationException on thread processor</param>
        private void InternalTraceAlways(ApplicationException exception)
        {
            OnTraceAlways?.Invoke(exception);
        }

        /// <summary>
        /// Internal event that triggered after process script change
        /// </summary>
        /// <param name="range">Range of changes</param>
        /// <param name="beginUpdate">Begin location of updated script</param>
        /// <param name="endUpdate">End location of updated script</param>
        private void InternalUpdateDataAfterProcessScriptChange(TextRange range, Location beginUpdate, Location endUpdate)
        {
            lock(GlobalScriptContext)
            {
                // Shifts the stored locations in the global context by the applied edit before the
                // event handlers run.
                GlobalScriptContext.UpdateLocations(range, beginUpdate, endUpdate);
            }

            OnUpdateDataAfterProcessScriptChange?.Invoke(range, beginUpdate, endUpdate);
        }

        private void Log(string message)
        {
            // Messages go only to the progress display; nothing is written when ProgressInfo is
            // null.
            ProgressInfo?.SetText(message);
        }

        private void PostProcessGoBlock()
        {
            if (ScriptContext == null)
            {
                return;
            }

            // Drops everything the global context held inside this block's range and then adds the
            // block's freshly parsed context, so re-parsing a block replaces its declarations
            // instead of duplicating them.
            GlobalScriptContext.Cursors.RemoveFromRange(ScriptContext.Block.BeginLocation, ScriptContext.Block.EndLocation);
            GlobalScriptContext.Variables.RemoveFromRange(ScriptContext.Block.BeginLocation, ScriptContext.Block.EndLocation);
            GlobalScriptContext.Labels.RemoveFromRange(ScriptContext.Block.BeginLocation, ScriptContext.Block.EndLocation);
            GlobalScriptContext.Databases.RemoveFromRange(ScriptContext.Block.BeginLocation, ScriptContext.Block.EndLocation);
            GlobalScriptContext.Objects.RemoveFromRange(ScriptContext.Block.BeginLocation, ScriptContext.Block.EndLocation);

            GlobalScriptContext.AddNew(ScriptContext);
        }

        /// <summary>
        /// Process changes
        /// </summary>
        private void ProcessActions()
        {
            // The worker does nothing until StartWork sets this event.
            m_startWorkEvent.WaitOne();

            while (m_processChanges)
            {
                // Sleeps until the debounce timer, Initialize or FreeInternalThreads signals
                // m_existsChangesEvent.
                m_existsChangesEvent.WaitOne();
                InternalAfterWakeup();
                InternalStopThreadProcess();

                // Process all changes
                while (m_processChanges)
                {
                    // Waits while the tracker is paused and while an edit is being recorded, then
                    // takes the next queued change.
                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();

                    var range = ChangesRange;

                    if (range == null)
                    {
                        break;
                    }

                    Location beginUpdate, endUpdate;

                    lock (GoBlockCollector)
                    {
                        // Each edit is applied to the block layout under its lock. The span it
                        // reports is then applied to the global context outside this lock.
                        GoBlockCollector.ProcessTextChange(range, out beginUpdate, out endUpdate);
                    }

                    InternalUpdateDataAfterProcessScriptChange(range, beginUpdate, endUpdate);
                }

                // The second phase re-parses changed blocks one at a time and hands control back
                // to the first phase whenever new edits are queued.
                InternalFinishProcessScriptChanges();

                // Process only modified go blocks
                while (m_processChanges)
                {
                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();

                    // Edits queued since the first phase: break to the outer loop, which waits for
                    // the next timer signal and applies them before any block is parsed.
                    if (!TextChangeCollector.IsEmpty)
                    {
                        // Process all changed before check modified go block
                        break;
                    }

                    // Compared with LastChangeTime below to discard a block whose fetched text may
                    // be stale.
                    DateTime beginProcessTime = DateTime.Now;
                    GoBlock processingBlock;

                    lock (GoBlockCollector)
                    {
                        processingBlock = GoBlockCollector.GetModifiedBlock();

                        if (processingBlock == null)
                        {
                            // No modified block is left, so the wake signal is cleared and the
                            // outer loop sleeps until the next edit's timer fires.
                            m_existsChangesEvent.Reset();
                            break;
                        }
                    }

                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();

                    var sourceScript = GetText(processingBlock.BeginLocation, processingBlock.EndLocation);

                    // An edit arrived after this iteration started, so the fetched text may not
                    // match the block's locations. The block's status is left unchanged and the
                    // pass is abandoned.
                    if (beginProcessTime < TextChangeCollector.LastChangeTime)
                    {
                        break;
                    }

                    // The block is marked Processed before parsing. Afterwards every block then
                    // marked Processed takes the outcome: Processed, Canceled if the parser
                    // reports cancellation, or Modified when GetText returned null.
                    processingBlock.Status = GoBlockState.Processed;
                    GoBlockState status = GoBlockState.Modified;

                    if (sourceScript != null)
                    {
                        InitializeBeforeRunCheck(processingBlock);
                        // Set after InitializeBeforeRunCheck and before RunCheck, so every
                        // callback during this parse shifts locations by this block's start.
                        m_baseLocation = new Location(processingBlock.BeginLocation);
                        RunCheck(sourceScript);

                        status = m_parser.IsCanceled ? GoBlockState.Canceled : GoBlockState.Processed;
                    }

                    lock (GoBlockCollector)
                    {
                        // Touches every block in the Processed state, not only processingBlock.
                        foreach (var goBlock in GoBlockCollector)
                        {
                            if (goBlock.Status == GoBlockState.Processed)
                            {
                                goBlock.Status = status;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans the terminals that follow the current one for variable and cursor declarations and
        /// records them in scriptContext at base-shifted locations. Each SqlVariable token becomes
        /// a Variable, typed when TryParseVariableType returns one. The tokens after it are skipped
        /// until a variable follows an assignment operator, a token flagged in
        /// FirstKeywordIntoStatement appears, or the stream ends. A Cursor token records one cursor
        /// and ends the scan, identifiers and parentheses are passed over, and any other terminal
        /// ends the scan.
        /// </summary>
        private static void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator, AddBaseLocationHandler addBaseLocationHandler, ScriptContext scriptContext)
        {
            bool declareFound = false;

            terminalEnumerator.MoveNext();
            // The recovery point sits just after the first MoveNext. The enumerator keeps its new
            // position only if something was declared; otherwise it is rolled back to this point.
            terminalEnumerator.AddRecoveryPoint();

            bool breakFlag = false;

            while ((terminalEnumerator.Current != null) && (terminalEnumerator.Current.Symbol.Index != Terminals.None))
            {
                switch(terminalEnumerator.Current.Symbol.Index)
                {
                    case SqlParser.SqlVariable:
                    {
                        declareFound = true;

                        while (terminalEnumerator.Current.Symbol.Index != Terminals.None)
                        {
                            // A breakFlag set by the inner scan stops the variable loop, and so
                            // does any terminal other than a variable.
                            if (breakFlag || (terminalEnumerator.Current.Symbol.Index != SqlParser.SqlVariable))
                            {
                                break;
                            }

                            Location variableLocation = addBaseLocationHandler(new Location(terminalEnumerator.Current.Location));
                            var variableName = terminalEnumerator.Current.Text;

                            var variableObject = ScriptAnalyzeHelper.TryParseVariableType(variableName, variableLocation, terminalEnumerator);

                            if (variableObject == null)
                            {
                                variableObject = new Variable(variableName, variableLocation);
                            }

                            scriptContext.Variables.Add(variableObject);

                            bool variableDesdriptionFound = false;
                            bool assignFound = false;

                            while (terminalEnumerator.Current.Symbol.Index != Terminals.None)
                            {
                                switch (terminalEnumerator.Current.Symbol.Index)
                                {
                                    case SqlParser.AssignOperator:
                                        assignFound = true;
                                        break;

                                    case SqlParser.SqlVariable:
                                        if (assignFound)
                                        {
                                            variableDesdriptionFound = true;
                                        }

                                        break;

                                    default:
                                        // A token flagged in FirstKeywordIntoStatement ends both
                                        // the current variable and the whole scan.
                                        if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.GetBit(terminalEnumerator.Current.Symbol.Index))
                                        {
                                            variableDesdriptionFound = true;
                                            breakFlag = true;
                                        }

                                        break;
                                }

                                if (variableDesdriptionFound)
                                {
                                    break;
                                }

                                // Running out of terminals also ends the whole scan.
                                if (!terminalEnumerator.MoveNext())
                                {
                                    breakFlag = true;
                                    break;
                                }
                            }
                        }

                        break;
                    }

                    case SqlParser.Cursor:
                        breakFlag = true;
                        declareFound = true;
                        // The cursor name is the token text passed through ExtractQuoteString, at
                        // the base-shifted token location.
                        scriptContext.Cursors.Add(new Declaration(Refactoring.Helpers.StringHelper.ExtractQuoteString(terminalEnumerator.Current.Text), addBaseLocationHandler(new Location(terminalEnumerator.Current.Location))));
                        break;
                    case Terminals.Identifier:
                    case Terminals.GroupOpen:
                    case Terminals.GroupClose:
                        break;

                    default:
                        breakFlag = true;
                        break;
                }

                if (breakFlag)
                {
                    break;
                }

                terminalEnumerator.MoveNext();
            }

            if (declareFound)
            {
                terminalEnumerator.CommitToRecoveryPoint();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
            }
        }

        /// <summary>
        /// Process Token for handle changes
        /// </summary>
        /// <param name="token">Statement token to process</param>
        private void ProcessToken(Token token)
        {
            List<ProcessTokenHandler> tokenProcessors;

            lock (m_tokenProcessors)
            {
                // The snapshot is taken under the lock, so processors can be added or removed
                // while the handlers run.
                tokenProcessors = new List<ProcessTokenHandler>(m_tokenProcessors);
            }

            // BeginInvoke queues every handler for asynchronous execution. ToList forces all of
            // them to start before the first wait, so they run in parallel and this method returns
            // only once each one has finished.
            tokenProcessors.Select(processTokenHandler => processTokenHandler.BeginInvoke(token, null, null)).ToList().ForEach(result => result.AsyncWaitHandle.WaitOne());
        }

        /// <summary>
        /// Run script check
        /// </summary>
        /// <param name="text">The check script text</param>
        private void RunCheck(string text)
        {
            try
            {
                m_timerHelper.Start();

                m_parser.Run(text, Tokenizer.DataSource.Buffer);

                // Merges the last block's context and raises OnPostProcessAfterRunCheck; a
                // throwing parse skips this step.
                InternalPostProcessAfterRunCheck();

                if (m_parser != null)
                {
                    // The elapsed-time message is logged only when the parse produced no errors.
                    if (m_parser.Errors.Count == 0)
                    {
                        var resultMessage = string.Format(CultureInfo.InvariantCulture, Resource.LOG_MESSAGE_PARSER_FINISH, m_timerHelper.ElapsedTime);

                        var resultSyntaxMessage = LoggerHelper.GetFormattedMessage(resultMessage);

                        Log(resultSyntaxMessage);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // An ApplicationException from the parse goes to OnTraceAlways; other exceptions
                // propagate to the caller.
                InternalTraceAlways(ex);
            }
            finally
            {
                // Progress returns to zero after success and after failure.
                ProgressInfo?.SetTo(0);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose(true) stops a live worker, closes the four wait handles, the timer and the
        /// parser, and drops GlobalScriptContext. Dispose(false) from the finalizer releases
        /// nothing. The method returns at once after the public Dispose has completed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_disposed == true)
            {
                return;
            }

            if (disposing)
            {
                // The worker is stopped before the wait handles are closed, because
                // FreeInternalThreads signals those handles to release the worker.
                if (m_processActionsThread?.IsAlive == true)
                {
                    FreeInternalThreads();
                }

                m_startWorkEvent.Close();
                m_existsChangesEvent.Close();
                m_notPauseEvent.Close();
                m_nonChangedTextEvent.Close();

                m_textChangeTimer?.Dispose();

                if (m_parser != null)
                {
                    m_parser.Dispose();
                    m_parser = null;
                }

                GlobalScriptContext = null;
                GC.Collect();
            }
        }

        ~GoBlockChangesTrackerSingle()
        {
            Dispose(false);
        }

        #endregion
    }
}
