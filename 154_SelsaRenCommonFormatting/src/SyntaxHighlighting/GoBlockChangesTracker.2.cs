using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Permissions;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using Variable = SelsaRen.Common.Formatting.Autocomplete.Types.Variable;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Derived classes supply the per-statement checks, the hooks around the worker's sleep and
    /// wakeup, and the handling of added and removed script objects; this base class owns the
    /// thread, the events and the batch bookkeeping.
    /// </summary>
    public abstract class GoBlockChangesTracker : IDisposable
    {
        /// <summary>
        /// Measures how long one parse takes, for the log message written by RunCheck.
        /// </summary>
        private readonly TimerHelper m_timerHelper = new TimerHelper();

        /// <summary>
        /// Signaled when the worker should wake. It starts unsignaled and is set by the timer
        /// callback, by Initialize and on shutdown. It is reset when an edit arrives and when no
        /// modified batch remains.
        /// </summary>
        private readonly ManualResetEvent m_existsChangesEvent = new ManualResetEvent(false);
        /// <summary>
        /// Signaled unless Pause was called. The worker waits on it before each step, so a pause
        /// takes effect at the next check and pending changes are kept.
        /// </summary>
        private readonly ManualResetEvent m_notPauseEvent = new ManualResetEvent(true);
        /// <summary>
        /// Unsignaled while ChangeTextProcess is recording an edit, so the worker never pops
        /// changes or reads text while an edit is only half recorded.
        /// </summary>
        private readonly ManualResetEvent m_nonChangedTextEvent = new ManualResetEvent(true);

        // Collection of declared variables, cursors and their positions in the source script.
        private GlobalScriptContext m_globalScriptContext = new AutocompleteGlobalScriptContext();

        /// <summary>
        /// Keeps track of information about individual batches within the source script.
        /// </summary>
        private GoBlockCollector m_goBlockCollector = new GoBlockCollector();

        /// <summary>
        /// Loop condition for all three worker loops; FreeInternalThreads clears it to end the
        /// thread, and Initialize sets it again.
        /// </summary>
        private bool m_processChanges = true;

        /// <summary>
        /// Context of the batch currently being parsed. InitializeBeforeRunCheck and
        /// EndProcessGoBlock replace it, and PostProcessGoBlock merges it into the global context.
        /// It can be null between batches.
        /// </summary>
        private ScriptContext m_scriptContext;
        /// <summary>
        /// Receives progress and log text; every use checks it for null first.
        /// </summary>
        private IProgressInfo m_progressInfo;

        /// <summary>
        /// Delay in milliseconds between the last edit and the worker waking. With 500 and edits
        /// every 200 ms, each edit re-arms the timer, so parsing starts 500 ms after the last edit.
        /// </summary>
        private int m_waitInterval = 500;
        /// <summary>
        /// Created once by InitializeParser and kept across later Initialize calls.
        /// </summary>
        private Parser m_parser;

        /// <summary>
        /// Null until Initialize runs; many members lock on it, so they depend on Initialize having
        /// been called.
        /// </summary>
        private TextChangeCollector m_textChangeCollector;

        private Thread m_processActionsThread;

        /// <summary>
        /// Script-wide start of the batch being parsed. The parser sees only the batch text, so its
        /// locations are relative, and AddBaseLocation shifts them by this value.
        /// </summary>
        private Location m_baseLocation;

        private bool m_disposed;

        /// <summary>
        /// One-shot timer. Every Change call re-arms it for WaitInterval ms with no period.
        /// </summary>
        private Timer m_textChangeTimer;

        /// <summary>
        /// Returns the script text between two locations. Without it, GetText and GetChangedScript
        /// return an empty string.
        /// </summary>
        private GetTextRangeEvent m_onGetTextRange;
        #region Properties

        public GetTextRangeEvent OnGetTextRange
        {
            get { return m_onGetTextRange; }
            set { m_onGetTextRange = value; }
        }

        /// <summary>
        /// The new value only affects timers armed after it is set.
        /// </summary>
        public int WaitInterval
        {
            get { return m_waitInterval; }
            set { m_waitInterval = value; }
        }

        ///<summary>
        ///Sets the ProgressInfo for the current instance.
        ///</summary>
        ///<value>An <see cref="IProgress"></see> instance that represents the ProgressInfo.</value>
        /// /// <exclude/>
        [CLSCompliant(false)]
        public virtual IProgressInfo ProgressInfo
        {
            get { return m_progressInfo; }
            set { m_progressInfo = value; }
        }

        /// <summary>
        /// Gets the <see cref="GlobalScriptContext" /> for all script changes.
        /// </summary>
        internal GlobalScriptContext GlobalScriptContext
        {
            get { return m_globalScriptContext; }
        }

        /// <summary>
        /// Gets the <see cref="ScriptContext" /> for all the variable declarations within the go block.
        /// </summary>
        internal ScriptContext ScriptContext
        {
            // Null when no batch context is open.
            get { return m_scriptContext; }
        }

        /// <summary>
        /// Keeps track of all text changes.
        /// </summary>
        internal TextChangeCollector TextChangeCollector
        {
            get { return m_textChangeCollector; }
            set { m_textChangeCollector = value; }
        }

        /// <summary>
        /// Gets the <see cref="GoBlockCollector" /> instance.
        /// </summary>
        internal GoBlockCollector GoBlockCollector
        {
            get { return m_goBlockCollector; }
        }

        /// <summary>
        /// Gets the <see cref="Disposed" /> flag.
        /// </summary>
        /// <value><see langword="true"/> if Dispose has been called, otherwise <see langword="false"/>.</value>
        internal bool Disposed
        {
            get { return m_disposed; }
        }

        #endregion

        /// <summary>
        /// Maps a batch-relative location to a script-wide one, so the static
        /// ProcessDeclareStatement can use an instance's base location.
        /// </summary>
        internal delegate Location AddBaseLocationHandler(Location location);

        ~GoBlockChangesTracker()
        {
            // Dispose(false) does nothing, because all cleanup in Dispose(bool) sits in the
            // disposing branch.
            Dispose(false);
        }

        #region Public methods

        public void ChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation,
            Location insertStartLocation, Location insertEndLocation)
        {
            // Holds the worker at m_nonChangedTextEvent while the delete and insert ranges are
            // recorded, then releases it. Either pair of locations may be null, in which case only
            // the other range is recorded.
            BeginProcessChangeText();

            InternalChangeTextProcess(deleteStartLocation, deleteEndLocation, insertStartLocation, insertEndLocation);

            FinishProcessChangeText();
        }
        #endregion

        #region Public virtual methods

        /// <param name="newText">New text</param>
        [Obsolete("Use method ChangeTextProcess with out parameters.")]
        public void ChangeTextProcess(string newText)
        {
            // The text argument is not passed on; this only flags a change and re-arms the timer.
            ChangeTextProcess();
        }

        /// <summary>
        /// Process the script changes.
        /// </summary>
        public void ChangeTextProcess()
        {
            // Flags the collector and restarts the timer so the worker wakes WaitInterval ms from
            // now. This throws before Initialize, since both objects are created there.
            m_textChangeCollector.SetTextChanged();

            m_textChangeTimer.Change(m_waitInterval, Timeout.Infinite);
        }

        public virtual void Clear()
        {
            // Each shared collection is cleared under the same lock the worker uses for it; the
            // change collector is skipped while it is still null.
            lock (GlobalScriptContext)
            {
                m_globalScriptContext.Clear();
            }

            if (m_textChangeCollector != null)
            {
                m_textChangeCollector.Clear();
            }

            lock (GoBlockCollector)
            {
                GoBlockCollector.Clear();
            }
        }

        /// <summary>
        /// Gets the text checker initialized.
        /// </summary>
        /// <exclude/>
        public virtual void Initialize(string sourceScript)
        {
            // Re-enables the worker loops in case an earlier Free cleared the flag.
            m_processChanges = true;

            // The collector reads script text through GetText, so it sees text only when
            // OnGetTextRange is set.
            TextChangeCollector = new TextChangeCollector(sourceScript,
                GetText);

            // The replacement happens under the old collector's lock, so a thread holding that
            // lock finishes with the old instance first.
            lock (m_goBlockCollector)
            {
                m_goBlockCollector = new GoBlockCollector();
            }

            Clear();

            //Initialize the parser.
            InitializeParser();

            // Reset before the thread starts and Set after it, so the worker's first wait passes
            // and it makes one pass right away without waiting for the timer.
            m_existsChangesEvent.Reset();
            m_processActionsThread = new Thread(ProcessActions);
            m_processActionsThread.Name = "Process autocomplete actions thread";
            // Lowest priority lets parsing yield to the threads that are editing the text.
            m_processActionsThread.Priority = ThreadPriority.Lowest;
            m_processActionsThread.Start();

            m_existsChangesEvent.Set();

            // Created without a due time; it fires only after a Change call arms it.
            m_textChangeTimer = new Timer(EnableProcess);
        }

        public void Free(bool fullDestroy)
        {
            // Stops the worker loops and releases any waits it is blocked in; the thread is not
            // joined here, unlike in Dispose.
            FreeInternalThreads();

            GC.Collect();
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // The flag is set only after Dispose(true) has run, so that call still does its
            // cleanup, and later calls return early.
            Dispose(true);
            m_disposed = true;
            GC.SuppressFinalize(this);
        }
        #endregion

        public void Pause()
        {
            // The worker blocks at its next check of this event, while edits keep queuing in the
            // change collector.
            m_notPauseEvent.Reset();
        }

        public void Resume()
        {
            m_notPauseEvent.Set();
        }

        #region Internal methods

        /// <summary>
        /// Add a base location to the specified location.
        /// </summary>
        /// <param name="location">Location that should be updated.</param>
        /// <param name="baseLocation">The Base location.</param>
        /// <returns>The new location.</returns>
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
        /// Determines whether the specified location is in the specified range.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="startRange">The start range.</param>
        /// <param name="endRange">The end range.</param>
        /// <returns>
        ///   <c>true</c> if the location is in the range; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsInRange(Location location, Location startRange, Location endRange)
        {
            // Both ends are inclusive, by Location.CompareTo ordering.
            return location.CompareTo(startRange) >= 0 && location.CompareTo(endRange) <= 0;
        }

        /// <summary>
        /// Process the DECLARE statement and collects information about the variables, cursors and etc.
        /// </summary>
        /// <param name="terminalEnumerator">The <see cref="TerminalEnumerator" />.</param>
        /// <param name="addBaseLocationHandler">The AddBaseLocationHandler instance.</param>
        /// <param name="scriptContext">The ScriptContext instance.</param>
        internal static void ProcessDeclareStatement(
            BaseTerminalEnumerator terminalEnumerator,
            AddBaseLocationHandler addBaseLocationHandler,
            ScriptContext scriptContext)
        {
            // Decides commit or rollback at the end; it is set once a variable or cursor has been
            // recorded.
            bool success = false;

            //Move to DECLARE token.
            terminalEnumerator.MoveNext();

            //Add a recovery point.
            terminalEnumerator.AddRecoveryPoint();

            // Ends the outer scan. It is set by the cursor case, by any unexpected token, or by a
            // statement-starting keyword inside a variable declaration.
            bool exit = false;

            while (terminalEnumerator.Current.Symbol.Index != Closure.EofToken)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case SqlTokenIndex.Variable:
                        {
                            success = true;

                            #region Check variable

                            // Each pass records the variable at the current token, then skips the
                            // tokens of its declaration.
                            while (terminalEnumerator.Current.Symbol.Index != Closure.EofToken)
                            {
                                if (exit || terminalEnumerator.Current.Symbol.Index != SqlTokenIndex.Variable)
                                {
                                    break;
                                }

                                var location = new Location(terminalEnumerator.Current.Location);
                                string variableName = terminalEnumerator.Current.Text;

                                // TryParseVariableType may return a typed variable such as a
                                // TableVariable. When it returns null, a plain Variable with only
                                // a name and a location is stored. This location stays
                                // batch-relative; only the cursor case applies
                                // addBaseLocationHandler.
                                var variableType = ScriptAnalyzeHelper.TryParseVariableType(variableName, location, terminalEnumerator)
                                                   ?? new Variable(variableName, location);
                                scriptContext.Variables.Add(variableType);
                               
                                bool eof = false;
                                bool isTable = false;
                                while (terminalEnumerator.Current.Symbol.Index != Closure.EofToken)
                                {
                                    switch (terminalEnumerator.Current.Symbol.Index)
                                    {
                                        // After TABLE, the next variable token ends this
                                        // declaration, and the outer pass records that variable
                                        // next.
                                        case SqlTokenIndex.TableToken:
                                            isTable = true;
                                            break;
                                        case SqlTokenIndex.Variable:
                                            if (isTable)
                                            {
                                                eof = true;
                                            }
                                            break;
                                        default:
                                            // FirstKeywordIntoStatement is a bit set indexed by
                                            // token index. A hit means a new statement begins, so
                                            // both loops stop and the token is left in place.
                                            if (ScriptAnalyzeHelper.FirstKeywordIntoStatement.
                                                     GetBit(terminalEnumerator.Current.Symbol.Index))
                                            {
                                                eof = true;
                                                exit = true;
                                                // This break leaves only the switch; the eof check
                                                // below ends the loop.
                                                break;
                                            }

                                            break;
                                    }

                                    // MoveNext returning false, at end of input, also ends the
                                    // inner scan.
                                    if (eof || !terminalEnumerator.MoveNext())
                                    {
                                        break;
                                    }
                                }
                            }

                            #endregion
                        }
                        break;
                    case SqlTokenIndex.CURSOR:

                       

                        // Records the current token's text, unquoted by ExtractQuoteString, as a
                        // cursor, with its location shifted to script coordinates. The scan then
                        // ends.
                        exit = true;
                        success = true;

                        scriptContext.Cursors.
                            Add(new Declaration(
                                    terminalEnumerator.Current.Text.ExtractQuoteString(),        //CURSOR name
                                    addBaseLocationHandler(new Location(terminalEnumerator.Current.Location))
                                    )
                            );
                        break;

                    // Keyword, comment and separator tokens are skipped and the scan moves on.
                    case SqlTokenIndex.DECLARE:
                    case SqlTokenIndex.Comment:
                    case SqlTokenIndex.Separator:
                        //skip delimiters symbol
                        break;
                    default:
                        #region Rollback DECLARE token

                        // Any other token ends the scan. If nothing was recorded, success stays
                        // false and the enumerator is rolled back.
                        exit = true;

                        break;

                        #endregion
                }

                if (exit)
                {
                    break;
                }

                terminalEnumerator.MoveNext();
            }

            // Rollback returns the enumerator to the recovery point added after the first
            // MoveNext, so the caller can read those tokens again.
            if (success)
            {
                terminalEnumerator.CommitToRecoveryPoint();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
            }
        }
        #region Parser

        /// <summary>
        /// Builds the metadata for table variables and variables of table types.
        /// </summary>
        /// <param name="variables">The declared variables.</param>
        /// <param name="databaseMetadata">The database metadata.</param>
        /// <returns>
        ///   The metadata that holds the table variables and their columns.
        /// </returns>
        internal static ScriptObjectMetadataHelper GetTableVariableMetadata(List<Variable> variables, MetadataHelper databaseMetadata)
        {
            // Two kinds of variables become metadata objects: TableVariable instances, using their
            // declared columns, and variables whose type names a data type with columns in the
            // database metadata. All other variables are skipped. For example, a table variable @t
            // with column id becomes object @t with column id.
            var metadata = new ScriptObjectMetadataHelper();
            List<SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ScriptObject> objects = new List<SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ScriptObject>();
            foreach (Variable variable in variables)
            {
                var tableVariable = variable as TableVariable;
                if (tableVariable != null)
                {
                    var scriptObject = new SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ScriptObject(null, metadata);
                    scriptObject.Name = tableVariable.Name;
                    // Columns are filled here, so the object is marked as not needing a reload.
                    scriptObject.NeedReloadColumns = false;
                    scriptObject.ObjectType = SqlTypes.TableVariable;
                    scriptObject.IsDropped = false;
                    foreach (TableVariableColumn col in tableVariable.Columns)
                    {
                        scriptObject.AddColumn(col.Name, col.Type);
                    }
                    objects.Add(scriptObject);
                    continue;
                }

                // Looks the variable's type up as a data type; a type without columns produces no
                // object.
                var type = databaseMetadata.FindObject(new ObjectName(variable.Type), SqlTypes.DataType);
                if ((null != type) && (type.Columns.Count > 0))
                {
                    var scriptObject = new SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ScriptObject(null, metadata);
                    scriptObject.Name = variable.Name;
                    scriptObject.NeedReloadColumns = false;
                    scriptObject.ObjectType = SqlTypes.TableVariable;
                    scriptObject.IsDropped = false;
                    foreach (ColumnItem item in type.Columns)
                    {
                        scriptObject.AddColumn(item.Name, item.ColumnType);
                    }
                    objects.Add(scriptObject);
                }
            }
            // All objects are added in a single call after the loop.
            metadata.AddObjects(objects.ToArray());
            return metadata;
        }

        internal static List<BaseScriptObject> ConvertScriptObjectList(
            IEnumerable<Autocomplete.Types.ScriptObject> scriptObjects)
        {
            // Each element is added unchanged; the element type is assignable to BaseScriptObject.
            List<BaseScriptObject> result = new List<BaseScriptObject>();
            foreach (Autocomplete.Types.ScriptObject scriptObject in scriptObjects)
            {
                result.Add(scriptObject);
            }
            return result;
        }

        internal void SuppressProcessNewTextChanges()
        {
            lock (TextChangeCollector)
            {
                // While buffering is on, InternalChangeTextProcess records edits without resetting
                // the worker or re-arming the timer.
                TextChangeCollector.UseBufferForTextChanges = true;
            }
        }

        internal void ResumeProcessNewTextChanges()
        {
            lock (TextChangeCollector)
            {
                // After buffering ends, the timer is armed so the edits collected meanwhile are
                // processed WaitInterval ms later.
                TextChangeCollector.UseBufferForTextChanges = false;
            }

            m_textChangeTimer.Change(m_waitInterval, Timeout.Infinite);
        }

        internal void InternalChangeTextProcess(Location deleteStartLocation, Location deleteEndLocation,
           Location insertStartLocation, Location insertEndLocation)
        {
            // Unless buffering, each edit puts the worker back to waiting, stops the derived
            // class's current work and restarts the delay, so processing waits until the edits
            // stop.
            if (!m_textChangeCollector.UseBufferForTextChanges)
            {
                m_existsChangesEvent.Reset();
                StopThreadProcess();
                m_textChangeTimer.Change(m_waitInterval, Timeout.Infinite);
            }

            if (deleteStartLocation != null && deleteEndLocation != null)
            {
                if (deleteStartLocation.CompareTo(deleteEndLocation) > 0)
                {
                    Location tmp = deleteEndLocation;
                    deleteEndLocation = deleteStartLocation;
                    deleteStartLocation = tmp;
                }

                AddChangeInTextChangeCollector(new TextRange(deleteStartLocation, deleteEndLocation,
                                               deleteEndLocation.Line - deleteStartLocation.Line,
                                               deleteEndLocation.Position - deleteStartLocation.Position,
                                               OperationTypes.Remove));
            }

            // The delete is queued before the insert, so a replacement is replayed as a remove
            // followed by an add.
            if (insertStartLocation != null && insertEndLocation != null)
            {
                if (insertStartLocation.CompareTo(insertEndLocation) > 0)
                {
                    Location tmp = insertEndLocation;
                    insertEndLocation = insertStartLocation;
                    insertStartLocation = tmp;
                }

                AddChangeInTextChangeCollector(new TextRange(insertStartLocation, insertEndLocation,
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
            // Uses the base location of the batch being parsed at the moment of the call.
            return AddBaseLocation(location, m_baseLocation);
        }

        #endregion

        #region Private methods

        private string GetText(Location beginLocation, Location endLocation)
        {
            // Used by the change collector; GetChangedScript below reads batch text for the worker
            // the same way.
            if (m_onGetTextRange != null)
            {
                return m_onGetTextRange(beginLocation, endLocation);
            }
            return string.Empty;
        }

        private void Log(string message)
        {
            if (m_progressInfo != null)
            {
                m_progressInfo.SetText(message);
            }
        }

        private string GetChangedScript(Location startLocation, Location endLocation)
        {
            if (m_onGetTextRange != null)
            {
                return m_onGetTextRange(startLocation, endLocation);
            }
            return string.Empty;
        }

        /// <summary>
        /// Stops the thread process in a derived classes.
        /// </summary>
        internal abstract void StopThreadProcess();

        /// <summary>
        /// Add log message via derived class.
        /// </summary>
        /// <param name="exception">The exception instance.</param>
        internal abstract void TraceAlways(ApplicationException exception);

        internal void BeginProcessChangeText()
        {
            // Paired with FinishProcessChangeText around each edit; FreeInternalThreads also sets
            // the event so the worker is not left blocked.
            m_nonChangedTextEvent.Reset();
        }

        internal void FinishProcessChangeText()
        {
            m_nonChangedTextEvent.Set();
        }

        private void AddChangeInTextChangeCollector(TextRange range)
        {
            lock (TextChangeCollector)
            {
                // Uses the same lock the worker holds while popping changes.
                m_textChangeCollector.AddTextChange(range);
            }
        }

        /// <summary>
        /// Executes finish method that corresponds to derived class.
        /// </summary>
        internal abstract void FinishProcessScriptChanges();

        private void FreeInternalThreads()
        {
            // The flag is cleared first so every loop exits at its next check. Then the parser is
            // asked to stop, the derived class releases its threads, and all three events are set
            // so any wait the worker is blocked in returns.
            m_processChanges = false;

            Clear();

            if (null != m_parser)
            {
                m_parser.IsStopRequired = true;
            }

            ResumeAllThreadBeforeFree();

            m_existsChangesEvent.Set();
            Resume();

            FinishProcessChangeText();
        }

        /// <summary>
        /// Start process of the source script changes.
        /// </summary>
        private void ProcessActions()
        {
            // Each wakeup runs three phases: replay queued changes, notify the derived class, then
            // parse modified batches until none are left or new edits arrive.
            while (m_processChanges)
            {
                //Waiting for requests.
                m_existsChangesEvent.WaitOne();

                // Runs each time the worker wakes, before the derived class's current work is
                // stopped and pending changes are replayed.
                AfterWakeupHandler();

                //Stop the Tokenizer from the current object in a derived class.
                StopThreadProcess();

                // Phase one drains every queued change. It updates batch boundaries and then
                // global locations for each change, all inside the collector lock, so queries that
                // clone under that lock see both updated together.
                while (m_processChanges)
                {
                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();

                    //Get next change.
                    TextRange changed = null;

                    //Process
                    lock (TextChangeCollector)
                    {
                        // Pop returns null once the queue is empty, which ends this phase.
                        changed = TextChangeCollector.Pop();

                        if (null == changed)
                        {
                            break;
                        }

                        //Update the locations.
                        Location beginUpdate = null;
                        Location endUpdate = null;

                        lock (GoBlockCollector)
                        {
                            // ProcessTextChange reports the span of locations affected by the
                            // change, which the global context uses to shift its stored entries.
                            GoBlockCollector.ProcessTextChange(changed, out beginUpdate, out endUpdate);
                        }

                        UpdateDataAfterProcessScriptChange(changed, beginUpdate, endUpdate);
                    }
                }

                FinishProcessScriptChanges();

                while (m_processChanges)
                {
                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();

                    // New edits send the worker back to the outer wait. Because each edit resets
                    // the wake event, the worker sleeps until the timer fires again.
                    if (!TextChangeCollector.IsEmpty)
                    {
                        //New pending changes arrive
                        break;
                    }

                    // Taken before the batch text is read, so an edit made during the read or the
                    // parse can be detected.
                    DateTime beginDateTime = DateTime.Now;

                    GoBlock modifiedBlock;
                    lock (GoBlockCollector)
                    {
                        modifiedBlock = GoBlockCollector.GetModifiedBlock();
                        if (null == modifiedBlock)
                        {
                            // Reset while the collector is still locked; the worker then sleeps
                            // until the timer or Initialize wakes it.
                            m_existsChangesEvent.Reset();

                            BeforeSleepHandler();

                            break;
                        }
                    }

                    m_notPauseEvent.WaitOne();
                    m_nonChangedTextEvent.WaitOne();

                    //Check the pending changes.
                    string script = GetChangedScript(modifiedBlock.BeginLocation, modifiedBlock.EndLocation);

                    // If the last edit is newer than beginDateTime, the text may be stale, so the
                    // worker leaves without changing the block's status.
                    if (beginDateTime < m_textChangeCollector.LastChangeTime)
                    {
                        break;
                    }

                    // Marked Processed before parsing. Afterwards every block still marked
                    // Processed gets the final state, which is Modified when the parser was
                    // canceled, so the block is parsed again.
                    modifiedBlock.Status = GoBlockState.Processed;
                    GoBlockState state = GoBlockState.Modified;

                    // A null text leaves the state at Modified, so the block is retried.
                    if (script != null)
                    {
                        //Initialize values before run check
                        InitializeBeforeRunCheck(modifiedBlock);

                        // Lets parser locations, which are relative to the batch text, be mapped
                        // back into the script.
                        m_baseLocation = new Location(modifiedBlock.BeginLocation);

                        RunCheck(script);

                        state = m_parser.IsCanceled ? GoBlockState.Modified : GoBlockState.Processed;
                    }

                    //Now set modified values.
                    lock (GoBlockCollector)
                    {
                        //Set modify state for all changed blocks
                        foreach (GoBlock item in GoBlockCollector)
                        {
                            if (GoBlockState.Processed == item.Status)
                            {
                                // Blocks in other states are left as they are.
                                item.Status = state;
                            }
                        }
                    }
                }
            }
        }

        internal abstract void BeginProcessStatement();

        /// <summary>
        /// Sets enables the thread process.
        /// </summary>
        /// <param name="stateInfo"></param>
        private void EnableProcess(object stateInfo)
        {
            // Runs on a thread-pool thread when the timer fires, and only wakes the worker.
            m_existsChangesEvent.Set();
        }

        internal virtual void RunParser(string text)
        {
            // Statement callbacks, including GO handling, fire during this call.
            m_parser.Run(text, DataSource.String);
        }

        /// <summary>
        /// Delete script objects in a derived class.
        /// </summary>
        internal abstract void DeleteScriptObjects(IEnumerable<BaseScriptObject> scriptObjects);

        /// <summary>
        /// Adds script objects in a derived class.
        /// </summary>
        /// <param name="scriptObjects">The collection of the script objects.</param>
        internal abstract void AddScriptObjects(IEnumerable<BaseScriptObject> scriptObjects);

        /// <summary>
        /// Run a check for method parameters.
        /// </summary>
        /// <param name="param">Parameters.</param>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        internal void RunCheck(object param)
        {
            // A non-string argument gives null text.
            string text = param as String;

            try
            {
                m_timerHelper.Start();

                #region Run action

                RunParser(text);

                // Merges the context of the batch still open when the parse ends; earlier batches
                // were merged by EndProcessGoBlock at each GO line.
                PostProcessAfterRunCheck();

                //Set log info.
                if ((null != m_parser) && (0 == m_parser.Errors.Count))
                {
                    string msg = string.Format(CultureInfo.InvariantCulture, "Text checked. Time {0} ms", m_timerHelper.ElapsedTime);
                    
                    Log(LoggerHelper.GetFormattedMessage(msg));
                }

                #endregion
                
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught here; any other exception propagates to the
                // calling thread.
                TraceAlways(ex);
            }
            finally
            {
                if (null != m_progressInfo)
                {
                    // Progress is reset to zero whether or not the parse failed.
                    m_progressInfo.SetTo(0);
                }
            }
        }

        /// <summary>
        /// Cancels the current process changes task.
        /// </summary>
        internal abstract void ResumeAllThreadBeforeFree();

        /// <summary>
        /// Processes in a derived class after set of event.
        /// </summary>
        internal abstract void AfterWakeupHandler();

        /// <summary>
        /// Processes in a derived class after reset of event.
        /// </summary>
        internal abstract void BeforeSleepHandler();

        internal virtual void OnProgressInfoActionHandler(long progress)
        {
            // Nothing happens when no ProgressInfo is set.
            if (null == ProgressInfo)
            {
                return;
            }

            ProgressInfo.SetTo((int)progress);
        }

        internal virtual void OnErrorAction(
        ParserState action,
        LRState currentState,
        GrammarParser.Location beginLocation,
        GrammarParser.Location endLocation,
        string errorMessage)
        {
        }
        /// <summary>
        /// The parser calls this once per statement. If the statement contains a GO token, the
        /// batch boundary is recorded before the derived class checks the statement. Any exception
        /// is wrapped and then logged, so one failing statement does not end the parse.
        /// </summary>
        private void OnStatementActionHandler(
            ParserState action,
            GrammarParser.Location location,
            NonterminalToken statementRoot,
            string errorStatement)
        {
            try
            {
                try
                {
                    if (null == statementRoot)
                    {
                        return;
                    }

                    if (statementRoot.Symbol.Index == SqlNonterminalIndex.SqlStatement)
                    {
                        Token goToken = statementRoot.FindTokenNonRecursive((int)SqlTokenIndex.GO);

                        if (null != goToken)
                        {
                            AddGoLine(goToken.Location);
                        }
                    }

                    BeginProcessStatement();

                    InternalCheck(statementRoot);

                }
                catch (Exception exc)
                {
                    throw new InternalException(exc);
                }
            }
            catch (InternalException exc)
            {
                // Only wrapped exceptions reach here; the inner exception's full text is logged.
                Log(exc.InnerException.ToString());
            }
        }

        /// <summary>
        /// Adds go line to the collection.
        /// </summary>
        /// <param name="location">The <see cref="Location"/> that corresponding to the position of the BATCH delimiter in the original script.</param>
        internal void AddGoLine(GrammarParser.Location location)
        {
            // AddGoLine returns the block that ends and the block that begins at this GO line.
            // EndProcessGoBlock merges the finished context and opens a new one, with both locks
            // held.
            lock (m_globalScriptContext)
            {
                lock (GoBlockCollector)
                {
                    var changedBlocks = GoBlockCollector.AddGoLine(new Location(location));
                    EndProcessGoBlock(changedBlocks.Key, changedBlocks.Value);
                }
            }
        }

        internal abstract void InternalCheck(Token token);

        #region Process methods

        /// <summary>
        /// Initializes a member variables before <see cref="RunCheck" />.
        /// </summary>
        /// <param name="block">The current <see cref="GoBlock" /> instance.</param>
        internal virtual void InitializeBeforeRunCheck(GoBlock block)
        {
            // Each parse of a batch starts with an empty context.
            m_scriptContext = new ScriptContext(block);
        }

        internal virtual void PostProcessAfterRunCheck()
        {
            // Merges under the global lock so readers never clone a half-updated context.
            lock (m_globalScriptContext)
            {
                if (null != m_scriptContext)
                {
                    PostProcessGoBlock();
                }
            }
        }

        internal virtual void UpdateDataAfterProcessScriptChange(TextRange range, Location beginUpdate, Location endUpdate)
        {
            lock (m_globalScriptContext)
            {
                // Shifts the stored locations by the edit, using the span that the batch collector
                // reported.
                m_globalScriptContext.UpdateLocations(range, beginUpdate, endUpdate);
            }
        }

        internal virtual void EndProcessGoBlock(GoBlock endProcessingBlock, GoBlock beginProcessingBlock)
        {
            // Merges what was collected so far, then opens a context for the block after the GO
            // line, or none when there is no such block.
            if (null != m_scriptContext)
            {
                PostProcessGoBlock();
            }

            m_scriptContext = beginProcessingBlock != null ? new ScriptContext(beginProcessingBlock) : null;
        }

        internal virtual void PostProcessGoBlock()
        {
            //Remove all variables and cursors in the range.
            if (null == m_scriptContext)
            {
                return;
            }

            m_globalScriptContext.Cursors.
                RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);

            m_globalScriptContext.Variables.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);

            m_globalScriptContext.Labels.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);

            m_globalScriptContext.Databases.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);

            var removed = m_globalScriptContext.Objects.RemoveFromRange(m_scriptContext.Block.BeginLocation, m_scriptContext.Block.EndLocation);

            DeleteScriptObjects(ConvertScriptObjectList(removed));

            m_globalScriptContext.AddNew(m_scriptContext);

            AddScriptObjects(ConvertScriptObjectList(m_scriptContext.Objects));
        }
        #endregion

        /// <summary>
        /// Gets the name of the database selected by the last USE statement before the specified <paramref name="location"/>.
        /// </summary>
        /// <param name="location">The nearest position.</param>
        /// <returns>
        /// The database name, or an empty string if none was found.
        /// </returns>
        internal string InternalGetUseDatabaseWithLock(Location location)
        {
            List<TextRange> rangeList;
            ScriptContext scriptContext;

            //Get all pending changes.
            lock (TextChangeCollector)
            {
                // The clone and the pending changes are taken under the change collector's lock,
                // so they match each other.
                rangeList = TextChangeCollector.GetAllChanges();

                lock (m_globalScriptContext)
                {
                    scriptContext = m_globalScriptContext.Clone();
                }
            }

            // Replays pending changes on the clone only, so the lookup compares against current
            // text positions before the worker has caught up.
            foreach (TextRange range in rangeList)
            {
                scriptContext.Databases.UpdateLocations(range);
            }

            // Null when no database entry precedes the location, which gives an empty string.
            Declaration database = scriptContext.Databases.FindItemBefore(location);

            if (database != null)
            {
                return database.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the all local variables declared and defined before the specified <paramref name="location"/>.
        /// </summary>
        /// <param name="location">The nearest position.</param>
        /// <returns>
        /// The <see cref="IEnumerable<Variable>"/> object.
        /// </returns>
        internal List<Variable> InternalGetVariables(Location location)
        {
            return InternalGetVariables(location, true);
        }

        /// <summary>
        /// Get the all local variables declared and defined before the specified <paramref name="location"/>.
        /// </summary>
        /// <param name="location">The nearest position.</param>
        /// <param name="inThread">Allow multithreading.</param>
        /// <returns>
        /// The <see cref="IEnumerable<Variable>"/> object.
        /// </returns>
        internal List<Variable> InternalGetVariables(Location location, bool inThread)
        {
            // Without a change collector there is nothing to lock on, so the unlocked path is
            // used.
            if (this.TextChangeCollector == null)
            {
                inThread = false;
            }
            List<TextRange> rangeList;
            GoBlockCollector tmpBlockCollector;
            ScriptContext globalScriptContext;
            if (inThread)
            {
                //Get all pending changes.
                lock (TextChangeCollector)
                {
                    rangeList = TextChangeCollector.GetAllChanges();

                    lock (GoBlockCollector)
                    {
                        tmpBlockCollector = GoBlockCollector.Clone();
                    }

                    lock (m_globalScriptContext)
                    {
                        globalScriptContext = m_globalScriptContext.Clone();
                    }
                }
            }
            else
            {
                // Clones without locks; with no collector there are no pending changes to replay.
                tmpBlockCollector = GoBlockCollector.Clone();
                globalScriptContext = m_globalScriptContext.Clone();
                if (TextChangeCollector != null)
                {
                    rangeList = TextChangeCollector.GetAllChanges();
                }
                else
                {
                    rangeList = new List<TextRange>();
                }
            }

            //Update our go block collector and script context collections.
            foreach (TextRange range in rangeList)
            {
                Location beginChangeLocation;
                Location endChangeLocation;
                // Both batch boundaries and variable locations are updated, so the block lookup
                // and the range search below work in current text positions.
                tmpBlockCollector.ProcessTextChange(range, out beginChangeLocation, out endChangeLocation);

                globalScriptContext.Variables.UpdateLocations(range);
            }

            //Get the current go block
            GoBlock block = tmpBlockCollector.GetGoBlock(location);

            return globalScriptContext.Variables.FindAllInRange(block.BeginLocation, location);
        }

        /// <summary>
        /// Process go to label statement.
        /// </summary>
        /// <param name="terminalEnumerator">Current terminal enumerator.</param>
        internal void ProcessGotoLabel(BaseTerminalEnumerator terminalEnumerator)
        {
            // Scans from the current token, skipping keyword, comment and separator tokens. The
            // first label name is recorded, and any other token ends the scan, which is then
            // rolled back.
            bool success = false;

            terminalEnumerator.AddRecoveryPoint();

            bool exit = false;

            while (terminalEnumerator.Current.Symbol.Index != Closure.EofToken)
            {
                switch (terminalEnumerator.Current.Symbol.Index)
                {
                    case SqlTokenIndex.DECLARE:
                    case SqlTokenIndex.Comment:
                    case SqlTokenIndex.Separator:
                        break;
                    case SqlTokenIndex.LabelName:
                        {
                            success = true;

                            Location location = AddBaseLocation(new Location(
                                                                    terminalEnumerator.Current.Location));

                            // All trailing colons are trimmed, so "retry:" is stored as "retry".
                            // The location is script-wide because AddBaseLocation is applied.
                            var declaration = new Declaration(terminalEnumerator.Current.Text.TrimEnd(':'), location);

                            ScriptContext.Labels.Add(declaration);

                            // Moves past the label before the commit, so the caller resumes after
                            // it.
                            terminalEnumerator.MoveNext();
                            exit = true;
                        }
                        break;
                    default:
                        {
                            exit = true;
                            break;
                        }
                }

                if (exit)
                {
                    break;
                }

                terminalEnumerator.MoveNext();
            }

            if (success)
            {
                terminalEnumerator.CommitToRecoveryPoint();
            }
            else
            {
                terminalEnumerator.RollbackToRecoveryPoint();
            }
        }

        /// <summary>
        /// Process the DECLARE statement and collects information about the variables, cursors and etc.
        /// </summary>
        /// <param name="terminalEnumerator">The <see cref="TerminalEnumerator"/> object.</param>
        internal void ProcessDeclareStatement(BaseTerminalEnumerator terminalEnumerator)
        {
            // Passes this instance's base-location mapping and the current batch context to the
            // static scanner.
            ProcessDeclareStatement(terminalEnumerator, AddBaseLocation, ScriptContext);
        }
        #endregion
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return early once the disposed flag is set.
            if (m_disposed)
            {
                return;
            }

            if (disposing)
            {
                if ((null != m_processActionsThread) && m_processActionsThread.IsAlive)
                {
                    FreeInternalThreads();

                    // Join returns false if the worker is still running after 150 ms; the thread
                    // is then aborted and the abort is logged.
                    if (!m_processActionsThread.Join(150))
                    {
                        m_processActionsThread.Abort();
                        FormattingLogger.Instance.Error("Thread checkSyntaxThread was aborted");
                    }
                }

                if (null != m_existsChangesEvent)
                {
                    m_existsChangesEvent.Close();
                }

                if (null != m_notPauseEvent)
                {
                    m_notPauseEvent.Close();
                }

                if (null != m_nonChangedTextEvent)
                {
                    m_nonChangedTextEvent.Close();
                }

                if (null != m_textChangeTimer)
                {
                    m_textChangeTimer.Dispose();
                }

                if (null != m_parser)
                {
                    m_parser.Dispose();
                    m_parser = null;
                }

                // Dropped after disposal; members that use the global context assume it is not
                // null.
                m_globalScriptContext = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Initializes the parser.
        /// </summary>
        protected virtual void InitializeParser()
        {
            // A parser that already exists is kept, so later Initialize calls reuse it along with
            // its handlers.
            if (null != m_parser)
            {
                return;
            }

            var grammar = GrammarLoader.Grammar;

            m_parser = new Parser(new Tokenizer(grammar), ProgressInfo);

            m_parser.DisableTrimForToken(SqlTokenIndex.Whitespace);
            m_parser.DisableEliminatedRecursionForToken(SqlTokenIndex.Whitespace);
            // Comments and garbage tokens are kept so the declaration and label scanners see the
            // Comment tokens they skip. SplitByStatement makes the parser call the statement
            // callback once per statement.
            m_parser.Mode = Parser.TokenMode.TokensAndCommentsAndGarbages;
            m_parser.States = Parser.OptionStates.SplitByStatement;

            //Set action handlers

            m_parser.TokenAction = null;
            // Token and reduction callbacks stay off; checking is driven only by the statement
            // callback set below.
            m_parser.ReductionAction = null;
            m_parser.StatementAction = null;
            m_parser.ProgressInfoAction = OnProgressInfoActionHandler;
            m_parser.ErrorAction = OnErrorAction;

            m_parser.StatementAction = OnStatementActionHandler;

            if (null != ProgressInfo)
            {
                // Sets the progress range to 0 through 100 and starts it at zero.
                ProgressInfo.SetMin(0);
                ProgressInfo.SetMax(100);
                ProgressInfo.SetTo(0);
            }
        }
        #endregion
    }
}
