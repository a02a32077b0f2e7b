/*
 * Runs at most one task per string key at a time. A request for a key whose task is still
 * registered returns that task instead of starting another. Each new task has a continuation that
 * removes its key when it finishes, after which the next request for that key starts a fresh task.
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

        public TaskFactoryLimitOneByKey()
        {
        }

        public TaskFactoryLimitOneByKey(CancellationToken cancellationToken): base(cancellationToken)
        {
        }

        public TaskFactoryLimitOneByKey(TaskScheduler scheduler): base(scheduler)
        {
        }

        public TaskFactoryLimitOneByKey(TaskCreationOptions creationOptions, TaskContinuationOptions continuationOptions): base(creationOptions, continuationOptions)
        {
        }

        public TaskFactoryLimitOneByKey(CancellationToken cancellationToken, TaskCreationOptions creationOptions, TaskContinuationOptions continuationOptions, TaskScheduler scheduler): base(cancellationToken, creationOptions, continuationOptions, scheduler)
        {
        }

        protected virtual void FinishedUsing(string key, Task taskThatJustCompleted)
        {
            lock (m_inUse)
            {
                // The entry is removed only if it still maps to the finishing task, so a different
                // task under the same key is kept.
                if (m_inUse.ContainsKey(key) && m_inUse[key] == taskThatJustCompleted)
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
            // A caller token other than the factory's own is linked with it, so cancelling either
            // one cancels the action.
            CancellationToken combined = (cancellationToken == CancellationToken) ? CancellationToken : CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, CancellationToken).Token;

            lock (m_inUse)
            {
                if (m_inUse.ContainsKey(key))
                {
                    // The existing task is returned as it is, so this call's action and token are
                    // ignored.
                    return m_inUse[key];
                }

                var task = new Task(() => action(combined), combined);
                m_inUse.Add(key, task);

                task.ContinueWith(finished =>
                {
                    FinishedUsing(key, task);
                });

                // The task starts inside the lock, after its entry and continuation exist. If it
                // finishes at once, FinishedUsing waits on the same lock until this call returns.
                task.Start(Scheduler ?? TaskScheduler.Current);

                return task;
            }
        }
    }
}
