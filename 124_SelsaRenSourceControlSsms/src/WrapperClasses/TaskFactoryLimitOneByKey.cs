/*
 * Runs at most one task per string key on this factory's scheduler. A caller asking for a key
 * whose task is still registered gets that same task back instead of a new one.
 * StartNewOrUseExisting adds tasks to the shared registry under a lock, and FinishedUsing, run by
 * a continuation, removes each entry when its task ends.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    public class TaskFactoryLimitOneByKey : TaskFactory
    {
        private readonly Dictionary<string, Task> m_inUse = new Dictionary<string, Task>();

        public TaskFactoryLimitOneByKey() : base()
        {
        }

        public TaskFactoryLimitOneByKey(CancellationToken cancellationToken) : base(cancellationToken)
        {
        }

        public TaskFactoryLimitOneByKey(TaskScheduler scheduler) : base(scheduler)
        {
        }

        public TaskFactoryLimitOneByKey(TaskCreationOptions creationOptions, TaskContinuationOptions continuationOptions) : base(creationOptions, continuationOptions)
        {
        }

        public TaskFactoryLimitOneByKey(CancellationToken cancellationToken, TaskCreationOptions creationOptions, TaskContinuationOptions continuationOptions, TaskScheduler scheduler) : base(cancellationToken, creationOptions, continuationOptions, scheduler)
        {
        }

        /// <summary>
        /// Called from the continuation set in StartNewOrUseExisting for any outcome, including
        /// fault or cancellation. It removes the key only while the key still maps to that task, so
        /// another task stored under the key stays registered.
        /// </summary>
        protected virtual void FinishedUsing(string key, Task taskThatJustCompleted)
        {
            lock(m_inUse)
            {
                if (m_inUse.ContainsKey(key) && m_inUse[key]==taskThatJustCompleted)
                {
                    m_inUse.Remove(key);
                }
            }
        }

        public Task StartNewOrUseExisting(string key, Action<CancellationToken> action)
        {
            return StartNewOrUseExisting(key, action, CancellationToken);
        }

        public Task StartNewOrUseExisting(string key, Action<CancellationToken> action, CancellationToken cancellationToken)
        {
            // Uses the factory's token directly when the caller passed that same token; otherwise
            // it links both, so cancelling either one cancels the task.
            CancellationToken combined = cancellationToken == CancellationToken ? CancellationToken : CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, CancellationToken).Token;

            // The check, add and start happen under one lock, so two callers with the same key
            // cannot both create a task.
            lock(m_inUse)
            {
                // A reused task keeps its own action and token; the action and token passed in
                // this call are then ignored.
                if (m_inUse.ContainsKey(key))
                {
                    return m_inUse[key];
                }

                Task result = new Task(() => action(combined), combined);
                m_inUse.Add(key, result);
                result.ContinueWith((Task finished)=> FinishedUsing(key, result));
                result.Start(Scheduler);
                return result;
            }
        }
    }
}
