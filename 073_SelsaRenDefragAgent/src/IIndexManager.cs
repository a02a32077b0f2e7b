using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Agent.TSQL;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Code base for operations that can be performed on an index.
    /// </summary>
    public interface IIndexManager
    {
        /// <summary>
        /// Analyze Index
        /// </summary>
        /// <returns>Task</returns>
        Task<IndexAnalysisResult[]> AnalyzeAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken);

        /// <summary>
        /// Reorganize Index
        /// </summary>
        /// <returns>Task</returns>
        Task ReorganizeAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken);

        /// <summary>
        /// Rebuild Index
        /// </summary>
        /// <returns>Task</returns>
        Task RebuildAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken, int maxDop);

        /// <summary>
        /// Rebuild Index
        /// </summary>
        Task RebuildAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken, bool fillFactor);

        /// <summary>
        /// Rebuild Index Online
        /// </summary>
        /// <returns>Task</returns>
        Task RebuildOnlineAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken, int maxDop);

        /// <summary>
        /// Rebuild Index Online
        /// </summary>
        Task RebuildOnlineAsync(IndexId indexId, ScanDensity scanDensity, CancellationToken cancellationToken, bool fillFactor);

        /// <summary>
        /// Delete duplicate indices
        /// </summary>
        Task DeleteDuplicateAsync(IndexId indexId , CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Get a list of indexes based on condition narrowed to index/database/server level
        /// </summary>
        Task<List<Index>> GetIndexesListAsync(IndexId indexId, CancellationToken cancellationToken, ScanDensity scanDensity);

        /// <summary>
        /// Perform the operation given by status on an index
        /// </summary>
        Task<Index> PolicyOperateIndex(
            Index index,
            IndexStatus status,
            CancellationToken cancellationToken,
            ScanDensity scanDensity, 
            int maxDop = 0);
    }
}
