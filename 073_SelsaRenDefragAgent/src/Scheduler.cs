/*
 * Keeps one scheduled PolicyTask per added policy id in an in-memory list, and builds each task
 * through an IPolicyTaskFactory. Adding a policy schedules a new task. Removing one disposes its
 * task. Run and cancel look the task up by policy id. All work is done synchronously, and each
 * method returns an already completed task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Agent.Properties;

namespace SelsaRen.Defrag.Agent
{
    class Scheduler : IScheduler
    {
        private readonly IPolicyTaskFactory m_policyTaskFactory;

        /// <summary>
        /// Convenience constructor that builds the default PolicyTaskFactory from the data context
        /// factory and the SQL service.
        /// </summary>
        public Scheduler(IDataContextFactory dataContextFactory, ISqlService sqlService)
            : this(new PolicyTaskFactory(dataContextFactory, sqlService))
        {
        }

        private readonly List<PolicyTask> m_policyTasks = new List<PolicyTask>();

        public Scheduler(IPolicyTaskFactory policyTaskFactory)
        {
            m_policyTaskFactory = policyTaskFactory;
        }

        public Task AddPolicyAsync(int policyId)
        {
            // Ids already in the list are not checked, so adding the same policy twice keeps two
            // tasks, and lookups by id find only the first of them.
            var task = m_policyTaskFactory.Create(policyId);
            task.Schedule();
            m_policyTasks.Add(task);
            return Task.FromResult(0);
        }

        public Task RemovePolicyAsync(int policyId)
        {
            var task = m_policyTasks.Find(t => t.PolicyId == policyId);
            // An unknown id is ignored without error, unlike in RunPolicyAsync and
            // CancelPolicyExecution.
            if (task != null)
            {
                task.Dispose();
                m_policyTasks.Remove(task);
            }
            return Task.FromResult(0);
        }

        public async Task UpdatePolicyAsync(int policyId)
        {
            // Remove runs first so that the rebuilt task replaces the old one instead of sitting
            // beside it; for an id that was never added, this only adds.
            await RemovePolicyAsync(policyId);
            await AddPolicyAsync(policyId);
        }

        public Task RunPolicyAsync(int policyId)
        {
            var policyTask = m_policyTasks.Find(t => t.PolicyId == policyId);
            // A missing id is logged and then raised as ItemNotFoundException;
            // CancelPolicyExecution handles a missing id the same way.
            if (policyTask == null)
            {
                Logger.Error(Resources.PolicyNotFound, policyId);
                throw new ItemNotFoundException(string.Format(Resources.PolicyNotFound, policyId));
            }

            policyTask.Run();
            return Task.FromResult(0);
        }

        public Task CancelPolicyExecution(int policyId)
        {
            var policyTask = m_policyTasks.Find(t => t.PolicyId == policyId);
            if (policyTask == null)
            {
                Logger.Error(Resources.PolicyNotFound, policyId);
                throw new ItemNotFoundException(string.Format(Resources.PolicyNotFound, policyId));
            }

            policyTask.Cancel();

            return Task.FromResult(0);
        }

        public void Dispose()
        {
            m_policyTasks.ForEach(t => t.Dispose());
            m_policyTasks.Clear();
        }
    }
}
