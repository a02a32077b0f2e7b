/*
 * Adds a lookup that finds an index by matching its full identity: index, table, database and
 * server.
 */
using SelsaRen.Defrag.Shared.Data;
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent.Data
{
    public static class Extensions
    {
        /// <summary>
        /// Find index by ID ignoring policy exclusion status.
        /// </summary>
        public static async Task<Index> FindByIndexIdAsync(this DbSet<Index> indices, IndexId indexId, CancellationToken cancellationToken)
        {
            // All four parts must match, so an index with the same SQL id on another table,
            // database or server is not returned; with no match the result is null.
            return await indices
                .FirstOrDefaultAsync(s => s.SqlId == indexId.IndexSqlId &&
                                        s.Table.SqlId == indexId.TableSqlId &&
                                        s.Table.Database.SqlId == indexId.DatabaseSqlId &&
                                        s.Table.Database.Server.Name == indexId.ServerName, cancellationToken);
        }
    }
}
