/*
 * Feeds a queue of commented SQL objects to a processing callback, either on the calling thread or
 * on one background thread per processor. In multi-CPU mode the constructor gives each thread its
 * own parser, refactor list and unsignalled busy event. Start then launches the threads, and each
 * one takes items from the shared queue under a lock until the queue is empty or cancelled,
 * setting its event as it exits. Stop raises the cancel flag and calls WaitFinishRefactors, which
 * waits on all busy events from a helper thread before dropping the per-thread arrays. In
 * single-thread mode Start drains the queue synchronously with the helper's own parser.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
    /// <summary>
    /// Helper class for multi cpu refactoring
    /// </summary>
    internal class RefactorThreadHelper
    {
        /// <summary>
        /// The callback gets the parser and refactor list owned by the thread running it, so these
        /// objects are never handed to two threads at once.
        /// </summary>
        public delegate void TextObjectProcessingEvent(SqlCommentedObject sqlObject, Parser parser, RefactorEntryList refactors);
        /// <summary>
        /// Worker threads dequeue from this shared queue under a lock on it; the single-thread path
        /// in Start dequeues without locking.
        /// </summary>
        readonly Queue<SqlCommentedObject> m_textObjects;
        readonly bool m_useMultiCpu;
        /// <summary>
        /// Set by Stop and read by workers before each item, so an item already passed to the
        /// callback runs to completion.
        /// </summary>
        bool m_isCancel;
        readonly TextObjectProcessingEvent m_processingEvent;
        readonly int m_threadNumber;
        Thread[] m_threads;
        Parser[] m_parsers;
        /// <summary>
        /// One event per worker, created unsignalled and set in the worker's finally block; the
        /// stopper thread waits on all of them.
        /// </summary>
        ManualResetEvent[] m_threadBusyEvets;              
        RefactorEntryList[] m_refactorsLists;
        readonly FormattingLogger m_logger; 

        
        /// <summary>
        /// Create instance of <see cref="RefactorThreadHelper"/>
        /// </summary>
        /// <param name="helper">Refactor text object helper</param>
        /// <param name="textObjects">Set of text objects</param>
        /// <param name="processingEvent">Processing event caller</param>
        /// <param name="useMultiCPU">If it is <b>true</b> refactoring process will be done over multiple CPU threads.
        /// Otherwise it will use current thread </param>
        internal RefactorThreadHelper(RefactorTextObjectHelper helper, IEnumerable<SqlCommentedObject> textObjects,
                                    TextObjectProcessingEvent processingEvent, bool useMultiCPU)
        {
            m_useMultiCpu = useMultiCPU;
            // The Queue constructor copies the sequence, so later changes to textObjects have no
            // effect here.
            m_textObjects = new Queue<SqlCommentedObject>(textObjects);
            m_processingEvent = processingEvent;
            m_logger = helper.Logger;
            if(useMultiCPU)
            {
                // For example, with 8 processors this creates 8 threads, 8 parsers, 8 events and 8
                // refactor lists, one set per thread index.
                m_threadNumber = Environment.ProcessorCount;
                m_threads = new Thread[m_threadNumber];
                m_parsers = new Parser[m_threadNumber];
                m_threadBusyEvets = new ManualResetEvent[m_threadNumber];                
                m_refactorsLists = new RefactorEntryList[m_threadNumber];
                for (int i = 0; i < m_threadNumber; i++ )
                {	                                        
                    // Threads are only created here; Start runs them, and IsBackground keeps them
                    // from holding the process open.
                    m_threads[i] = new Thread(BackgroundStatementProcess)
                        { Name = "Refactorring thread [" + i + "]", IsBackground = true };
                    m_threads[i].SetApartmentState(ApartmentState.MTA);
                    // A fresh parser per thread, so workers never share the helper's parser.
                    m_parsers[i] = CreateParser(null);
                    m_threadBusyEvets[i] = new ManualResetEvent(false);
                    m_refactorsLists[i] = helper.GetRefactorList();
                }               
                return;
            }
            // The single-slot arrays leave m_threads non-null so WaitFinishRefactors still clears
            // state; m_threadBusyEvets stays null in this mode.
            m_threads = new Thread[1];
            m_parsers = new Parser[1];
            m_refactorsLists = new RefactorEntryList[1];
            m_parsers[0] = helper.Parser;
            m_refactorsLists[0] = helper.GetRefactorList();
        }
        
        /// <summary>
        /// Starts refactoring process
        /// </summary>
        internal void Start()
        {
            if (m_useMultiCpu)
            {
                for (int i = 0; i < m_threadNumber; i++ )
                    m_threads[i].Start(i);
                // Returns without waiting; callers use WaitFinishRefactors or Stop to wait for the
                // workers.
                return;
            }
            if (m_processingEvent != null)
            {	                
                var parser = m_parsers[0];                
                var refactor = m_refactorsLists[0];
                // Processes every queued object before Start returns.
                while (m_textObjects.Count > 0)
                {
                    var currentObject = m_textObjects.Dequeue();
                    m_processingEvent(currentObject, parser, refactor);
                }
            }
        }

        /// <summary>
        /// Stops refactoring process
        /// </summary>
        internal void Stop()
        {            
            // The flag is raised before waiting so workers leave after their current item instead
            // of draining the queue.
            m_isCancel = true;
            WaitFinishRefactors();
            m_textObjects.Clear();
        }

        /// <summary>
        /// Waits while refactoring process is being finished
        /// </summary>
        internal void WaitFinishRefactors()
        {
            // m_threads is nulled further down, so a second call returns here at once.
            if (m_threads == null) return;
            if (m_useMultiCpu)
            {
                ReleaseRefactoringThreads();
            }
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

        private void ReleaseRefactoringThreads()
        {
            // The wait runs on its own thread while this caller polls IsAlive every 200 ms.
            var ReleaseThread = new Thread(RefactoringThreadStopper) 
                            { 
                                Name = "Stopping thread", IsBackground = true 
                            };
            ReleaseThread.SetApartmentState(ApartmentState.MTA);
            ReleaseThread.Start();
            while(ReleaseThread.IsAlive)
                Thread.Sleep(200);
        }

        private void RefactoringThreadStopper()
        {
            try
            {
                // The event array is passed as WaitHandle[] through array covariance, and WaitAll
                // returns once every worker has signalled.
                WaitHandle[] waitObj = m_threadBusyEvets;
                WaitHandle.WaitAll(waitObj);
            }
            catch (ThreadInterruptedException)
            {
                // Interrupt and abort are caught here so the clearing loop below still runs.
                var enable = m_logger.IsEnabled;
            }
            catch (ThreadAbortException)
            {
                var enable = m_logger.IsEnabled;
            }
            for(int i = 0; i < m_threadNumber; i++)
            {
                m_threads[i] = null;
                m_parsers[i] = null;
                m_threadBusyEvets[i] = null;
                m_refactorsLists[i] = null;
            }
        }
  
        private void BackgroundStatementProcess(Object stateInfo)
        {
            // The thread index that Start passed in.
            var threadID = (int)stateInfo;

            try
            {
                while (true)
                {
                    if (m_isCancel) break;
                    SqlCommentedObject currentObject;
                    lock (m_textObjects)
                    {
                        // The emptiness check and the dequeue share one lock, so two workers
                        // cannot both take the last item.
                        if (m_textObjects.Count == 0) break;
                        currentObject = m_textObjects.Dequeue();
                    }
                    var parser = m_parsers[threadID];
                    // A cleared parser slot or a null queued object ends this worker.
                    if (parser == null || currentObject == null) break;
                    if (m_processingEvent != null)
                    {
                        var refactorList = m_refactorsLists[threadID];
                        m_processingEvent(currentObject, parser, refactorList);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends only this worker; the others keep going, and the error is
                // traced only when logging is enabled.
                if (m_logger.IsEnabled) m_logger.TraceAlways("Error in refactoring thread [{0}]. Error {1}", threadID, e);
            }
            finally
            {
                // The event is set on every exit path, including exceptions, so the stopper's
                // WaitAll can return.
                m_threadBusyEvets[threadID].Set();
            }
        }

        /// <summary>
        /// The constructor passes a null progressInfo.
        /// </summary>
        private static Parser CreateParser(IProgressInfo progressInfo)
        {

            var tokenzier = new Tokenizer(GrammarLoader.Grammar);
            // Leaves the token, reduction, error and statement actions null, so processing depends
            // only on the parser's own state.
            var parser = new Parser(tokenzier, progressInfo)
            {
                Mode = Parser.TokenMode.MergeWhitespace,
                States = Parser.OptionStates.Semantic | Parser.OptionStates.CommentOwnership,
                TokenAction = null,
                ReductionAction = null,
                ErrorAction = null,
                StatementAction = null
            };

            return parser;
        }
    }
}
