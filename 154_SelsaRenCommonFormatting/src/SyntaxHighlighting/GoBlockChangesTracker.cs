/*
 * Keeps a background parse of a script split into GO-delimited blocks up to date while the script
 * is being edited. Edits arrive through ChangeTextProcess or InternalChangeTextProcess and are
 * queued as ranges in TextChangeCollector, and a one-shot timer wakes the worker thread once no
 * edit has come for WaitInterval milliseconds. The worker in ProcessActions first replays the
 * queued ranges onto GoBlockCollector and GlobalScriptContext. It then takes modified blocks one
 * at a time, fetches their text through OnGetTextRange and parses it; statement callbacks record
 * GO lines, variables, cursors and labels into ScriptContext, which is merged into
 * GlobalScriptContext. Initialize must run before the change methods, and Free or Dispose stops
 * the worker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Enum;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Refactoring.Enum;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Tracks the changes in the script text by using the GO blocks in separate threads.
    /// </summary>
    public abstract class GoBlockChangesTracker : IDisposable
    {
        #region Delegatess
        /// <summary>
        /// Turns a location parsed relative to the current block into a script-wide location; the
        /// instance ProcessDeclareStatement passes the instance AddBaseLocation here.
        /// </summary>
        internal delegate Location AddBaseLocationHandler(Location location);
        #endregion

        #region Internal fields
        /// <summary>
        /// Measures each RunCheck so the success message can report its elapsed milliseconds.
        /// </summary>
        private readonly TimerHelper m_timerHelper = new TimerHelper();
        /// <summary>
        /// Gates the worker's outer loop: set by the timer callback EnableProcess, by Initialize
        /// and by FreeInternalThreads; reset when an unbuffered edit arrives and when no modified
        /// block remains.
        /// </summary>
        private readonly ManualResetEvent m_existsChangesEvent = new ManualResetEvent(false);
        /// <summary>
        /// Signalled means running; Pause resets it and Resume sets it, and the worker waits on it
        /// before each queued range and before each block.
        /// </summary>
        private readonly ManualResetEvent m_notPauseEvent = new ManualResetEvent(true);
        /// <summary>
        /// Reset by BeginProcessChangeText while an edit is being recorded, so the worker does not
        /// read the queue or the text halfway through an edit.
        /// </summary>
        private readonly ManualResetEvent m_nonChangedTextEvent = new ManualResetEvent(true);
        private bool m_disposed;
        /// <summary>
        /// Loop condition of all three loops in ProcessActions; FreeInternalThreads clears it and
        /// Initialize sets it again.
        /// </summary>
        private bool m_processChanges = true;
        private IProgressInfo m_progressInfo;
        private Parser m_parser;
        private Thread m_processActionsThread;
        /// <summary>
        /// Begin location of the block being parsed; the parser sees only that block's text, so
        /// AddBaseLocation adds this to every location it reports.
        /// </summary>
        private Location m_baseLocation;
        /// <summary>
        /// One-shot debounce: each Change(WaitInterval, Timeout.Infinite) restarts the countdown,
        /// so a burst of edits delays the wakeup until the last edit plus WaitInterval.
        /// </summary>
        private Timer m_textChangeTimer;
        #endregion

        #region Abstract
        /// <summary>
        /// Interrupts the processing of changes in the text script.
        /// </summary>
        internal abstract void StopThreadProcess();

        /// <summary>
        /// Writes the exception message to the trace always.
        /// </summary>
        /// <param name="exception">Exception information.</param>
        internal abstract void TraceAlways(ApplicationException exception);

        /// <summary>
        /// Triggered when the process of changes in the text script is complete.
        /// </summary>
        internal abstract void FinishProcessScriptChanges();

        /// <summary>
        /// Determines if is required availability of the Go blocks.
        /// Create new object of the SCA for this Go block if needed.
        /// </summary>
        /// <param name="token">External token.</param>
        internal abstract void InternalCheck(Token token);

        /// <summary>
        /// Run before the SCA processing.
        /// </summary>
        internal abstract void BeginProcessStatement();

        /// <summary>
        /// Run before the SCA processing.
        /// </summary>
        /// <param name="scriptObjects">List of all the objects that must be removed.</param>
        internal abstract void DeleteScriptObjects(IEnumerable<BaseScriptObject> scriptObjects);

        /// <summary>
        /// Run before the SCA processing.
        /// </summary>
        /// <param name="scriptObjects">List of all the objects that must be added.</param>
        internal abstract void AddScriptObjects(IEnumerable<BaseScriptObject> scriptObjects);

        /// <summary>
        /// Resume all threads.
        /// </summary>
        internal abstract void ResumeAllThreadBeforeFree();

        /// <summary>
        /// Execute after the waiting for the next change of the script that has been completed.
        /// </summary>
        internal abstract void AfterWakeupHandler();

        /// <summary>
        /// Do anything that don't change the text script and has to be done before the thread is blocked.
        /// </summary>
        internal abstract void BeforeSleepHandler();
        #endregion

        #region Properties
        /// <summary>
        /// Time span for the text script changes before process the data in the text script.
        /// </summary>
        public int WaitInterval { get; set; } = 500;

        /// <summary>
        /// Occurs when is required the text from the script.
        /// </summary>
        public GetTextRangeEvent OnGetTextRange { get; set; }

        /// <summary>
        /// Gets or sets <see cref="IProgressInfo"/> reference that represent the progress bar.
        /// </summary>
        [CLSCompliant(false)]
        public virtual IProgressInfo ProgressInfo
        {
            get { return m_progressInfo; }
            set { m_progressInfo = value; }
        }

        /// <summary>
        /// Collected data of the block being parsed; replaced by InitializeBeforeRunCheck and
        /// EndProcessGoBlock, and merged into GlobalScriptContext by PostProcessGoBlock.
        /// </summary>
        internal ScriptContext ScriptContext { get; private set; }
        /// <summary>
        /// Queue of pending ranges and the lock object for it; it stays null until Initialize, and
        /// only Clear and InternalGetVariables check for null.
        /// </summary>
        internal TextChangeCollector TextChangeCollector { get; set; }

        /// <summary>
        /// The list of declarations in the Go blocks.
        /// </summary>
        internal GlobalScriptContext GlobalScriptContext { get; private set; } = new AutocompleteGlobalScriptContext();

        /// <summary>
        /// The list of the Go blocks.
        /// </summary>
        internal GoBlockCollector GoBlockCollector { get; private set; } = new GoBlockCollector();

        /// <summary>
        /// Reports the flag that Dispose sets once Dispose(true) has finished.
        /// </summary>
        internal bool Disposed => m_disposed;
        #endregion

        /// <summary>
        /// Destructor.
        /// </summary>
        ~GoBlockChangesTracker()
        {
            // Passes false, so the finalizer path skips all managed cleanup and touches only the
            // disposed check.
            Dispose(false);
        }

        #region Public methods
        /// <summary>
        /// Call this method when text changed.
        /// </summary>
        /// <param name="deleteStartLocation">Start delete location of replace location.</param>
        /// <param name="deleteEndLocation">End delete location of replace location.</param>
        /// <param name="insertStartLocation">Start insert location of replace location.</param>
        /// <param name="insertEndLocation">End insert location of replace location.</param>
        public void ChangeTextProcess(
            Location deleteStartLocation,
            Location deleteEndLocation,
            Location insertStartLocation,
            Location insertEndLocation)
        {
            // Holds the worker at m_nonChangedTextEvent until both the removal and the insertion
            // are queued, so it never sees half of a replacement.
            BeginProcessChangeText();
            InternalChangeTextProcess(
                deleteStartLocation,
                deleteEndLocation,
                insertStartLocation,
                insertEndLocation);
            FinishProcessChangeText();
        }

        /// <summary>
        /// Call this method when text changed.
        /// </summary>
        /// <remarks> Use method ChangeTextProcess with out parameters.</remarks>
        [Obsolete("Use method ChangeTextProcess with out parameters.")]
        public void ChangeTextProcess(string newText)
        {
            // Forwards to the overload without parameters; no range is queued for this edit.
            ChangeTextProcess();
        }

        /// <summary>
        /// Call this method when text changed.
        /// </summary>
        public void ChangeTextProcess()
        {
            // Marks the text as changed and restarts the countdown. With WaitInterval 500 and
            // calls at 0 ms and 300 ms, the timer fires at 800 ms.
            TextChangeCollector.SetTextChanged();
            m_textChangeTimer.Change(WaitInterval, Timeout.Infinite);
        }

        /// <summary>
        /// Clears all the slots
        /// </summary>
        public virtual void Clear()
        {
            // Each shared structure is locked on its own and emptied in turn: global context,
            // pending changes, then blocks.
            lock (GlobalScriptContext)
            {
                GlobalScriptContext.Clear();
            }
            TextChangeCollector?.Clear();
            lock (GoBlockCollector)
            {
                GoBlockCollector.Clear();
            }
        }

        /// <summary>
        /// Initializes everything, just call once
        /// </summary>
        public virtual void Initialize(string sourceScript)
        {
            // Set again so a tracker that was freed earlier runs its worker loops once more.
            m_processChanges = true;
            // The collector reads script text through GetText, which in turn uses OnGetTextRange.
            TextChangeCollector = new TextChangeCollector(sourceScript, GetText);
            lock (GoBlockCollector)
            {
                // The property is swapped while holding the lock of the old instance, so a reader
                // holding that lock keeps a consistent view.
                GoBlockCollector = new GoBlockCollector();
            }

            Clear();
            // Creates the parser only on the first call, because InitializeParser returns early
            // when one already exists.
            InitializeParser();

            // The worker waits on this event first; setting it right after the start lets the
            // first pass run without waiting for an edit.
            m_existsChangesEvent.Reset();

            // The worker runs ProcessActions at the lowest thread priority until m_processChanges
            // is cleared.
            m_processActionsThread = new Thread(ProcessActions)
            {
                Name = "Process autocomplete actions thread",
                Priority = ThreadPriority.Lowest
            };
            m_processActionsThread.Start();

            m_existsChangesEvent.Set();
            // The timer starts without a due time; it fires only after ChangeTextProcess,
            // InternalChangeTextProcess or ResumeProcessNewTextChanges calls Change.
            m_textChangeTimer = new Timer(EnableProcess);
        }

        /// <summary>
        /// Destroys everything and frees any resources used for this providers
        /// </summary>
        /// <param name="fullDestroy">Not used.</param>
        public void Free(bool fullDestroy)
        {
            // Stops the worker loop and releases every wait, but leaves the events, timer and
            // parser open, unlike Dispose.
            FreeInternalThreads();
            GC.Collect();
        }

        public void Dispose()
        {
            // The flag is set only afterwards, so the guard inside Dispose(bool) lets this first
            // call do the cleanup.
            Dispose(true);
            m_disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Pause the processing of the text.
        /// </summary>
        public void Pause()
        {
            // A parse already running in RunCheck is not interrupted; the worker blocks at its
            // next wait on this event.
            m_notPauseEvent.Reset();
        }

        /// <summary>
        /// Resume the processing of the text.
        /// </summary>
        public void Resume()
        {
            m_notPauseEvent.Set();
        }
        #endregion

        #region Internal static methods
        /// <summary>
        /// Adds the base location to <see cref="Location"/>.
        /// </summary>
        internal static Location AddBaseLocation(Location location, Location baseLocation)
        {
            location.Position += baseLocation.Position;
            location.Line += baseLocation.Line;
            if (location.Line == baseLocation.Line)
                location.Column += baseLocation.Column;

            return location;
        }

        /// <summary>
        /// Determines if the specified location is between other two locations.
        /// </summary>
        internal static bool IsInRange(Location location, Location startRange, Location endRange)
        {
            // Both ends are inclusive, by Location.CompareTo.
            return location.CompareTo(startRange) >= 0 &&
                   location.CompareTo(endRange) <= 0;
        }

        /// <summary>
        /// Parses the declare statements using the recovery point.
        /// </summary>
        internal static void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator,
                                                     AddBaseLocationHandler addBaseLocationHandler,
                                                     ScriptContext scriptContext)
        {
            // Parsing starts at the token after the current one. The recovery point lets a failed
            // scan roll the enumerator back, so the tokens are left for other handlers; the scan
            // succeeds only once a variable or a cursor was recorded.
            var isProcessSucceed = false;
            terminalEnumerator.MoveNext();
            terminalEnumerator.AddRecoveryPoint();
            var isEnding = false;
            // Whitespace, comments and LocalVariable tokens are skipped; any other token decides
            // the case and most of them end the scan.
            while (terminalEnumerator.Current.Symbol.Index != EOF.EOFIndex)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    // Each VARIABLE token becomes a Variable, typed by TryParseVariableType when
                    // it can be, otherwise with only its name and location.
                    case SqlSymbols.VARIABLE:
                        isProcessSucceed = true;
                        while (terminalEnumerator.Current.Symbol.Index != EOF.EOFIndex)
                        {
                            // Leaves when a statement keyword already ended the whole declaration,
                            // or when the current token is not a variable.
                            if (isEnding || terminalEnumerator.Current.Symbol.Index != SqlSymbols.VARIABLE)
                                break;

                            var location = new Location(terminalEnumerator.Current.Location);
                            var variableName = terminalEnumerator.Current.Text;
                            var variable = ScriptAnalyzeHelper.TryParseVariableType(variableName, location, terminalEnumerator) ??
                                           new Variable(variableName, location);
                            scriptContext.Variables.Add(variable);

                            // Inside one declaration, a later VARIABLE token ends it only after an
                            // assignment operator was seen; without one, scanning continues past
                            // that token.
                            var isEndDeclaration = false;
                            var isTypeDefinition = false;
                            while (terminalEnumerator.Current.Symbol.Index != EOF.EOFIndex)
                            {
                                switch (terminalEnumerator.Current.Symbol.Index)
                                {
                                    case SqlSymbols.AssignmentOperator:
                                        isTypeDefinition = true;
                                        break;
                                    case SqlSymbols.VARIABLE:
                                        if (isTypeDefinition)
                                            isEndDeclaration = true;
                                        break;
                                    default:
                                        // A keyword that can start a statement ends this
                                        // declaration and the whole scan, so the next statement is
                                        // not consumed as part of it.
                                        if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.GetBit(terminalEnumerator.Current.Symbol.Index))
                                        {
                                            isEndDeclaration = true;
                                            isEnding = true;
                                        }
                                        break;
                                }

                                // Also stops when the enumerator cannot advance.
                                if (isEndDeclaration || !terminalEnumerator.MoveNext())
                                    break;
                            }
                        }
                        break;
                    // A DECLARE token here is stored as a cursor, named by ExtractQuoteString of
                    // its text, with its location shifted by the handler, and it ends the scan.
                    case SqlSymbols.DECLARE:
                        isEnding = true;
                        isProcessSucceed = true;

                        scriptContext.Cursors.Add(
                            new Declaration(
                                terminalEnumerator.Current.Text.ExtractQuoteString(),
                                addBaseLocationHandler(new Location(terminalEnumerator.Current.Location))));
                        break;
                    case SqlSymbols.Comment:
                    case SqlSymbols.WhiteSpace:
                    case SqlSymbols.LocalVariable:
                        break;
                    // Any other token ends the scan; success then depends only on what was
                    // recorded before it.
                    default:
                        isEnding = true;
                        break;
                }
                if (isEnding)
                    break;
                terminalEnumerator.MoveNext();
            }
            // Commit keeps the consumed tokens; rollback restores the position saved at the
            // recovery point.
            if (isProcessSucceed)
                terminalEnumerator.CommitToRecoveryPoint();
            else
                terminalEnumerator.RollbackToRecoveryPoint();
        }

        /// <summary>
        /// Return ScriptObjectMetadataHelper with all variables with Schema and Type or Schema and DataType
        /// </summary>
        internal static ScriptObjectMetadataHelper GetTableVariableMetadata(List<Variable> variables, MetadataHelper databaseMetadata)
        {
            // Builds metadata for the table-shaped variables only: a TableVariable with its own
            // columns, or a variable whose Type names a data type in databaseMetadata with at
            // least one column. Scalar-typed variables are skipped, and an empty input gives a
            // helper with no objects.
            var tableVariableMetadata = new ScriptObjectMetadataHelper();
            var list = new List<ScriptObjects.ScriptObject>();
            foreach (var variable in variables)
            {
                var tableVariable = variable as TableVariable;
                if (tableVariable != null)
                {
                    // NeedReloadColumns false keeps the columns added here as the object's full
                    // column list.
                    var tmp = new ScriptObjects.ScriptObject(null, tableVariableMetadata)
                    {
                        Name = tableVariable.Name,
                        NeedReloadColumns = false,
                        ObjectType = SqlTypes.TableVariable,
                        IsDropped = false,
                    };
                    foreach (var column in tableVariable.Columns)
                        tmp.AddColumn(column.Name, column.Type);

                    list.Add(tmp);
                }
                else
                {
                    // FindObject may return null for an unknown type name; types with zero columns
                    // are skipped as well.
                    var dataType = databaseMetadata.FindObject(new ObjectName(variable.Type), SqlTypes.DataType);
                    if (dataType != null && dataType.Columns.Count > 0)
                    {
                        var tmp = new ScriptObjects.ScriptObject(null, tableVariableMetadata)
                        {
                            Name = variable.Name,
                            NeedReloadColumns = false,
                            ObjectType = SqlTypes.TableVariable,
                            IsDropped = false
                        };
                        foreach (var columnItem in dataType.Columns)
                            tmp.AddColumn(columnItem.Name, columnItem.ColumnType);
                        list.Add(tmp);
                    }
                }
            }
            tableVariableMetadata.AddObjects(list.ToArray());
            return tableVariableMetadata;
        }

        /// <summary>
        /// Converts list of autocomplete script objects to the list of script objects.
        /// </summary>
        internal static List<BaseScriptObject> ConvertScriptObjectList(IEnumerable<Autocomplete.Types.ScriptObject> scriptObjects)
        {
            // Copies each item into a new list typed as the base class, giving a snapshot of the
            // source at the time of the call.
            var data = new List<BaseScriptObject>();
            foreach (var scriptObject in scriptObjects) 
                data.Add(scriptObject);

            return data;
        }
        #endregion

        #region Internal methods
        internal void InternalChangeTextProcess(
            Location deleteStartLocation,
            Location deleteEndLocation,
            Location insertStartLocation,
            Location insertEndLocation)
        {
            // Unless edits are being buffered, each edit puts the worker back to sleep after its
            // current step, lets the subclass interrupt work in StopThreadProcess, and restarts
            // the countdown. While buffered, ranges are only queued.
            if (!TextChangeCollector.UseBufferForTextChanges)
            {
                m_existsChangesEvent.Reset();
                StopThreadProcess();
                m_textChangeTimer.Change(WaitInterval, Timeout.Infinite);
            }
            if (deleteStartLocation != null && deleteEndLocation != null)
            {
                if (deleteStartLocation.CompareTo(deleteEndLocation) > 0)
                {
                    var temp = deleteEndLocation;
                    deleteEndLocation = deleteStartLocation;
                    deleteStartLocation = temp;
                }
                // The removal is queued before the insertion, so a replacement is recorded as a
                // removal followed by an addition.
                AddChangeInTextChangeCollector(new TextRange(
                                                   deleteStartLocation,
                                                   deleteEndLocation,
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
                AddChangeInTextChangeCollector(new TextRange(
                                                   insertStartLocation,
                                                   insertEndLocation,
                                                   insertEndLocation.Line - insertStartLocation.Line,
                                                   insertEndLocation.Position - insertStartLocation.Position,
                                                   OperationTypes.Add));
            }
        }

        internal Location GetBaseLocation()
        {
            return m_baseLocation;
        }

        internal Location AddBaseLocation(Location location)
        {
            return AddBaseLocation(location, m_baseLocation);
        }

        /// <summary>
        /// While this flag is set, edits are queued without stopping or delaying the worker.
        /// </summary>
        internal void SuppressProcessNewTextChanges()
        {
            lock (TextChangeCollector)
                TextChangeCollector.UseBufferForTextChanges = true;
        }

        /// <summary>
        /// Clears the buffering flag and restarts the countdown, so the ranges queued meanwhile are
        /// processed WaitInterval milliseconds later.
        /// </summary>
        internal void ResumeProcessNewTextChanges()
        {
            lock (TextChangeCollector)
                TextChangeCollector.UseBufferForTextChanges = false;

            m_textChangeTimer.Change(WaitInterval, Timeout.Infinite);
        }

        /// <summary>
        /// Blocks the thread for read the current script.
        /// </summary>
        internal void BeginProcessChangeText()
        {
            // Must be paired with FinishProcessChangeText; until that call the worker blocks at
            // every wait on this event.
            m_nonChangedTextEvent.Reset();
        }

        /// <summary>
        /// Allow the thread for read the current script.
        /// </summary>
        internal void FinishProcessChangeText()
        {
            m_nonChangedTextEvent.Set();
        }

        /// <summary>
        /// Gets the name of the database at the specified location.
        /// </summary>
        /// <params name="location">The current location.</params>
        internal string InternalGetUseDatabaseWithLock(Location location)
        {
            // Pending changes and a clone of the global context are taken together under the
            // collector lock, which is taken before the GlobalScriptContext lock as in the worker.
            // The pending ranges are then replayed on the clone outside the locks, so stored
            // database locations match the caller's current text.
            List<TextRange> changesCollection;
            ScriptContext globalScriptContext;
            lock (TextChangeCollector)
            {
                changesCollection = TextChangeCollector.GetAllChanges();
                //текущий контекст
                lock (GlobalScriptContext)
                {
                    globalScriptContext = GlobalScriptContext.Clone();
                }
            }
            foreach (var textRange in changesCollection)
            {
                globalScriptContext.Databases.UpdateLocations(textRange);
            }
            var database = globalScriptContext.Databases.FindItemBefore(location);

            // An empty string means no database location precedes the given location.
            return database == null ? string.Empty : database.Name;
        }

        /// <summary>
        /// Return all variable before and into gobockblock before location
        /// </summary>
        internal List<Variable> InternalGetVariables(Location location)
        {
            // Uses the locking path by default.
            return InternalGetVariables(location, true);
        }

        internal List<Variable> InternalGetVariables(Location location, bool inThread)
        {
            // Before Initialize there is no collector, so the path without locks and without
            // pending changes is used.
            if (TextChangeCollector == null)
                inThread = false;
            if (inThread)
            {
                List<TextRange> changesCollection;
                GoBlockCollector goBlockCollector;
                ScriptContext globalScriptContext;
                // Blocks and variables are cloned under their locks while the collector is held,
                // so no range can be popped between the snapshot of the changes and the clones.
                lock (TextChangeCollector)
                {
                    changesCollection = TextChangeCollector.GetAllChanges();
                    lock (GoBlockCollector)
                        goBlockCollector = GoBlockCollector.Clone();
                    lock (GlobalScriptContext)
                        globalScriptContext = GlobalScriptContext.Clone(); ;
                }
                foreach (var textRange in changesCollection)
                {
                    Location newLocation, oldLocation;
                    // The updated bounds are not used here; only the shifted block boundaries
                    // matter for GetGoBlock.
                    goBlockCollector.ProcessTextChange(textRange, out newLocation, out oldLocation);
                    globalScriptContext.Variables.UpdateLocations(textRange);
                }
                // Only variables from the start of the block that holds the location up to that
                // location are returned; variables from earlier blocks are not included.
                var goBlock = goBlockCollector.GetGoBlock(location);
                return globalScriptContext.Variables.FindAllInRange(goBlock.BeginLocation, location);
            }
            else
            {
                // Reads the shared collections without locks; the cloning and replay match the
                // locking path.
                var goBlockCollector = GoBlockCollector.Clone();
                var globalScriptContext = GlobalScriptContext.Clone();
                List<TextRange> changesCollection;
                if (TextChangeCollector != null)
                {
                    changesCollection = TextChangeCollector.GetAllChanges();
                }
                else
                    changesCollection = new List<TextRange>();
                
                foreach (var textRange in changesCollection)
                {
                    Location newLocation, oldLocation;
                    goBlockCollector.ProcessTextChange(textRange, out newLocation, out oldLocation);
                    globalScriptContext.Variables.UpdateLocations(textRange);
                }
               
                var goBlock = goBlockCollector.GetGoBlock(location);
                return globalScriptContext.Variables.FindAllInRange(goBlock.BeginLocation, location);
            }
        }

        /// <summary>
        /// Determines if the statement GOTO exists then adds the label to the collection.
        /// </summary>
        internal void ProcessGotoLabel(BaseTerminalEnumerator terminalEnumerator)
        {
            // Unlike ProcessDeclareStatement, this starts at the current token. Leading
            // whitespace, comments and LocalVariable tokens are skipped; the first Label token is
            // stored in ScriptContext, which must be set. Trailing colons are trimmed, so "start:"
            // gives "start", and the location is shifted by the base location.
            var isProcessSucceed = false;

            terminalEnumerator.AddRecoveryPoint();
            var isEnding = false;
            while (terminalEnumerator.Current.Symbol.Index != EOF.EOFIndex)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case SqlSymbols.WhiteSpace:
                    case SqlSymbols.Comment:
                    case SqlSymbols.LocalVariable:
                        break;
                    case SqlSymbols.Label:
                        isProcessSucceed = true;
                        var location = AddBaseLocation(new Location(terminalEnumerator.Current.Location));
                        var label = new Declaration(
                                terminalEnumerator.Current.Text.TrimEnd(':'),
                                location);
                        ScriptContext.Labels.Add(label);
                        // Moves past the label, so the commit leaves the enumerator after it.
                        terminalEnumerator.MoveNext();
                        isEnding = true;
                        break;
                    // Any other token means no label, and the enumerator is rolled back.
                    default:
                        isEnding = true;
                        break;
                }
                if (isEnding)
                    break;
                terminalEnumerator.MoveNext();
            }
            if (isProcessSucceed)
                terminalEnumerator.CommitToRecoveryPoint();
            else
                terminalEnumerator.RollbackToRecoveryPoint();
        }

        /// <summary>
        /// Parses the declare statements using the recovery point.
        /// </summary>
        internal void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator)
        {
            // Binds the block-shifting handler and the current ScriptContext to the static parser.
            ProcessDeclareStatement(terminalEnumerator, AddBaseLocation, ScriptContext);
        }

        /// <summary>
        /// Starts checking all text in text box
        /// </summary>
        /// <params name="param">in this case needed text to check</params>
        internal void RunCheck(object param)
        {
            // The parse happens inside RunParser, then the block's context is merged. The success
            // message is logged only when the parser reports no errors. An ApplicationException is
            // traced, other exceptions propagate, and the progress bar is reset in every case.
            string text = param as string;
            try
            {
                m_timerHelper.Start();
                RunParser(text);
                PostProcessAfterRunCheck();
                if (m_parser != null && m_parser.Errors.Count == 0)
                {
                    var message = string.Format(CultureInfo.InvariantCulture,
                                                 "Text checked. Time {0} ms", m_timerHelper.ElapsedTime);
                    Log(message.GetFormattedMessage());
                }
            }
            catch (ApplicationException aex)
            {
                TraceAlways(aex);
            }
            finally
            {
                if (m_progressInfo != null)
                    m_progressInfo.SetTo(0);
            }
        }

        internal virtual void RunParser(string text)
        {
            // Parsing here fires the statement callback registered in InitializeParser, and that
            // callback fills ScriptContext.
            m_parser.Run(text, Tokenizer.DataSource.ScriptDom);
        }

        /// <summary>
        /// Event for refresh progress bar
        /// </summary>
        internal virtual void OnProgressInfoActionHandler(long progress)
        {
            // Forwards parser progress to the bar, whose range InitializeParser sets to 0 to 100.
            if (ProgressInfo != null)
                ProgressInfo.SetTo((int)progress);
        }

        /// <summary>
        /// Does nothing by default; subclasses may override it to receive parse errors.
        /// </summary>
        internal virtual void OnErrorAction(ParserState action,
            LRState currentState,
            Location beginLocation,
            Location endLocation,
            string errorMessage)
        { }

        /// <summary>
        /// GlobalScriptContext is locked before GoBlockCollector because EndProcessGoBlock merges
        /// into the global context. The pair returned by AddGoLine is taken as the block that ends
        /// at this GO line and the block that starts after it.
        /// </summary>
        internal void AddGoLine(Location location)
        {
            lock (GlobalScriptContext)
            {
                lock (GoBlockCollector)
                {
                    var tuple = GoBlockCollector.AddGoLine(new Location(location));

                    EndProcessGoBlock(tuple.Key, tuple.Value);
                }
            }
        }

        internal virtual void InitializeBeforeRunCheck(GoBlock block)
        {
            // Each parse starts with an empty context bound to the block being parsed.
            ScriptContext = new ScriptContext(block);
        }

        /// <summary>
        /// Run after the processing Go block.
        /// </summary>
        internal virtual void PostProcessAfterRunCheck()
        {
            // Merges the block's last part after the parse; earlier parts were merged at each GO
            // line by EndProcessGoBlock.
            if (ScriptContext != null)
            {
                lock (GlobalScriptContext)
                {
                    PostProcessGoBlock();
                }
            }
        }

        internal virtual void UpdateDataAfterProcessScriptChange(
            TextRange range,
            Location beginUpdate,
            Location endUpdate)
        {
            lock (GlobalScriptContext)
            {
                // The update bounds come from GoBlockCollector.ProcessTextChange for the same
                // range.
                GlobalScriptContext.UpdateLocations(range, beginUpdate, endUpdate);
            }
        }

        internal virtual void EndProcessGoBlock(
            GoBlock endProcessingBlock,
            GoBlock beginProcessingBlock)
        {
            // Merges what was collected before the GO line, then starts a fresh context for the
            // following block. The context is null when no block follows, and ProcessGotoLabel
            // needs a context, so it must not be used then.
            if (ScriptContext != null)
            {
                PostProcessGoBlock();
            }
                
            ScriptContext = beginProcessingBlock != null ? new ScriptContext(beginProcessingBlock) : null;
        }

        internal virtual void PostProcessGoBlock()
        {
            // Callers must hold the GlobalScriptContext lock, and both callers in this class do.
            // Everything stored inside the block's range is removed first and then the block's new
            // findings are added, so parsing a block again does not duplicate entries.
            if (ScriptContext == null)
                return;

            GlobalScriptContext.Cursors.RemoveFromRange(
                ScriptContext.Block.BeginLocation,
                ScriptContext.Block.EndLocation);
            GlobalScriptContext.Variables.RemoveFromRange(
                ScriptContext.Block.BeginLocation,
                ScriptContext.Block.EndLocation);
            GlobalScriptContext.Labels.RemoveFromRange(
                ScriptContext.Block.BeginLocation,
                ScriptContext.Block.EndLocation);
            GlobalScriptContext.Databases.RemoveFromRange(
                ScriptContext.Block.BeginLocation,
                ScriptContext.Block.EndLocation);
            var removedGlobalObjects =
                GlobalScriptContext.Objects.RemoveFromRange(
                    ScriptContext.Block.BeginLocation,
                    ScriptContext.Block.EndLocation);

            // Removed objects are reported before the new ones are added, so subclasses see a
            // delete and then an add for each reparsed block.
            DeleteScriptObjects(ConvertScriptObjectList(removedGlobalObjects));
            GlobalScriptContext.AddNew(ScriptContext);
            AddScriptObjects(ConvertScriptObjectList(ScriptContext.Objects));
        }

        /// <summary>
        /// Protected implementation of Dispose pattern.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return at once. On the managed path the worker is stopped and given
            // 150 ms to exit before it is aborted and logged. Events, timer and parser are then
            // released, and the global context is dropped.
            if (m_disposed)
                return;

            if (disposing)
            {
                // Free managed resources
                if (m_processActionsThread != null && m_processActionsThread.IsAlive)
                {
                    FreeInternalThreads();
                    if (!m_processActionsThread.Join(150))
                    {
                        m_processActionsThread.Abort();
                        FormattingLogger.Instance.Error("Thread checkSyntaxThread was aborted");
                    }
                }
                if (m_existsChangesEvent != null)
                    m_existsChangesEvent.Close();
                if (m_notPauseEvent != null)
                    m_notPauseEvent.Close();
                if (m_nonChangedTextEvent != null)
                    m_nonChangedTextEvent.Close();
                if (m_textChangeTimer != null)
                    m_textChangeTimer.Dispose();
                if (m_parser != null)
                {
                    m_parser.Dispose();
                    m_parser = null;
                }
                GlobalScriptContext = null;
                GC.Collect();
            }
        }

        protected virtual void InitializeParser()
        {
            // Configures the parser once per instance, with the statement, progress and error
            // callbacks, and sets the progress range to 0 to 100.
            if (m_parser != null)
                return;

            var grammar = GrammarLoader.Grammar;
            m_parser = new Parser(new Tokenizer(grammar), ProgressInfo);
            m_parser.DisableTrimForToken(SqlSymbols.Opt_collate);
            m_parser.DisableEliminatedRecursionForToken(SqlSymbols.Opt_collate);
            m_parser.Mode = Parser.TokenMode.Keep;
            m_parser.States = Parser.OptionStates.States;
            m_parser.States |= Parser.OptionStates.DontEliminateRecursion;
            m_parser.States |= Parser.OptionStates.Numbering;
            // Token and reduction callbacks stay off; StatementAction is cleared here and assigned
            // again below.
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
        #endregion

        #region Private methods
        private string GetText(Location beginLocation, Location endLocation)
        {
            // Text source for TextChangeCollector; without a handler it returns an empty string.
            if (OnGetTextRange != null)
                return OnGetTextRange(beginLocation, endLocation);

            return string.Empty;
        }

        /// <summary>
        /// Log some information
        /// </summary>
        private void Log(string message)
        {
            if (m_progressInfo != null)
            {
                m_progressInfo.SetText(message);
            }
        }

        private string GetChangedScript(Location startLocation, Location endLocation)
        {
            // Used by the worker to read a block's text. An empty string still passes the worker's
            // null check and is parsed.
            if (OnGetTextRange != null)
                return OnGetTextRange(startLocation, endLocation);

            return string.Empty;
        }

        private void AddChangeInTextChangeCollector(TextRange range)
        {
            lock (TextChangeCollector)
            {
                TextChangeCollector.AddTextChange(range);
            }
        }

        /// <summary>
        /// Clears the loop flag first so each loop exits at its next check. It then clears data,
        /// asks the parser to stop and lets the subclass resume its threads. Finally all three
        /// events are set, so no WaitOne in the worker stays blocked.
        /// </summary>
        private void FreeInternalThreads()
        {
            m_processChanges = false;
            Clear();
            if (m_parser != null)
                m_parser.IsStopRequired = true;
            ResumeAllThreadBeforeFree();
            m_existsChangesEvent.Set();
            Resume();
            FinishProcessChangeText();
        }

        /// <summary>
        /// this method will detect changes in current text at specified time intervals
        /// </summary>
        private void ProcessActions()
        {
            // Each round sleeps until changes exist, replays queued ranges, then parses modified
            // blocks until none remain or new edits arrive.
            while (m_processChanges)
            {
                m_existsChangesEvent.WaitOne();

                // AfterWakeupHandler runs first, then the subclass interrupts any leftover work
                // before ranges are replayed.
                AfterWakeupHandler();
                StopThreadProcess();
                //processing text changes
                while (m_processChanges)
                {
                    //signal to processing thread to pause
                    m_notPauseEvent.WaitOne();
                    //need to wait while current text not changed
                    m_nonChangedTextEvent.WaitOne();
                    lock (TextChangeCollector)
                    {
                        // A null range means the queue is empty; the lock keeps new edits from
                        // being queued while a range is being applied.
                        var textRange = TextChangeCollector.Pop();
                        if (textRange == null)
                            break;

                        Location beginUpdate;
                        Location endUpdate;
                        lock (GoBlockCollector)
                        {
                            GoBlockCollector.ProcessTextChange(textRange, out beginUpdate, out endUpdate);
                        }
                        UpdateDataAfterProcessScriptChange(textRange, beginUpdate, endUpdate);
                    }
                }
                // Runs once the queue is drained, before any block is parsed.
                FinishProcessScriptChanges();

                while (m_processChanges)
                {
                    //if last X time don't exist any changes then
                    //1. Stop thread
                    //2. Find Go block and process it

                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();

                    // New edits were queued, so the round restarts and they are replayed before
                    // any parse.
                    if (!TextChangeCollector.IsEmpty)
                        break;

                    // Marks when this block was picked; if an edit arrives after this time, the
                    // block is skipped and the round restarts.
                    var timer = DateTime.Now;
                    //get first modified block
                    GoBlock goBlock;
                    lock (GoBlockCollector)
                    {
                        goBlock = GoBlockCollector.GetModifiedBlock();
                        if (goBlock == null)
                        {
                            // No modified block is left, so the worker sleeps until the timer or
                            // Initialize sets the event again.
                            m_existsChangesEvent.Reset();
                            BeforeSleepHandler();
                            break;
                        }
                    }
                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();
                    var script = GetChangedScript(goBlock.BeginLocation, goBlock.EndLocation);
                    if (timer < TextChangeCollector.LastChangeTime)
                        break;

                    // The block is marked before parsing. Afterwards every block marked Processed
                    // gets the result state: Canceled when the parser was canceled, Processed
                    // otherwise, or Modified when no text was read.
                    goBlock.Status = GoBlockState.Processed;
                    var state = GoBlockState.Modified;
                    if (script != null)
                    {
                        InitializeBeforeRunCheck(goBlock);
                        // Parsed locations are relative to the block text, so this base shifts
                        // them back into script coordinates.
                        m_baseLocation = new Location(goBlock.BeginLocation);
                        RunCheck(script);
                        state = m_parser.IsCanceled ? GoBlockState.Canceled : GoBlockState.Processed;
                    }
                    lock (GoBlockCollector)
                    {
                        foreach (var goBlockInfoCurrent in GoBlockCollector)
                        {
                            if (goBlockInfoCurrent.Status == GoBlockState.Processed)
                                goBlockInfoCurrent.Status = state;
                        }
                    }
                }
            }
        }

        private void EnableProcess(object stateInfo)
        {
            // Timer callback; wakes the worker once the countdown after the last edit has elapsed.
            m_existsChangesEvent.Set();
        }
        #endregion
        #region Event handlers
        private void OnStatementActionHandler(
            ParserState action,
            Location location,
            NonterminalToken statementRoot,
            string errorStatement)
        {
            //if sql document contains errors no statement action event will be executed.
            try
            {
                try
                {
                    // A null root is ignored; the outer catch logs any exception from the
                    // callbacks, so none reaches the parser.
                    if (statementRoot == null)
                        return;
                    //check GO ([" " \n \r])
                    if (statementRoot.Symbol.Index == SqlSymbols.go_statement)
                    {
                        // A GO statement closes the current block at its end-of-line token, so the
                        // following statements are collected into the next block's context.
                        var token = statementRoot.FindTokenNonRecursive(SqlSymbols.EOL);
                        if (token != null)
                            AddGoLine(token.Location);
                    }
                    //do before call sca
                    BeginProcessStatement();
                    InternalCheck(statementRoot);
                }
                catch (Exception ex)
                {
                    throw new InternalException(ex);
                }
            }
            catch (InternalException iex)
            {
                // Only the inner exception is logged, and only when a progress bar exists to show
                // it.
                Log(iex.InnerException.ToString());
            }
        }
        #endregion
    }
}
