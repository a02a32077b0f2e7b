/*
 * Keeps a local store of servers, databases, tables and indices in step with what the live SQL
 * servers report, and records duplicate and missing-index information. Each public refresh method
 * opens its own data context from the factory and loads the stored parent by id. It then asks the
 * SQL service for the live child list, updates rows matched by SqlId, adds unmatched ones and
 * deletes stored rows the server no longer lists. Refreshes chain downward: a recursive server
 * refresh refreshes its databases, which in turn refresh the tables and indices of each database,
 * and a recursive table refresh refreshes each table's indices. In the refresh methods, SQL errors
 * are logged and rethrown wrapped in AgentRefreshItemsException, and a missing parent row raises
 * ItemNotFoundException.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Properties;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Database = SelsaRen.Defrag.Shared.Data.Database;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent
{
    internal class SqlObjectInfoProvider : ISqlObjectInfoProvider
    {
        /// <summary>
        /// Talks to the live SQL servers; every list, refresh, progress and duplicate query against
        /// a server in this class goes through it.
        /// </summary>
        private readonly ISqlService m_sqlService;
        /// <summary>
        /// Each method creates and disposes its own contexts from this factory, so no context is
        /// shared between calls, including the concurrent ones started by RefreshServersAsync.
        /// </summary>
        private readonly IDataContextFactory m_dataContextFactory;

        public SqlObjectInfoProvider(ISqlService sqlService, IDataContextFactory dataContextFactory)
        {
            m_sqlService = sqlService;
            m_dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Refreshes every stored server at once: one RefreshServerAsync task per id, all awaited
        /// together. Each task opens its own data context, so the tasks run concurrently without
        /// sharing change tracking.
        /// </summary>
        public async Task RefreshServersAsync(bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            using (var dataContext = m_dataContextFactory.Create())
            {
                var serverIds = await dataContext.Servers.Select(x => x.Id).ToArrayAsync(cancellationToken);

                try
                {
                    // Awaiting WhenAll rethrows the first failed task's exception once all tasks
                    // have finished; only a DefragAgentException is swallowed here, and anything
                    // else reaches the caller.
                    await Task.WhenAll(serverIds.Select(id => RefreshServerAsync(id, recursive, cancellationToken, scanDensity)));
                }
                catch (DefragAgentException)
                {
                    //Ignore at this point, why? Because the agent does nothing to report to the user all he would see is a close/close action at the UI.
                }
            }
        }

        /// <summary>
        /// Reloads one server's properties from the live server and saves them. With recursive set,
        /// it then refreshes the server's databases and, through them, their tables and indices.
        /// </summary>
        public async Task RefreshServerAsync(int serverId, bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            // Ids start at 1, so a zero or negative id is rejected before any query runs.
            if (serverId < 1)
                throw new ArgumentException();

            using (var dataContext = m_dataContextFactory.Create())
            {
                var server = await dataContext.Servers.FindAsync(cancellationToken, serverId);

                if (server == null)
                {
                    Logger.Error(Resources.ServerNotFound, serverId);
                    throw new ItemNotFoundException(string.Format(Resources.ServerNotFound, serverId));
                }

                try
                {
                    // The service is given the tracked entity, and the save below persists
                    // whatever it changed on it.
                    await m_sqlService.RefreshServerAsync(server, cancellationToken);
                }
                catch (SqlException exc)
                {
                    Logger.Error(Resources.ErrorRefreshingServerProperties, server.Name);
                    throw new AgentRefreshItemsException(string.Format(Resources.ErrorRefreshingServerProperties, server.Name), exc);
                }

                // Saved before recursing, because RefreshDatabasesAsync opens a fresh context and
                // reloads the server from the store.
                await dataContext.SaveChangesAsync(cancellationToken);

                if (recursive)
                    await RefreshDatabasesAsync(server.Id, true, cancellationToken, scanDensity);
            }
        }

        /// <summary>
        /// Brings one server's stored database list in line with the live list, then refreshes the
        /// tables and indices of each remaining database, one database at a time.
        /// </summary>
        public async Task RefreshDatabasesAsync(int serverId, bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            if (serverId < 1)
                throw new ArgumentException();

            using (var dataContext = m_dataContextFactory.Create())
            {
                var server = await dataContext.Servers.FindAsync(cancellationToken, serverId);

                if (server == null)
                {
                    Logger.Error(Resources.ServerNotFound, serverId);
                    throw new ItemNotFoundException(string.Format(Resources.ServerNotFound, serverId));
                }

                // Whether system databases are listed comes from the ShowSystemDatabases setting,
                // read as a bool with false as the fallback value.
                var showSystemDatabases = await dataContext.Settings.TryGetValueAsync("ShowSystemDatabases", bool.TryParse, false, cancellationToken);
                List<Database> databases;

                try
                {
                    databases = await m_sqlService.ListDatabasesAsync(server, showSystemDatabases, cancellationToken);
                }
                catch (SqlException exc)
                {
                    Logger.Error(Resources.ErrorUpdatingDatabasesForServer, server.Name);
                    throw new AgentRefreshItemsException(string.Format(Resources.ErrorUpdatingDatabasesForServer, server.Name), exc);
                }

                // Rows are matched to live databases by SqlId, not by name, so a renamed database
                // keeps its row and only has its Name and DatabaseState updated.
                var existingDatabases = await dataContext
                    .Databases
                    .Where(d => d.ServerId == serverId)
                    .ToListAsync(cancellationToken);

                // For example, if the server reports SqlIds 5 and 7 and the store holds 5 and 9,
                // row 5 is updated here and 7 is added. Row 9 is deleted further down, together
                // with its tables and indices.
                foreach (var item in databases)
                {
                    var database = existingDatabases.FirstOrDefault(d => d.SqlId == item.SqlId);

                    if (database != null)
                    {
                        database.Name = item.Name;
                        database.DatabaseState = item.DatabaseState;
                        continue;
                    }

                    item.ServerId = serverId;
                    dataContext.Databases.Add(item);
                }

                // The reload after this save reads the full current set of rows for this server,
                // new ones included, to compare against the live list.
                await dataContext.SaveChangesAsync(cancellationToken);

                existingDatabases = await dataContext
                    .Databases
                    .Where(d => d.ServerId == serverId)
                    .ToListAsync(cancellationToken);

                var removedDatabasesList = new List<Database>();

                foreach (var database in existingDatabases)
                    if (databases.FirstOrDefault(d => d.SqlId == database.SqlId) == null)
                        removedDatabasesList.Add(database);

                // A vanished database's indices and tables are queued for deletion along with it,
                // so no stored index or table is left pointing at a deleted database.
                if (removedDatabasesList.Count != 0)
                {
                    foreach (var database in removedDatabasesList)
                    {
                        var removedTables = await dataContext
                            .Tables
                            .Where(t => t.DatabaseId == database.Id)
                            .ToListAsync(cancellationToken);

                        foreach (var table in removedTables)
                        {
                            var removedIndices = await dataContext
                                .Indices
                                .Where(i => i.TableId == table.Id)
                                .ToListAsync(cancellationToken);

                            dataContext.Indices.RemoveRange(removedIndices);
                        }

                        dataContext.Tables.RemoveRange(removedTables);
                    }

                    dataContext.Databases.RemoveRange(removedDatabasesList);
                }

                await dataContext.SaveChangesAsync(cancellationToken);

                // Ids are read after the deletions are saved, so only databases still on the
                // server get their children refreshed.
                var childrenupdateCommandIds = await dataContext
                    .Databases
                    .Where(d => d.ServerId == serverId)
                    .Select(x => x.Id)
                    .ToArrayAsync(cancellationToken);

                try
                {
                    // Each database is refreshed in turn, and any exception it throws is logged
                    // and dropped, so one failing database does not stop the others or fail the
                    // whole refresh.
                    foreach (var dataBaseId in childrenupdateCommandIds)
                        try
                        {
                            await RefreshDatabaseChildsAsync(dataBaseId, cancellationToken, scanDensity);
                        }
                        catch(Exception exception)
                        {
                            Logger.Error(exception.Message);
                        }
                }
                catch (AggregateException)
                {
                    //Ignore at this point, why? Because the agent does nothing to report to the user all he would see is a close/close action at the UI.
                }
            }
        }

        /// <summary>
        /// Brings the stored tables of one database in line with the live list. With recursive set,
        /// it then refreshes the indices of each table.
        /// </summary>
        public async Task RefreshTablesAsync(int databaseId, bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            if (databaseId < 1)
                throw new ArgumentException();

            using (var dataContext = m_dataContextFactory.Create())
            {
                var database = await dataContext.Databases.FindAsync(cancellationToken, databaseId);

                if (database == null)
                {
                    Logger.Error(Resources.DatabaseNotFound, databaseId);
                    throw new ItemNotFoundException(string.Format(Resources.DatabaseNotFound, databaseId));
                }

                List<Table> tables;

                try
                {
                    tables = await m_sqlService.ListTablesAsync(database, cancellationToken);
                }
                catch (SqlException exc)
                {
                    Logger.Error(Resources.ErrorUpdatingTablesForDatabase, database.Name);
                    throw new AgentRefreshItemsException(string.Format(Resources.ErrorUpdatingTablesForDatabase, database.Name), exc);
                }

                // Matches by SqlId among this database's rows. A matched table only gets its Name
                // updated, and an unmatched live table is added under databaseId.
                var existingTables = await dataContext
                    .Tables
                    .Where(t => t.DatabaseId == databaseId && t.Database.Name == database.Name)
                    .ToArrayAsync(cancellationToken);

                foreach (var item in tables)
                {
                    var table = existingTables.FirstOrDefault(t => t.SqlId == item.SqlId);

                    if (table != null)
                    {
                        table.Name = item.Name;
                        continue;
                    }

                    item.DatabaseId = databaseId;
                    dataContext.Tables.Add(item);
                }

                await dataContext.SaveChangesAsync(cancellationToken);

                // Reloaded by DatabaseId after the save, so the comparison below also sees the
                // rows just added. A stored table whose SqlId is missing from the live list is
                // deleted.
                existingTables = await dataContext
                    .Tables
                    .Where(t => t.DatabaseId == databaseId)
                    .ToArrayAsync(cancellationToken);

                var removedTablesList = new List<Table>();

                foreach (var table in existingTables)
                    if (tables.FirstOrDefault(d => d.SqlId == table.SqlId) == null)
                        removedTablesList.Add(table);

                // Unlike RefreshDatabasesAsync, only the table rows themselves are removed here;
                // their indices are not queried and removed first.
                if (removedTablesList.Count != 0)
                    dataContext.Tables.RemoveRange(removedTablesList);

                await dataContext.SaveChangesAsync(cancellationToken);

                if (recursive)
                {
                    var childrenupdateCommandIds = await dataContext
                        .Tables
                        .Where(d => d.DatabaseId == databaseId)
                        .Select(x => x.Id)
                        .ToArrayAsync(cancellationToken);

                    try
                    {
                        // Tables are refreshed one after another with no per-table catch, so an
                        // exception from one table ends the loop and leaves the later tables
                        // unrefreshed, unless it is an AggregateException.
                        foreach (var tableId in childrenupdateCommandIds)
                        {
                            await RefreshIndicesAsync(tableId, cancellationToken, scanDensity);
                        }
                            
                    }
                    catch (AggregateException)
                    {
                        //Ignore at this point, why? Because the agent does nothing to report to the user all he would see is a close/close action at the UI.
                    }
                }
            }
        }

        /// <summary>
        /// Brings the stored indices of one table in line with the live list, which the SQL service
        /// reads at the given scan density.
        /// </summary>
        public async Task RefreshIndicesAsync(int tableId, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            if (tableId < 1)
                throw new ArgumentException();

            using (var dataContext = m_dataContextFactory.Create())
            {
                var table = await dataContext.Tables.FindAsync(cancellationToken, tableId);

                if (table == null)
                {
                    Logger.Error(Resources.TableNotFound, tableId);
                    throw new ItemNotFoundException(string.Format(Resources.TableNotFound, tableId));
                }

                List<Index> indexes;

                try
                {
                    indexes = await m_sqlService.ListIndiciesAsync(table, cancellationToken, scanDensity);
                }
                catch (SqlException exc)
                {
                    Logger.Error(Resources.ErrorUpdatingIndiciesForTable, table.Name);
                    throw new AgentRefreshItemsException(string.Format(Resources.ErrorUpdatingIndiciesForTable, table.Name), exc);
                }

                await dataContext
                    .Indices
                    .Where(i => i.TableId == tableId)
                    .ToListAsync(cancellationToken);

                var indexToAdd = new List<Index>();

                // Existing indices are updated through a second, separate context. Each one is
                // looked up there by table and SqlId, updated, has its operation status checked
                // and is saved at once, while new indices are only collected.
                using (var db = m_dataContextFactory.Create())
                {
                    foreach (var item in indexes)
                    {
                        // This runs one store query for every live index rather than searching a
                        // list that is already loaded.
                        var indice = db.Indices.Where(i => i.TableId == tableId).FirstOrDefault(i => i.SqlId == item.SqlId);

                        if (indice != null)
                        {
                            indice.Fragmentation = item.Fragmentation;
                            indice.FillFactor = item.FillFactor;
                            indice.Fragments = item.Fragments;
                            indice.IndexSize = item.IndexSize;
                            indice.IsDuplicate = item.IsDuplicate;
                            indice.IsUnused = item.IsUnused;
                            indice.CanDrop = item.CanDrop;
                            indice.Pages = item.Pages;
                            indice.OriginalId = item.OriginalId;
                            indice.IsPadded = item.IsPadded;

                            // Checked before SaveChanges so that a finished operation's Ready
                            // status and cleared ProcessId are saved in the same call as the new
                            // figures.
                            await RefreshIndexOperationStatusAsync(indice, cancellationToken);

                            db.SaveChanges();
                            continue;
                        }

                        // New rows get their TableId here, but they are added to the outer context
                        // only after the inner one has been disposed.
                        item.TableId = tableId;
                        indexToAdd.Add(item);
                    }
                }

                dataContext.Indices.AddRange(indexToAdd);

                await dataContext.SaveChangesAsync(cancellationToken);

                // After the additions are saved, any stored index whose SqlId the live list no
                // longer contains is deleted.
                var existingIndices = await dataContext
                    .Indices
                    .Where(t => t.TableId == tableId)
                    .ToListAsync(cancellationToken);

                var removedIndicesList = new List<Index>();

                foreach (var index in existingIndices)
                    if (indexes.FirstOrDefault(d => d.SqlId == index.SqlId) == null)
                        removedIndicesList.Add(index);

                if (removedIndicesList.Count != 0)
                {
                    dataContext.Indices.RemoveRange(removedIndicesList);
                    await dataContext.SaveChangesAsync(cancellationToken);
                }

                await dataContext.SaveChangesAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Updates a tracked index's background operation progress without saving, so callers save
        /// afterwards. Only an index with a nonzero ProcessId and a status other than Ready is
        /// checked; the service is asked for that process's percent complete on the index's server,
        /// reached through Table, Database and Server.
        /// </summary>
        private async Task RefreshIndexOperationStatusAsync(Index index, CancellationToken cancellationToken)
        {
            if (index.ProcessId != 0 && index.IndexStatus != IndexStatus.Ready)
            {
                var percent = await m_sqlService.GetPercentOperationCompleteAsync(index.Table.Database.Server, index.ProcessId, cancellationToken);
                index.PercentComplete = percent;

                // A null percentage is taken to mean the operation has ended, so the index is
                // skipped next time. For example, with ProcessId 57, a returned 40 keeps the
                // status and records 40; null sets status to Ready, ProcessId to 0 and
                // PercentComplete to null.
                if (percent == null)
                {
                    index.IndexStatus = IndexStatus.Ready;
                    index.ProcessId = 0;
                }
            }
        }

        /// <summary>
        /// Refreshes a single stored index from its server at the given scan density and saves the
        /// outcome.
        /// </summary>
        public async Task RefreshIndexAsync(int indexId, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            if (indexId < 1)
                throw new ArgumentException();

            using (var db = m_dataContextFactory.Create())
            {
                var index = await db.Indices.FindAsync(cancellationToken, indexId);

                if (index == null)
                {
                    Logger.Error(Resources.IndexIdNotFound, indexId);
                    throw new ItemNotFoundException(string.Format(Resources.IndexIdNotFound, indexId));
                }

                int result;

                try
                {
                    result = await m_sqlService.RefreshIndexAsync(index, cancellationToken, scanDensity);
                }
                catch (SqlException exc)
                {
                    Logger.Error(Resources.ErrorUpdatingIndex, index.Name);
                    throw new AgentRefreshItemsException(string.Format(Resources.ErrorUpdatingIndex, index.Name), exc);
                }

                // A service result of 1 deletes the stored row; any other value keeps the row and
                // checks its running operation instead.
                if (result == 1)
                    db.Indices.Remove(index);
                else
                    await RefreshIndexOperationStatusAsync(index, cancellationToken);

                await db.SaveChangesAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Refreshes all tables and indices of one database from two service calls: the table list
        /// and a database-wide index list. Tables are synchronised first, so new indices can be
        /// linked to table rows that already have ids.
        /// </summary>
        private async Task RefreshDatabaseChildsAsync(int databaseId, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            using (var dataContext = m_dataContextFactory.Create())
            {
                var database = await dataContext.Databases.FindAsync(cancellationToken, databaseId);

                List<Table> tables;
                List<Index> indexes;
                List<Table> existingTables;

                // Both service calls share one catch, so a SQL error from either aborts this
                // database before any stored row is changed.
                try
                {
                    tables = await m_sqlService.ListTablesAsync(database, cancellationToken);
                    indexes = await m_sqlService.GetDatabaseChildEntitiesAsync(database, cancellationToken, scanDensity);
                }
                catch (SqlException exc)
                {
                    Logger.Error(Resources.ErrorUpdatingItemsForDatabase, database.Name);
                    Logger.Exception(exc);
                    throw new AgentRefreshItemsException(string.Format(Resources.ErrorUpdatingItemsForDatabase, database.Name), exc);
                }

                // Update tables first
                existingTables = await dataContext
                    .Tables
                    .Where(t => t.DatabaseId == databaseId)
                    .ToListAsync(cancellationToken);

                // New tables are saved in batches. The save happens when count passes 1000, so the
                // first batch holds 1001 rows, and counting then restarts at 0.
                int count = 0;
                foreach (var table in tables)
                {
                    var t = existingTables.FirstOrDefault(x => x.SqlId == table.SqlId);

                    if (t == null)
                    {
                        table.DatabaseId = databaseId;
                        dataContext.Tables.Add(table);

                        count++;
                        if (count > 1000)
                        {
                            count = 0;
                            await dataContext.SaveChangesAsync(cancellationToken);
                        }
                        continue;
                    }

                    // A matched table is renamed and taken out of existingTables, so whatever is
                    // left after the loop is a stored table the server no longer reports.
                    t.Name = table.Name;
                    existingTables.Remove(t);
                }

                if (existingTables.Count > 0)
                    foreach (var table in existingTables)
                        dataContext.Tables.Remove(table);

                await dataContext.SaveChangesAsync(cancellationToken);

                // Reloaded after the save so the list holds the current table rows, including new
                // ones with their generated ids, for linking new indices below.
                existingTables = await dataContext
                    .Tables
                    .Where(t => t.DatabaseId == databaseId)
                    .ToListAsync(cancellationToken);

                // Process indices
                var existingIndices = await dataContext
                    .Indices
                    .Where(i => i.Table.DatabaseId == databaseId)
                    .ToListAsync(cancellationToken);

                // Counting restarts for index batches, which are saved when exactly 1000 new rows
                // are pending, so each of these batches holds 1000.
                count = 0;
                foreach (var index in indexes)
                {
                    // An index is identified by its own SqlId together with its table's SqlId, so
                    // equal index SqlIds on different tables are kept apart.
                    var indice = existingIndices.FirstOrDefault(t => t.SqlId == index.SqlId && t.Table.SqlId == index.Table.SqlId);

                    if (indice != null)
                    {
                        indice.Fragmentation = index.Fragmentation;
                        indice.FillFactor = index.FillFactor;
                        indice.Fragments = index.Fragments;
                        indice.Enabled = index.Enabled;
                        indice.CanDrop = index.CanDrop;
                        indice.IndexSize = index.IndexSize;
                        indice.IndexType = index.IndexType;
                        indice.IsDuplicate = index.IsDuplicate;
                        indice.IsUnused = index.IsUnused;
                        indice.OriginalId = index.OriginalId;
                        indice.Pages = index.Pages;
                        indice.PageDens = index.PageDens;
                        indice.IsPadded = index.IsPadded;

                        await RefreshIndexOperationStatusAsync(indice, cancellationToken);

                        // Removing the match from the list leaves, after the loop, only stored
                        // indices the server no longer reports; these are deleted below.
                        existingIndices.Remove(indice);

                        continue;
                    }

                    // A new index is attached to the stored table row with the same SqlId,
                    // replacing the Table object from the service. If no such row exists, the
                    // index is skipped and not stored.
                    var table = existingTables.FirstOrDefault(t => t.SqlId == index.Table.SqlId);
                    if (table != null)
                    {
                        index.Table = table;
                        index.TableId = table.Id;

                        dataContext.Indices.Add(index);

                        count++;
                        if (count == 1000)
                        {
                            count = 0;
                            await dataContext.SaveChangesAsync();
                        }
                    }
                }

                if (existingIndices.Count > 0)
                {
                    foreach (var index in existingIndices)
                        dataContext.Indices.Remove(index);
                }
                await dataContext.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Marks duplicate indices for every stored database of a server, saving once per database.
        /// </summary>
        public async Task GetDuplicates(int serverId, ScanDensity scanDensity, CancellationToken cancellationToken)
        {
            var duplicateIndices = new List<Index>();

            using (var db = m_dataContextFactory.Create())
            {
                var databases = await db.Databases.Where(i => i.ServerId == serverId).ToListAsync();

                foreach(var database in databases)
                {
                    var duplicates = await m_sqlService.GetDuplicates(database, scanDensity, cancellationToken);

                    // Update indexes
                    foreach (var index in duplicates)
                    {
                        // A stored index must match the reported one by Name, SqlId and database;
                        // a reported index with no stored match is ignored.
                        var indice = db.Indices.Where(i => i.Name == index.Name && i.SqlId == index.SqlId && i.Table.DatabaseId == database.Id).FirstOrDefault();
                        if (indice != null)
                        {
                            indice.IsDuplicate = index.IsDuplicate;
                            indice.IsUnused = index.IsUnused;
                            indice.OriginalId = index.OriginalId;
                            indice.CanDrop = index.CanDrop;

                            // The index named by OriginalId on the same table is also flagged, so
                            // both sides of a duplicate pair are marked. For example, if index
                            // SqlId 4 comes back with OriginalId 2, row 4 takes the reported flags
                            // and row 2 on that table gets IsDuplicate set to true.
                            var originalIndice = db.Indices.Where(i => i.SqlId == indice.OriginalId && i.TableId == indice.TableId).FirstOrDefault();
                            if (originalIndice != null)
                                originalIndice.IsDuplicate = true;
                        }
                    }

                    await db.SaveChangesAsync();
                }
            }
        }

        /// <summary>
        /// Collects missing-index suggestions from every stored server into one list. A server
        /// whose call fails is logged and skipped, so the result holds whatever the other servers
        /// returned, and it is empty when no servers are stored.
        /// </summary>
        public async Task<List<MissingIndex>> GetMissingIndexes(CancellationToken cancellationToken)
        {
            var missingIndex = new List<MissingIndex>();

            using (var db = m_dataContextFactory.Create())
            {
                var servers = db.Servers.ToList();
                if (servers == null)
                {
                    Logger.Error(Resources.ServerNotFound);
                    throw new ItemNotFoundException(Resources.ServerNotFound);
                }

                foreach (var server in servers)
                {
                    try
                    {
                        var mi = await m_sqlService.GetMissingIndexes(server, cancellationToken);
                        // A null result from the service adds nothing to the list.
                        if (mi != null)
                            missingIndex.AddRange(mi);
                    }
                    catch(Exception e)
                    {
                        Logger.Error("Cannot get missing indexes");
                        Logger.Error(e.Message);
                    }
                }
            }

            return missingIndex;
        }

        /// <summary>
        /// Applies the same duplicate update as GetDuplicates, limited to the one stored database
        /// with this server id and SqlId.
        /// </summary>
        public async Task GetDuplicatesForDatabase(int serverId, int sqlId, ScanDensity scanDensity, CancellationToken cancellationToken)
        {
            var duplicateIndices = new List<Index>();

            using (var db = m_dataContextFactory.Create())
            {
                // SingleOrDefaultAsync throws if more than one stored database has this server and
                // SqlId.
                var database = await db.Databases.Where(i => i.ServerId == serverId && i.SqlId == sqlId).SingleOrDefaultAsync();
                var duplicates = await m_sqlService.GetDuplicates(database, scanDensity, cancellationToken);

                // Update indexes
                foreach (var index in duplicates)
                {
                    var indice = db.Indices.Where(i => i.Name == index.Name && i.SqlId == index.SqlId && i.Table.DatabaseId == database.Id).FirstOrDefault();
                    if (indice != null)
                    {
                        indice.IsDuplicate = index.IsDuplicate;
                        indice.IsUnused = index.IsUnused;
                        indice.OriginalId = index.OriginalId;
                        indice.CanDrop = index.CanDrop;

                        var originalIndice = db.Indices.Where(i => i.SqlId == indice.OriginalId && i.TableId == indice.TableId).FirstOrDefault();
                        if (originalIndice != null)
                            originalIndice.IsDuplicate = true;
                    }
                }

                await db.SaveChangesAsync();
            }
        }
    }
}
