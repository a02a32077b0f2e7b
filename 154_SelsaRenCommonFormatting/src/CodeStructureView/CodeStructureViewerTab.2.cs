/*
 * Wraps one CodeStructureViewer for a keyed tab and runs its initialize and free requests either
 * at once or through a background processor, whose work handler ProcessAction sends each queued
 * action back to Initialize or Free with enqueueCalling false. Initialize always does a full free
 * first, then initializes the viewer against the changes tracker that ChangesTrackersTabs returns
 * for the key. For a run without changes tracking, a manual-reset event and a flag guarded by
 * m_initializationLock coordinate a single pass. The event is reset before initialization and set
 * again by PostProcessSingleCheck, which is handed to the viewer as its post-process callback.
 * PostFree waits on the event and then frees the viewer again only if the flag is still raised.
 */
using System;
using System.Threading;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    internal class CodeStructureViewerTab : IDisposable
    {
        private readonly object m_key;
        private readonly CodeStructureViewer m_codeStructureViewer = new CodeStructureViewer();
        /// <summary>
        /// Starts signaled so PostFree does not block when no single pass is pending; only a
        /// non-tracking Initialize resets it.
        /// </summary>
        private readonly ManualResetEvent m_viewerFreed = new ManualResetEvent(true);
        /// <summary>
        /// Raised only by a non-tracking Initialize and cleared by FullFree; PostFree frees the
        /// viewer only while it is still raised.
        /// </summary>
        private bool m_postFreeRequired;
        private readonly BackgroundProcessorOnDelegate<CodeStructureAction> m_userActionsProcessor
            = new BackgroundProcessorOnDelegate<CodeStructureAction>();

        /// <summary>
        /// Serializes FullFree clearing m_postFreeRequired against PostFree testing it and freeing,
        /// so a free cannot start from a flag that has just been cleared.
        /// </summary>
        private readonly object m_initializationLock = new object();

        public CodeStructureViewerTab(object key)
        {
            m_key = key;

            m_userActionsProcessor.ProcessWorkHandler = ProcessAction;
            m_userActionsProcessor.Initialize("Code structure actions processor");
        }
        
        public System.Collections.Generic.IEnumerable<Statement> Statements
        {
            get
            {
                return m_codeStructureViewer.FlattenStatements;
            }
        }

        ~CodeStructureViewerTab()
        {
            Dispose(false);
        }

        /// <summary>
        /// Initializes the viewer, or enqueues its initialization
        /// </summary>
        /// <param name="needChangesTracking">Must changes be tracked</param>
        /// <param name="enqueueCalling">Whether to enqueue the call</param>
        public void Initialize(bool needChangesTracking, bool enqueueCalling)
        {
            // The queued form returns at once; the processor later calls ProcessInitializeAction,
            // which re-enters here with enqueueCalling false.
            if (enqueueCalling)
            {
                m_userActionsProcessor.AddTask(new InitializeAction(needChangesTracking));

                return;
            }

            // Clears the flag and signals the event before freeing, so a PostFree still waiting
            // from an earlier single pass wakes up and skips its own free.
            FullFree();

            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcess = null;
            // The event is reset and the flag raised before InternalInitialize, so a Set from the
            // callback during initialization is not lost.
            if (!needChangesTracking)
            {
                postProcess = PostProcessSingleCheck;
                m_viewerFreed.Reset();
                m_postFreeRequired = true;
            }

            m_codeStructureViewer.InternalInitialize(ChangesTrackersTabs.Instance.GetChangesTracker(m_key), postProcess);

            // Blocks the calling thread, which is the processor thread for queued calls, until
            // PostProcessSingleCheck or a later FullFree sets the event.
            if (!needChangesTracking)
            {
                PostFree();
            }
        }

        /// <summary>
        /// Frees the viewer, or enqueues its freeing
        /// </summary>
        public void Free(bool enqueueCalling)
        {
            if (enqueueCalling)
            {
                m_userActionsProcessor.AddTask(new FreeAction());

                return;
            }

            m_codeStructureViewer.Free();
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Resets tab
        /// </summary>
        public void Reset()
        {
            m_userActionsProcessor.Clear();      
        }

        /// <summary>
        /// Only the disposing path releases anything; the finalizer path does nothing because the
        /// processor and the event are themselves managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                m_userActionsProcessor.Dispose();

                m_viewerFreed.Close();
            }
        }

        private void PostProcessSingleCheck()
        {
            m_viewerFreed.Set();
        }

        /// <summary>
        /// Action types that are not listed are ignored.
        /// </summary>
        private void ProcessAction(CodeStructureAction action)
        {
            switch (action.ActionType)
            {
                case CodeStructureAction.CodeStructureActionType.Initialize:
                    ProcessInitializeAction(action as InitializeAction);

                    break;

                case CodeStructureAction.CodeStructureActionType.Free:
                    ProcessFreeAction();

                    break;
                
            }
        }

        private void ProcessInitializeAction(InitializeAction action)
        {
            Initialize(action.NeedChangesTracking, false);
        }

        private void ProcessFreeAction()
        {
            Free(false);
        }

        private void PostFree()
        {
            // The flag is checked again under the lock because FullFree may have cleared it while
            // this thread waited, and the viewer has then already been freed.
            m_viewerFreed.WaitOne();

            lock(m_initializationLock)
            {
                if (m_postFreeRequired)
                {
                    m_codeStructureViewer.InternalFree(PostProcessSingleCheck);
                }
            }
        }

        private void FullFree()
        {
            lock (m_initializationLock)
            {
                m_postFreeRequired = false;
            }

            m_viewerFreed.Set();

            m_codeStructureViewer.InternalFree(PostProcessSingleCheck);
        }

        /// <summary>
        /// A queued request whose ActionType lets ProcessAction pick a handler without type tests;
        /// InitializeAction also carries the tracking flag.
        /// </summary>
        private abstract class CodeStructureAction
        {
            protected CodeStructureAction(CodeStructureActionType actionType)
            {
                m_actionType = actionType;
            }

            public CodeStructureActionType ActionType
            {
                get
                {
                    return m_actionType;
                }
            }

            private readonly CodeStructureActionType m_actionType;

            public enum CodeStructureActionType
            {
                Initialize,
                Free,
            }
        }

        private class InitializeAction : CodeStructureAction
        {
            public InitializeAction(bool needChangesTracking):
                base(CodeStructureActionType.Initialize)
            {
                m_needChangesTracking = needChangesTracking;
            }

            public bool NeedChangesTracking
            {
                get
                {
                    return m_needChangesTracking;
                }
            }

            private readonly bool m_needChangesTracking;
        }

        private class FreeAction: CodeStructureAction
        {
            public FreeAction():
                base(CodeStructureActionType.Free)
            {
            }
        }
    }
}
