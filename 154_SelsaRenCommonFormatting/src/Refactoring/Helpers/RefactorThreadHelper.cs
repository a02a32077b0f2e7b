/*
 * Runs a caller-supplied callback over a queue of SqlCommentedObject items, either on one
 * background thread per processor or synchronously on the calling thread. In multi-CPU mode each
 * worker owns a parser, a refactor list and a ManualResetEvent, chosen by the index it receives at
 * start, and all workers share the queue under a lock. Start launches the work. Stop or
 * WaitFinishRefactors then waits, through a separate MTA thread, until every worker has set its
 * event, and drops the per-thread objects. After WaitFinishRefactors has run once, later calls
 * return at once.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    using Formatting;
    using Refactors.RefactorTextObject;
    using Refactors;
    using Helpers;

    class RefactorThreadHelper
    {
        #region inner types

        /// <summary>
        /// Called once for each dequeued item, with the parser and refactor list that belong to the
        /// thread doing the work.
        /// </summary>
        public delegate void TextObjectProcessingEvent(SqlCommentedObject sqlObject, Parser parser, RefactorEntryList refactors);

        #endregion inner types

        #region private fields

        private readonly FormattingLogger m_logger;
        private readonly TextObjectProcessingEvent m_processingEvent;
        private readonly Queue<SqlCommentedObject> m_textObjects;
        private readonly int m_threadNumber;
        private readonly bool m_useMultiCpu;
        /// <summary>
        /// Set by Stop. Workers read it before taking each item, so an item already being processed
        /// still runs to completion.
        /// </summary>
        private bool m_isCancel;
        // The parser for each refactor thread.
        private Parser[] m_parsers;
        private RefactorEntryList[] m_refactorsLists;
        private ManualResetEvent[] m_threadBusyEvets;
        private Thread[] m_threads;

        #endregion private fields

        #region constructors and destructors

        /// <summary>
        /// The queue is a copy of textObjects, so changing the source sequence later does not
        /// affect the work.
        /// </summary>
        internal RefactorThreadHelper(RefactorTextObjectHelper helper, IEnumerable<SqlCommentedObject> textObjects, TextObjectProcessingEvent processingEvent, bool useMultiCPU)
        {
            m_useMultiCpu = useMultiCPU;
            m_textObjects = new Queue<SqlCommentedObject>(textObjects);
            m_processingEvent = processingEvent;
            m_logger = helper.Logger;

            if (useMultiCPU)
            {
                // One worker per logical processor, so 8 processors give 8 threads, 8 parsers, 8
                // events and 8 refactor lists, all indexed the same way.
                m_threadNumber = Environment.ProcessorCount;
                m_threads = new Thread[m_threadNumber];
                m_parsers = new Parser[m_threadNumber];
                m_threadBusyEvets = new ManualResetEvent[m_threadNumber];
                m_refactorsLists = new RefactorEntryList[m_threadNumber];

                for (int i = 0; i < m_threadNumber; i++)
                {
                    m_threads[i] = new Thread(BackgroundStatementProcess)
                    {
                        Name = "Refactorring thread [" + i + "]",
                        IsBackground = true
                    };
                    m_threads[i].SetApartmentState(ApartmentState.MTA);
                    // Each worker gets its own parser so that threads never share parser state.
                    m_parsers[i] = CreateParser(null);
                    m_threadBusyEvets[i] = new ManualResetEvent(false);
                    // A separate refactor list per thread, obtained from the helper for each slot.
                    m_refactorsLists[i] = helper.GetRefactorList();
                }
            }
            else
            {
                // Single-CPU mode leaves the thread slot empty and creates no busy events. Its
                // work runs on the thread that calls Start.
                m_threads = new Thread[1];
                m_parsers = new Parser[1];
                m_refactorsLists = new RefactorEntryList[1];
                // The helper's own parser is reused here because only one thread ever uses it.
                m_parsers[0] = helper.Parser;
                m_refactorsLists[0] = helper.GetRefactorList();

            }
        }

        #endregion constructors and destructors

        #region methods

        /// <summary>
        /// Builds a parser over the loaded grammar that returns tokens and comments, with no option
        /// states and no callback actions attached.
        /// </summary>
        private static Parser CreateParser(IProgressInfo progressInfo)
        {
            Parser parser = new Parser(new Tokenizer(GrammarLoader.Grammar), progressInfo)
            {
                Mode = Parser.TokenMode.TokensAndComments,
                States = Parser.OptionStates.None,
                // Make sure that we don't override custom handlers.
                TokenAction = null,
                ReductionAction = null,
                ErrorAction = null,
                StatementAction = null
            };
            return parser;
        }

        // The actual background parser.
        void BackgroundStatementProcess(object stateInfo)
        {
            // The index given by Start(i). It selects this thread's parser, refactor list and busy
            // event.
            int number = (int)stateInfo;
            try
            {
                while (true)
                {
                    if (m_isCancel)  // check the interrup flag
                        break;

                    SqlCommentedObject textObject;
                    // All workers dequeue from the same queue, so the emptiness check and the
                    // Dequeue must happen together under the lock.
                    lock (m_textObjects)
                    {
                        if (m_textObjects.Count == 0)
                            break;

                        textObject = m_textObjects.Dequeue();
                    }

                    Parser parser = m_parsers[number];
                    // The parser slot becomes null once the arrays have been released. A null
                    // queued item ends only this thread, and the other workers keep draining the
                    // queue.
                    if (parser == null || textObject == null)
                        break;

                    if (m_processingEvent != null)
                    {
                        var refactors = m_refactorsLists[number];
                        m_processingEvent(textObject, parser, refactors);
                    }
                }
            }
            catch (Exception e)
            {
                if (m_logger.IsEnabled)
                    m_logger.TraceAlways("Error in refactoring thread [{0}]. Error {1}", number, e);
            }
            finally
            {
                // Runs on normal exit, on cancel and after an exception alike. The stopper's
                // WaitAll therefore returns only once each started worker has finished.
                m_threadBusyEvets[number].Set();
            }
        }

        internal void Start()
        {
            if (m_useMultiCpu)
            {
                // Passes the slot index as the thread start argument.
                for (int i = 0; i < m_threadNumber; i++)
                    m_threads[i].Start(i);
            }
            else
            {
                // Synchronous path: items are processed one after another on the caller's thread,
                // so no lock is needed.
                if (m_processingEvent != null)
                {
                    var parser = m_parsers[0];
                    var refactors = m_refactorsLists[0];
                    while (m_textObjects.Count > 0)
                    {
                        SqlCommentedObject sqlObject = m_textObjects.Dequeue();
                        m_processingEvent(sqlObject, parser, refactors);
                    }
                }
            }
        }
        private void RefactoringThreadStopper()
        {
            try
            {
                // WaitHandle.WaitAll on several handles is not supported on an STA thread. That is
                // why this runs on the dedicated MTA thread created in ReleaseRefactoringThreads.
                WaitHandle[] events = m_threadBusyEvets;
                WaitHandle.WaitAll(events);
            }
            catch (ThreadInterruptedException)
            {
                bool isEnabled = m_logger.IsEnabled;
            }
            catch (ThreadAbortException)
            {
                bool isEnabled = m_logger.IsEnabled;
            }
            // Clears every per-thread slot after the wait, so workers and their parsers can be
            // released.
            for (int i = 0; i < m_threadNumber; i++)
            {
                m_threads[i] = null;
                m_parsers[i] = null;
                m_threadBusyEvets[i] = null;
                m_refactorsLists[i] = null;

            }
        }
        private void ReleaseRefactoringThreads()
        {
            Thread refactoringThreadStopper = new Thread(RefactoringThreadStopper)
            {
                Name = "Stopping thread",
                IsBackground = true
            };

            refactoringThreadStopper.SetApartmentState(ApartmentState.MTA);
            refactoringThreadStopper.Start();
            // Blocks the caller and checks every 200 ms until the stopper thread has finished
            // waiting and clearing.
            while (refactoringThreadStopper.IsAlive)
                Thread.Sleep(200);
        }

        internal void Stop()
        {
            // Raises the cancel flag before waiting, so the workers leave after their current item
            // instead of draining the whole queue.
            m_isCancel = true;
            WaitFinishRefactors();
            m_textObjects.Clear();
        }

        internal void WaitFinishRefactors()
        {
            // m_threads is nulled at the end of this method, so any later call returns here.
            if (m_threads == null)
                return;
            // Multi-CPU mode waits for the workers. Single-CPU mode has already finished its work
            // inside Start, so it only drops its references.
            if (m_useMultiCpu)
                ReleaseRefactoringThreads();
            else
            {
                m_parsers[0] = null;
                m_refactorsLists[0] = null;
            }
            m_threads = null;
            m_parsers = null;
            m_threadBusyEvets = null;
            m_refactorsLists = null;
            m_textObjects.Clear();
        }
	    
	    #endregion methods
    }
}
