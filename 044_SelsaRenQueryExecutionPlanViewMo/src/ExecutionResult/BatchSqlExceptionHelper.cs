using System.Data.SqlClient;

namespace SelsaRen.QueryExecutionPlan.ViewModel.ExecutionResult
{
    /// <summary>
    /// A server error met checking one batch of a query: the batch's zero-based position and the
    /// error.
    /// </summary>
    public class BatchSqlExceptionHelper
    {
        public SqlException Exception { get; set; }

        public int BatchId { get; set; }
    }
}
