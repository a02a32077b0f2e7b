using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Runs T-SQL scripts over one caller-owned connection; the helper opens it when needed but
    /// never closes or disposes it.
    /// </summary>
    public class QueryExecutionHelper
    {
        private readonly SqlConnection m_connection;
        private CancellationToken m_cancellationToken = CancellationToken.None;

        /// <summary>
        /// Default constructor which incializes <see cref="QueryExecutionHelper">QueryExecutionHelper</see>
        /// </summary>
        public QueryExecutionHelper(SqlConnection connection)
        {
            m_connection = connection ?? throw new ArgumentNullException(nameof(connection));
        }

        /// <summary>
        /// Optional constructor with <see cref="CancellationToken">CancellationToken</see> parameter which
        /// cat be used to cancel executing operations
        /// </summary>
        public QueryExecutionHelper(SqlConnection connection, CancellationToken cancellationToken) :
            this(connection)
        {
            m_cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Executes sql commands sepatated by 'GO'
        /// </summary>
        /// <param name="commandsText">Batch of sql commands</param>
        public async Task ExecuteCommands(string commandsText)
        {
            // Batches run one after another in script order, so a later batch can rely on objects
            // created by an earlier one; a failing batch stops the rest.
            IEnumerable<string> queries = SplitByGoStatements(commandsText);

            foreach (string query in queries)
            {
                await ExecuteCommand(query);
            }
        }

        /// <summary>
        /// Executes SQL Command
        /// </summary>
        /// <param name="commandText">SQL command</param>
        public async Task ExecuteCommand(string commandText)
        {
            if (m_connection.State != ConnectionState.Open)
            {
                // Opens lazily so the caller may pass a closed connection; the same token also
                // cancels the open.
                await m_connection.OpenAsync(m_cancellationToken);
            }

            using (SqlCommand command = m_connection.CreateCommand())
            {
                command.CommandText = commandText;
                // No command timeout is set here, so the SqlClient default applies to each batch.
                await command.ExecuteNonQueryAsync(m_cancellationToken);
            }
        }

        /// <summary>
        /// Update cancelation token which doesn't requires new <see cref="QueryExecutionHelper"/> instance creation
        /// </summary>
        /// <param name="cancellationToken"></param>
        public void UpdateToken(CancellationToken cancellationToken)
        {
            // Affects only commands started after the call; a command already running keeps the
            // token it was given.
            m_cancellationToken = cancellationToken;
        }

        private IEnumerable<string> SplitByGoStatements(string value)
        {
            // GO must sit alone on its line, any case, with optional whitespace; a GO inside other
            // text is not split. Empty pieces are dropped, but whitespace-only pieces remain and
            // are still sent.
            IEnumerable<string> splitByGoStatements = Regex.Split
                (value, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
                    .Where(s => !string.IsNullOrEmpty(s));

            return splitByGoStatements;
        }

    }
}
