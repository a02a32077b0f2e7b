/*
 * Declares asynchronous, cancellable opening of a SqlConnection for a given Database; implementers
 * must also implement IDisposable.
 */
using SelsaRen.Defrag.Shared.Data;
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent
{
    public interface ISqlConnectionFactory : IDisposable
    {
        Task<SqlConnection> OpenAsync(Database database, CancellationToken cancellationToken);
    }
}
