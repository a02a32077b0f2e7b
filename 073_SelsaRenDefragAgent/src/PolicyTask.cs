/*
 * Runs one policy over and over on its schedule. Schedule reads the policy, works out the wait
 * until its next run and starts a loop. The loop waits, runs the policy through the executor, then
 * schedules again. Schedule, Run and Cancel share one cancellation token source that stops the
 * current loop. Validation errors and cancellation end the loop quietly, and a delay exception
 * retries after the policy's lock delay. Dispose cancels the loop, then blocks until it ends.
 */
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Extensions;
using SelsaRen.Common.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Agent.TSQL;

namespace SelsaRen.Defrag.Agent
{
    internal class PolicyTask : IDisposable
    {
        private readonly IDataContextFactory m_dataContextFactory;
        /// <summary>
        /// Schedule and Run each replace this source, and Cancel sets it to null, so a second
        /// Cancel does nothing.
        /// </summary>
        private CancellationTokenSource m_cts = new CancellationTokenSource();
        private readonly IPolicyExecutor m_policyExecutor;
        private Task m_task;

        public int PolicyId { get; private set; }
        public bool IsCompleted { get { return m_task.IsCompleted; } }

        public PolicyTask(int policyId, IDataContextFactory dataContextFactory, ISqlService sqlService)
            : this(policyId, dataContextFactory, new PolicyExecutors(dataContextFactory, sqlService))
        { }

        public PolicyTask(int policyId, IDataContextFactory dataContextFactory, IPolicyExecutor policyExecutor)
        {
            m_dataContextFactory = dataContextFactory;
            m_policyExecutor = policyExecutor;
            PolicyId = policyId;
        }

        public void Schedule()
        {
            m_cts = new CancellationTokenSource();
            m_task = Schedule(m_cts.Token);
        }

        public void Cancel()
        {
            if (m_cts != null)
            {
                // Only a loop that is still running gets cancelled, but the source is dropped
                // either way.
                if (m_task != null && !IsCompleted)
                {
                    m_cts.Cancel();
                }
                m_cts = null;
            }
        }

        private Task Schedule(CancellationToken cancellationToken)
        {
            var currentTime = DateTimeOffset.UtcNow;
            using (var dataContext = m_dataContextFactory.Create())
            {
                var policy = dataContext.Policies.Find(PolicyId);
                var nextRun = policy.GetNextRun(currentTime);
                if (nextRun != null)
                {
                    // A next run at 02:00 with a current time of 01:30 gives a 30-minute delay;
                    // the difference is nullable, hence Value.
                    var delay = nextRun - currentTime;
                    return ExecuteAndRescheduleAsync(delay.Value, cancellationToken);
                }
                else
                {
                    // With no next run, the returned task is already complete, so IsCompleted
                    // reports true and the policy is not run again.
                    return Task.FromResult(0);
                }
            }
        }

        private async Task ExecuteAndRescheduleAsync(TimeSpan delay, CancellationToken cancellationToken)
        {
            try
            {
                await delay.SafeDelay(cancellationToken);
                await m_policyExecutor.ExecuteAsync(PolicyId, cancellationToken);
                // Each cycle reads the policy again, so schedule changes take effect from the next
                // run.
                await Schedule(cancellationToken);
            }
            catch (PolicyValidationException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            catch (PolicyDelayException)
            {
                // The retry uses the same token, so Cancel still stops it.
                await Reschedule(cancellationToken);
            }
        }

        public void Dispose()
        {
            Cancel();
            try
            {
                // Blocks until the loop ends; the catch logs only a fixed resource message, not
                // the exception itself.
                m_task?.GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                Logger.Error(Properties.Resources.UnhandledPolicyTaskException);
            }
        }

        public void Run()
        {
            // Cancel asks any pending loop to stop before the new loop starts at once with a zero
            // delay.
            Cancel();
            m_cts = new CancellationTokenSource();
            m_task = ExecuteAndRescheduleAsync(TimeSpan.Zero, m_cts.Token);
        }

        private Task Reschedule(CancellationToken cancellationToken)
        {
            var currentTime = DateTimeOffset.UtcNow;
            using (var dataContext = m_dataContextFactory.Create())
            {
                var policy = dataContext.Policies.Find(PolicyId);
                // DelayOnLock is read as minutes: a value of 5 gives a 5-minute wait before the
                // retry.
                var delay = new TimeSpan(0, policy.DelayOnLock, 0);
                return ExecuteAndRescheduleAsync(delay, cancellationToken);
            }
        }
    }
}
