/*
 * Runs syntax highlighting for one editor tab by turning calls into queued HighlighterTabAction
 * tasks and handling them one by one in ProcessWork. Its public methods only enqueue work and
 * return, so their effect comes later. The tab owns one SyntaxHighlighter, which it rebuilds
 * whenever the connection changes. It wires that highlighter's callbacks to the manager's events,
 * tagged with this tab's key. m_originalConnection is the state that the connection and metadata
 * actions share: it decides whether a new connection string forces a rebuild and whether a
 * metadata refresh touches this tab.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class SyntaxHighlighterTab : BackgroundProcessor<HighlighterTabAction>
    {
        #region Fields

        /// <summary>
        /// Passed with every event raised to the manager. It is also the key used to fetch this
        /// tab's changes tracker on a full reparse.
        /// </summary>
        private readonly object m_key;
        private readonly SyntaxHighlighterTabs m_tabsManager;

        /// <summary>
        /// Null until the first connection action has run, so every action checks it before use. It
        /// is replaced only by CreateHighlighter.
        /// </summary>
        private SyntaxHighlighter m_highlighter;

        /// <summary>
        /// Connection string the current highlighter was built for; empty means no connection string
        /// (a default or directly supplied scripting object), so metadata refresh skips the tab.
        /// </summary>
        private string m_originalConnection = string.Empty;

        #endregion

        #region Constructor

        internal SyntaxHighlighterTab(object key, SyntaxHighlighterTabs tabsManager)
        {
            m_key = key;
            m_tabsManager = tabsManager;

            // Sets up the base processor under a descriptive name before the manager can queue the
            // first Create task.
            Initialize("Syntax highlighter tab thread");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns null until a connection action has built a highlighter.
        /// </summary>
        internal IScripting Scripting
        {
            get
            {
                if(m_highlighter!=null)
                    return m_highlighter.MetadataHelper.Scripting;

                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Queues the same action as ChangeConnection. The manager calls it right after
        /// constructing a new tab.
        /// </summary>
        internal void Create(IScripting scripting)
        {
            AddTask(new HighlighterTabChangeConnectionAction(scripting));
        }

        internal void Create(string connectionString)
        {
            AddTask(new HighlighterTabChangeConnectionStringAction(connectionString));
        }

        /// <summary>
        /// Stops the processor, passing 500 to Stop, before releasing the highlighter, so no queued
        /// action runs against it while it is freed.
        /// </summary>
        internal void Free()
        {
            Stop(500);
            if (m_highlighter != null)
                m_highlighter.Free(true);
            FreeTabResources();
        }

        internal void Activate()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.Activate));
        }

        internal void Deactivate()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.Deactivate));
        }

        internal void ChangeVisibleRange(Location beginLocation, Location endLocation)
        {
            AddTask(new HighlighterTabChangeVisibleRangeAction(beginLocation, endLocation));
        }

        internal void ChangeConnection(string connectionString)
        {
            AddTask(new HighlighterTabChangeConnectionStringAction(connectionString));
        }

        internal void ChangeConnection(IScripting scripting)
        {
            AddTask(new HighlighterTabChangeConnectionAction(scripting));
        }

        internal void SetOptions()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.SetOptions));
        }

        internal void FullReparse()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.FullReparse));
        }

        internal void UpdateMetadataErrors()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.UpdateMetadataErrors));
        }

        #endregion

        #region Override members

        protected override void AfterWakeupAction()
        {
            
        }

        protected override void BeforeSleepAction()
        {
        }

        /// <summary>
        /// Handles one dequeued action. A null task throws, and an action type with no matching
        /// case does nothing.
        /// </summary>
        protected override void ProcessWork(HighlighterTabAction task)
        {
            if(task==null)
                throw new ArgumentNullException("task");

            switch (task.ActionType)
            {
                case HighlighterTabActionType.Activate:
                    if (m_highlighter != null)
                        m_highlighter.Resume();
                    return;
                case HighlighterTabActionType.Deactivate:
                    if (m_highlighter != null)
                        m_highlighter.Pause();
                    return;
                case HighlighterTabActionType.ChangeVisibleRange:
                    {
                        HighlighterTabChangeVisibleRangeAction visibleRangeAction = task as HighlighterTabChangeVisibleRangeAction;
                        if (m_highlighter != null && visibleRangeAction != null)
                            m_highlighter.ChangeVisibleRange(visibleRangeAction.BeginLocation, visibleRangeAction.EndLocation);
                    }
                    return;
                // Both connection action classes use this type. The scripting-object form is tried
                // first, and if the cast fails the connection-string form is tried next.
                case HighlighterTabActionType.ChangeConnection:
                    {
                        HighlighterTabChangeConnectionAction connectionAction = task as HighlighterTabChangeConnectionAction;
                        if (connectionAction != null)
                        {
                            // A directly supplied scripting object clears the stored connection
                            // string. DoUpdateMetadataErrors then skips this tab, and this path
                            // always rebuilds, even for the same object.
                            m_originalConnection = string.Empty;

                            FreeTabResources();

                            // Registers the supplied scripting with the shared loader before the
                            // new highlighter is built on it.
                            m_tabsManager.AddScripting(connectionAction.Scripting);

                            CreateHighlighter(connectionAction.Scripting);

                            DoFullReparse();
                            return;
                        }
                    }
                    {
                        HighlighterTabChangeConnectionStringAction connectionStringAction = task as HighlighterTabChangeConnectionStringAction;
                        if (connectionStringAction != null)
                        {
                            string connectionString = connectionStringAction.ConnectionString;
                            // Rebuilds only when the string differs or no highlighter exists yet.
                            // For example, a second ChangeConnection("A") after "A" is already
                            // built falls through to the break and changes nothing.
                            if (m_originalConnection != connectionString || m_highlighter == null)
                            {
                                // Stored before CreateHighlighter, because CreateHighlighter
                                // passes m_originalConnection into the SyntaxHighlighter
                                // constructor.
                                m_originalConnection = connectionString;

                                FreeTabResources();

                                IScripting scripting;
                                // Null or empty input gets a fresh default Scripting with
                                // ServerVersion set to 110, rather than one from the loader.
                                if (string.IsNullOrEmpty(connectionString))
                                {
                                    scripting = new SelsaRen.Common.Scripting.Scripting();
                                    scripting.Description.ServerVersion = 110;
                                }
                                else
                                {
                                    scripting = m_tabsManager.GetScripting(connectionString);
                                }

                                CreateHighlighter(scripting);

                                DoFullReparse();
                                return;
                            }
                        }
                    }
                    // Reached only when neither connection cast matched or no rebuild was needed.
                    break;
                case HighlighterTabActionType.SetOptions:
                    SetHighlighterOptions();
                    return;
                case HighlighterTabActionType.FullReparse:
                    DoFullReparse();
                    return;
                case HighlighterTabActionType.UpdateMetadataErrors:
                    DoUpdateMetadataErrors();
                    return;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The four forwarders below read the manager's handler at call time and skip it if it is
        /// null. They prepend m_key so listeners know which tab the result belongs to.
        /// </summary>
        private void AddError(IList<SyntaxError> error)
        {
            if (m_tabsManager.AddSyntaxErrorEvent != null)
                m_tabsManager.AddSyntaxErrorEvent(m_key, error);
        }

        private void NeedUpdateRange(Location beginLocation, Location endLocation, IList<SyntaxError> deletedErrors)
        {
            if (m_tabsManager.NeedUpdateRangeEvent != null)
                m_tabsManager.NeedUpdateRangeEvent(m_key, beginLocation, endLocation, deletedErrors);
        }

        private void AddVisibleError(IList<SyntaxError> errors)
        {
            if (m_tabsManager.AddVisibleSyntaxErrorEvent != null)
                m_tabsManager.AddVisibleSyntaxErrorEvent(m_key, errors);
        }

        private void NeedUpdateVisibleRange(Location beginLocation, Location endLocation, IList<SyntaxError> deletedErrors)
        {
            if (m_tabsManager.NeedUpdateVisibleRangeEvent != null)
                m_tabsManager.NeedUpdateVisibleRangeEvent(m_key, beginLocation, endLocation, deletedErrors);
        }

        /// <summary>
        /// Resets the highlighter with Free(false). It then tells listeners that the whole
        /// document, from (0,0,0) to the maximum location, needs a refresh with no deleted errors,
        /// and only then re-initializes from this tab's changes tracker. It does nothing before the
        /// first connection.
        /// </summary>
        private void DoFullReparse()
        {
            if (m_highlighter != null)
            {
                m_highlighter.Free(false);
                NeedUpdateRange(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue), null);
                NeedUpdateVisibleRange(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue), null);
                m_highlighter.Initialize(ChangesTrackersTabs.Instance.GetChangesTracker(m_key));
            }
        }

        /// <summary>
        /// Copies the manager's three rate settings into the highlighter. It runs after each
        /// rebuild and on every SetOptions task, so the tab picks up the manager's values as they
        /// are at run time.
        /// </summary>
        private void SetHighlighterOptions()
        {
            if (m_highlighter != null && m_tabsManager != null)
            {
                m_highlighter.ErrorAtTime = m_tabsManager.ErrorAtTime;
                m_highlighter.VisibleErrorAtTime = m_tabsManager.VisibleErrorAtTime;
                m_highlighter.DeleteErrorAtTime = m_tabsManager.DeleteErrorAtTime;
            }
        }

        /// <summary>
        /// Frees, disposes and forces a garbage collection. The field keeps the old reference until
        /// CreateHighlighter replaces it.
        /// </summary>
        private void FreeTabResources()
        {
            if (m_highlighter != null)
            {
                m_highlighter.Free(true);
                m_highlighter.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// Hands the highlighter the manager's lookup methods and this tab's forwarders, then
        /// applies the current options.
        /// </summary>
        private void CreateHighlighter(IScripting scripting)
        {
            m_highlighter = new SyntaxHighlighter(scripting, m_originalConnection);
            m_highlighter.GetScripterHandler = m_tabsManager.GetScripting;
            m_highlighter.MetadataHelperHandler = m_tabsManager.GetMetadataHelper;
            m_highlighter.OnAddError = AddError;
            m_highlighter.OnAddVisibleError = AddVisibleError;
            m_highlighter.OnNeedUpdateRange = NeedUpdateRange;
            m_highlighter.OnNeedUpdateVisibleRange = NeedUpdateVisibleRange;

            SetHighlighterOptions();
        }

        /// <summary>
        /// Acts only on tabs built from a non-empty connection string. It fetches the scripting
        /// from the loader again, which gets a fresh object after RefreshMetadata has cleared the
        /// loader's cache, then rebuilds and reparses.
        /// </summary>
        private void DoUpdateMetadataErrors()
        {
            if(!string.IsNullOrEmpty(m_originalConnection))
            {
                FreeTabResources();
                var scripting = m_tabsManager.GetScripting(m_originalConnection);
                CreateHighlighter(scripting);

                DoFullReparse();
            }
        }

        #endregion
    }
}
