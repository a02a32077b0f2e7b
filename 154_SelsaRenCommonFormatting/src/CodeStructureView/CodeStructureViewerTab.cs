/*
 * Owns one CodeStructureViewer for a tab key. Initialize and Free requests either go onto a
 * background action queue or run on the caller's thread. With change tracking, Initialize leaves
 * the viewer attached to the key's tracker. Without it, the viewer is attached for one run; the
 * call then waits for the tracker's post-process event to signal m_viewerFreed and detaches.
 * Statements exposes the viewer's flattened list.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Threading;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    internal class CodeStructureViewerTab : IDisposable
    {
        private readonly CodeStructureViewer m_codeStructureViewer = new CodeStructureViewer();
        private readonly object m_initializationLock = new object();
        private readonly object m_key;
        private readonly BackgroundProcessorOnDelegate<CodeStructureAction> m_userActionsProcessor =
            new BackgroundProcessorOnDelegate<CodeStructureAction>();
        /// <summary>
        /// True while a one-shot initialization still owes its detach. FullFree clears it under
        /// m_initializationLock so that a waiting PostFree skips its own detach.
        /// </summary>
        private bool m_postFreeRequired;
        /// <summary>
        /// Starts signalled. It is reset when a one-shot run begins and set either by
        /// PostProcessSingleCheck when that run's post-processing fires or by FullFree.
        /// </summary>
        private readonly ManualResetEvent m_viewerFreed = new ManualResetEvent(true);

        public CodeStructureViewerTab(object key)
        {
            m_key = key;
            // Queued actions come back through ProcessAction, which calls the public methods again
            // with enqueueCalling false.
            m_userActionsProcessor.ProcessWorkHandler = ProcessAction;
            m_userActionsProcessor.Initialize("Code structure actions processor");
        }

        public System.Collections.Generic.IEnumerable<Statement> Statements
        {
            get { return m_codeStructureViewer.FlattenStatements; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Free(bool enqueueCalling)
        {
            if (enqueueCalling)
            {
                m_userActionsProcessor.AddTask(new FreeAction());
                return;
            }

            m_codeStructureViewer.Free();
        }

        /// <summary>
        /// The direct path first fully detaches any earlier attachment, then attaches to the
        /// tracker that ChangesTrackersTabs holds for m_key. Without change tracking,
        /// PostProcessSingleCheck is hooked as an extra post-process handler, and PostFree blocks
        /// until it fires and then detaches.
        /// </summary>
        public void Initialize(bool needChangesTracking, bool enqueueCalling)
        {
            if (enqueueCalling)
            {
                m_userActionsProcessor.AddTask(new InitializeAction(needChangesTracking));
                return;
            }

            FullFree();
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler = null;
            if (!needChangesTracking)
            {
                postProcessHandler += PostProcessSingleCheck;
                m_viewerFreed.Reset();
                m_postFreeRequired = true;
            }

            m_codeStructureViewer.InternalInitialize(
                ChangesTrackersTabs.Instance.GetChangesTracker(m_key), postProcessHandler);
            if (!needChangesTracking)
            {
                PostFree();
            }
        }

        public void Reset()
        {
            m_userActionsProcessor.Clear();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_userActionsProcessor.Dispose();
                m_viewerFreed.Close();
            }
        }

        ~CodeStructureViewerTab()
        {
            Dispose(false);
        }

        /// <summary>
        /// Cancels any pending one-shot detach and releases a thread waiting in PostFree. It then
        /// detaches, also removing PostProcessSingleCheck in case it was hooked.
        /// </summary>
        private void FullFree()
        {
            lock(m_initializationLock)
            {
                m_postFreeRequired = false;
            }

            m_viewerFreed.Set();
            m_codeStructureViewer.InternalFree(PostProcessSingleCheck);
        }

        /// <summary>
        /// Waits for the one-shot run's post-processing, then detaches unless FullFree has cleared
        /// the flag in the meantime.
        /// </summary>
        private void PostFree()
        {
            m_viewerFreed.WaitOne();
            lock (m_initializationLock)
            {
                if (m_postFreeRequired)
                {
                    m_codeStructureViewer.InternalFree(PostProcessSingleCheck);
                }
            }
        }

        private void PostProcessSingleCheck()
        {
            m_viewerFreed.Set();
        }

        /// <summary>
        /// Each action type maps to the direct, non-queued form of the matching public call.
        /// </summary>
        private void ProcessAction(CodeStructureAction action)
        {
            switch(action.ActionType)
            {
                case CodeStructureAction.CodeStructureActionType.Initialize:
                    ProcessInitializeAction(action as InitializeAction);
                    break;
                case CodeStructureAction.CodeStructureActionType.Free:
                    ProcessFreeAction();
                    break;
            }
        }

        private void ProcessFreeAction()
        {
            Free(false);
        }

        private void ProcessInitializeAction(InitializeAction action)
        {
            Initialize(action.NeedChangesTracking, false);
        }

        /// <summary>
        /// Queue item base; ActionType selects the branch in ProcessAction, and InitializeAction
        /// also carries the tracking flag.
        /// </summary>
        private abstract class CodeStructureAction
        {
            protected CodeStructureAction(CodeStructureActionType actionType)
            {
                ActionType = actionType;
            }

            public CodeStructureActionType ActionType { get; }

            public enum CodeStructureActionType
            {
                Initialize,
                Free
            }
        }

        private class FreeAction : CodeStructureAction
        {
            public FreeAction() : base(CodeStructureActionType.Free)
            {
            }
        }

        private class InitializeAction : CodeStructureAction
        {
            public InitializeAction(bool needChangesTracking) : base(CodeStructureActionType.Initialize)
            {
                NeedChangesTracking = needChangesTracking;
            }

            public bool NeedChangesTracking { get; }
        }
    }
}
