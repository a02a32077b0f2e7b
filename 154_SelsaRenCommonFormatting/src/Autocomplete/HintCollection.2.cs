#pragma warning disable 1587

#region Usings

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Scripting;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

#endregion

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Autocomplete hint collection - per tab option, holds list of <see cref="IHint">hints</see>,
    /// runs background collection updates and provides methods to send update events.
    /// </summary>
    public sealed class HintCollection : IDisposable
    {
        #region Dispose

        /// <summary>
        /// Internal flag to signalize whether the object has been disposed.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Dispose the object.
        /// </summary>
        public void Dispose()
        {
            // m_lockThis serialises disposal with TryChangeCurrentDatabaseName, so no database
            // name can be queued once m_disposed is set.
            lock (m_lockThis)
            {
                if (!m_disposed)
                {
                    // Stop load current database thread.
                    if (m_loadCurrentDatabaseThread != null)
                    {
                        if (m_loadCurrentDatabaseThread.IsAlive)
                        {
                            // The loader thread blocks on m_contextChangeDatabasesExistsEvent with
                            // no timeout, so aborting it is the only way it stops while idle.
                            m_loadCurrentDatabaseThread.Abort();
                        }
                        // Set to null here, so the second abort check further down never finds a
                        // thread.
                        m_loadCurrentDatabaseThread = null;
                    }

                    // Unregister Updated event handler on all data sources and dispose data sources.
                    lock (m_hintDataSources)
                    {
                        foreach (HintDataSource hintDataSource in m_hintDataSources)
                        {
                            // Handlers are detached before the data sources are disposed so no
                            // late Updated call queues work on this collection.
                            hintDataSource.Updated -= DataSourceUpdated;
                            var disposableHintDataSources = hintDataSource as IDisposable;

                            if (disposableHintDataSources != null)
                            {
                                disposableHintDataSources.Dispose();
                            }
                        }
                        m_hintDataSources.Clear();
                    }

                    // Cancel wait handle helper (aborts wait for all synchronisation wait handles).
                    m_waitHandleHelper.Dispose();

                    // Dispose (close) background processor.
                    if (m_backgroundProcessor != null)
                    {
                        m_backgroundProcessor.Dispose();
                    }

                    if (m_loadCurrentDatabaseThread != null)
                    {
                        m_loadCurrentDatabaseThread.Abort();
                    }
                    // Closed only after the loader thread was aborted, since that thread sets and
                    // resets this event.
                    m_loadedCurrentDatabaseEvent.Close();

                    lock (m_managedThreads)
                    {
                        // Loop all threads and abort those still running.
                        foreach (var thread in m_managedThreads)
                        {
                            if (thread.Value.IsAlive)
                            {
                                // Threads registered here are removed by
                                // ChangeDbDescriptionThreadMethod when they finish, so only
                                // unfinished ones remain to abort.
                                thread.Value.Abort();
                            }
                        }
                        m_managedThreads.Clear();
                    }

                    // Dispose aliases hint provider.
                    if (AliasHints != null)
                    {
                        AliasHints.Dispose();
                    }

                    GC.SuppressFinalize(this);
                }
                // Closed even on a second Dispose call, outside the m_disposed check; m_disposed
                // is set last so the loader loop sees it on exit.
                m_contextChangeDatabasesExistsEvent.Close();
                m_disposed = true;
            }
        }

        #endregion

        #region Private data

        /// <summary>
        /// Hint collection unique id. Allows thread safe updates of GUI.
        /// </summary>
        private readonly UniqueId m_uniqueId = new UniqueId();

        /// <summary>
        /// Owner Autocomplete object.
        /// </summary>
        private readonly Autocomplete m_autoComplete;

        /// <summary>
        /// object key that identify tab in collection.
        /// </summary>
        private readonly object m_tabKey;

        /// <summary>
        /// An internal lock that is used to lock internal methods or provide synchronization.
        /// </summary>
        private readonly object m_lockThis = new object();
        /// <summary>
        /// Parser current cursor hint text.
        /// </summary>
        private string m_partialName = string.Empty;

        /// <summary>
        /// Parser current cursor hint text, unquoted.
        /// </summary>
        private string m_unquotedPartialName = string.Empty;

        /// <summary>
        /// Auto-completion list provider.
        /// </summary>
        private readonly LinkedList<IHintProcessor> m_hintProcessors;

        /// <summary>
        /// Hint id's that can be load in current context.
        /// </summary>
        private BitSet m_allowedHintTypesBitSet = new BitSet();

        /// <summary>
        /// Deadline for waiting on hint generation in UpdateHintsAndWait method.
        /// </summary>
        private readonly DateTime m_deadlineDateTime;

        /// <summary>
        /// Cursor hint location, null hint is not calculated yet.
        /// </summary>
        private Location m_hintLocation;

        #endregion

        #region Private loaded hints data

        /// <summary>
        /// Is all hints collection loaded.
        /// </summary>
        private bool m_hintsFullyLoaded;

        /// <summary>
        /// Current database connection string.
        /// </summary>
        private string m_currentConnectionString;

        /// <summary>
        /// Object name signed by user in query, unquoted.
        /// </summary>
        private ObjectName m_currentObjectName;

        /// <summary>
        /// Background thread that process loading of hints.
        /// </summary>
        private readonly BackgroundProcessorOnDelegate<HintCollectionAction> m_backgroundProcessor =
            new BackgroundProcessorOnDelegate<HintCollectionAction>();

        /// <summary>
        /// Wait handle for completition of the current database loading.
        /// </summary>
        private readonly ManualResetEvent m_loadedCurrentDatabaseEvent = new ManualResetEvent(false);

        /// <summary>
        /// Threads that are running while getting db connection descriptions.
        /// </summary>
        private readonly Dictionary<int, Thread> m_managedThreads = new Dictionary<int, Thread>();

        /// <summary>
        /// Database thread.
        /// </summary>
        private Thread m_loadCurrentDatabaseThread;

        /// <summary>
        /// Current database description.
        /// </summary>
        private DbDescription m_currentDbDescription;

        /// <summary>
        /// Data source that provides alias hints.
        /// </summary>
        private AliasHintDataSource m_aliasHints;

        /// <summary>
        /// Helper that extracts local variables from parse tree and provide functionality for
        /// inserting it in globalList
        /// </summary>
        private VariableHintDataSource m_variablesHintDataSource;

        /// <summary>
        /// Current Hints filter.
        /// </summary>
        private readonly Filter m_filter = new Filter();

        /// <summary>
        /// Characters typed after DPName and before request for suggest.
        /// </summary>
        private string m_underlyingText;

        /// <summary>
        /// Last character in partial name. This is used to accept partial name without characters
        /// entered after it.
        /// </summary>
        private char m_partialNameFollowingChar = '\0';

        /// <summary>
        /// System database description.
        /// </summary>
        private DbDescription m_systemDatabaseDescription;

        /// <summary>
        /// Occurs when a <see cref="HintCollection"/> line starts loading.
        /// </summary>
        private EventHandler m_startLoadingEvent;
        
        /// <summary>
        /// Occurs when a <see cref="HintCollection"/> line finishes loading.
        /// </summary>
        private EventHandler m_finishLoadingEvent;

        /// <summary>
        /// Called when variable hint data source is added or changed.
        /// </summary>
        private VariableHintDataSourceChanged m_variableHintDataSourceChanged;

        /// <summary>
        /// Active parser context.
        /// </summary>
        private Helpers.ParserContextAnalyzer.ParserContext m_activeContext;
        
        #endregion

        #region Private visible hints collection

        /// <summary>
        /// If the list is changed every hint type that is not allowed is removed from the list.
        /// This list is calculated agains list of allowed sub hint type background thread.
        /// </summary>
        private readonly List<IHint> m_visibleHints = new List<IHint>();
        
        /// <summary>
        /// Filtered master collection. List of filtered childs.
        /// </summary>
        private readonly List<IHint> m_filteredCollection = new List<IHint>();
        
        /// <summary>
        /// List of data sources that are providing autocomple hints.
        /// </summary>
        private readonly List<IHintDataSource> m_hintDataSources = new List<IHintDataSource>();

        /// <summary>
        /// List of database description that is yet to be updated.
        /// </summary>
        private readonly List<string> m_contextChangeDatabases = new List<string>();
        
        /// <summary>
        /// Synchronization event - This event gets set when changed database are added to the list,
        /// and set to false after all databases in the list are processed.
        /// </summary>
        private readonly ManualResetEvent m_contextChangeDatabasesExistsEvent = new ManualResetEvent(false);

        /// <summary>
        /// Waiting tool for background processes.
        /// </summary>
        private readonly WaitHandleHelper m_waitHandleHelper = new WaitHandleHelper();

        #endregion

        #region Events and events handlers

        /// <summary>
        /// When list of hints is updated event is generated.
        /// </summary>
        public event EventHandler<HintCollectionUpdateEventArgs> Updated;

        #endregion

        #region Browsable props

        /// <summary>
        /// Cursor hint location, null hint is not calculated yet.
        /// </summary>
        public Location HintLocation
        {
            get
            {
                return m_hintLocation;
            }
            set
            {
                m_hintLocation = value;
            }
        }

        /// <summary>
        /// Parser current cursor hint text.
        /// </summary>
        public string PartialName
        {
            get
            {
                return m_partialName;
            }
            private set
            {
                // Work is queued only on a real change, so repeated typing of the same text adds
                // no background tasks.
                if (m_partialName != value)
                {
                    m_partialName = value;
                    // The unquoted form is recomputed at once so matching on the background thread
                    // always pairs the current partial name with its unquoted form.
                    m_unquotedPartialName = UnquotePartialName(m_partialName);

                    // Add task to background executer.
                    AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.UpdatePartialName));
                }
            }
        }
        
        /// <summary>
        /// Sets the char after the cursor if exists.
        /// </summary>
        public char FollowingCharacter
        {
            set
            {
                PartialNameFollowingChar = value;
            }
        }

        /// <summary>
        /// Parent autocomplete object.
        /// </summary>
        public Autocomplete Autocomplete
        {
            get
            {
                return m_autoComplete;
            }
        }

        /// <summary>
        /// Gets tab key - unique tab identification.
        /// </summary>
        /// <value>The tab key.</value>
        public object TabKey
        {
            get
            {
                return m_tabKey;
            }
        }

        /// <summary>
        /// Show or hide check box next to column hints
        /// </summary>
        public bool ShowCheckBoxForColumn { get => m_showCheckBoxForColumn; internal set => m_showCheckBoxForColumn = value; }

        /// <summary>
        /// Show or hide check box next to parameter hints
        /// </summary>
        public bool ShowCheckBoxForParameters { get => m_showCheckBoxForParameters; internal set => m_showCheckBoxForParameters = value; }

        /// <summary>
        /// Shows or hides check box
        /// </summary>
        public bool ShowCheckBoxes { get => m_showCheckBoxForColumn || m_showCheckBoxForParameters; }

        /// <summary>
        /// Gets whether show check box next to column or parameters hints
        /// </summary>
        private bool m_showCheckBoxForColumn;
        private bool m_showCheckBoxForParameters;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the start loading event.
        /// </summary>
        /// <value>The start loading event.</value>
        public EventHandler StartLoadingEvent
        {
            get
            {
                return m_startLoadingEvent;
            }
            set
            {
                m_startLoadingEvent = value;
            }
        }

        /// <summary>
        /// Gets or sets the finish loading event.
        /// </summary>
        /// <value>The finish loading event.</value>
        public EventHandler FinishLoadingEvent
        {
            get
            {
                return m_finishLoadingEvent;
            }
            set
            {
                m_finishLoadingEvent = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [hints fully loaded].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [hints fully loaded]; otherwise, <c>false</c>.
        /// </value>
        public bool HintsFullyLoaded
        {
            get
            {
                return m_hintsFullyLoaded;
            }
        }

        /// <summary>
        /// Gets the hint collection unique id. Allows thread safe updates of GUI.
        /// </summary>
        public long Id
        {
            get
            {
                return m_uniqueId.Id;
            }
        }

        /// <summary>
        /// Gets or sets the active parser context.
        /// </summary>
        public Helpers.ParserContextAnalyzer.ParserContext ActiveContext
        {
            get
            {
                return m_activeContext;
            }
            set
            {
                m_activeContext = value;
            }
        }

        /// <summary>
        /// Gets the name of the current database.
        /// </summary>
        public string CurrentDatabaseName
        {
            get
            {
                return m_currentDbDescription.Name;
            }
        }

        #endregion

        #region Internal propertys

        /// <summary>
        /// Gets the current hints filter.
        /// </summary>
        internal Filter Filter
        {
            get
            {
                return m_filter;
            }
        }

        /// <summary>
        /// Gets the partial text followed by the underlying text.
        /// </summary>
        internal string PartialAndUnderlyingText
        {
            get
            {
                return PartialText + GetUnderlyingText();
            }
        }

        /// <summary>
        /// Gets the partial name with following character if exists.
        /// </summary>
        internal string PartialText
        {
            get
            {
                // Following character exists and partial name is quoted.
                char quoteCharacter = '\0';
                // The closing quote is appended only when the character after the cursor is the
                // matching closer, for example "[Syst" followed by ']' gives "[Syst]".
                if (IsStartOfTextQuoted(m_partialName, out quoteCharacter)
                    && m_partialNameFollowingChar == quoteCharacter)
                {
                    return m_partialName + m_partialNameFollowingChar;
                }
                else
                {
                    return m_partialName;
                }
            }
        }

        /// <summary>
        /// Gets unquoted partial name.
        /// </summary>
        internal string UnquotedPartialName
        {
            get
            {
                return m_unquotedPartialName;
            }
        }

        /// <summary>
        /// Gets or sets current object name typed in query, unquoted.
        /// </summary>
        internal ObjectName CurrentObjectName
        {
            get
            {
                return m_currentObjectName;
            }
            set
            {
                m_currentObjectName = value;
            }
        }

        /// <summary>
        /// Database description.
        /// </summary>
        internal DbDescription CurrentDbDescription
        {
            get
            {
                return m_currentDbDescription;
            }
        }
        /// <summary>
        /// Hint id's that can be load in current context.
        /// </summary>
        internal BitSet AllowedHintTypesBitSet
        {
            get
            {
                return m_allowedHintTypesBitSet;
            }
        }

        /// <summary>
        /// Data source that provides alias hints.
        /// </summary>
        internal AliasHintDataSource AliasHints
        {
            set
            {
                if (m_aliasHints != null)
                {
                    RemoveDataSource(m_aliasHints);
                }
                
                m_aliasHints = value;
                if (m_aliasHints != null)
                {
                    AddDataSource(m_aliasHints);
                }
            }
            get
            {
                return m_aliasHints;
            }
        }

        /// <summary>
        /// Helper that extracts local variables from parse tree and provide functionality for
        /// inserting it in globalList
        /// </summary>
        internal VariableHintDataSource VariablesHintDataSource
        {
            set
            {
                bool changed = m_variablesHintDataSource != value;
                m_variablesHintDataSource = value;
                if (changed && m_variableHintDataSourceChanged != null)
                {
                    m_variableHintDataSourceChanged();
                }
            }
            get
            {
                return m_variablesHintDataSource;
            }
        }

        /// <summary>
        /// Indicates if hint source can insert SNIPPET from XML configuration file. If YES,
        /// auto-complete context menu would have the option to insert SNIPPET text ar tab key
        /// </summary>
        internal bool CanInsertSnippet
        {
            get
            {
                return this.Autocomplete != null && this.Autocomplete.InsertSnippet != null;
            }
        }

        /// <summary>
        /// Character that follows the partial name.
        /// </summary>
        private char PartialNameFollowingChar
        {
            get
            {
                return m_partialNameFollowingChar;
            }
            set
            {
                m_partialNameFollowingChar = value;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Event that is occurring when variable list changes.
        /// Variable hints could be added or removed
        /// </summary>
        internal delegate void VariableHintDataSourceChanged();
        #endregion

        #region Ctors and factory method

        /// <summary>
        /// Internal hint collection constructor.
        /// </summary>
        internal HintCollection(Autocomplete autoComplete, object tabKey, DateTime deadlineDateTime)
        {
            m_deadlineDateTime = deadlineDateTime;
            m_autoComplete = autoComplete;
            m_tabKey = tabKey;

            // Create hint processors.
            m_hintProcessors = new LinkedList<IHintProcessor>(new IHintProcessor[] { new DefaultHintProcessor(this) });

            m_backgroundProcessor.ProcessWorkHandler = ProcessWork;
            m_backgroundProcessor.Initialize("Hint collection");

            // Register process wait event.
            m_waitHandleHelper.StartProcessWaitEvent += StartLoadingHandler;
            m_waitHandleHelper.FinishProcessWaitEvent += FinishLoadingHandler;

            // Mark load current database as needed.
            m_waitHandleHelper.AddWaitHandle(m_loadedCurrentDatabaseEvent);
        }
        #endregion
      
        #region Puplic methods

        /// <summary>
        /// Gets the list of hints.
        /// </summary>
        public IList<IHint> GetHints()
        {
            lock (m_visibleHints)
            {
                // A copy is returned so callers can enumerate while the background thread replaces
                // the list.
                return new List<IHint>(m_visibleHints);
            }
        }

        /// <summary>
        /// Gets the hints as read only.
        /// </summary>
        public ReadOnlyCollection<IHint> GetHintsReadonly()
        {
            lock (m_visibleHints)
            {
                // The wrapper is built over a copy, so later changes to m_visibleHints by the
                // background thread do not affect callers enumerating it.
                return new List<IHint>(m_visibleHints).AsReadOnly();
            }
        }

        /// <summary>
        /// Pause hint collection updates.
        /// </summary>
        public void PauseUpdateHints()
        {
            m_backgroundProcessor.Pause();
        }

        /// <summary>
        /// Resume hint collection updates.
        /// </summary>
        public void ResumeUpdateHints()
        {
            m_backgroundProcessor.Resume();
        }
        /// <summary>
        /// Change current database name. Loads and unloads DataSources
        /// </summary>
        public bool TryChangeCurrentDatabaseName(string databaseName)
        {
            // Add new element and set event.
            lock (m_lockThis)
            {
                // A name queued after disposal would never be read, so false tells the caller the
                // collection is gone.
                if (!m_disposed)
                {
                    if (databaseName != null)
                    {
                        lock (m_contextChangeDatabases)
                        {
                            m_contextChangeDatabases.Add(databaseName);
                            // Add and Set happen under the same lock the loader takes to read and
                            // reset, so a name is never left queued with the event reset.
                            m_contextChangeDatabasesExistsEvent.Set();
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds character to the end of the typed text
        /// </summary>
        public void AddTypedCharacter(char character)
        {
            // Going through the property queues an UpdatePartialName task on each keystroke.
            PartialName += character.ToString();
        }

        /// <summary>
        /// Removes last character from typed text
        /// Used for BACKSPACE support
        /// </summary>
        public bool DeleteTypedCharacter()
        {
            // False on empty text lets the caller treat backspace past the hint start as leaving
            // the hint.
            if (PartialName.Length == 0)
            {
                return false;
            }

            PartialName = PartialName.Remove(PartialName.Length - 1);

            return true;
        }

        /// <summary>
        /// Update characters typed in from hint location to lexer position.
        /// </summary>
        public bool UpdateTypedCharacters(Location cursorLocation)
        {
            // If both locations are not set.
            if (HintLocation == null || cursorLocation <= HintLocation)
            {
                PartialName = string.Empty;
                return false;
            }
            else
            {
                PartialName = Autocomplete.GetTextRange(TabKey, HintLocation, cursorLocation);
                return true;
            }
        }

        /// <summary>
        /// Update hints - calculate new child list that contains cursor hint text
        /// </summary>
        public void UpdateHints()
        {
            // Calculate next update start for the next group of work in autocomple.
            AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.GenerateHints));
        }

        /// <summary>
        /// Update hints and wait for completition synchronously.
        /// </summary>
        public void UpdateHintsAndWait()
        {
            // The deadline is fixed when the collection is made; once passed the wait is zero and
            // the call returns without waiting for the hints.
            var deadline = m_deadlineDateTime - DateTime.Now;
            if (deadline < TimeSpan.Zero)
            {
                deadline = TimeSpan.Zero;
            }

            // The event is set by ProcessWork after the task runs; if the deadline passes first
            // the method returns with the old visible list.
            var autoResetEvent = new ManualResetEvent(false);
            AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.GenerateHints,
                                                                 autoResetEvent));
            autoResetEvent.WaitOne(deadline);
        }

        /// <summary>
        /// Inset hint text.
        /// </summary>
        /// <param name="hint">The hint.</param>
        /// <param name="typedCharacter">The typed character.</param>
        /// <returns>True if typingcharacter should be suppresed.</returns>
        public bool InsertHintText(IHint hint, char typedCharacter)
        {
            // This shall never happen.
            if (hint == null)
            {
                return false;
            }

            // Send hint and typed character to all hint processors until processor that can handle it is found.
            foreach (IHintProcessor hintProcessor in m_hintProcessors)
            {
                ProcessHintResult result = hintProcessor.ProcessHint(hint, typedCharacter);
                // Processed stops the search without suppressing the typed key;
                // ProcessedAndSuppressKey stops it and suppresses the key; any other result passes
                // the hint on.
                if (result == ProcessHintResult.Processed)
                {
                    return false;
                }
                else if (result == ProcessHintResult.ProcessedAndSuppressKey)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the hint using the first hint processor that can handle it.
        /// </summary>
        public bool CheckHint(IHint hint)
        {
            // This shall never happen.
            if (hint == null)
            {
                return false;
            }

            // Send hint to all hint processors until processor that can handle it is found.
            foreach (IHintProcessor hintProcessor in m_hintProcessors)
            {
                if (hintProcessor.CheckHint(hint))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unchecks the hint using the first hint processor that can handle it.
        /// </summary>
        public bool UncheckHint(IHint hint)
        {
            // This shall never happen.
            if (hint != null)
            {
                // Send hint to all hint processors until processor that can handle it is found.
                foreach (IHintProcessor hintProcessor in m_hintProcessors)
                {
                    if (hintProcessor.UnCheckHint(hint))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Set underlying text.
        /// </summary>
        internal void SetUnderlyingText(string value)
        {
            m_underlyingText = value;
        }

        /// <summary>
        /// Set current database connection string.
        /// </summary>
        internal void SetCurrentConnectionString(string value)
        {
            m_currentConnectionString = value;
        }

        /// <summary>
        /// Prepare wait handles and start reloading objects.
        /// </summary>
        internal void StartLoadCurrentDatabase()
        {
            // Reset before the thread starts so a waiter cannot see the signal left over from an
            // earlier load.
            m_loadedCurrentDatabaseEvent.Reset();
            m_loadCurrentDatabaseThread = new Thread(LoadCurrentDatabase);
            m_loadCurrentDatabaseThread.Name = "Load current database name description";
            m_loadCurrentDatabaseThread.Start();
        }

        /// <summary>
        /// Mark that currect database does not need to be loaded
        /// </summary>
        internal void DoNotLoadCurrentDatabase()
        {
            m_loadedCurrentDatabaseEvent.Set();
            // With no database to load, hints count as fully loaded straight away.
            m_hintsFullyLoaded = true;
        }

        /// <summary>
        /// Add additional synchronisation wait handle.
        /// </summary>
        internal void AddCustomWaitHandle(WaitHandle handle)
        {
            m_waitHandleHelper.AddWaitHandle(handle);
        }

        /// <summary>
        /// Set the delegate that will be called when VariableHintDataSource is added or changed
        /// </summary>
        internal void SetVariableHintDataSourceChanged(VariableHintDataSourceChanged value)
        {
            m_variableHintDataSourceChanged = value;
        }

        /// <summary>
        /// Set parser text.
        /// </summary>
        internal void SetPartialNameText(string name, char followingCharacter = '\0')
        {
            PartialName = name;
            PartialNameFollowingChar = followingCharacter;
        }

        /// <summary>
        /// Get current underlying text that is used in UpdateHints method. 
        /// </summary>
        internal string GetUnderlyingText()
        {
            if (this.Autocomplete != null
                && this.Autocomplete.Options.ReplaceUnderlyingText)
            {
                return m_underlyingText ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Runs update filter and wait time defined to wait for update.
        /// </summary>
        internal void UpdateFilter(TimeSpan time)
        {
            var autoResetEvent = new ManualResetEvent(false);
            AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.UpdateFilter, autoResetEvent));
            // The wait may end before the filter task runs; a zero time only queues it.
            autoResetEvent.WaitOne(time);
        }

        /// <summary>
        /// Add another hint processor.
        /// </summary>
        internal void AddHintProcessor(IHintProcessor hintProcessor)
        {
            // Added at the front so a new processor gets the first chance before earlier ones.
            m_hintProcessors.AddFirst(hintProcessor);
        }

        /// <summary>
        /// Add hint data source to HintCollection
        /// </summary>
        internal void AddDataSource(IHintDataSource hintDataSource)
        {
            AddTaskForBackgroundProcess(new HintCollectionActionDataSource(HintCollectionActionType.AddDataSource,
                                                                           hintDataSource));
        }

        /// <summary>
        /// Remove hint data source from HintCollection
        /// </summary>
        internal void RemoveDataSource(IHintDataSource hintDataSource)
        {
            AddTaskForBackgroundProcess(new HintCollectionActionDataSource(HintCollectionActionType.RemoveDataSource,
                                                                           hintDataSource));
        }

        /// <summary>
        /// Wait for all objects and databases to be loaded into auto-complete.
        /// </summary>
        internal bool WaitFor(TimeSpan timeout)
        {
            return m_waitHandleHelper.WaitAll(timeout);
        }

        /// <summary>
        /// Fire updated event.
        /// </summary>
        internal bool OnUpdated(HintCollectionUpdateEventArgs args)
        {
            // Empty updates are not raised; false lets the caller dispose arguments that no
            // handler took.
            if (Updated != null && args != null && args.Hints.Count > 0)
            {
                args.HintCollectionId = m_uniqueId.Id;
                Updated(this, args);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Add loaded sub hint type.
        /// </summary>
        internal void AddLoadedSubHintType(IEnumerable<HintType> hintTypes)
        {
            foreach (HintType hintType in hintTypes)
            {
                AddLoadedSubHintType(hintType);
            }
        }

        /// <summary>
        /// Remove all sub hint types.
        /// </summary>
        internal void ClearLoadedSubHintType()
        {
            // A new set replaces the old one rather than clearing it, so a reader holding the old
            // reference keeps a consistent set.
            m_allowedHintTypesBitSet = new BitSet();
        }

        /// <summary>
        /// Add sub hint type.
        /// </summary>
        internal void AddLoadedSubHintType(HintType hintType)
        {
            m_allowedHintTypesBitSet.SetBit((int)hintType);
        }

        /// <summary>
        /// Remove sub hint type from property.
        /// </summary>
        internal void RemoveLoadedSubHintType(HintType hintType)
        {
            m_allowedHintTypesBitSet.ResetBit((int)hintType);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Starts new hint collection task.
        /// </summary>
        /// <param name="task">The task.</param>
        private void AddTaskForBackgroundProcess(HintCollectionAction task)
        {
            // Tasks after disposal are dropped because the background processor is already
            // disposed.
            if (m_disposed)
            {
                return;
            }

            if (task != null)
            {
                // Start and stop loading tasks get no wait handle: they are raised by the wait
                // helper itself, and registering them would keep the helper waiting on its own
                // notifications.
                if (task.ActionType != HintCollectionActionType.StartLoadingAction
                    && task.ActionType != HintCollectionActionType.StopLoadingAction)
                {
                    if (task.ManualResetEvent == null)
                    {
                        task.ManualResetEvent = new ManualResetEvent(false);
                    }
                    // A reused event is reset so the wait helper sees the task as pending until
                    // ProcessWork sets it.
                    task.ManualResetEvent.Reset();
                    m_waitHandleHelper.AddWaitHandle(task.ManualResetEvent);
                }

                m_backgroundProcessor.AddTask(task);
            }
        }

        /// <summary>
        /// Load databases and current database if CurrentConnectionString is
        /// not null.
        /// </summary>
        private void LoadCurrentDatabase()
        {
            try
            {
                // If connection to server is not established just create empty lists of databases.
                if (m_currentConnectionString == null)
                {
                    // Without a connection string an empty case insensitive description stands in,
                    // so CurrentDatabaseName and the filter have something to read before any
                    // load.
                    m_currentDbDescription = new DbDescription();
                    m_currentDbDescription.IsCaseInsensitive = true;
                }

                // Reset load database and register wait handle
                m_loadedCurrentDatabaseEvent.Reset();
                // The event is registered again because this method can run on each
                // StartLoadCurrentDatabase call; WaitFor then blocks until the loop below sets it.
                m_waitHandleHelper.AddWaitHandle(m_loadedCurrentDatabaseEvent);

                // Databases to be load on start when object name is not null.
                var databasesToBeLoadedOnStart = new List<string>();

                DatabaseConnectionManager.ServerConnectionData serverConnectionData =
                    Autocomplete.DatabaseConnectionManager.GetServerConnectionData(m_currentConnectionString);

                // Add database hint data source to hint collection
                AddDataSource(serverConnectionData.DatabasesHintDataSource);
                AddDataSource(serverConnectionData.ServerObjectsHintDataSource);

                // Get current database description.
                m_currentDbDescription =
                    Autocomplete.DatabaseConnectionManager.GetDatabaseDescription(m_currentConnectionString,
                                                                                  string.Empty);

                // The server default description is kept as the system database description;
                // GetDatabaseForDataSource hands it to system type and system scripting data
                // sources even after the current database changes.
                m_systemDatabaseDescription = m_currentDbDescription;

                // If current object name is specified than that name contains table or other
                // object that can determine if database has to be loaded before it is selected.
                if (m_currentObjectName != null)
                {
                    FormattingLogger.Instance.Info("Current object name: {0}", m_currentObjectName);
                    var names = ObjectNameHelper.SplitByNames(m_currentObjectName);
                    // A trailing empty part, as from a name ending in a separator such as "db.",
                    // is dropped so names[0] and names[1] refer to real parts.
                    if (names.Count > 0 && string.IsNullOrEmpty(names[names.Count - 1]))
                    {
                        names.RemoveAt(names.Count - 1);
                    }

                    var databasesToBeLoaded = new List<string>();

                    // first, the relevant db in Object Explorer may be changed in some automations, so we cannot trust initial Autocomplete.CurrentDatabase effectively,
                    // while Autocomplete.CurrentObject would help us to find the actual current db
                    if (names.Count > 0)
                    {
                        // best to check databases from this connection, otherwise it will be delayed and hints are populated correctly after event EndNeedHintData, which happens after first char is typed
                        foreach (DbDescription dbDescription in serverConnectionData.DatabasesHintDataSource.Databases)
                        {
                            // Case is ignored when the first name part is matched against known
                            // databases; a duplicate match is added only once.
                            if (string.Equals(names[0], dbDescription.Name, StringComparison.OrdinalIgnoreCase) &&
                                !databasesToBeLoaded.Contains(names[0]))
                            {
                                FormattingLogger.Instance.Info(
                                    "Added database {0} for loading", m_currentObjectName);
                                databasesToBeLoaded.Add(names[0]);
                            }
                        }
                    }

                    FormattingLogger.Instance.Info(
                        "Server name: {0}", CurrentDbDescription.ServerName);
                    // For a server qualified name such as "srv.db.dbo.t" the database is the
                    // second part, so names[1] is matched when names[0] equals the server name.
                    if (names.Count > 1 && string.Equals(names[0], CurrentDbDescription.ServerName, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (DbDescription dbDescription in serverConnectionData.DatabasesHintDataSource.Databases)
                        {
                            if (string.Equals(names[1], dbDescription.Name, StringComparison.OrdinalIgnoreCase) &&
                                !databasesToBeLoaded.Contains(names[1]))
                            {
                                FormattingLogger.Instance.Info(
                                    "Added database {0} for loading", names[1]);
                                databasesToBeLoaded.Add(names[1]);
                            }
                        }
                    }

                    var databasePartOfTheName = "";
                    if (names.Count > 0)
                    {
                        databasePartOfTheName = names[0];

                        // For a linked server name starting with "(LOCAL)" the machine name is
                        // compared against the server name instead of that literal text.
                        if (names[0].Equals("(LOCAL)") && m_currentObjectName.IsLinkedServer)
                            databasePartOfTheName = Environment.GetEnvironmentVariable("COMPUTERNAME");
                    }

                    if (names.Count > 1 && m_currentObjectName.IsLinkedServer && CurrentDbDescription.ServerName.Contains(databasePartOfTheName))
                    {
                        foreach (DbDescription dbDescription in serverConnectionData.DatabasesHintDataSource.Databases)
                        {
                            if (string.Equals(names[1], dbDescription.Name, StringComparison.OrdinalIgnoreCase) &&
                                !databasesToBeLoaded.Contains(names[1]))
                            {
                                FormattingLogger.Instance.Info(
                                    "Added database {0} for loading", names[1]);
                                databasesToBeLoaded.Add(names[1]);
                            }
                        }
                    }

                    foreach (var databaseName in databasesToBeLoaded)
                    {
                        // Wait on this until database is finished loading.
                        var databaseConnectionData = Autocomplete.DatabaseConnectionManager.GetDatabaseConnectionData(
                            m_currentConnectionString,
                            databaseName,
                            DatabaseConnectionManager.LoadingTypes.ObjectList, 0);
                        // Only the object list load handle is registered for start databases, so
                        // waiting finishes once their object lists are in.
                        m_waitHandleHelper.AddWaitHandle(databaseConnectionData.ObjectListLoadWaitEvent);

                        AddDataSource(databaseConnectionData.ScriptingHintDataSource);

                        if (databaseConnectionData.ScriptingSystemHintDataSource != null)
                        {
                            AddDataSource(databaseConnectionData.ScriptingSystemHintDataSource);
                        }
                    }
                    // These names later override queued context changes and suppress reloading the
                    // same database in the loop.
                    databasesToBeLoadedOnStart.AddRange(databasesToBeLoaded);
                }

                // If current database is known and is not default dbo database.
                string currentLoadingDatabaseName = null;
                ScriptingHintDataSource oldScriptingDataSource = null;

                // If no context change is pending on start, the current database is marked loaded
                // at once; otherwise the flag stays reset until the first queued name is handled.
                if (!m_contextChangeDatabasesExistsEvent.WaitOne(0))
                {
                    m_loadedCurrentDatabaseEvent.Set();
                }

                // Loop runs until Dispose sets m_disposed; each pass blocks until
                // TryChangeCurrentDatabaseName queues a name, so this thread lives for the whole
                // life of the collection.
                while (!m_disposed)
                {
                    // Set current db event and wait for new context change database.
                    m_contextChangeDatabasesExistsEvent.WaitOne();
                    m_loadedCurrentDatabaseEvent.Reset();
                    string contextChangeDatabase;

                    // Get new context change database.
                    lock (m_contextChangeDatabases)
                    {
                        if (m_contextChangeDatabases.Count > 0)
                        {
                            // Take last database.
                            contextChangeDatabase = m_contextChangeDatabases[m_contextChangeDatabases.Count - 1];

                            // Clear all other context change databases.
                            m_contextChangeDatabases.Clear();
                        }
                        else
                        {
                            // Reset event in order to wait.
                            m_contextChangeDatabasesExistsEvent.Reset();

                            // The current database counts as loaded again whenever the queue runs
                            // empty, so waiters on m_loadedCurrentDatabaseEvent are released even
                            // when nothing was reloaded.
                            m_loadedCurrentDatabaseEvent.Set();
                            continue;
                        }
                    }

                    // If database name selected by user stands out use that for current in autocomplete.
                    if (databasesToBeLoadedOnStart.Count > 0)
                    {
                        contextChangeDatabase = databasesToBeLoadedOnStart[databasesToBeLoadedOnStart.Count - 1];
                    }

                    FormattingLogger.Instance.Info(
                        "Get description for database \"{0}\"", contextChangeDatabase);

                    // Load database description.
                    m_currentDbDescription = Autocomplete.DatabaseConnectionManager.GetDatabaseDescription(
                        m_currentConnectionString, contextChangeDatabase);

                    // An empty name from the lookup falls back to the server default description,
                    // the same call made before the loop with string.Empty.
                    if(m_currentDbDescription.Name == "")
                    {
                        m_currentDbDescription = Autocomplete.DatabaseConnectionManager.GetDatabaseDescription(
                        m_currentConnectionString, string.Empty);
                    }

                    // Reloading the same database would remove and re-add its scripting data
                    // source for nothing, so a repeated name is skipped.
                    if (currentLoadingDatabaseName == m_currentDbDescription.Name)
                    {
                        FormattingLogger.Instance.Info(
                            "Database \"{0}\" is current database", contextChangeDatabase);
                        continue;
                    }
                    currentLoadingDatabaseName = m_currentDbDescription.Name;

                    // Change filter current database.
                    m_filter.ReplaceEmptyNames(m_currentDbDescription.ServerName, m_currentDbDescription.Name, "dbo");
                    // A zero wait only queues the task; this thread must not block on the
                    // background processor it is feeding.
                    UpdateFilter(TimeSpan.Zero);

                    FormattingLogger.Instance.Info(
                        "Update filter task added");

                    // Change current database in hint collection
                    AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.ChangeDbDescription));

                    // If current loading database is contained in list of databases loaded on start skip reload.
                    if (databasesToBeLoadedOnStart.Contains(currentLoadingDatabaseName))
                    {
                        FormattingLogger.Instance.Info(
                            "Current database already loaded");
                        oldScriptingDataSource = null;
                        continue;
                    }

                    // Wait on this until database is finished loading.
                    DatabaseConnectionManager.DatabaseConnectionData databaseConnectionData =
                        Autocomplete.DatabaseConnectionManager.GetDatabaseConnectionData(
                            m_currentConnectionString, currentLoadingDatabaseName,
                            DatabaseConnectionManager.LoadingTypes.ObjectList, 0);
                    // Registering the full load handle lets WaitFor and the start or stop loading
                    // events cover the time this database takes to load.
                    m_waitHandleHelper.AddWaitHandle(databaseConnectionData.FullLoadWaitEvent);

                    // Remove current scripting data source.
                    if (oldScriptingDataSource != null)
                    {
                        RemoveDataSource(oldScriptingDataSource);
                    }

                    // An empty name means no specific database, so no scripting data source is
                    // added and oldScriptingDataSource keeps its previous value.
                    if (!string.IsNullOrEmpty(currentLoadingDatabaseName))
                    {
                        oldScriptingDataSource = databaseConnectionData.ScriptingHintDataSource;

                        // Add new scripting data source.
                        AddDataSource(oldScriptingDataSource);

                        if (databaseConnectionData.ScriptingSystemHintDataSource != null)
                        {
                            AddDataSource(databaseConnectionData.ScriptingSystemHintDataSource);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Release waiters on the current database load. An abort comes from Dispose, which
                // holds m_lockThis while it aborts this thread and closes the event afterwards.
                if (!(exception is ThreadAbortException) && !m_disposed)
                {
                    m_loadedCurrentDatabaseEvent.Set();
                }
            }
        }

        /// <summary>
        /// Filter hints that are shown.
        /// </summary>
        /// <param name="hints">Hints that are comming from the source</param>
        /// <param name="result">Result if previously allocated</param>
        private List<IHint> GetFilteredCollection(IEnumerable<IHint> hints, List<IHint> result = null)
        {
            if (result == null)
            {
                result = new List<IHint>();
            }

            foreach (IHint hint in hints)
            {
                // Manually added hints are kept even when the filter rejects them.
                if (m_filter.IsFiltered(hint)
                    || hint.IsManuallyAdded)
                {
                    result.Add(hint);
                }
            }

            return result;
        }

        /// <summary>
        /// Add the hints to the filtered collection.
        /// The hints in filtered collection are all the hints from all the sources that are passing the filter.
        /// </summary>
        private void AddFilteredHints(IEnumerable<IHint> hints)
        {
            if (m_filteredCollection != null && hints != null)
            {
                // Hint ids are set in a bit set so each check is by id; a hint whose id is already
                // present is not added again.
                BitSet filteredHintsBitSet = new BitSet();

                // Create bit set of all hints so far loaded.
                foreach (IHint hintAlreadyLoaded in m_filteredCollection)
                {
                    filteredHintsBitSet.SetBit((int)hintAlreadyLoaded.Id);
                }

                // Add hints if they do not already exist in bit set.
                foreach (IHint hintToAdd in hints)
                {
                    if (!filteredHintsBitSet.GetBit((int)hintToAdd.Id))
                    {
                        m_filteredCollection.Add(hintToAdd);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the hints from the filtered collection.
        /// </summary>
        private void RemoveFilteredHints(IEnumerable<IHint> hints)
        {
            if (m_filteredCollection != null)
            {
                foreach (IHint hint in hints)
                {
                    m_filteredCollection.Remove(hint);
                }
            }
        }

        /// <summary>
        /// Adds the hints of a data source that pass the filter to the filtered collection,
        /// and those matching the partial name to the visible hints.
        /// </summary>
        private void AddHintDataSource(IEnumerable<IHint> hintDataSource)
        {
            if (hintDataSource != null)
            {
                int listSize = -1;
                // Only a List gives its size up front; -1 is passed to the list provider when the
                // size is unknown.
                List<IHint> hintList = hintDataSource as List<IHint>;
                if (hintList != null)
                {
                    listSize = hintList.Count;
                }
                List<IHint> erasedHints = m_autoComplete.HintListProvider.GetList(listSize);

                GetFilteredCollection(hintDataSource, erasedHints);
                AddFilteredHints(erasedHints);

                // Remove hints that do not pass filter arguments.
                erasedHints.RemoveAll(CheckOnPartialName);

                // Add hints.
                lock (m_visibleHints)
                {
                    m_visibleHints.AddRange(erasedHints);
                }

                // Call Updated event.
                var updatedEventArgs = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, erasedHints) { FreeListAfterProcess = true, SourceHintColection = this };
                // The pooled list is freed by the handler after processing; when no handler ran,
                // disposing here frees it instead.
                if (!OnUpdated(updatedEventArgs))
                {
                    updatedEventArgs.Dispose();
                }
            }

        }

        /// <summary>
        /// Remove hints from list.
        /// </summary>
        private void RemoveHintDataSource(IHintDataSource hintDataSource)
        {
            if (m_filteredCollection != null)
            {
                // Gather hints that are from this data source.
                List<IHint> removeHints = new List<IHint>();
                // Every hint in the filtered collection is assumed to be a BaseHint; another IHint
                // type would throw an InvalidCastException here.
                foreach (BaseHint hint in m_filteredCollection)
                {
                    if (hint.DataSource == hintDataSource)
                    {
                        removeHints.Add(hint);
                    }
                }

                // Remove hints
                foreach (IHint hint in removeHints)
                {
                    m_filteredCollection.Remove(hint);
                }

                // Remove from visible list.
                int j = 0;
                removeHints.Clear();
                lock (m_visibleHints)
                {
                    // The index moves forward only when nothing is removed, so removing at j does
                    // not skip the next item.
                    while (j < m_visibleHints.Count)
                    {
                        if (((BaseHint)m_visibleHints[j]).DataSource == hintDataSource)
                        {
                            removeHints.Add(m_visibleHints[j]);
                            m_visibleHints.RemoveAt(j);
                        }
                        else
                        {
                            j++;
                        }
                    }
                }

                // Fire event
                OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, removeHints));
            }
        }

        /// <summary>
        /// Puts updates from DataSources into local collection
        /// </summary>
        private void DataSourceUpdated(object sender, HintCollectionUpdateEventArgs args)
        {
            HintCollectionActionUpdateEvent act = null;
            try
            {
                act = new HintCollectionActionUpdateEvent(sender, args);
                AddTaskForBackgroundProcess(act);
                // Clearing the reference hands ownership to the queue; the finally disposes the
                // action only if queuing threw.
                act = null;
            }
            finally
            {
                if (act != null)
                {
                    act.Dispose();
                }
            }
        }

        /// <summary>
        /// Start loading handler, event that fires on background that process wait handles.
        /// </summary>
        private void StartLoadingHandler(object sender, EventArgs eventArgs)
        {
            AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.StartLoadingAction));
        }

        /// <summary>
        /// Finish loading handler, event that fires on background that process wait handles.
        /// </summary>
        private void FinishLoadingHandler(object sender, EventArgs eventArgs)
        {
            AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.StopLoadingAction));
        }

        /// <summary>
        /// Insert text range.
        /// </summary>
        internal void InsertTextRange(Location location, string text)
        {
            if (Autocomplete != null && Autocomplete.InsertTextRange != null)
            {
                Autocomplete.InsertTextRange(m_tabKey, location, text);
            }
        }

        /// <summary>
        /// Delete text range.
        /// </summary>
        internal void DeleteTextRange(Location beginLocation, Location endLocation)
        {
            if (Autocomplete != null && Autocomplete.DeleteTextRange != null)
            {
                Autocomplete.DeleteTextRange(m_tabKey, beginLocation, endLocation);
            }
        }

        /// <summary>
        /// Insert snippet.
        /// </summary>
        internal void InsertSnippet(Location location, string snippetText)
        {
            if (Autocomplete != null && Autocomplete.InsertSnippet != null)
            {
                Autocomplete.InsertSnippet(m_tabKey, location, snippetText);
            }
        }

        internal void SetCursor(Location location)
        {
            if (Autocomplete != null && Autocomplete.SetCursor != null)
            {
                Autocomplete.SetCursor(m_tabKey, location);
            }
        }

        private static bool HintCollectionActionDeletePredicate(HintCollectionAction action)
        {
            // Pending partial name and generate tasks are superseded by a full generate, so they
            // are dropped from the queue.
            return (action.ActionType == HintCollectionActionType.UpdatePartialName ||
                    action.ActionType == HintCollectionActionType.GenerateHints);
        }

        /// <summary>
        /// Unquote partial name.
        /// </summary>
        private static string UnquotePartialName(string partialName)
        {
            // Get open quote character.
            char openQuoteCharacter;

            if (!IsStartOfTextQuoted(partialName, out openQuoteCharacter))
            {
                return partialName;
            }

            StringBuilder sb = new StringBuilder();

            // Only an odd run of closers at the end is a real closing quote: "[ab]" loses its last
            // ']' but "[ab]]" keeps both as one escaped ']'.
            if (IsEndOfTextQuoted(partialName, openQuoteCharacter))
            {
                partialName = partialName.Remove(partialName.Length - 1, 1);
            }

            char previousCharacter = '\0';
            // Index 0 holds the opening quote and is skipped; a doubled closer keeps one copy, so
            // "[a]]b]" gives "a]b".
            for (int i = 1; i < partialName.Length; i++)
            {
                if (previousCharacter == openQuoteCharacter && partialName[i] == openQuoteCharacter)
                {
                    // Resetting the previous character stops a third closer in a row from pairing
                    // with the second.
                    previousCharacter = '\0';
                }
                else
                {
                    previousCharacter = partialName[i];
                    sb.Append(partialName[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Determines if specified text starts with quote and returns the closing quote character.
        /// </summary>
        private static bool IsStartOfTextQuoted(string text, out char quoteCharacter)
        {
            // Only '[' and '"' start a quoted name; the closer for '[' is ']', and for '"' it is
            // '"'.
            if (text.Length == 0 || (text[0] != '[' && text[0] != '"'))
            {
                quoteCharacter = '\0';
                return false;
            }
            else
            {
                if (text[0] == '[')
                {
                    quoteCharacter = ']';
                }
                else
                {
                    quoteCharacter = '\"';
                }

                return true;
            }
        }

        /// <summary>
        /// Determines if string has odd number of quote character
        /// The next will return false: [Syste]]m
        /// The next will return false: Syste]]m
        /// The next will return false: [Syste[[m]]
        /// The next will return true: [Syste]]]m
        /// The next will return true: [Syste[]]]m
        /// The next will return true: [Syste[]]]
        /// The next will return true: ]
        /// </summary>
        private static bool IsEndOfTextQuoted(string text, char quoteCharacter)
        {
            int count = 0;
            for (int i = text.Length - 1; i >= 0; i--)
            {
                if (text[i] != quoteCharacter)
                {
                    break;
                }
                count++;
            }
            // Counting stops at the first character that is not the closer, so "a]]" has 2 closers
            // and is not closed while "a]]]" has 3 and is.
            return count % 2 == 1;
        }

        /// <summary>
        /// Loop two hint collection and generates two lists: added and deleted hints to class properties.
        /// </summary>
        private static void DetectAddedDeletedHint(IEnumerable<IHint> visibleHints,
                                                   IEnumerable<IHint> newVisibleHints,
                                                   List<IHint> addedHints,
                                                   List<IHint> deletedHints)
        {
            BitSet listed = new BitSet();
            foreach (BaseHint hint in visibleHints)
            {
                // Hints are compared by Id, not by reference, so a different object with the same
                // Id counts as unchanged.
                listed.SetBit(hint.Id);
            }

            BitSet newListed = new BitSet();
            foreach (BaseHint hint in newVisibleHints)
            {
                if (!listed.GetBit(hint.Id))
                {
                    addedHints.Add(hint);
                }
                newListed.SetBit(hint.Id);
            }

            foreach (BaseHint hint in visibleHints)
            {
                if (!newListed.GetBit(hint.Id))
                {
                    deletedHints.Add(hint);
                }
            }
        }

        /// <summary>
        /// Check hint in partial name.
        /// </summary>
        private bool CheckOnPartialName(IHint hint)
        {
            BaseHint baseHint = hint as BaseHint;

            return baseHint == null ||
                   !baseHint.CheckOnPartialName(PartialName, UnquotedPartialName);
        }

        /// <summary>
        /// Change database.
        /// </summary>
        private WaitHandle ChangeDbDescriptionThreadMethod(Object inData)
        {
            var changeDbDescriptionData = inData as ChangeDbDescriptionData;
            if (changeDbDescriptionData == null)
            {
                return null;
            }

            HintDataSource hintDataSource = changeDbDescriptionData.HintDataSource;
            WaitHandle retVal = null;
            if (hintDataSource != null)
            {
                retVal = hintDataSource.ChangeDbDescription(changeDbDescriptionData.DbDescription);
            }

            // Remove thread from collection of threads.
            if (changeDbDescriptionData.Thread != null)
            {
                lock (m_managedThreads)
                {
                    // Threads are keyed by ManagedThreadId; a null thread means the call ran on
                    // the background processor and nothing is tracked.
                    m_managedThreads.Remove(changeDbDescriptionData.Thread.ManagedThreadId);
                }
            }

            return retVal;
        }

        #endregion

        #region Private execution methods

        #region Update filter

        /// <summary>
        /// Executes the background task.
        /// </summary>
        private void ProcessWork(HintCollectionAction task)
        {
            if (task == null)
            {
                return;
            }

            var hintCollectionActionDataSource = task as HintCollectionActionDataSource;

            switch (task.ActionType)
            {
                case HintCollectionActionType.ChangeDbDescription:
                    ProcessChangeDescription();
                    break;
                case HintCollectionActionType.UpdateEvent:
                    ProcessUpdateEvent(task);
                    break;
                case HintCollectionActionType.UpdatePartialName:
                    // When the partial name changed but no hint was added or removed, an empty
                    // Deleted event still lets the list re-sort for the new text.
                    if (!UpdateVisibleHintCollection())
                    {
                        GenerateEmptyUpdateEventForResort();
                    }

                    break;
                case HintCollectionActionType.GenerateHints:
                    ProcessGenerateHints();
                    break;
                case HintCollectionActionType.AddDataSource:
                    ProcessAddDataSource(hintCollectionActionDataSource);
                    break;
                case HintCollectionActionType.RemoveDataSource:
                    ProcessRemoveDataSource(hintCollectionActionDataSource);
                    break;
                case HintCollectionActionType.UpdateFilter:
                    ProcessUpdateFilter();
                    break;
                case HintCollectionActionType.StartLoadingAction:
                    ProcessStartLoading();
                    break;
                case HintCollectionActionType.StopLoadingAction:
                    ProcessStopLoading();
                    break;
            }

            // Signalize finish.
            if (task.ManualResetEvent != null)
            {
                task.ManualResetEvent.Set();
            }
        }

        #region Start-StopLoading

        private void ProcessStopLoading()
        {
            if (m_finishLoadingEvent != null)
            {
                m_finishLoadingEvent(this, null);
            }
            m_hintsFullyLoaded = true;
        }

        private void ProcessStartLoading()
        {
            if (m_startLoadingEvent != null)
            {
                m_startLoadingEvent(this, null);
            }
            m_hintsFullyLoaded = false;
        }
        #endregion

        /// <summary>
        /// Reset filter action 
        /// </summary>
        private void ProcessUpdateFilter()
        {
            // The filtered collection is rebuilt from every data source, so it follows the
            // filter's latest server and database names.
            m_filteredCollection.Clear();
            foreach (HintDataSource hintDataSource in m_hintDataSources)
            {
                AddFilteredHints(GetFilteredCollection(hintDataSource.GetHints()));
            }

            UpdateVisibleHintCollection();
        }

        /// <summary>
        /// Remove data sources from hint collection
        /// </summary>
        private void ProcessRemoveDataSource(HintCollectionActionDataSource hintCollectionActionDataSource)
        {
            if (hintCollectionActionDataSource != null && hintCollectionActionDataSource.DataSource != null)
            {
                IHintDataSource hintDataSource = hintCollectionActionDataSource.DataSource;
                lock (m_hintDataSources)
                {
                    // Removing a source that was never added, or was removed already, does
                    // nothing.
                    if (!m_hintDataSources.Contains(hintDataSource))
                    {
                        return;
                    }

                    // Unregister Updated handler.
                    hintDataSource.Updated -= DataSourceUpdated;

                    // Remove data source.
                    RemoveHintDataSource(hintDataSource);
                    m_hintDataSources.Remove(hintDataSource);
                }
            }
        }

        /// <summary>
        /// Add data source to hint collection.
        /// </summary>
        private void ProcessAddDataSource(HintCollectionActionDataSource hintCollectionActionDataSource)
        {
            if (hintCollectionActionDataSource != null && hintCollectionActionDataSource.DataSource != null)
            {
                IHintDataSource hintDataSource = hintCollectionActionDataSource.DataSource;
                lock (m_hintDataSources)
                {
                    // A data source already present is not added twice, so its hints are not
                    // duplicated.
                    if (m_hintDataSources.Contains(hintDataSource))
                    {
                        return;
                    }

                    // The source gets its database description before its hints are read, so the
                    // first hints belong to the right database.
                    hintDataSource.ChangeDbDescription(GetDatabaseForDataSource(hintDataSource));

                    m_hintDataSources.Add(hintDataSource);
                    AddHintDataSource(hintDataSource.GetHints());
                    // The handler is attached last, after the initial hints are in, so an update
                    // event cannot be handled before the source is in the list.
                    hintDataSource.Updated += DataSourceUpdated;
                }
            }
        }

        /// <summary>
        /// Generate hints that are visible in hint collection.
        /// </summary>
        private void ProcessGenerateHints()
        {
            // Remove generate and update partial name hints from collection.
            var removedTasks = new List<HintCollectionAction>();
            m_backgroundProcessor.Remove(task =>
            {
                if (HintCollectionActionDeletePredicate(task))
                {
                    removedTasks.Add(task);
                    return true;
                }

                return false;
            });

            // Get current hints and filtered hints.
            var newHints = new List<IHint>();
            foreach (BaseHint hint in m_filteredCollection)
            {
                if (hint.CheckOnPartialName(PartialName, UnquotedPartialName))
                {
                    newHints.Add(hint);
                }
            }

            var currentVisibleHints = new List<IHint>();
            lock (m_visibleHints)
            {
                currentVisibleHints.AddRange(m_visibleHints);
                m_visibleHints.Clear();
                m_visibleHints.AddRange(newHints);
            }
            // The whole old list is reported deleted and the whole new one added, even for hints
            // present in both.
            OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, currentVisibleHints));
            OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, newHints));

            // The removed tasks are covered by this rebuild, so their waiters are released now.
            foreach (var removedTask in removedTasks)
            {
                removedTask.ManualResetEvent?.Set();
            }
        }

        /// <summary>
        /// Process update event.
        /// </summary>
        private void ProcessUpdateEvent(HintCollectionAction task)
        {
            var hintCollectionActionUpdateEvent = task as HintCollectionActionUpdateEvent;
            if (hintCollectionActionUpdateEvent != null)
            {
                lock (m_hintDataSources)
                {
                    IHintDataSource dataSource = hintCollectionActionUpdateEvent.DataSource;
                    // Events from a source removed meanwhile are dropped.
                    if (dataSource == null || !m_hintDataSources.Contains(dataSource))
                    {
                        return;
                    }

                    if (hintCollectionActionUpdateEvent.Arguments.IsRefilterAction())
                    {
                        FilterHintDataSource(dataSource);
                        return;
                    }

                    List<IHint> modifiedFilteredHints = GetFilteredCollection(hintCollectionActionUpdateEvent.Arguments.Hints);
                    List<IHint> visibleHints = new List<IHint>();

                    switch (hintCollectionActionUpdateEvent.Arguments.UpdateType)
                    {
                        case HintCollectionUpdateType.Added:
                            AddFilteredHints(modifiedFilteredHints);
                            UpdateVisibleHintCollection();

                            break;
                        case HintCollectionUpdateType.Deleted:
                            RemoveFilteredHints(modifiedFilteredHints);
                            UpdateVisibleHintCollection();

                            break;
                        case HintCollectionUpdateType.Modified:
                            BitSet visibleHintsIdBitSet = new BitSet();

                            // Modified hints are reported only if they are currently visible.
                            lock (m_visibleHints)
                            {
                                foreach (BaseHint hint in m_visibleHints)
                                {
                                    visibleHintsIdBitSet.SetBit((int)hint.Id);
                                }
                            }

                            foreach (BaseHint filteredHint in modifiedFilteredHints)
                            {
                                if (visibleHintsIdBitSet.GetBit((int)filteredHint.Id))
                                {
                                    visibleHints.Add(filteredHint);
                                }
                            }

                            OnUpdated(new HintCollectionUpdateEventArgs(hintCollectionActionUpdateEvent.Arguments.UpdateType, visibleHints));

                            break;
                        case HintCollectionUpdateType.FilteredChilds:
                            if (modifiedFilteredHints.Count > 0)
                            {
                                ProcessFilteredChilds(hintCollectionActionUpdateEvent.Arguments.UpdateType,
                                                      modifiedFilteredHints);
                            }
                            else
                            {
                                // A FilteredChilds event with no child passing the filter removes
                                // the parent from the list; the first original hint gives the
                                // parent.
                                DeleteParentHint(hintCollectionActionUpdateEvent.Arguments.Hints[0].Parent);
                            }
                            break;
                        case HintCollectionUpdateType.ResetFilteredChilds:
                            if (modifiedFilteredHints.Count > 0)
                            {
                                ProcessFilteredChilds(hintCollectionActionUpdateEvent.Arguments.UpdateType,
                                                      modifiedFilteredHints);
                            }
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Process processing description of database. Current or system database.
        /// </summary>
        private void ProcessChangeDescription()
        {
            lock (m_hintDataSources)
            {
                foreach (HintDataSource hintDataSource in m_hintDataSources)
                {
                    WaitHandle retVal = ChangeDbDescriptionThreadMethod(
                            new ChangeDbDescriptionData(hintDataSource,
                                                        GetDatabaseForDataSource(hintDataSource), null));

                    if (retVal != null)
                    {
                        m_waitHandleHelper.AddWaitHandle(retVal);
                    }
                }
            }
        }

        /// <summary>
        /// Delete and clear event for Parent hint.
        /// </summary>
        private void DeleteParentHint(IHint parentHint)
        {
            OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted,
                                                        new List<IHint>() { parentHint }));
            lock (m_visibleHints)
            {
                m_visibleHints.Remove(parentHint);
            }
        }

        /// <summary>
        /// Process event that belongs to parent context.
        /// </summary>
        private void ProcessFilteredChilds(HintCollectionUpdateType hintCollectionUpdateType, List<IHint> modifiedFilteredHints)
        {
            IHint parent = modifiedFilteredHints[0].Parent;
            bool parentExists;

            lock (m_visibleHints)
            {
                // Child updates are sent only while their parent is visible.
                parentExists = m_visibleHints.Contains(parent);
            }

            if (parentExists)
            {
                OnUpdated(new HintCollectionUpdateEventArgs(hintCollectionUpdateType, modifiedFilteredHints));
            }
        }

        /// <summary>
        /// Get database description for data source.
        /// </summary>
        private DbDescription GetDatabaseForDataSource(IHintDataSource hintDataSource)
        {
            // System sources get the server default description; all others follow the current
            // database, or CurrentDbDescription when no system description exists yet.
            if (m_systemDatabaseDescription != null &&
                (hintDataSource is SystemTypeHintDataSource || hintDataSource is ScriptingSystemHintDataSource))
            {
                return m_systemDatabaseDescription;
            }
            else
            {
                return CurrentDbDescription;
            }
        }

        /// <summary>
        /// Filter data source hints.
        /// </summary>
        private void FilterHintDataSource(IHintDataSource hintDataSource)
        {
            if (m_filteredCollection != null)
            {
                List<IHint> delete = new List<IHint>();
                foreach (BaseHint hint in m_filteredCollection)
                {
                    if (hint.DataSource == hintDataSource)
                    {
                        delete.Add(hint);
                    }
                }

                foreach (IHint hint in delete)
                {
                    m_filteredCollection.Remove(hint);
                }

                // The source's hints are refiltered and appended without the id check used by
                // AddFilteredHints.
                m_filteredCollection.AddRange(GetFilteredCollection(hintDataSource.GetHints()));
            }
            UpdateVisibleHintCollection();
        }

        /// <summary>
        /// Generate update events that will resort collection.
        /// </summary>
        private void GenerateEmptyUpdateEventForResort()
        {
            if (Updated != null)
            {
                var args = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted,
                                                             new List<IHint>())
                {
                    HintCollectionId = m_uniqueId.Id
                };
                Updated(this, args);
            }
        }

        /// <summary>
        /// Update visible hint collection by partial name etc...
        /// </summary>
        private bool UpdateVisibleHintCollection()
        {
            // Retrive new hint collection.
            List<IHint> newVisibleHints = m_autoComplete.HintListProvider.GetList(m_filteredCollection.Count);
            try
            {
                foreach (BaseHint hint in m_filteredCollection)
                {
                    if (hint.CheckOnPartialName(PartialName, UnquotedPartialName))
                    {
                        newVisibleHints.Add(hint);
                    }
                }

                lock (m_visibleHints)
                {
                    // Pooled lists handed to events with FreeListAfterProcess are freed by the
                    // handler; ones no handler took are freed by Dispose below.
                    List<IHint> deletedHints = m_autoComplete.HintListProvider.GetList(-1);
                    List<IHint> addedHints = m_autoComplete.HintListProvider.GetList(-1);
                    DetectAddedDeletedHint(m_visibleHints, newVisibleHints, addedHints, deletedHints);

                    var updatedEventArgsDeleted = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted,
                                                                                    deletedHints)
                    { FreeListAfterProcess = true, SourceHintColection = this };

                    var updatedEventArgsAdded = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added,
                                                                                    addedHints)
                    { FreeListAfterProcess = true, SourceHintColection = this };

                    // Events are raised before m_visibleHints is replaced, while the lock is held,
                    // so a handler calling GetHints waits until the list is updated.
                    bool deletedDispose = !OnUpdated(updatedEventArgsDeleted);
                    bool addedDispose = !OnUpdated(updatedEventArgsAdded);

                    // Copy the result set.
                    m_visibleHints.Clear();
                    m_visibleHints.AddRange(newVisibleHints);

                    bool deletedAdded = deletedHints != null && deletedHints.Count > 0 ||
                                        addedHints != null && addedHints.Count > 0;

                    // Dispose.
                    if (deletedDispose)
                    {
                        updatedEventArgsDeleted.Dispose();
                    }

                    if (addedDispose)
                    {
                        updatedEventArgsAdded.Dispose();
                    }

                    return deletedAdded;
                }
            }
            finally
            {
                // Free retrieved collection.
                m_autoComplete.HintListProvider.FreeList(newVisibleHints);
            }
        }

        /// <summary>
        /// Data for change database.
        /// </summary>
        private class ChangeDbDescriptionData
        {
            /// <summary>
            /// Description for change.
            /// </summary>
            private readonly DbDescription m_dbDescription;

            /// <summary>
            /// Hint source.
            /// </summary>
            private readonly HintDataSource m_hintDataSource;

            /// <summary>
            /// Thread for this data.
            /// </summary>
            private readonly Thread m_thread;

            /// <summary>
            /// Constructor.
            /// </summary>
            internal ChangeDbDescriptionData(HintDataSource hintDataSource, DbDescription dbDescription, Thread thread)
            {
                m_hintDataSource = hintDataSource;
                m_dbDescription = dbDescription;
                m_thread = thread;
            }

            /// <summary>
            /// Gets hint source.
            /// </summary>
            internal HintDataSource HintDataSource
            {
                get
                {
                    return m_hintDataSource;
                }
            }

            /// <summary>
            /// Gets database description.
            /// </summary>
            internal DbDescription DbDescription
            {
                get
                {
                    return m_dbDescription;
                }
            }

            /// <summary>
            /// Thread.
            /// </summary>
            internal Thread Thread
            {
                get
                {
                    return m_thread;
                }
            }
        }

        #endregion

        #endregion
    }
}
