/*
 * Runs one editor tab's syntax highlighter on its own background worker. The public methods only
 * enqueue HighlighterTabAction tasks, and ProcessWork executes them one at a time on the worker. A
 * connection change frees the current SyntaxHighlighter and builds a new one from an IScripting
 * supplied by the owning SyntaxHighlighterTabs. It then copies the manager's error-rate options
 * into the new highlighter and runs a full reparse. The highlighter's callbacks are routed back to
 * the manager's events, each tagged with this tab's key so listeners know which tab raised them.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Metadata.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.MsSQL.Parsing;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class SyntaxHighlighterTab : BackgroundProcessor<HighlighterTabAction>
    {
        /// <summary>
        /// Identifies this tab in the manager's dictionary and is passed as the first argument of
        /// every event this tab raises.
        /// </summary>
        private readonly object m_key;

        private readonly SyntaxHighlighterTabs m_tabsManager;

        /// <summary>
        /// Null until the first connection task is processed, so Activate, Deactivate and
        /// visible-range tasks that arrive earlier do nothing.
        /// </summary>
        private SyntaxHighlighter m_highlighter;

        /// <summary>
        /// Empty when the tab was set up from a scripting object or from an empty string, and in
        /// that case DoUpdateMetadataErrors does nothing.
        /// </summary>
        private string m_originalConnection = string.Empty;

        internal SyntaxHighlighterTab(object key, SyntaxHighlighterTabs tabsManager)
        {
            m_key = key;
            m_tabsManager = tabsManager;
            Initialize("Syntax highlighter tab thread");
        }

        /// <summary>
        /// Null while no highlighter has been built.
        /// </summary>
        internal IScripting Scripting => m_highlighter?.MetadataHelper.Scripting;

        protected override void AfterWakeupAction()
        {
        }

        protected override void BeforeSleepAction()
        {
        }

        protected override void ProcessWork(HighlighterTabAction task)
        {
            if (task == null)
                throw new ArgumentNullException(nameof(task));

            switch (task.ActionType)
            {
                case HighlighterTabActionType.Activate:
                    if (m_highlighter != null)
                        m_highlighter.Resume();
                    break;

                case HighlighterTabActionType.Deactivate:
                    if (m_highlighter != null)
                        m_highlighter.Pause();
                    break;

                case HighlighterTabActionType.ChangeVisibleRange:
                    var visibleRange = task as HighlighterTabChangeVisibleRangeAction;
                    if (visibleRange != null && m_highlighter != null)
                        m_highlighter.ChangeVisibleRange(visibleRange.BeginLocation, visibleRange.EndLocation);
                    break;

                case HighlighterTabActionType.ChangeConnection:
                    // The ChangeConnection kind covers both subclasses, so a type test decides
                    // which path runs.
                    var connection = task as HighlighterTabChangeConnectionAction;
                    if (connection != null)
                    {
                        // The string is cleared because the source is now a scripting object, so a
                        // later request with any non-empty string always rebuilds.
                        FreeTabResources();
                        m_originalConnection = string.Empty;
                        // Registers the supplied scripting with the manager's shared loader before
                        // the highlighter is built from it.
                        m_tabsManager.AddScripting(connection.Scripting);
                        CreateHighlighter(connection.Scripting);
                        DoFullReparse();
                        break;
                    }

                    var connectionString = task as HighlighterTabChangeConnectionStringAction;
                    if (connectionString != null)
                    {
                        var currentConnection = connectionString.ConnectionString;
                        // Rebuilds only when the string differs or no highlighter exists yet; for
                        // example, two requests for the same string "A" in a row rebuild only
                        // once.
                        if (m_originalConnection != currentConnection || m_highlighter == null)
                        {
                            // Set before CreateHighlighter, which passes this field to the new
                            // highlighter.
                            m_originalConnection = currentConnection;
                            FreeTabResources();
                            IScripting scriptingLocal;
                            if (string.IsNullOrEmpty(currentConnection))
                            {
                                // A null or empty string gets a standalone Scripting with
                                // ServerVersion 110, which SystemObjectsLoader maps to its last
                                // catalog.
                                scriptingLocal = new SelsaRen.Common.Scripting.Scripting();
                                scriptingLocal.Description.ServerVersion = 110;
                            }
                            else
                            {
                                scriptingLocal = m_tabsManager.GetScripting(currentConnection);
                            }
                            CreateHighlighter(scriptingLocal);
                            DoFullReparse();
                        }
                    }
                    break;

                case HighlighterTabActionType.SetOptions:
                    SetHighlighterOptions();
                    break;

                case HighlighterTabActionType.FullReparse:
                    DoFullReparse();
                    break;

                case HighlighterTabActionType.UpdateMetadataErrors:
                    DoUpdateMetadataErrors();
                    break;
            }
        }

        /// <summary>
        /// Like every public method below, this only enqueues a task and returns before the worker
        /// has acted on it.
        /// </summary>
        internal void Activate()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.Activate));
        }

        internal void ChangeConnection(string connectionString)
        {
            AddTask(new HighlighterTabChangeConnectionStringAction(connectionString));
        }

        internal void ChangeConnection(IScripting scripting)
        {
            AddTask(new HighlighterTabChangeConnectionAction(scripting));
        }

        internal void ChangeVisibleRange(Location beginLocation, Location endLocation)
        {
            AddTask(new HighlighterTabChangeVisibleRangeAction(beginLocation, endLocation));
        }

        /// <summary>
        /// Queues the same task type as ChangeConnection, so creating a tab and switching its
        /// connection take the same path.
        /// </summary>
        internal void Create(IScripting scripting)
        {
            AddTask(new HighlighterTabChangeConnectionAction(scripting));
        }

        internal void Create(string connectionString)
        {
            AddTask(new HighlighterTabChangeConnectionStringAction(connectionString));
        }

        internal void Deactivate()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.Deactivate));
        }

        internal void Free()
        {
            // Stops the worker first, with 500 passed to Stop, and only then frees the
            // highlighter.
            Stop(500);
            m_highlighter?.Free(true);
            FreeTabResources();
        }

        internal void FullReparse()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.FullReparse));
        }

        internal void SetOptions()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.SetOptions));
        }

        internal void UpdateMetadataErrors()
        {
            AddTask(new HighlighterTabAction(HighlighterTabActionType.UpdateMetadataErrors));
        }

        private void AddError(IList<SyntaxError> error)
        {
            m_tabsManager.AddSyntaxErrorEvent?.Invoke(m_key, error);
        }

        private void AddVisibleError(IList<SyntaxError> errors)
        {
            m_tabsManager.AddVisibleSyntaxErrorEvent?.Invoke(m_key, errors);
        }

        private void CreateHighlighter(IScripting scripting)
        {
            // m_originalConnection already holds the new string here, or is empty on the
            // scripting-object path.
            m_highlighter = new SyntaxHighlighter(scripting, m_originalConnection)
            {
                GetScripterHandler = m_tabsManager.GetScripting,
                MetadataHelperHandler = m_tabsManager.GetMetadataHelper,
                OnAddError = AddError,
                OnAddVisibleError = AddVisibleError,
                OnNeedUpdateRange = NeedUpdateRange,
                OnNeedUpdateVisibleRange = NeedUpdateVisibleRange
            };
            // Applied immediately so the new highlighter uses the manager's current error limits
            // from the start.
            SetHighlighterOptions();
        }

        private void DoFullReparse()
        {
            if (m_highlighter == null)
            {
                return;
            }

            m_highlighter.Free(false);
            // Spans the whole document from (0,0,0) to int.MaxValue in every field and has no
            // deleted errors, asking listeners to refresh everything.
            NeedUpdateRange(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue), null);
            NeedUpdateVisibleRange(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue), null);
            // Looks up this tab's change tracker by key from the shared singleton and hands it to
            // Initialize.
            GoBlockChangesTrackerSingle changeTracker = ChangesTrackersTabs.Instance.GetChangesTracker(m_key);
            m_highlighter.Initialize(changeTracker);
        }

        private void DoUpdateMetadataErrors()
        {
            // Without a connection string there is nothing to refetch, so tabs built from a
            // scripting object or an empty string keep their highlighter.
            if (string.IsNullOrEmpty(m_originalConnection))
            {
                return;
            }
            FreeTabResources();
            // Called after RefreshMetadata has cleared the loader, so this lookup fetches fresh
            // scripting for the same connection string.
            IScripting scriptingLocal = m_tabsManager.GetScripting(m_originalConnection);

            CreateHighlighter(scriptingLocal);
            DoFullReparse();
        }

        private void FreeTabResources()
        {
            if (m_highlighter == null)
            {
                return;
            }
            // Does not reset m_highlighter; the callers on the worker replace it right afterwards.
            m_highlighter.Free(true);
            m_highlighter.Dispose();
            GC.Collect();
        }

        private void NeedUpdateRange(Location beginLocation, Location endLocation, IList<SyntaxError> deletedErrors)
        {
            m_tabsManager.NeedUpdateRangeEvent?.Invoke(m_key, beginLocation, endLocation, deletedErrors);
        }

        private void NeedUpdateVisibleRange(Location beginLocation, Location endLocation, IList<SyntaxError> deletedErrors)
        {
            m_tabsManager.NeedUpdateVisibleRangeEvent?.Invoke(m_key, beginLocation, endLocation, deletedErrors);
        }

        private void SetHighlighterOptions()
        {
            // Skipped before the first highlighter exists; CreateHighlighter applies the options
            // itself later.
            if (m_highlighter == null || m_tabsManager == null)
            {
                return;
            }
            m_highlighter.ErrorAtTime = m_tabsManager.ErrorAtTime;
            m_highlighter.VisibleErrorAtTime = m_tabsManager.VisibleErrorAtTime;
            m_highlighter.DeleteErrorAtTime = m_tabsManager.DeleteErrorAtTime;
        }
    }
}
