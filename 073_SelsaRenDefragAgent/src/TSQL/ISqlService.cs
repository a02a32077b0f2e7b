using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent.TSQL
{
    /// <summary>
    /// Talks T-SQL to the monitored servers: discovery, index maintenance and the load checks done
    /// before a policy runs. Methods that take a ScanDensity pass it to the index statistics read,
    /// so the same density should be used for a refresh and the operation after it. The rebuild
    /// overloads differ only by the last argument: an int max degree of parallelism, or a flag that
    /// sets the fill factor. The online variants keep the index usable while it is rebuilt.
    /// GetPercentOperationCompleteAsync reads progress for the session id returned by
    /// GetProcessIdAsync, and gives null when no value is available. ExecuteScript returns the
    /// script's int result, while the provider wrapper only exposes a bool. GetTransLogUsageAsync
    /// takes nullable database ids, so a list may hold nulls. GetDatabaseLocks counts the locks
    /// currently held on the given database. Lock and log readings are only snapshots taken at the
    /// time of the call.
    /// </summary>
    public interface ISqlService
    {
        /// <summary>
        /// Returns a list of databases found on SQL server
        /// </summary>
        Task<List<Database>> ListDatabasesAsync(Server server, bool listSystemDatabases, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a list of tables in database.
        /// </summary>
        Task<List<Table>> ListTablesAsync(Database database, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a list of indicies in a table.
        /// </summary>
        Task<List<Index>> ListIndiciesAsync(Table table, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Reorganize Index.
        /// </summary>
        Task ReorganizeIndexAsync(Index index, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Rebuild Index.
        /// </summary>
        Task RebuildIndexAsync(Index index, CancellationToken cancellationToken, ScanDensity scanDensity, int maxDop);

        /// <summary>
        /// Rebuild Index.
        /// </summary>
        Task RebuildIndexAsync(Index index, CancellationToken cancellationToken, ScanDensity scanDensity, bool setFillFactor);

        /// <summary>
        /// Rebuild Index Online.
        /// </summary>
        Task RebuildIndexAsyncOnline(Index index, CancellationToken cancellationToken, ScanDensity scanDensity, int maxDop);

        /// <summary>
        /// Rebuild Index Online.
        /// </summary>
        Task RebuildIndexAsyncOnline(Index index, CancellationToken cancellationToken, ScanDensity scanDensity, bool setFillFactor);

        /// <summary>
        /// Update fragmentation and size info of the index.
        /// </summary>
        Task<int> RefreshIndexAsync(Index index, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Get child entities for database
        /// </summary>
        /// <returns>Task<List<Index>></returns>
        Task<List<Index>> GetDatabaseChildEntitiesAsync(Database database, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Get a list of indices based on indexId condition
        /// </summary>
        /// <param name="listSystemDatabases">If true then system databases will be considered, otherwise ignored</param>
        Task<List<Index>> GetIndiciesListByIndexIdAsync(Server server, IndexId indexId, CancellationToken cancellationToken, bool listSystemDatabases, ScanDensity scanDensity);

        /// <summary>
        /// Get enviroment resources for given server
        /// </summary>
        /// <returns>Task<EnvironmentResources></returns>
        Task<EnvironmentResources> GetEnviromentResourcesAsync(Server server, CancellationToken cancellationToken);

        /// <summary>
        ///Get server page density that is now chosen on given server
        /// </summary>
        /// <returns>Task<int></returns>
        Task<int> GetPageDensityAsync(Server server, Policy policy, CancellationToken cancellationToken);

        /// <summary>
        /// Get transaction log usage of the server
        /// </summary>
        /// <returns>Task<int></returns>
        Task<int> GetTransactionLogUsageAsync(Server server, Policy policy, CancellationToken cancellationToken);

        /// <summary>
        /// Get index operation progress
        /// </summary>
        Task<double?> GetPercentOperationCompleteAsync(Server server, int processId, CancellationToken cancellationToken);
        /// <summary>
        /// Get agent process ID
        /// </summary>
        Task<int> GetProcessIdAsync(Server server, CancellationToken cancellationToken);

        /// <summary>
        /// Get list of database on the server
        /// </summary>
        Task RefreshServerAsync(Server server, CancellationToken cancellationToken);
        
        /// <summary>
        /// Check if index is lowest parent in the hierarchy
        /// </summary>
        Task<bool> CheckIndexIdParentAsync(Server server, IndexId indexId, CancellationToken cancellationToken);

        /// <summary>
        /// Delete duplicate index
        /// </summary>
        Task DeleteDuplicateAsync(Index index, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Retrieves from sql server all duplicate indexes (by valuating column names) and their ids
        /// </summary>
        Task<List<Index>> GetDuplicates(Database database, ScanDensity scanDensity, CancellationToken cancellationToken);

        /// <summary>
        /// Retrieves from sql server all missing indexes for server
        /// </summary>
        Task<List<MissingIndex>> GetMissingIndexes(Server server, CancellationToken cancellationToken);

        /// <summary>
        /// Run given script using agents connection string
        /// </summary>
        /// <param name="script">SQL script</param>
        Task<int> ExecuteScript(Server server, string script, CancellationToken cancellationToken);

        /// <summary>
        /// Get transaction number for list of databases
        /// </summary>
        Task<int> GetTransLogUsageAsync(Server server, List<int?> dataBasesId, CancellationToken cancellationToken);

        /// <summary>
        /// Get number of locks for given database
        /// </summary>
        Task<int> GetDatabaseLocks(Database database, CancellationToken cancellationToken);
    }
}
