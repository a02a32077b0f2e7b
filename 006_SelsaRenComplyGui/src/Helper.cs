using System;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Calls the screens make to run work later or aside.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// Runs action on the calling thread's context after timeout milliseconds, unless the
        /// returned source is cancelled first (a progress note shown only for slow answers).
        /// </summary>
        public static CancellationTokenSource CallTimeout(uint timeout, Action action)
        {
            var cancelSource = new CancellationTokenSource();
            TaskScheduler scheduler = SynchronizationContext.Current != null
                ? TaskScheduler.FromCurrentSynchronizationContext()
                : TaskScheduler.Default;

            Task.Delay((int)timeout, cancelSource.Token).ContinueWith(t =>
            {
                if (!cancelSource.IsCancellationRequested)
                    action();
            }, cancelSource.Token, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);

            return cancelSource;
        }

        /// <summary>
        /// Runs action aside, then completed with its result on the calling thread's context.
        /// </summary>
        public static void CallAsync<T>(Func<T> action, Action<T> completed)
        {
            TaskScheduler scheduler = SynchronizationContext.Current != null
                ? TaskScheduler.FromCurrentSynchronizationContext()
                : TaskScheduler.Default;

            Task.Factory.StartNew(action).ContinueWith(t => completed(t.Result), CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);
        }
    }
}
