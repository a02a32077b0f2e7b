/*
 * Runs index maintenance on SQL Server instances. It lists matching indexes through the SQL
 * service, turns them into analysis results, and can reorganize, rebuild (offline or online, with
 * a fill factor or a maxDop value) or delete duplicates. Every public operation starts with
 * GetIndexesListAsync, which reads the server set and the ShowSystemDatabases setting from the
 * agent's own database. Each listed index is then passed to OperateIndex through
 * ForEachAggregatingAsync. OperateIndex stores the index locally if needed, marks it with the
 * chosen status and server process id, runs the SQL command, then resets the row to Ready and
 * rethrows any failure. PolicyOperateIndex follows the same flow for automatic defrag and returns
 * the stored entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Data;
using SelsaRen.Defrag.Agent.Properties;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Extensions;

namespace SelsaRen.Defrag.Agent
{
    public class IndexManager : IIndexManager
    {
        /// <summary>
        /// Activity initiator
        /// </summary>
        public ActivityInitiator ActivityInitiator { get; set; }

        /// <summary>
        /// Creates the agent's own data context. Each method opens a context in a using block and
        /// disposes it before returning, so no tracked entities are shared between calls or between
        /// indexes.
        /// </summary>
        private readonly IDataContextFactory m_dataContextFactory;
        /// <summary>
        /// Does the work on the target SQL Server instances: listing indexes, checking parents,
        /// reading process ids, and issuing rebuild, reorganize and delete commands.
        /// </summary>
        private readonly ISqlService m_sqlService;

        public IndexManager(IDataContextFactory dataContextFactory, ISqlService sqlService)
        {
            // Both dependencies are checked once here, so the methods below use the fields without
            // null checks.
            if (dataContextFactory == null)
            {
                throw new ArgumentNullException(nameof(dataContextFactory));
            }
            if (sqlService == null)
            {
                throw new ArgumentNullException(nameof(sqlService));
            }

            m_dataContextFactory = dataContextFactory;
            m_sqlService = sqlService;
        }

        /// <summary>
        /// Collects the indexes matching indexId from one server or from every stored server, in
        /// server order. A SqlException from any server discards everything gathered so far and
        /// stops before later servers are queried.
        /// </summary>
        public async Task<List<Index>> GetIndexesListAsync(IndexId indexId, CancellationToken cancellationToken,
            ScanDensity scanDensity)
        {
            var resultList = new List<Index>();
            using (var db = m_dataContextFactory.Create())
            {
                // Passed on to the SQL service so the listing can include or leave out system
                // databases. The false argument is used when the setting is absent or not
                // parseable by bool.TryParse.
                var operateSystemDatabases = await db.Settings.TryGetValueAsync("ShowSystemDatabases", bool.TryParse, false, cancellationToken);

                var servers = new List<Server>();

                // A server name or a database id narrows the query to one server. The lookup
                // matches on Name only, so the database id alone does not pick the server.
                if (!string.IsNullOrEmpty(indexId.ServerName) || indexId.DatabaseSqlId != null)
                {
                    var server =
                        await db.Servers.FirstOrDefaultAsync(s => s.Name == indexId.ServerName, cancellationToken);
                    servers.Add(server);
                }
                else
                {
                    // When neither a server name nor a database id is given, every stored server
                    // is queried in turn.
                    servers = await db.Servers.ToListAsync(cancellationToken);
                }

                foreach (var server in servers)
                {
                    Exception exception = null;
                    try
                    {
                        var indicies = (await m_sqlService.GetIndiciesListByIndexIdAsync(server,
                            indexId, cancellationToken, operateSystemDatabases, scanDensity));
                        
                        // An empty list for a specific database can mean either no matching index
                        // or a missing parent object. CheckIndexIdParentAsync tells the two apart.
                        // The resulting ItemNotFoundException is not a SqlException, so it leaves
                        // the method without a service log entry.
                        if (indicies.Count == 0 && indexId.DatabaseSqlId != null)
                        {
                            if (!(await m_sqlService.CheckIndexIdParentAsync(server, indexId, cancellationToken)))
                            {
                                throw new ItemNotFoundException(Resources.TargetNotFound);
                            }
                        }

                        resultList.AddRange(indicies);
                    }
                    catch (SqlException ex)
                    {
                        exception = ex;
                    }

                    // The log entry is saved before the throw, so the error record survives even
                    // though the whole refresh fails. The caller receives
                    // AgentRefreshItemsException with the SqlException as its inner exception.
                    if (exception != null)
                    {
                        db.ServiceLogEntries.Add(
                            ServiceLogEntryFactory.Create(Resources.ErrorUpdatingIndicies, server.Name,
                                exception.Message,
                                ServiceLogEntryLevel.Error));
                        await db.SaveChangesAsync(cancellationToken);

                        Logger.Error(Resources.ErrorUpdatingIndicies);

                        throw new AgentRefreshItemsException(Resources.ErrorUpdatingIndicies, exception);
                    }
                    exception = null;
                }
            }

            return resultList;
        }

        /// <summary>
        /// Performs index analysis
        /// </summary>
        /// <param name="indexId"></param>
        /// <param name="scanDensity"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<IndexAnalysisResult[]> AnalyzeAsync(IndexId indexId, ScanDensity scanDensity,
            CancellationToken cancellationToken)
        {
            // Analysis is a projection of the listed indexes. results[i] corresponds to
            // indicies[i], and an empty list gives an empty array. Any failure from the listing
            // propagates unchanged.
            var indicies = await GetIndexesListAsync(indexId, cancellationToken, scanDensity);

            var results = new IndexAnalysisResult[indicies.Count];
            using (var db = m_dataContextFactory.Create())
            {
                for (var i = 0; i < indicies.Count; i++)
                {
                    var index = indicies[i];
                    
                    results[i] = new IndexAnalysisResult
                    {
                        IndexId = new IndexId(index),
                        Fragmentation = index.Fragmentation,
                        IsDuplicate = index.IsDuplicate,
                        IsUnused = index.IsUnused,
                        Pages = index.Pages,
                        PageDensity = index.PageDens,
                        IndexSize = index.IndexSize,
                        IsPadded = index.IsPadded
                    };
                }
                await db.SaveChangesAsync(cancellationToken);
            }

            return results;
        }

        /// <summary>
        /// Reorganize a given index
        /// </summary>
        /// <param name="indexId">Id of the index to be reorganized</param>
        /// <returns></returns>
        public async Task ReorganizeAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken)
        {
            // Reorganize uses the overload without maxDop, so OperateIndex runs with its default
            // value of 0.
            await DefragIndexAsync(indexId, scanDensity, cancellationToken, IndexStatus.Reorganizing);
        }

        /// <summary>
        /// Rebuild a given index
        /// </summary>
        /// <param name="indexId">Id of the index to be rebuilt</param>
        /// <param name="scanDensity"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task RebuildAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken,
            bool fillFactor)
        {
            // A true value selects the fill-factor rebuild status. A false value selects a plain
            // rebuild with maxDop 0; for example, RebuildAsync(id, d, t, false) reaches
            // RebuildIndexAsync with maxDop 0.
            if (fillFactor)
            {
                await DefragIndexAsync(indexId, scanDensity, cancellationToken, IndexStatus.IndexRebuildWithFillFactor);
            }
            else
            {
                await DefragIndexAsync(indexId, scanDensity, cancellationToken, IndexStatus.Rebuilding, 0);
            }
        }

        /// <summary>
        /// Passes the caller's maxDop straight through. For example, 4 arrives unchanged at
        /// RebuildIndexAsync for every listed index.
        /// </summary>
        public async Task RebuildAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken, int maxDop)
        {
            await DefragIndexAsync(indexId, scanDensity, cancellationToken, IndexStatus.Rebuilding, maxDop);
        }

        /// <summary>
        /// Rebuilds online an index
        /// </summary>
        /// <param name="indexId"></param>
        /// <param name="scanDensity"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="fillFactor"></param>
        /// <returns></returns>
        public async Task RebuildOnlineAsync(IndexId indexId, ScanDensity scanDensity,
            CancellationToken cancellationToken, bool fillFactor)
        {
            // Online counterpart of the fill-factor choice above. False means an online rebuild
            // with maxDop 0.
            if (fillFactor)
            {
                await DefragIndexOnlineAsync(indexId, scanDensity, cancellationToken,
                    IndexStatus.IndexRebuildOnlineWithFillFactor);
            }
            else
            {
                await DefragIndexOnlineAsync(indexId, scanDensity, cancellationToken, IndexStatus.RebuildingOnline, 0);
            }
        }

        /// <summary>
        /// Passes the caller's maxDop to every online rebuild of the listed indexes.
        /// </summary>
        public async Task RebuildOnlineAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken, int maxDop)
        {
            await DefragIndexOnlineAsync(indexId, scanDensity, cancellationToken, IndexStatus.RebuildingOnline, maxDop);
        }

        /// <summary>
        /// Delete duplicated index
        /// </summary>
        /// <param name="indexId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task DeleteDuplicateAsync(IndexId indexId, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            // Duplicate deletion reuses the per-index flow. The DeleteDuplicate status selects
            // DeleteDuplicateAsync inside OperateIndex.
            await DeleteIndexAsync(indexId, cancellationToken, IndexStatus.DeleteDuplicate, scanDensity);
        }

        #region supporting methods defrag/rebuild/reorganize

        private async Task DefragIndexAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken,
            IndexStatus status, int maxDop)
        {
            // Each helper first resolves the target into a concrete index list, then runs
            // OperateIndex once per index. The helpers differ only in which status they pass and
            // whether they forward maxDop.
            await (await GetIndexesListAsync(indexId, cancellationToken, scanDensity)).ForEachAggregatingAsync(
                index => OperateIndex(index, status, cancellationToken, scanDensity, maxDop),
                typeof(EntityException), typeof(OperationCanceledException));
        }

        private async Task DefragIndexAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken,
            IndexStatus status, bool fillFactor)
        {
            
            await (await GetIndexesListAsync(indexId, cancellationToken, scanDensity)).ForEachAggregatingAsync(
                index => OperateIndex(index, status, cancellationToken, scanDensity),
                typeof(EntityException), typeof(OperationCanceledException));
        }

        private async Task DefragIndexAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken,
            IndexStatus status)
        {
            await (await GetIndexesListAsync(indexId, cancellationToken, scanDensity)).ForEachAggregatingAsync(
                index => OperateIndex(index, status, cancellationToken, scanDensity),
                typeof(EntityException), typeof(OperationCanceledException));
        }

        private async Task DefragIndexOnlineAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken,
            IndexStatus status, bool fillFactor)
        {
            await (await GetIndexesListAsync(indexId, cancellationToken, scanDensity)).ForEachAggregatingAsync(
                index => OperateIndex(index, status, cancellationToken, scanDensity),
                typeof(EntityException), typeof(OperationCanceledException));
        }

        private async Task DefragIndexOnlineAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken,
            IndexStatus status, int maxDop)
        {
            await (await GetIndexesListAsync(indexId, cancellationToken, scanDensity)).ForEachAggregatingAsync(
                index => OperateIndex(index, status, cancellationToken, scanDensity, maxDop),
                typeof(EntityException), typeof(OperationCanceledException));
        }

        private async Task DefragIndexOnlineAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken,
            IndexStatus status)
        {
            await (await GetIndexesListAsync(indexId, cancellationToken, scanDensity)).ForEachAggregatingAsync(
                index => OperateIndex(index, status, cancellationToken, scanDensity),
                typeof(EntityException), typeof(OperationCanceledException));
        }

        private async Task DeleteIndexAsync(IndexId indexId, CancellationToken cancellationToken, IndexStatus status, ScanDensity scanDensity)
        {
            await (await GetIndexesListAsync(indexId, cancellationToken, scanDensity)).ForEachAggregatingAsync(
                index => OperateIndex(index, status, cancellationToken, scanDensity),
                typeof(EntityException), typeof(OperationCanceledException));
        }

        /// <summary>
        /// Handles one index. It stores the index if it is unknown, records the status and process
        /// id, runs the SQL command chosen by status, and always resets the row to Ready
        /// afterwards. Any failure is rethrown only after the reset is stored.
        /// </summary>
        private async Task OperateIndex(Index index, IndexStatus status, CancellationToken cancellationToken,
            ScanDensity scanDensity, int maxDop = 0)
        {
            using (var db = m_dataContextFactory.Create())
            {
                // Checked before any database work, so a cancelled run leaves the stored index
                // untouched.
                cancellationToken.ThrowIfCancellationRequested();

                var indexId = new IndexId(index);

                // The stored row is found by the identity built from the listed index, not by
                // reference, because the listed object comes from the SQL service rather than from
                // this context.
                var indexEntity = await db.Indices.FindByIndexIdAsync(indexId, cancellationToken);

                if (indexEntity == null)
                {
                    // Attaching marks the server as existing in this context, so adding the index
                    // graph below does not insert the server as a new row.
                    db.Servers.Attach(index.Table.Database.Server);

                    // A stored table with the same Name and SqlId replaces the listed one. Failing
                    // that, a stored database with the same Name and SqlId is reused. Only the
                    // parents that are not already stored are inserted together with the index.
                    var table = await db.Tables.FirstOrDefaultAsync(t =>
                        t.Name == index.Table.Name && t.SqlId == index.Table.SqlId, cancellationToken);
                    if (table != null)
                    {
                        index.Table = table;
                    }
                    else
                    {
                        var database = await db.Databases.FirstOrDefaultAsync(d =>
                            d.Name == index.Table.Database.Name && d.SqlId == index.Table.Database.SqlId, cancellationToken);
                        if (database != null)
                        {
                            index.Table.Database = database;
                        }
                    }

                    db.Indices.Add(index);
                    // Saved right away so the index has a stored row before its status is changed.
                    // indexEntity then refers to the newly tracked object.
                    await db.SaveChangesAsync(cancellationToken);
                    indexEntity = index;
                }

                indexEntity.IndexStatus = status;
                // The status and the server process id are saved before the SQL command starts, so
                // other readers of the agent database can see that the index is busy and which
                // session works on it.
                indexEntity.ProcessId = await m_sqlService.GetProcessIdAsync(indexEntity.Table.Database.Server, cancellationToken);

                await db.SaveChangesAsync(cancellationToken);

                ActivityAction action;

                // The action is used only as the label of the error log entry. Reorganizing and
                // DeleteDuplicate both fall to IndexReorganize.
                if (status == IndexStatus.RebuildingOnline)
                {
                    action = ActivityAction.IndexRebuildOnline;
                }
                else if (status == IndexStatus.Rebuilding)
                {
                    action = ActivityAction.IndexRebuild;
                }
                else if (status == IndexStatus.IndexRebuildWithFillFactor)
                {
                    action = ActivityAction.IndexRebuildWithFillFactor;
                }
                else if (status == IndexStatus.IndexRebuildOnlineWithFillFactor)
                {
                    action = ActivityAction.IndexRebuildOnlineWithFillFactor;
                }
                else
                {
                    action = ActivityAction.IndexReorganize;
                }

                Exception exception = null;
                try
                {
                    // Dispatch by status. The two fill-factor branches pass true instead of
                    // maxDop. A status with no branch runs no command but still goes through the
                    // status set and reset.
                    if(status == IndexStatus.Rebuilding)
                    {
                        await m_sqlService.RebuildIndexAsync(indexEntity, cancellationToken, scanDensity, maxDop);
                    }
                    else if (status == IndexStatus.IndexRebuildWithFillFactor)
                    {
                        await m_sqlService.RebuildIndexAsync(indexEntity, cancellationToken, scanDensity, true);
                    }
                    else if (status == IndexStatus.RebuildingOnline)
                    {
                        // Fulltext and spatial indexes get no online rebuild. No command runs for
                        // them, yet their status is still reset to Ready below.
                        if (indexEntity.IndexType != IndexType.fulltext &&
                            indexEntity.IndexType != IndexType.Spatial)
                        {
                            await m_sqlService.RebuildIndexAsyncOnline(indexEntity, cancellationToken, scanDensity, maxDop);
                        }
                    }
                    else if (status == IndexStatus.IndexRebuildOnlineWithFillFactor)
                    {
                        if (indexEntity.IndexType != IndexType.fulltext &&
                             indexEntity.IndexType != IndexType.Spatial)
                        {
                            await m_sqlService.RebuildIndexAsyncOnline(indexEntity, cancellationToken, scanDensity, true);
                        }
                    }
                    else if (status == IndexStatus.Reorganizing)
                    {
                        await m_sqlService.ReorganizeIndexAsync(indexEntity, cancellationToken, scanDensity);
                    }
                    else if (status == IndexStatus.DeleteDuplicate)
                    {
                        await m_sqlService.DeleteDuplicateAsync(indexEntity, cancellationToken, scanDensity);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including cancellation from the SQL call, is logged with the
                    // action label and the index name. It is then held, so the reset below runs
                    // before it surfaces.
                    db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(action.ToString(), indexEntity.Name, ex.Message,
                        ServiceLogEntryLevel.Error));

                    exception = ex;
                }

                // This reset runs on success and on failure alike. It saves without the
                // cancellation token, so a cancellation that arrives during the SQL call does not
                // stop this save.
                indexEntity.IndexStatus = IndexStatus.Ready;
                // A ProcessId of 0 and a null PercentComplete mark that no operation is running on
                // the index.
                indexEntity.ProcessId = 0;
                indexEntity.PercentComplete = null;
                // This save also writes the error log entry added in the catch block, so the log
                // entry and the reset are stored together.
                await db.SaveChangesAsync(CancellationToken.None);

                if (exception != null)
                {
                    // The held exception is rethrown after the reset is stored, so callers still
                    // see the original SQL failure.
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Operate on the selected index for automatic defrag
        /// </summary>
        /// <param name="index"></param>
        /// <param name="status"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="scanDensity"></param>
        /// <returns></returns>
        public async Task <Index> PolicyOperateIndex(Index index, IndexStatus status, CancellationToken cancellationToken,
            ScanDensity scanDensity, int maxDop = 0)
        {
            // Follows the same steps as OperateIndex for automatic defrag and returns the stored
            // entity. Only Rebuilding, RebuildingOnline, Reorganizing and DeleteDuplicate issue a
            // SQL command here.
            using (var db = m_dataContextFactory.Create())
            {
                cancellationToken.ThrowIfCancellationRequested();

                var indexId = new IndexId(index);

                var indexEntity = await db.Indices.FindByIndexIdAsync(indexId, cancellationToken);

                if (indexEntity == null)
                {
                    // Same parent handling as in OperateIndex: the server is attached as existing,
                    // a stored table or database is reused, and only new rows are inserted with
                    // the index.
                    db.Servers.Attach(index.Table.Database.Server);

                    var table = await db.Tables.FirstOrDefaultAsync(t =>
                        t.Name == index.Table.Name && t.SqlId == index.Table.SqlId, cancellationToken);
                    if (table != null)
                    {
                        index.Table = table;
                    }
                    else
                    {
                        var database = await db.Databases.FirstOrDefaultAsync(d =>
                            d.Name == index.Table.Database.Name && d.SqlId == index.Table.Database.SqlId, cancellationToken);
                        if (database != null)
                        {
                            index.Table.Database = database;
                        }
                    }

                    db.Indices.Add(index);
                    await db.SaveChangesAsync(cancellationToken);
                    indexEntity = index;
                }

                indexEntity.IndexStatus = status;
                // Saved before the SQL command, so the busy state is visible while the command
                // runs.
                indexEntity.ProcessId = await m_sqlService.GetProcessIdAsync(indexEntity.Table.Database.Server, cancellationToken);

                await db.SaveChangesAsync(cancellationToken);

                ActivityAction action;

                // Label for the error log only. Every status other than the two rebuild statuses
                // is logged as IndexReorganize.
                if (status == IndexStatus.RebuildingOnline)
                {
                    action = ActivityAction.IndexRebuildOnline;
                }
                else if (status == IndexStatus.Rebuilding)
                {
                    action = ActivityAction.IndexRebuild;
                }
                else
                {
                    action = ActivityAction.IndexReorganize;
                }

                Exception exception = null;
                try
                {
                    if (status == IndexStatus.Rebuilding)
                    {
                        await m_sqlService.RebuildIndexAsync(indexEntity, cancellationToken, scanDensity, maxDop);
                    }
                    else if (status == IndexStatus.RebuildingOnline)
                    {
                        // Online rebuild skips fulltext and spatial indexes. Their row is still
                        // set to Ready afterwards.
                        if (indexEntity.IndexType != IndexType.fulltext &&
                            indexEntity.IndexType != IndexType.Spatial)
                        {
                            await m_sqlService.RebuildIndexAsyncOnline(indexEntity, cancellationToken, scanDensity, maxDop);
                        }
                    }
                    else if (status == IndexStatus.Reorganizing)
                    {
                        await m_sqlService.ReorganizeIndexAsync(indexEntity, cancellationToken, scanDensity);
                    }
                    else if (status == IndexStatus.DeleteDuplicate)
                    {
                        await m_sqlService.DeleteDuplicateAsync(indexEntity, cancellationToken, scanDensity);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged and held, so the reset below always runs before the
                    // exception leaves.
                    db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(action.ToString(), indexEntity.Name, ex.Message,
                        ServiceLogEntryLevel.Error));

                    exception = ex;
                }

                indexEntity.IndexStatus = IndexStatus.Ready;
                indexEntity.ProcessId = 0;
                indexEntity.PercentComplete = null;
                // Saved without the caller's token, so cancellation cannot stop the reset or the
                // log entry from being stored.
                await db.SaveChangesAsync(CancellationToken.None);

                if (exception != null)
                {
                    throw exception;
                }

                // Returned after the reset, so its IndexStatus is Ready and its ProcessId is 0.
                // The context that tracked it is disposed as the method returns.
                return indexEntity;
            }
        }
        #endregion   
    }
}
