/*
 * Wraps a management service channel so the UI can start scans, analyses, index maintenance and
 * policy actions on a remote agent, and turns each caught FaultException into the exception built
 * by CreateDefragAgentException. Most long-running calls share one taskRunning flag, so a second
 * such call is refused while one is active. The flag is set before the remote call is awaited and
 * is cleared in a finally block, so it is released whether the call succeeds or fails. The
 * Refresh* and GetDuplicates* calls receive an operation id and poll CheckOperationStatusAsync
 * until the agent reports it finished, while the index and delete calls simply await the remote
 * call.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;

using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Models;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.UI.Clients
{
    /// <summary>
    /// Acts both as a client channel holder and as an IManagementService itself, so callers can use
    /// it wherever the interface is expected.
    /// </summary>
    internal class ManagementServiceClient : AgentClientBase<IManagementService>, IManagementService, IDisposable
    {
        /// <summary>
        /// Busy flag read and written by the Refresh*, index and DeleteDuplicate methods and by
        /// Create; GetDuplicates*, the Notify* calls, policy calls and GetResources neither check
        /// nor set it.
        /// </summary>
        private bool taskRunning;

        public bool TaskRunning
        {
            get { return taskRunning; }
            set { taskRunning = value; }
        }

        /// <summary>
        /// The endpoint address is passed to the base class; the binding is then reached through
        /// Endpoint to change its timeouts.
        /// </summary>
        public ManagementServiceClient(string endpointAddress) : base(endpointAddress)
        {
            TaskRunning = TaskRunning;
            // An hour for open, send and receive lets the awaited calls below run for a long time
            // without the binding timing out.
            Endpoint.Binding.OpenTimeout = TimeSpan.FromHours(1.0);
            Endpoint.Binding.ReceiveTimeout = TimeSpan.FromHours(1.0);
            Endpoint.Binding.SendTimeout = TimeSpan.FromHours(1.0);
        }

        /// <summary>
        /// Returns this same instance when idle, so callers get no new channel; when a guarded
        /// operation is active it throws the error built from a FaultException instead.
        /// </summary>
        public IManagementService Create()
        {
            if (taskRunning)
            {
                throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            return this;
        }

        /// <summary>
        /// Polls the agent until it reports the operation finished; there is no upper bound on the
        /// number of polls, so it only returns once the status is true or a call throws.
        /// </summary>
        private async Task WaitResultAsync(Guid operationId)
        {
            // The first check comes after 300 ms, later ones every 1000 ms; an operation finishing
            // at 2.5 s is seen at the check near 3.3 s (0.3, 1.3, 2.3, then 3.3), plus call time.
            await Task.Delay(300);
            var isFinished = await Channel.CheckOperationStatusAsync(operationId);
            // A fault from a status check is not caught here; it reaches the caller's catch, which
            // wraps it.
            while (!isFinished)
            {
                await Task.Delay(1000);
                isFinished = await Channel.CheckOperationStatusAsync(operationId);
            }
        }

        /// <summary>
        /// Starts a refresh of all servers and waits for it to finish before returning.
        /// </summary>
        public async Task<Guid> RefreshServersAsync(bool recursive, ScanDensity scanDensity)
        {
            // While another guarded operation runs, the call is skipped silently rather than
            // throwing, unlike the index methods below.
            if (taskRunning)
            {
                return System.Guid.Empty;
            }
            try
            {
                // The flag is raised before the first await so a second call made while this one
                // is suspended sees it set.
                taskRunning = true;
                var operationId = await Channel.RefreshServersAsync(recursive, scanDensity);
                await WaitResultAsync(operationId);
                // Guid.Empty is returned both here and on the busy path, so the result does not
                // distinguish a completed refresh from a skipped one, and the agent's operation id
                // is not passed back.
                return Guid.Empty;
            }
            catch (FaultException e)
            {
                // Only FaultException is converted; other exception types from the channel or the
                // polling pass through unchanged.
                throw CreateDefragAgentException(e);
            }
            finally
            {
                // Runs after success, a caught fault or any other exception, so the flag cannot
                // stay set after this method ends.
                taskRunning = false;
            }
        }

        /// <summary>
        /// Same guard, polling and Guid.Empty result as RefreshServersAsync, limited to one server.
        /// </summary>
        public async Task<Guid> RefreshServerAsync(int serverId, bool recursive, ScanDensity scanDensity)
        {
            if (taskRunning)
            {
                return System.Guid.Empty;
            }
            try
            {
                taskRunning = true;
                var operationId = await Channel.RefreshServerAsync(serverId, recursive, scanDensity);
                await WaitResultAsync(operationId);
                return Guid.Empty;
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
            finally
            {
                taskRunning = false;
            }
        }

        /// <summary>
        /// Same pattern as the other refresh methods, for the databases of one server.
        /// </summary>
        public async Task<Guid> RefreshDatabasesAsync(int serverId, bool recursive, ScanDensity scanDensity)
        {
            if (taskRunning)
            {
                return System.Guid.Empty;
            }
            try
            {
                taskRunning = true;
                var operationId = await Channel.RefreshDatabasesAsync(serverId, recursive, scanDensity);
                await WaitResultAsync(operationId);
                return Guid.Empty;
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
            finally
            {
                taskRunning = false;
            }
        }

        /// <summary>
        /// Same pattern, for the tables of one database; parameter order differs from the other
        /// refresh methods and is forwarded as given.
        /// </summary>
        public async Task<Guid> RefreshTablesAsync(ScanDensity scanDensity, int databaseId, bool recursive)
        {
            if (taskRunning)
            {
                return System.Guid.Empty;
            }
            try
            {
                taskRunning = true;
                var operationId = await Channel.RefreshTablesAsync(scanDensity, databaseId, recursive);
                await WaitResultAsync(operationId);
                return Guid.Empty;
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
            finally
            {
                taskRunning = false;
            }
        }

        /// <summary>
        /// Unlike the Refresh*Async methods above, it has no operation id to poll: it awaits the
        /// remote call directly and, when busy, throws instead of returning.
        /// </summary>
        public async Task RefreshIndicesAsync(int tableId, ScanDensity scanDensity)
        {
            try
            {
                // When busy, the else branch throws the error built from a new FaultException
                // carrying the in-progress message.
                if (!taskRunning)
                {
                    taskRunning = true;
                    try
                    {
                        await Channel.RefreshIndicesAsync(tableId, scanDensity);
                    }
                    finally
                    {
                        // The inner finally clears the flag before the outer catch wraps any
                        // fault, so a wrapped error never leaves the client marked busy.
                        taskRunning = false;
                    }
                } else
                    throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            catch (FaultException e)
            {
                // Faults from the remote call, after the flag is cleared, are converted here.
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Same guard and wrapping as RefreshIndicesAsync, for a single index.
        /// </summary>
        public async Task RefreshIndexAsync(int indexId, ScanDensity scanDensity)
        {
            try
            {
                if (!taskRunning)
                {
                    taskRunning = true;
                    try
                    {
                        await Channel.RefreshIndexAsync(indexId, scanDensity);
                    }
                    finally
                    {
                        taskRunning = false;
                    }
                } else
                    throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// The nullable ids pick the scope and are forwarded to the agent unchanged; this method
        /// applies no rule about which combination is valid.
        /// </summary>
        public async Task AnalyzeIndicesAsync(ScanDensity scanDensity, int? serverId = default(int?), int? databaseId = default(int?), int? tableId = default(int?), int? indexId = default(int?))
        {
            try
            {
                if (!taskRunning)
                {
                    taskRunning = true;
                    try
                    {
                        await Channel.AnalyzeIndicesAsync(scanDensity, serverId, databaseId, tableId, indexId);
                    }
                    finally
                    {
                        taskRunning = false;
                    }
                } else
                    throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Same guard and wrapping as AnalyzeIndicesAsync, calling the reorganize operation.
        /// </summary>
        public async Task ReorganizeIndicesAsync(ScanDensity scanDensity, int? serverId = default(int?), int? databaseId = default(int?), int? tableId = default(int?), int? indexId = default(int?))
        {
            try
            {
                if (!taskRunning)
                {
                    taskRunning = true;
                    try
                    {
                        await Channel.ReorganizeIndicesAsync(scanDensity, serverId, databaseId, tableId, indexId);
                    }
                    finally
                    {
                        taskRunning = false;
                    }
                } else
                    throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Adds a fillFactor switch, default false, passed through to the agent as is.
        /// </summary>
        public async Task RebuildIndicesAsync(ScanDensity scanDensity, int? serverId = default(int?), int? databaseId = default(int?), int? tableId = default(int?), int? indexId = default(int?), bool fillFactor = false)
        {
            try
            {
                if (!taskRunning)
                {
                    taskRunning = true;
                    try
                    {
                        await Channel.RebuildIndicesAsync(scanDensity, serverId, databaseId, tableId, indexId, fillFactor);
                    }
                    finally
                    {
                        taskRunning = false;
                    }
                } else
                    throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Same as RebuildIndicesAsync but calls the online rebuild operation.
        /// </summary>
        public async Task RebuildOnlineIndicesAsync(ScanDensity scanDensity, int? serverId = default(int?), int? databaseId = default(int?), int? tableId = default(int?), int? indexId = default(int?), bool fillFactor = false)
        {
            try
            {
                if (!taskRunning)
                {
                    taskRunning = true;
                    try
                    {
                        await Channel.RebuildOnlineIndicesAsync(scanDensity, serverId, databaseId, tableId, indexId, fillFactor);
                    }
                    finally
                    {
                        taskRunning = false;
                    }
                } else
                    throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Uses the same busy guard as the index operations, so it cannot overlap a refresh or
        /// rebuild started through this instance.
        /// </summary>
        public async Task DeleteDuplicateAsync(ScanDensity scanDensity, int? serverId = default(int?), int? databaseId = default(int?), int? tableId = default(int?), int? indexId = default(int?))
        {
            try
            {
                if (!taskRunning)
                {
                    taskRunning = true;
                    try
                    {
                        await Channel.DeleteDuplicateAsync(scanDensity, serverId, databaseId, tableId, indexId);
                    }
                    finally
                    {
                        taskRunning = false;
                    }
                }
                else
                    throw CreateDefragAgentException(new FaultException(@"Operation in progress, cannot start new one until the previous finishes"));
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// The Notify* calls only wrap faults; they ignore the busy flag and can run alongside a
        /// guarded operation.
        /// </summary>
        public async Task NotifyPolicyAddedAsync(int policyId)
        {
            try
            {
                await Channel.NotifyPolicyAddedAsync(policyId);
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        public async Task NotifyPolicyUpdatedAsync(int policyId)
        {
            try
            {
                await Channel.NotifyPolicyUpdatedAsync(policyId);
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        public async Task NotifyPolicyDeletedAsync(int policyId)
        {
            try
            {
                await Channel.NotifyPolicyDeletedAsync(policyId);
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Awaits only the remote call and does not poll an operation status or touch the busy
        /// flag.
        /// </summary>
        public async Task RunPolicyAsync(int policyId)
        {
            try
            {
                await Channel.RunPolicyAsync(policyId);
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Not guarded by the busy flag, so it can be called while a guarded operation is still in
        /// progress.
        /// </summary>
        public async Task CancelPolicyExecution(int policyId)
        {
            try
            {
                await Channel.CancelPolicyExecution(policyId);
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Awaits the agent's connection check and only wraps faults; any result beyond completion
        /// is not returned.
        /// </summary>
        public async Task CheckConnectionAsync(string connectionString)
        {
            try
            {
                await Channel.CheckConnectionAsync(connectionString);
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Public form of the status check with fault wrapping; WaitResultAsync calls the channel
        /// directly instead of this method.
        /// </summary>
        public async Task<bool> CheckOperationStatusAsync(Guid operationId)
        {
            try
            {
                return await Channel.CheckOperationStatusAsync(operationId);
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// The only step here is a call into a static member of MainForm; nothing in this method
        /// closes the channel itself.
        /// </summary>
        public void Dispose()
        {
            MainForm.managementServiceOnDispose();
        }

        /// <summary>
        /// Synchronous and without a catch, so a FaultException from this call reaches the caller
        /// unwrapped.
        /// </summary>
        public bool CheckAgentVersion(int version)
        {
            return Channel.CheckAgentVersion(version);
        }

        /// <summary>
        /// Also synchronous and unwrapped; the agent's value is returned as received.
        /// </summary>
        public int ReturnAgnetVersion()
        {
            return Channel.ReturnAgnetVersion();
        }

        /// <summary>
        /// Polls like the refresh methods but neither checks nor sets the busy flag, so it can
        /// overlap a guarded operation; it also returns Guid.Empty after completion.
        /// </summary>
        public async Task<Guid> GetDuplicates(int serverId, ScanDensity scanDensity)
        {
            try
            {
                var operationId = await Channel.GetDuplicates(serverId, scanDensity);
                await WaitResultAsync(operationId);
                return Guid.Empty;
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Same as GetDuplicates, narrowed by the extra id passed to the agent.
        /// </summary>
        public async Task<Guid> GetDuplicatesForDatabase(int serverId, int sqlId, ScanDensity scanDensity)
        {
            try
            {
                var operationId = await Channel.GetDuplicatesForDatabase(serverId, sqlId, scanDensity);
                await WaitResultAsync(operationId);
                return Guid.Empty;
            }
            catch (FaultException e)
            {
                throw CreateDefragAgentException(e);
            }
        }

        /// <summary>
        /// Returns the agent's result directly with no fault wrapping and no busy check.
        /// </summary>
        public async Task<ResourcesModel> GetResources(string server, System.Collections.Generic.List<int?> databaseId)
        {
            return await Channel.GetResources(server, databaseId);
        }
    }
}
