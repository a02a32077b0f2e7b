using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Brings the agent's stored view of servers, databases, tables and indexes in line with what
    /// the SQL servers report. Every refresh call takes a scan density, which is passed on to the
    /// index reads below it. Ids are the agent's own row ids, except the sqlId argument of
    /// GetDuplicatesForDatabase.
    /// </summary>
    public interface ISqlObjectInfoProvider
    {
        /// <summary>
        /// Rebuild server list.
        /// </summary>
        /// <param name="recursive">true - run recursive updates for databases, tables and indexes. false - update only server info</param>
        Task RefreshServersAsync(bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Refresh a server
        /// </summary>
        Task RefreshServerAsync(int serverId, bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Refresh database properties.
        /// </summary>
        /// <param name="recursive">true - run matial update for tables and indexes. false - update only database info</param>
        Task RefreshDatabasesAsync(int serverId, bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Refresh database tables
        /// </summary>
        Task RefreshTablesAsync(int databaseId, bool recursive, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Refresh indices for a table.
        /// </summary>
        Task RefreshIndicesAsync(int tableId, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Refresh index properties.
        /// </summary>
        Task RefreshIndexAsync(int indexId, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Retrieves duplicate indexes (by valuating column names) and saves them to database
        /// </summary>
        Task GetDuplicates(int serverId, ScanDensity scanDensity, CancellationToken cancellationToken);

        /// <summary>
        /// Retrieves duplicate indexes (by valuating column names) and saves them to database
        /// </summary>
        Task GetDuplicatesForDatabase(int serverId, int sqlId, ScanDensity scanDensity, CancellationToken cancellationToken);

        /// <summary>
        /// Retrieves missing indexes and saves them to database
        /// </summary>
        Task<List<MissingIndex>> GetMissingIndexes(CancellationToken cancellationToken);
    }
}
