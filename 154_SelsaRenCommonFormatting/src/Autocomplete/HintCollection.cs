/*
 * Keeps the autocomplete hint list for one editor tab in step with the typed partial name, a
 * Filter and a set of hint data sources. Public calls and data source events do not change the
 * lists directly. They queue HintCollectionAction tasks that a background processor runs through
 * ProcessWork, which then sets each task's reset event so callers and the WaitHandleHelper can
 * wait on it. Hints from data sources that pass Filter go into m_filteredCollection. Those that
 * also match the partial name go into m_visibleHints, and every change is reported through Updated
 * as Deleted and Added lists. A separate thread started by StartLoadCurrentDatabase loads the
 * server and database data sources, then reacts to database context changes recorded by
 * TryChangeCurrentDatabaseName.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.MsSQL.Metadata.Containers;
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete;

public sealed class HintCollection :  IDisposable
{
    /// <summary>
    /// Invoked from the VariablesHintDataSource setter only when a different instance is assigned,
    /// including a change to or from null.
    /// </summary>
    internal delegate void VariableHintDataSourceChanged();

    /// <summary>
    /// Bounds UpdateHintsAndWait: the remaining time until this moment is its wait timeout, and a
    /// deadline already passed gives a zero wait.
    /// </summary>
    private readonly DateTime m_deadlineDateTime;

    /// <summary>
    /// Tried in list order by CheckHint, UncheckHint and InsertHintText. AddHintProcessor puts new
    /// processors at the front, so the default processor from the constructor is the last one
    /// asked.
    /// </summary>
    private readonly LinkedList<IHintProcessor> m_hintProcessors;

    /// <summary>
    /// Runs every queued HintCollectionAction through ProcessWork; the filtered and visible lists
    /// are changed only from these tasks.
    /// </summary>
    private readonly BackgroundProcessorOnDelegate<HintCollectionAction> m_backgroundProcessor = new BackgroundProcessorOnDelegate<HintCollectionAction>();

    /// <summary>
    /// Database names recorded by TryChangeCurrentDatabaseName; the loader thread takes only the
    /// last entry and clears the rest.
    /// </summary>
    private readonly List<string> m_contextChangeDatabases = new List<string>();

    /// <summary>
    /// Set when m_contextChangeDatabases has entries; the loader thread blocks on it between
    /// context changes.
    /// </summary>
    private readonly ManualResetEvent m_contextChangeDatabasesExistsEvent = new ManualResetEvent(false);

    /// <summary>
    /// Hints from all registered sources that pass Filter or are manually added, before matching
    /// against the partial name.
    /// </summary>
    private readonly List<IHint> m_filteredCollection = new List<IHint>();

    /// <summary>
    /// Registered data sources. The same lock is held while a source is added or removed and while
    /// its update events are processed.
    /// </summary>
    private readonly List<IHintDataSource> m_hintDataSources = new List<IHintDataSource>();

    /// <summary>
    /// Reset while the loader thread resolves a database and set once it is idle or has failed. It
    /// is registered with m_waitHandleHelper, so waits through WaitFor include the database load.
    /// </summary>
    private readonly ManualResetEvent m_loadedCurrentDatabaseEvent = new ManualResetEvent(false);

    /// <summary>
    /// Serializes Dispose against TryChangeCurrentDatabaseName so no name is recorded once disposal
    /// has begun.
    /// </summary>
    private readonly object m_lockThis = new object();

    /// <summary>
    /// Threads keyed by ManagedThreadId that Dispose aborts if still alive;
    /// ChangeDbDescriptionThreadMethod removes the entry of the thread it was given.
    /// </summary>
    private readonly Dictionary<int, Thread> m_managedThreads = new Dictionary<int, Thread>();

    private readonly UniqueId m_uniqueId = new UniqueId();

    /// <summary>
    /// Hints currently shown. Every read and write takes a lock on the list, because GetHints and
    /// GetHintsReadonly copy it from the caller's thread while the worker replaces it.
    /// </summary>
    private readonly List<IHint> m_visibleHints = new List<IHint>();

    /// <summary>
    /// Collects the wait handles of queued tasks and database loads. Its start and finish events
    /// queue the StartLoadingAction and StopLoadingAction tasks.
    /// </summary>
    private readonly WaitHandleHelper m_waitHandleHelper = new WaitHandleHelper();

    private AliasHintDataSource m_aliasHints;

    private string m_currentConnectionString;

    private bool m_disposed;

    private Thread m_loadCurrentDatabaseThread;

    /// <summary>
    /// Server-level description given to SystemTypeHintDataSource and ScriptingSystemHintDataSource
    /// sources once LoadCurrentDatabase has loaded it; other sources get CurrentDbDescription.
    /// </summary>
    private DbDescription m_systemDatabaseDescription;

    /// <summary>
    /// Appended after PartialText by PartialAndUnderlyingText only when the autocomplete options
    /// enable ReplaceUnderlyingText.
    /// </summary>
    private string m_underlyingText;

    private VariableHintDataSourceChanged m_variableHintDataSourceChanged;

    private VariableHintDataSource m_variablesHintDataSource;

    private string m_partialName = string.Empty;

    internal Filter Filter { get; } = new Filter();

    /// <summary>
    /// Holds one bit per HintType, indexed by the enum value cast to int.
    /// </summary>
    internal BitSet AllowedHintTypesBitSet { get; private set; } = new BitSet();

    public ParserContextAnalyzer.ParserContext ActiveContext
    {
        get;
        set;
    }

    internal AliasHintDataSource AliasHints
    {
        get => m_aliasHints;
        // Replacing the source queues removal of the old one before adding the new one. Both steps
        // run later on the background processor, not inside this setter.
        set
        {
            if(m_aliasHints != null)
            {
                RemoveDataSource(m_aliasHints);
            }

            m_aliasHints = value;

            if(m_aliasHints != null)
            {
                AddDataSource(m_aliasHints);
            }
        }
    }

    public Autocomplete Autocomplete { get; }

    internal bool CanInsertSnippet => Autocomplete != null && Autocomplete.InsertSnippet != null;

    public string CurrentDatabaseName => CurrentDbDescription.Name;

    internal DbDescription CurrentDbDescription { get; private set; }

    internal ObjectName CurrentObjectName { get; set; }

    public EventHandler FinishLoadingEvent { get; set; }

    public char FollowingCharacter
    {
        // Write-only. The stored character is compared in PartialText, which appends it when it
        // closes an opening quote.
        set => PartialNameFollowingChar = value;
    }

    public Location HintLocation { get; set; }

    public bool HintsFullyLoaded { get; private set; }

    public long Id => m_uniqueId.Id;

    internal string PartialAndUnderlyingText => PartialText + GetUnderlyingText();

    public string PartialName
    {
        get => m_partialName;
        // Acts only on a real change. The unquoted form is recomputed at once, while the visible
        // list is rebuilt later by the queued UpdatePartialName task.
        private set
        {
            if(m_partialName != value)
            {
                m_partialName = value;
                UnquotedPartialName = UnquotePartialName(m_partialName);
                AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.UpdatePartialName));
            }
        }
    }

    internal string UnquotedPartialName { get; private set; } = string.Empty;

    private char PartialNameFollowingChar { get; set; }

    internal string PartialText
    {
        get
        {
            // The following character is appended only when the name opens with a quote and that
            // character is the matching closer. For example, "[Ord" followed by ']' gives "[Ord]",
            // while "[Ord" followed by 'x', or "Ord" followed by ']', stays unchanged.
            return !IsStartOfTextQuoted(PartialName, out char quoteCharacter) || PartialNameFollowingChar != quoteCharacter
                ? PartialName
                : PartialName + PartialNameFollowingChar.ToString();
        }
    }

    public bool ShowCheckBoxes => ShowCheckBoxForColumn || ShowCheckBoxForParameters;

    public bool ShowCheckBoxForColumn
    {
        get;
        internal set;
    }

    public bool ShowCheckBoxForParameters
    {
        get;
        internal set;
    }

    public EventHandler StartLoadingEvent { get; set; }

    public object TabKey { get; }

    internal VariableHintDataSource VariablesHintDataSource
    {
        get => m_variablesHintDataSource;
        set
        {
            // Compared before the assignment so the change handler runs only when another instance
            // is set.
            bool refillVariableHints = m_variablesHintDataSource != value;

            m_variablesHintDataSource = value;

            if(refillVariableHints)
            {
                m_variableHintDataSourceChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// The default processor becomes the fallback. ProcessWork is hooked up before the processor is
    /// initialized. The current-database event starts unset and is registered with the wait helper,
    /// so waits through it stay pending until the loader thread or DoNotLoadCurrentDatabase sets
    /// it.
    /// </summary>
    internal HintCollection(Autocomplete autoComplete, object tabKey, DateTime deadlineDateTime)
    {
        m_deadlineDateTime = deadlineDateTime;
        Autocomplete = autoComplete;
        TabKey = tabKey;

        m_hintProcessors = new LinkedList<IHintProcessor>(new IHintProcessor[]
        { new Types.HintProcessor.DefaultHintProcessor(this) });

        m_backgroundProcessor.ProcessWorkHandler = ProcessWork;
        m_backgroundProcessor.Initialize("Hint collection");

        m_waitHandleHelper.StartProcessWaitEvent += StartLoadingHandler;
        m_waitHandleHelper.FinishProcessWaitEvent += FinishLoadingHandler;

        m_waitHandleHelper.AddWaitHandle(m_loadedCurrentDatabaseEvent);
    }

    /// <summary>
    /// Under m_lockThis it aborts the loader thread, detaches and disposes every data source, and
    /// disposes the wait helper and the background processor. It then aborts the managed threads
    /// and disposes the alias source. The update handler is detached before each source is
    /// disposed, so that source queues no further update tasks. The first call does this work; the
    /// context-change event is closed and m_disposed set on each call.
    /// </summary>
    public void Dispose()
    {
        lock(m_lockThis)
        {
            if(m_disposed == false)
            {
                if(m_loadCurrentDatabaseThread != null)
                {
                    if(m_loadCurrentDatabaseThread.IsAlive)
                    {
                        m_loadCurrentDatabaseThread.Abort();
                    }

                    m_loadCurrentDatabaseThread = null;
                }

                lock(m_hintDataSources)
                {
                    foreach(HintDataSource dataSource in m_hintDataSources)
                    {
                        dataSource.Updated -= DataSourceUpdated;
                        (dataSource as IDisposable)?.Dispose();
                    }

                    m_hintDataSources.Clear();
                }

                m_waitHandleHelper.Dispose();
                m_backgroundProcessor?.Dispose();
                m_loadCurrentDatabaseThread?.Abort();
                m_loadedCurrentDatabaseEvent.Close();

                lock(m_managedThreads)
                {
                    foreach(KeyValuePair<int, Thread> thread in m_managedThreads)
                    {
                        if(thread.Value.IsAlive)
                        {
                            thread.Value.Abort();
                        }
                    }

                    m_managedThreads.Clear();
                }

                m_aliasHints?.Dispose();

                GC.SuppressFinalize(this);
            }

            m_contextChangeDatabasesExistsEvent.Close();

            m_disposed = true;
        }
    }

    public void AddTypedCharacter(char character)
    {
        // Each typed character goes through the PartialName setter, which queues a rebuild of the
        // visible list.
        PartialName += character.ToString();
    }

    /// <summary>
    /// Null gives false. Otherwise the first processor in order that accepts the hint ends the
    /// search with true.
    /// </summary>
    public bool CheckHint(IHint hint)
    {
        if(hint == null)
        {
            return false;
        }

        foreach(IHintProcessor hintProcessor in m_hintProcessors)
        {
            if(hintProcessor.CheckHint(hint))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false on an empty name. Otherwise it drops the last character, which queues a
    /// rebuild through the setter.
    /// </summary>
    public bool DeleteTypedCharacter()
    {
        if(PartialName.Length == 0)
        {
            return false;
        }

        PartialName = PartialName.Remove(PartialName.Length - 1);
        return true;
    }

    public IList<IHint> GetHints()
    {
        // A copy is returned under the lock, so the caller can enumerate it while the worker
        // replaces the list's contents.
        lock(m_visibleHints)
        {
            return new List<IHint>(m_visibleHints);
        }
    }

    /// <summary>
    /// The wrapper is built over a copy, so later changes made by the worker do not show through
    /// it.
    /// </summary>
    public ReadOnlyCollection<IHint> GetHintsReadonly()
    {
        lock(m_visibleHints)
        {
            return new List<IHint>(m_visibleHints).AsReadOnly();
        }
    }

    public event EventHandler<HintCollectionUpdateEventArgs> Updated;

    /// <summary>
    /// Processors are asked in order until one handles the hint. The result tells the caller
    /// whether to suppress the typed key: Processed stops with false, ProcessedAndSuppressKey stops
    /// with true, and a hint no processor handles gives false.
    /// </summary>
    public bool InsertHintText(IHint hint, char typedCharacter)
    {
        if(hint == null)
        {
            return false;
        }

        foreach (IHintProcessor hintProcessor in m_hintProcessors)
        {
            ProcessHintResult processHintResult = hintProcessor.ProcessHint(hint, typedCharacter);
            switch (processHintResult)
            {
                case ProcessHintResult.NotProcessed:
                    continue;
                case ProcessHintResult.Processed:
                    return false;
                case ProcessHintResult.ProcessedAndSuppressKey:
                    return true;
            }
        }

        return false;
    }

    public void PauseUpdateHints()
    {
        m_backgroundProcessor.Pause();
    }

    public void ResumeUpdateHints()
    {
        m_backgroundProcessor.Resume();
    }

    /// <summary>
    /// Only records the name and signals the loader thread, which resolves it later. Returns false
    /// only after disposal. A null name is ignored but still returns true.
    /// </summary>
    public bool TryChangeCurrentDatabaseName(string databaseName)
    {
        lock(m_lockThis)
        {
            if(m_disposed)
            {
                return false;
            }

            if(databaseName != null)
            {
                lock(m_contextChangeDatabases)
                {
                    m_contextChangeDatabases.Add(databaseName);
                    m_contextChangeDatabasesExistsEvent.Set();
                }
            }

        }

        return true;
    }

    public bool UncheckHint(IHint hint)
    {
        if(hint != null)
        {
            foreach(IHintProcessor hintProcessor in m_hintProcessors)
            {
                if(hintProcessor.UnCheckHint(hint))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Queues a full rebuild and returns at once.
    /// </summary>
    public void UpdateHints()
    {
        AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.GenerateHints));
    }

    /// <summary>
    /// Waits for the rebuild no longer than the deadline. A later GenerateHints task that removes
    /// this one from the queue also sets its event, so the wait still ends.
    /// </summary>
    public void UpdateHintsAndWait()
    {
        TimeSpan waitTimeout = m_deadlineDateTime - DateTime.Now;
        if(waitTimeout < TimeSpan.Zero)
        {
            waitTimeout = TimeSpan.Zero;
        }

        ManualResetEvent manualResetEvent = new ManualResetEvent(false);

        AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.GenerateHints, manualResetEvent));
        manualResetEvent.WaitOne(waitTimeout, false);
    }

    /// <summary>
    /// The text between HintLocation and the cursor becomes the partial name. A missing
    /// HintLocation, or a cursor at or before it, clears the name and returns false.
    /// </summary>
    public bool UpdateTypedCharacters(Location cursorLocation)
    {
        if(HintLocation == null || cursorLocation <= HintLocation)
        {
            PartialName = string.Empty;
            return false;
        }

        PartialName = Autocomplete.GetTextRange(TabKey, HintLocation, cursorLocation);
        return true;
    }

    internal void AddCustomWaitHandle(WaitHandle handle)
    {
        m_waitHandleHelper.AddWaitHandle(handle);
    }

    internal void AddDataSource(IHintDataSource hintDataSource)
    {
        AddTaskForBackgroundProcess(new HintCollectionActionDataSource(HintCollectionActionType.AddDataSource, hintDataSource));
    }

    /// <summary>
    /// Added at the front, so the newest processor takes precedence over all earlier ones.
    /// </summary>
    internal void AddHintProcessor(IHintProcessor hintProcessor)
    {
        m_hintProcessors.AddFirst(hintProcessor);
    }

    internal void AddLoadedSubHintType(IEnumerable<HintType> hintTypes)
    {
        foreach(HintType hintType in hintTypes)
        {
            AddLoadedSubHintType(hintType);
        }
    }

    internal void AddLoadedSubHintType(HintType hintType)
    {
        AllowedHintTypesBitSet.SetBit((int)hintType);
    }

    internal void ClearLoadedSubHintType()
    {
        // A new BitSet replaces the old one instead of clearing it.
        AllowedHintTypesBitSet = new BitSet();
    }

    internal void DeleteTextRange(Location beginLocation, Location endLocation)
    {
        if(Autocomplete != null)
        {
            Autocomplete.DeleteTextRange?.Invoke(TabKey, beginLocation, endLocation);
        }
    }

    /// <summary>
    /// For collections that skip the database load: sets the load event so waits are not held up,
    /// and reports the hints as fully loaded.
    /// </summary>
    internal void DoNotLoadCurrentDatabase()
    {
        m_loadedCurrentDatabaseEvent.Set();
        HintsFullyLoaded = true;
    }

    internal string GetUnderlyingText()
    {
        if(Autocomplete != null && Autocomplete.Options.ReplaceUnderlyingText)
        {
            return m_underlyingText ?? string.Empty;
        }

        return string.Empty;
    }

    internal void InsertSnippet(Location location, string snippetText)
    {
        if(Autocomplete != null)
        {
            Autocomplete.InsertSnippet?.Invoke(TabKey, location, snippetText);
        }
    }

    internal void InsertTextRange(Location location, string text)
    {
        if(Autocomplete != null)
        {
            Autocomplete.InsertTextRange?.Invoke(TabKey, location, text);
        }
    }


    /// <summary>
    /// Raised only with subscribers and a non-empty hint list, after stamping this collection's id.
    /// A false result tells the caller that no handler received the args, so callers such as
    /// AddHintDataSource dispose them to return pooled lists.
    /// </summary>
    internal bool OnUpdated(HintCollectionUpdateEventArgs args)
    {
        if(Updated != null && args != null && args.Hints.Count > 0)
        {
            args.HintCollectionId = m_uniqueId.Id;
            Updated.Invoke(this, args);
            return true;
        }

        return false;
    }

    internal void RemoveDataSource(IHintDataSource hintDataSource)
    {
        AddTaskForBackgroundProcess(new HintCollectionActionDataSource(HintCollectionActionType.RemoveDataSource, hintDataSource));
    }

    internal void RemoveLoadedSubHintType(HintType hintType)
    {
        AllowedHintTypesBitSet.ResetBit((int)hintType);
    }

    internal void SetCurrentConnectionString(string value)
    {
        m_currentConnectionString = value;
    }

    internal void SetCursor(Location location)
    {
        if(Autocomplete != null)
        {
            Autocomplete.SetCursor?.Invoke(TabKey, location);
        }
    }

    internal void SetPartialNameText(string name, char followingCharacter)
    {
        PartialName = name;
        PartialNameFollowingChar = followingCharacter;
    }

    internal void SetUnderlyingText(string value)
    {
        m_underlyingText = value;
    }

    internal void SetVariableHintDataSourceChanged(VariableHintDataSourceChanged value)
    {
        m_variableHintDataSourceChanged = value;
    }

    internal void StartLoadCurrentDatabase()
    {
        // Reset before the thread starts, so waits already count the load as pending while the
        // thread is being created.
        m_loadedCurrentDatabaseEvent.Reset();
        m_loadCurrentDatabaseThread = new Thread(LoadCurrentDatabase)
                                      {
                                          Name = "Load current database name description"
                                      };
        m_loadCurrentDatabaseThread.Start();
    }

    /// <summary>
    /// Blocks for at most the given time. LoadCurrentDatabase passes TimeSpan.Zero, which only
    /// queues the refilter.
    /// </summary>
    internal void UpdateFilter(TimeSpan time)
    {
        ManualResetEvent manualResetEvent = new ManualResetEvent(false);

        AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.UpdateFilter, manualResetEvent));
        manualResetEvent.WaitOne(time, false);
    }

    internal bool WaitFor(TimeSpan timeout)
    {
        return m_waitHandleHelper.WaitAll(timeout);
    }

    /// <summary>
    /// Appends only hints whose Id is not already in the filtered collection, using a BitSet of the
    /// present ids. For example, with ids {3, 7} present and input {7, 9}, only 9 is added.
    /// </summary>
    private void AddFilteredHints(IEnumerable<IHint> hints)
    {
        if(m_filteredCollection != null && hints != null)
        {
            BitSet listBitSet = new BitSet();

            foreach(IHint hint in m_filteredCollection)
            {
                listBitSet.SetBit(hint.Id);
            }

            foreach(IHint hint in hints)
            {
                if(listBitSet.GetBit(hint.Id) == false)
                {
                    m_filteredCollection.Add(hint);
                }
            }
        }
    }

    /// <summary>
    /// Filters a newly registered source's hints into a pooled list, presized to the count when the
    /// input is a List and -1 otherwise. It merges them into the filtered collection, keeps those
    /// matching the partial name, appends them to the visible list and raises Added. The args free
    /// the pooled list after processing, or at once here when no event was raised.
    /// </summary>
    private void AddHintDataSource(IEnumerable<IHint> hintDataSource)
    {
        if(hintDataSource != null)
        {
            int capacity = -1;
            if(hintDataSource is List<IHint> list)
            {
                capacity = list.Count;
            }

            List<IHint> filteredCollection = Autocomplete.HintListProvider.GetList(capacity);
            GetFilteredCollection(hintDataSource, filteredCollection);
            AddFilteredHints(filteredCollection);

            // CheckOnPartialName returns true for hints to drop, so only matching hints remain for
            // the visible list.
            filteredCollection.RemoveAll(CheckOnPartialName);

            lock(m_visibleHints)
            {
                m_visibleHints.AddRange(filteredCollection);
            }

            HintCollectionUpdateEventArgs args = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, filteredCollection)
                                                 {
                                                     FreeListAfterProcess = true,
                                                     SourceHintColection = this
                                                 };

            if(OnUpdated(args) == false)
            {
                args.Dispose();
            }
        }
    }

    /// <summary>
    /// Tasks are dropped after disposal. Every task except the start and stop loading actions gets
    /// a reset event, its own or a new one, registered with the wait helper, so it counts as
    /// pending until ProcessWork sets it. The loading actions are excluded because they are queued
    /// by the helper's own start and finish events.
    /// </summary>
    private void AddTaskForBackgroundProcess(HintCollectionAction task)
    {
        if(m_disposed)
        {
            return;
        }

        if(task != null)
        {
            if(task.ActionType != HintCollectionActionType.StartLoadingAction &&
               task.ActionType != HintCollectionActionType.StopLoadingAction)
            {
                if(task.ManualResetEvent == null)
                {
                    task.ManualResetEvent = new ManualResetEvent(false);
                }

                task.ManualResetEvent.Reset();
                m_waitHandleHelper.AddWaitHandle(task.ManualResetEvent);
            }

            m_backgroundProcessor.AddTask(task);
        }
    }


    /// <summary>
    /// Passes the description to the source and returns the handle the source gives back, or null.
    /// When the data carries a thread, its entry is removed from m_managedThreads.
    /// ProcessChangeDescription calls it inline with no thread.
    /// </summary>
    private WaitHandle ChangeDbDescriptionThreadMethod(object inData)
    {
        if(inData is not ChangeDbDescriptionData data)
        {
            return null;
        }

        HintDataSource hintDataSource = data.HintDataSource;

        WaitHandle resultEvent = null;
        if(hintDataSource != null)
        {
            resultEvent = hintDataSource.ChangeDbDescription(data.DbDescription);
        }

        if(data.Thread != null)
        {
            lock(m_managedThreads)
            {
                m_managedThreads.Remove(data.Thread.ManagedThreadId);
            }
        }

        return resultEvent;
    }

    private bool CheckOnPartialName(IHint hint)
    {
        // True means drop the hint. A hint that is not a BaseHint makes the null-conditional call
        // yield null, which ?? turns into true; a matching BaseHint gives false.
        return !(hint as BaseHint)?.CheckOnPartialName(PartialName, UnquotedPartialName) ?? true;
    }

    /// <summary>
    /// Turns a source's Updated event into a background task. If queuing throws, the action is
    /// disposed in finally; once queued, the local is cleared so the queued action is not disposed
    /// here.
    /// </summary>
    private void DataSourceUpdated(object sender, HintCollectionUpdateEventArgs args)
    {
        HintCollectionActionUpdateEvent action = null;

        try
        {
            action = new HintCollectionActionUpdateEvent(sender, args);
            AddTaskForBackgroundProcess(action);
            action = null;
        }
        finally
        {
            action?.Dispose();
        }
    }

    private void DeleteParentHint(IHint parentHint)
    {
        // Subscribers learn of the removal before the parent leaves the visible list.
        OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, new List<IHint> { parentHint }));

        lock(m_visibleHints)
        {
            m_visibleHints.Remove(parentHint);
        }
    }

    /// <summary>
    /// Builds a BitSet of ids for each list. Added collects new hints whose id is not in the old
    /// set, and deleted collects old hints whose id is not in the new set. For example, old {1, 2,
    /// 3} and new {2, 3, 4} give added {4} and deleted {1}.
    /// </summary>
    private static void DetectAddedDeletedHint(IEnumerable<IHint> visibleHints, IEnumerable<IHint> newVisibleHints, List<IHint> addedHints, List<IHint> deletedHints)
    {
        BitSet visibleHintBitSet = new BitSet();

        foreach(BaseHint visibleHint in visibleHints)
        {
            visibleHintBitSet.SetBit(visibleHint.Id);
        }

        BitSet newVisibleHintBitSet = new BitSet();

        foreach(BaseHint newVisibleHint in newVisibleHints)
        {
            if(visibleHintBitSet.GetBit(newVisibleHint.Id) == false)
            {
                addedHints.Add(newVisibleHint);
            }

            newVisibleHintBitSet.SetBit(newVisibleHint.Id);
        }

        foreach(BaseHint visibleHint in visibleHints)
        {
            if(newVisibleHintBitSet.GetBit(visibleHint.Id) == false)
            {
                deletedHints.Add(visibleHint);
            }
        }
    }

    /// <summary>
    /// Drops every filtered hint belonging to the source, re-adds its current hints that pass
    /// Filter and rebuilds the visible list. The re-added hints go in with AddRange, not through
    /// the id check in AddFilteredHints.
    /// </summary>
    private void FilterHintDataSource(IHintDataSource hintDataSource)
    {
        if(m_filteredCollection != null)
        {
            List<IHint> hintToDelete = new List<IHint>();

            foreach(BaseHint baseHint in m_filteredCollection)
            {
                if(baseHint.DataSource == hintDataSource)
                {
                    hintToDelete.Add(baseHint);
                }
            }

            foreach(IHint hint in hintToDelete)
            {
                m_filteredCollection.Remove(hint);
            }

            m_filteredCollection.AddRange(GetFilteredCollection(hintDataSource.GetHints()));
        }

        UpdateVisibleHintCollection();
    }

    private void FinishLoadingHandler(object sender, EventArgs eventArgs)
    {
        AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.StopLoadingAction));
    }

    /// <summary>
    /// Sends a Deleted event with an empty list directly, bypassing OnUpdated, which skips empty
    /// lists. Subscribers are notified when the partial name changed but the visible set did not.
    /// </summary>
    private void GenerateEmptyUpdateEventForResort()
    {
        if(Updated != null)
        {
            HintCollectionUpdateEventArgs args = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, new List<IHint>())
                                                 {
                                                     HintCollectionId = m_uniqueId.Id
                                                 };
            Updated.Invoke(this, args);
        }
    }

    /// <summary>
    /// System sources get the server-level description once it is loaded; every other source, or
    /// any source before that, gets CurrentDbDescription.
    /// </summary>
    private DbDescription GetDatabaseForDataSource(IHintDataSource hintDataSource)
    {
        if(m_systemDatabaseDescription != null)
        {
            if(hintDataSource is SystemTypeHintDataSource or ScriptingSystemHintDataSource)
            {
                return m_systemDatabaseDescription;
            }
        }

        return CurrentDbDescription;
    }

    /// <summary>
    /// A hint is kept if Filter accepts it or it was added manually. Results go into the supplied
    /// list, or a new one when none is given.
    /// </summary>
    private List<IHint> GetFilteredCollection(IEnumerable<IHint> hints, List<IHint> result = null)
    {
        result ??= new List<IHint>();

        foreach (IHint hint in hints)
        {
            if(Filter.IsFiltered(hint) || hint.IsManuallyAdded)
            {
                result.Add(hint);
            }
        }

        return result;
    }

    /// <summary>
    /// Selects queued tasks that a full rebuild makes redundant, for ProcessGenerateHints to
    /// remove.
    /// </summary>
    private static bool HintCollectionActionDeletePredicate(HintCollectionAction action)
    {
        return action.ActionType == HintCollectionActionType.UpdatePartialName ||
               action.ActionType == HintCollectionActionType.GenerateHints;
    }

    /// <summary>
    /// Counts consecutive quote characters at the end. An odd count means the last one closes the
    /// name, while an even count is escaped pairs. For example, "[a]" gives 1 and true, and "[a]]"
    /// gives 2 and false.
    /// </summary>
    private static bool IsEndOfTextQuoted(string text, char quoteCharacter)
    {
        int count = 0;
        for(int index = text.Length - 1; index >= 0; index--)
        {
            if(text[index] != quoteCharacter)
            {
                break;
            }

            count++;
        }

        return count % 2 == 1;
    }

    /// <summary>
    /// '[' pairs with ']' and '"' with itself. An empty string or any other first character gives
    /// false and '\0'.
    /// </summary>
    private static bool IsStartOfTextQuoted(string text, out char quoteCharacter)
    {
        if(text.Length == 0 || (text[0] != '[' && text[0] != '"'))
        {
            quoteCharacter = '\0';
            return false;
        }

        quoteCharacter = text[0] == '[' ? ']' : '"';
        return true;
    }

    /// <summary>
    /// Runs on its own thread. It registers the server-level sources, loads the server description
    /// and, when CurrentObjectName is set, loads object lists for the databases its name parts
    /// refer to. It then loops until disposal, applying the most recent context change each time
    /// m_contextChangeDatabasesExistsEvent is signaled.
    /// </summary>
    private void LoadCurrentDatabase()
    {
        try
        {
            if(m_currentConnectionString == null)
            {
                // Placeholder description until GetDatabaseDescription below replaces it.
                CurrentDbDescription = new DbDescription
                                       {
                                           IsCaseInsensitive = true
                                       };
            }

            m_loadedCurrentDatabaseEvent.Reset();
            // Re-registered because the helper may have dropped it after an earlier wait
            // completed.
            m_waitHandleHelper.AddWaitHandle(m_loadedCurrentDatabaseEvent);
            List<string> loadedDatabaseNames = new List<string>();

            DatabaseConnectionManager.ServerConnectionData serverConnectionData =
                Autocomplete.DatabaseConnectionManager.GetServerConnectionData(m_currentConnectionString);

            AddDataSource(serverConnectionData.DatabasesHintDataSource);
            AddDataSource(serverConnectionData.ServerObjectsHintDataSource);

            CurrentDbDescription = Autocomplete.DatabaseConnectionManager.GetDatabaseDescription(m_currentConnectionString, string.Empty);
            // The description for an empty database name serves as the server-level description
            // for system sources.
            m_systemDatabaseDescription = CurrentDbDescription;

            if(CurrentObjectName != null)
            {
                FormattingLogger.Instance.Info("Current object name: {0}", CurrentObjectName);
                List<string> objectNameParts = ObjectNameHelper.SplitByNames(CurrentObjectName);

                //if last character is '.', ignore it
                if(objectNameParts.Count > 0 && string.IsNullOrEmpty(objectNameParts[objectNameParts.Count - 1]))
                {
                    objectNameParts.RemoveAt(objectNameParts.Count - 1);
                }

                //First part is database name
                List<string> databaseToLoadList = new List<string>();

                // A one-part-or-more name whose first part equals a database name on the server
                // selects that database.
                if(objectNameParts.Count > 0)
                {
                    foreach(DbDescription description in serverConnectionData.DatabasesHintDataSource.Databases)
                    {
                        if(string.Equals(objectNameParts[0], description.Name, StringComparison.OrdinalIgnoreCase) &&
                            databaseToLoadList.Contains(objectNameParts[0]) == false)
                        {
                            FormattingLogger.Instance.Info("Added database {0} for loading", CurrentObjectName);
                            databaseToLoadList.Add(objectNameParts[0]);
                        }
                    }
                }

                FormattingLogger.Instance.Info("Server name: {0}", CurrentDbDescription.ServerName);
                //First part is server name (can be omitted)
                if(objectNameParts.Count > 1 && string.Equals(objectNameParts[0], CurrentDbDescription.ServerName, StringComparison.OrdinalIgnoreCase))
                {
                    foreach(DbDescription description in serverConnectionData.DatabasesHintDataSource.Databases)
                    {
                        if(string.Equals(objectNameParts[1], description.Name, StringComparison.OrdinalIgnoreCase) &&
                            databaseToLoadList.Contains(objectNameParts[1]) == false)
                        {
                            FormattingLogger.Instance.Info("Added database {0} for loading", objectNameParts[1]);
                            databaseToLoadList.Add(objectNameParts[1]);
                        }
                    }
                }

                /*
                 * Example: (LOCAL).AdventureWorks2014.dbo.Product -- the users wants to get the Product table in the AdventureWorks2014 on the remote server.
                 * To make it work, we need to replace (LOCAL) with COMPUTERNAME to CurrentDbDescription.ServerName.Contains(serverName) work.
                 */
                string serverName = string.Empty;
                if(objectNameParts.Count > 0)
                {
                    serverName = objectNameParts[0];
                    if(objectNameParts[0].Equals("(LOCAL)") && CurrentObjectName.IsLinkedServer)
                    {
                        serverName = Environment.GetEnvironmentVariable("COMPUTERNAME");
                    }
                }

                // For linked-server names, the first part only has to be contained in the server
                // name.
                if(objectNameParts.Count > 1 && CurrentObjectName.IsLinkedServer && CurrentDbDescription.ServerName.Contains(serverName))
                {
                    foreach(DbDescription description in serverConnectionData.DatabasesHintDataSource.Databases)
                    {
                        if(string.Equals(objectNameParts[1], description.Name, StringComparison.OrdinalIgnoreCase) &&
                            databaseToLoadList.Contains(objectNameParts[1]) == false)
                        {
                            FormattingLogger.Instance.Info("Added database {0} for loading", objectNameParts[1]);
                            databaseToLoadList.Add(objectNameParts[1]);
                        }
                    }
                }

                //Try to load database ojbects for this databases;
                foreach(string databaseName in databaseToLoadList)
                {
                    //only objects
                    DatabaseConnectionManager.DatabaseConnectionData databaseConnectionData =
                        Autocomplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_currentConnectionString, databaseName,
                            DatabaseConnectionManager.LoadingTypes.ObjectList, 0);

                    m_waitHandleHelper.AddWaitHandle(databaseConnectionData.ObjectListLoadWaitEvent);

                    AddDataSource(databaseConnectionData.ScriptingHintDataSource);

                    if(databaseConnectionData.ScriptingSystemHintDataSource != null)
                    {
                        AddDataSource(databaseConnectionData.ScriptingSystemHintDataSource);
                    }
                }

                // Remembered so later context changes resolve to the last of these databases
                // instead of the requested name.
                loadedDatabaseNames.AddRange(databaseToLoadList);
            }

            string currentDatabaseName = null;
            ScriptingHintDataSource currentDatabaseDataSource = null;

            // With no context change pending yet, the load is reported finished, so waiters are
            // not blocked before the first change.
            if(!m_contextChangeDatabasesExistsEvent.WaitOne(0, false))
            {
                m_loadedCurrentDatabaseEvent.Set();
            }

            while(m_disposed == false)
            {
                // Blocks until a name is recorded, then counts as loading again until this round
                // ends.
                m_contextChangeDatabasesExistsEvent.WaitOne();
                m_loadedCurrentDatabaseEvent.Reset();

                string databaseName;
                lock(m_contextChangeDatabases)
                {
                    if(m_contextChangeDatabases.Count > 0)
                    {
                        // Only the most recent name is used and earlier ones are discarded; for
                        // example, "A" then "B" resolves to "B".
                        databaseName = m_contextChangeDatabases[m_contextChangeDatabases.Count - 1];
                        m_contextChangeDatabases.Clear();
                    }
                    else
                    {
                        // No names left: the exists event is reset and loading reported finished
                        // before waiting again.
                        m_contextChangeDatabasesExistsEvent.Reset();
                        m_loadedCurrentDatabaseEvent.Set();
                        continue;
                    }
                }

                if(loadedDatabaseNames.Count > 0)
                {
                    // Databases loaded from CurrentObjectName override the requested context name.
                    databaseName = loadedDatabaseNames[loadedDatabaseNames.Count - 1];
                }

                FormattingLogger.Instance.Info("Get description for database \"{0}\"", databaseName);
                CurrentDbDescription = Autocomplete.DatabaseConnectionManager.GetDatabaseDescription(m_currentConnectionString, databaseName);

                // An empty name means the database could not be resolved, so the server-level
                // description is used instead.
                if(CurrentDbDescription.Name == string.Empty)
                {
                    CurrentDbDescription = Autocomplete.DatabaseConnectionManager.GetDatabaseDescription(m_currentConnectionString, string.Empty);
                }

                // Nothing changes when the resolved database is already the current one.
                if(currentDatabaseName == CurrentDbDescription.Name)
                {
                    FormattingLogger.Instance.Info("Database \"{0}\" is current database", databaseName);
                    continue;
                }

                currentDatabaseName = CurrentDbDescription.Name;
                // Empty server, database and schema parts in the filter take the current names and
                // "dbo". The refilter is queued without waiting, followed by a task that hands
                // every source the new description.
                Filter.ReplaceEmptyNames(CurrentDbDescription.ServerName, CurrentDbDescription.Name, "dbo");
                UpdateFilter(TimeSpan.Zero);
                FormattingLogger.Instance.Info("Update filter task added");
                AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.ChangeDbDescription));

                // The sources added for CurrentObjectName already cover this database, so no
                // separate source is added.
                if(loadedDatabaseNames.Contains(currentDatabaseName))
                {
                    FormattingLogger.Instance.Info("Current database already loaded");
                    currentDatabaseDataSource = null;
                    continue;
                }

                DatabaseConnectionManager.DatabaseConnectionData currentContextDataSources =
                    Autocomplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_currentConnectionString,
                        currentDatabaseName, DatabaseConnectionManager.LoadingTypes.ObjectList, 0);

                // The full load event is registered so waits include loading the new database.
                m_waitHandleHelper.AddWaitHandle(currentContextDataSources.FullLoadWaitEvent);

                if(currentDatabaseDataSource != null)
                {
                    // The previous database's scripting source is removed before the new one is
                    // added; ProcessAddDataSource ignores a system source that is already
                    // registered.
                    RemoveDataSource(currentDatabaseDataSource);
                }

                // An empty database name only removes the previous source.
                if(string.IsNullOrEmpty(currentDatabaseName) == false)
                {
                    currentDatabaseDataSource = currentContextDataSources.ScriptingHintDataSource;
                    AddDataSource(currentDatabaseDataSource);

                    if(currentContextDataSources.ScriptingSystemHintDataSource != null)
                    {
                        AddDataSource(currentContextDataSources.ScriptingSystemHintDataSource);
                    }
                }
            }
        }
        catch(Exception exception)
        {
            FormattingLogger.Instance.Info("Loading current database failed: {0}", exception.Message);

            // Marks loading as finished so waits on the collection are not blocked by this thread.
            // An abort comes from Dispose, which holds m_lockThis while it aborts this thread and
            // closes the event afterwards.
            if(!(exception is ThreadAbortException) && m_disposed == false)
            {
                m_loadedCurrentDatabaseEvent.Set();
            }
        }
    }

    /// <summary>
    /// A source already registered is ignored. The description is set before its hints are read, so
    /// the initial hints match the current database, and the update handler is attached after they
    /// have been added.
    /// </summary>
    private void ProcessAddDataSource(HintCollectionActionDataSource hintCollectionActionDataSource)
    {
        if(hintCollectionActionDataSource != null)
        {
            IHintDataSource dataSource = hintCollectionActionDataSource.DataSource;

            if(dataSource != null)
            {
                lock(m_hintDataSources)
                {
                    if(m_hintDataSources.Contains(dataSource))
                    {
                        return;
                    }

                    dataSource.ChangeDbDescription(GetDatabaseForDataSource(dataSource));
                    m_hintDataSources.Add(dataSource);
                    AddHintDataSource(dataSource.GetHints());

                    dataSource.Updated += DataSourceUpdated;
                }
            }
        }
    }

    /// <summary>
    /// Hands each registered source its description inline and registers every returned handle, so
    /// WaitFor also covers the sources reloading.
    /// </summary>
    private void ProcessChangeDescription()
    {
        lock(m_hintDataSources)
        {
            foreach(HintDataSource hintDataSource in m_hintDataSources)
            {
                WaitHandle waitHadle =
                    ChangeDbDescriptionThreadMethod(new ChangeDbDescriptionData(hintDataSource, GetDatabaseForDataSource(hintDataSource), null));

                if(waitHadle != null)
                {
                    m_waitHandleHelper.AddWaitHandle(waitHadle);
                }
            }
        }
    }

    /// <summary>
    /// The parent is taken from the first hint, and the change is forwarded only when that parent
    /// is visible.
    /// </summary>
    private void ProcessFilteredChilds(HintCollectionUpdateType hintCollectionUpdateType, List<IHint> modifiedFilteredHints)
    {
        IHint parent = modifiedFilteredHints[0].Parent;

        bool visible;
        lock(m_visibleHints)
        {
            visible = m_visibleHints.Contains(parent);
        }

        if(visible)
        {
            OnUpdated(new HintCollectionUpdateEventArgs(hintCollectionUpdateType, modifiedFilteredHints));
        }
    }

    /// <summary>
    /// First removes queued UpdatePartialName and GenerateHints tasks, since this rebuild covers
    /// them. Unlike UpdateVisibleHintCollection, it reports the whole old list as Deleted and the
    /// whole new list as Added instead of only the difference.
    /// </summary>
    private void ProcessGenerateHints()
    {
        //Remove unprocessed tasks for update remove
        List<HintCollectionAction> removedActions = new List<HintCollectionAction>();
        m_backgroundProcessor.Remove(action =>
        {
            if(HintCollectionActionDeletePredicate(action))
            {
                removedActions.Add(action);
                return true;
            }

            return false;
        });

        List<IHint> newVisibleHints = new List<IHint>();

        //move for new created hints
        foreach(BaseHint filteredHint in m_filteredCollection)
        {
            if(filteredHint.CheckOnPartialName(PartialName, UnquotedPartialName))
            {
                newVisibleHints.Add(filteredHint);
            }
        }

        List<IHint> deleteds = new List<IHint>();

        lock(m_visibleHints)
        {
            deleteds.AddRange(m_visibleHints);
            m_visibleHints.Clear();
            m_visibleHints.AddRange(newVisibleHints);
        }

        OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, deleteds));
        OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, newVisibleHints));

        // The removed tasks are covered by this rebuild, so their waiters are released now.
        foreach(HintCollectionAction removedAction in removedActions)
        {
            removedAction.ManualResetEvent?.Set();
        }
    }

    /// <summary>
    /// Ignores sources that are not registered. It detaches the handler first so the source queues
    /// no more updates, then drops its hints and reports them as Deleted.
    /// </summary>
    private void ProcessRemoveDataSource(HintCollectionActionDataSource hintCollectionActionDataSource)
    {
        if(hintCollectionActionDataSource != null)
        {
            IHintDataSource dataSource = hintCollectionActionDataSource.DataSource;

            if(dataSource != null)
            {
                lock(m_hintDataSources)
                {
                    if(m_hintDataSources.Contains(dataSource) == false)
                    {
                        return;
                    }

                    dataSource.Updated -= DataSourceUpdated;
                    RemoveHintDataSource(dataSource);
                    m_hintDataSources.Remove(dataSource);
                }
            }
        }
    }

    private void ProcessStartLoading()
    {
        StartLoadingEvent?.Invoke(this, null);
        HintsFullyLoaded = false;
    }

    private void ProcessStopLoading()
    {
        FinishLoadingEvent?.Invoke(this, null);
        HintsFullyLoaded = true;
    }

    /// <summary>
    /// Events from sources removed after the event was queued are ignored. Refilter kinds reload
    /// the whole source; every other kind works on the event's hints that pass Filter.
    /// </summary>
    private void ProcessUpdateEvent(HintCollectionAction task)
    {
        if(task is HintCollectionActionUpdateEvent action)
        {
            lock(m_hintDataSources)
            {
                IHintDataSource dataSource =
                    action.DataSource;

                if(dataSource == null || m_hintDataSources.Contains(dataSource) == false)
                {
                    return;
                }

                if(action.Arguments.IsRefilterAction())
                {
                    FilterHintDataSource(dataSource);
                    return;
                }

                List<IHint> filteredHints = GetFilteredCollection(action.Arguments.Hints);

                List<IHint> filteredChildsToTest = new List<IHint>();

                switch(action.Arguments.UpdateType)
                {
                    case HintCollectionUpdateType.Added:
                        AddFilteredHints(filteredHints);
                        UpdateVisibleHintCollection();
                        break;
                    case HintCollectionUpdateType.Deleted:
                        RemoveFilteredHints(filteredHints);
                        UpdateVisibleHintCollection();
                        break;
                    // Only modified hints that are currently visible are forwarded to subscribers.
                    case HintCollectionUpdateType.Modified:
                        {
                            BitSet visibleHintsBitSet = new BitSet();
                            lock(m_visibleHints)
                            {
                                foreach(BaseHint visibleHint in m_visibleHints)
                                {
                                    visibleHintsBitSet.SetBit(visibleHint.Id);
                                }
                            }

                            foreach(BaseHint filteredHint in filteredHints)
                            {
                                if(visibleHintsBitSet.GetBit(filteredHint.Id))
                                {
                                    filteredChildsToTest.Add(filteredHint);
                                }
                            }

                            OnUpdated(new HintCollectionUpdateEventArgs(action.Arguments.UpdateType, filteredChildsToTest));
                        }
                        break;
                    case HintCollectionUpdateType.FilteredChilds:
                        // When none of the children pass Filter, the parent is removed from view.
                        // The parent is read from the event's first hint, so such an event must
                        // carry at least one hint.
                        if(filteredHints.Count > 0)
                        {
                            ProcessFilteredChilds(action.Arguments.UpdateType, filteredHints);
                        }
                        else
                        {
                            DeleteParentHint(action.Arguments.Hints[0].Parent);
                        }
                        break;
                    case HintCollectionUpdateType.ResetFilteredChilds:
                        // A reset with no children passing Filter is not forwarded.
                        if(filteredHints.Count > 0)
                        {
                            ProcessFilteredChilds(action.Arguments.UpdateType, filteredHints);
                        }
                        break;
                    default:
                        return;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the filtered collection from every registered source after a Filter change, then
    /// rebuilds the visible list.
    /// </summary>
    private void ProcessUpdateFilter()
    {
        m_filteredCollection.Clear();
        foreach(HintDataSource dataSource in m_hintDataSources)
        {
            AddFilteredHints(GetFilteredCollection(dataSource.GetHints()));
        }

        UpdateVisibleHintCollection();
    }

    /// <summary>
    /// Dispatches each queued task by type. The task's event is set after the work for every type,
    /// including types with no case, so callers waiting on it and the wait helper see it finish.
    /// </summary>
    private void ProcessWork(HintCollectionAction task)
    {
        if(task == null)
        {
            return;
        }

        HintCollectionActionDataSource hintCollectionActionDataSource = task as HintCollectionActionDataSource;

        switch(task.ActionType)
        {
            case HintCollectionActionType.ChangeDbDescription:
                ProcessChangeDescription();
                break;
            case HintCollectionActionType.UpdateEvent:
                ProcessUpdateEvent(task);
                break;
            case HintCollectionActionType.UpdatePartialName:
                // When the partial name change leaves the visible set unchanged, an empty event
                // still lets subscribers re-sort.
                if(UpdateVisibleHintCollection() == false)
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

        task.ManualResetEvent?.Set();
    }

    private void RemoveFilteredHints(IEnumerable<IHint> hints)
    {
        if(m_filteredCollection != null)
        {
            foreach(IHint hint in hints)
            {
                m_filteredCollection.Remove(hint);
            }
        }
    }

    /// <summary>
    /// Removes the source's hints from the filtered collection and from the visible list, then
    /// raises Deleted with the visible hints that were removed.
    /// </summary>
    private void RemoveHintDataSource(IHintDataSource hintDataSource)
    {
        if(m_filteredCollection != null)
        {
            List<IHint> objectsToDelete = new List<IHint>();

            foreach(BaseHint baseHint in m_filteredCollection)
            {
                if(baseHint.DataSource == hintDataSource)
                {
                    objectsToDelete.Add(baseHint);
                }
            }

            foreach(IHint hint in objectsToDelete)
            {
                m_filteredCollection.Remove(hint);
            }

            int index = 0;
            objectsToDelete.Clear();

            lock(m_visibleHints)
            {
                // The index advances only when nothing was removed, because RemoveAt shifts the
                // following items down.
                while(index < m_visibleHints.Count)
                {
                    if(((BaseHint)m_visibleHints[index]).DataSource == hintDataSource)
                    {
                        objectsToDelete.Add(m_visibleHints[index]);
                        m_visibleHints.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }
            }

            OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, objectsToDelete));
        }
    }

    private void StartLoadingHandler(object sender, EventArgs eventArgs)
    {
        AddTaskForBackgroundProcess(new HintCollectionAction(HintCollectionActionType.StartLoadingAction));
    }

    /// <summary>
    /// Drops the opening quote, drops the closing quote when the trailing quote count is odd, and
    /// collapses each doubled closing quote to one. For example, "[Ord]" gives "Ord", and "[a]]b"
    /// with ']' gives "a]b", since the second ']' directly follows the first.
    /// </summary>
    private static string UnquotePartialName(string partialName)
    {
        if(!IsStartOfTextQuoted(partialName, out char quoteCharacter))
        {
            return partialName;
        }

        StringBuilder resultText = new StringBuilder();
        if(IsEndOfTextQuoted(partialName, quoteCharacter))
        {
            partialName = partialName.Remove(partialName.Length - 1, 1);
        }

        char skipCharacter = '\0';
        for(int index = 1; index < partialName.Length; index++)
        {
            if(skipCharacter == quoteCharacter && partialName[index] == quoteCharacter)
            {
                // Clearing the remembered character means a third quote in a row starts a new pair
                // instead of being skipped.
                skipCharacter = '\0';
            }
            else
            {
                skipCharacter = partialName[index];
                resultText.Append(partialName[index]);
            }
        }

        return resultText.ToString();
    }

    /// <summary>
    /// Collects the filtered hints that match the partial name into a pooled list and compares them
    /// with the current visible list. Under the lock it raises Deleted, then Added, replaces the
    /// visible contents and returns whether either difference list is non-empty.
    /// </summary>
    private bool UpdateVisibleHintCollection()
    {
        List<IHint> newVisibleHints = Autocomplete.HintListProvider.GetList(m_filteredCollection.Count);

        try
        {
            foreach(BaseHint hint in m_filteredCollection)
            {
                if(hint.CheckOnPartialName(PartialName, UnquotedPartialName))
                {
                    newVisibleHints.Add(hint);
                }
            }

            lock(m_visibleHints)
            {
                List<IHint> deletedHints = Autocomplete.HintListProvider.GetList(-1);
                List<IHint> addedHints = Autocomplete.HintListProvider.GetList(-1);

                DetectAddedDeletedHint(m_visibleHints, newVisibleHints, addedHints, deletedHints);

                HintCollectionUpdateEventArgs deleteArgs =
                    new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, deletedHints)
                    {
                        FreeListAfterProcess = true,
                        SourceHintColection = this
                    };
                HintCollectionUpdateEventArgs addArgs =
                    new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, addedHints)
                    {
                        FreeListAfterProcess = true,
                        SourceHintColection = this
                    };

                // Args that no handler received are disposed below to return their pooled lists,
                // once the visible list has been replaced.
                bool needDispose = OnUpdated(deleteArgs) == false;
                bool needDispose2 = OnUpdated(addArgs) == false;

                m_visibleHints.Clear();
                m_visibleHints.AddRange(newVisibleHints);

                bool changed = (deletedHints != null && deletedHints.Count > 0) || (addedHints != null && addedHints.Count > 0);

                if(needDispose)
                {
                    deleteArgs.Dispose();
                }

                if(needDispose2)
                {
                    addArgs.Dispose();
                }

                return changed;
            }
        }
        finally
        {
            // The new hints were copied into m_visibleHints, so the pooled list goes back to the
            // provider even if an exception occurs.
            Autocomplete.HintListProvider.FreeList(newVisibleHints);
        }
    }

    /// <summary>
    /// Bundles the source, the description to apply and an optional thread for
    /// ChangeDbDescriptionThreadMethod; the thread is null when it runs inline.
    /// </summary>
    private class ChangeDbDescriptionData
    {
        internal ChangeDbDescriptionData(HintDataSource hintDataSource, DbDescription dbDescription, Thread thread)
        {
            HintDataSource = hintDataSource;
            DbDescription = dbDescription;
            Thread = thread;
        }

        internal DbDescription DbDescription
        {
            get;
        }

        internal HintDataSource HintDataSource
        {
            get;
        }

        internal Thread Thread
        {
            get;
        }
    }
}
