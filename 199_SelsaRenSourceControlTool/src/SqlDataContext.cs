namespace SelsaRen.SourceControlTool
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using SqlParameter = System.Data.SqlClient.SqlParameter;
    using System.Linq;
    using System.Reflection;

    using Framework;

    using SelsaRen.Common.SC.Properties;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.SourceControl.Exceptions;
    using SelsaRen.SourceControl.SC;

    /// <summary>
    /// Data context for the sql operations
    /// </summary>
    public class SqlDataContext : ISqlDataContext, IDisposable
    {
        /// <summary>
        /// Represents the active sql connection.
        /// </summary>
        private readonly SqlConnection m_connection;

        /// <summary>
        /// property that holds a list of columns used for mapping of the destination table columns when writing data
        /// </summary>
        private List<string> m_columnsList;

        /// <summary>
        /// Initializes an instance of the <see cref="SqlDataContext"/> class.
        /// </summary>
        /// <param name="connectionString">Sql connection string</param>
        public SqlDataContext(string connectionString)
        {
            // The instance owns this connection and releases it in Dispose. It is opened right
            // away, so connection errors surface in the constructor.
            m_connection = CreateConnection(connectionString);

            OpenConnection();
        }

        /// <summary>
        /// Executes the specified sql
        /// </summary>
        /// <param name="cmdText">Sql to execute</param>
        /// <returns>Execution result</returns>
        public object ExecuteScalar(string cmdText)
        {
            using (var command = new SqlCommand(cmdText, m_connection))
            {
                OpenConnection();

                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Opens the connection
        /// </summary>
        private void OpenConnection()
        {
            // Only a Closed connection is reopened. Any other state is left as it is.
            if (m_connection.State == ConnectionState.Closed)
            {
                m_connection.Open();
            }
        }

        /// <summary>
        /// Executes the specified script
        /// </summary>
        /// <param name="scriptsToExecute">Scripts to execute</param>
        /// <param name="useTransaction">Use transaction or not</param>
        public void ExecuteNonQuery(IEnumerable<string> scriptsToExecute, bool useTransaction)
        {
            if (useTransaction)
            {
                // All scripts share one transaction, so they succeed or fail together.
                using (var transaction = m_connection.BeginTransaction())
                {
                    foreach (var script in scriptsToExecute)
                    {
                        try
                        {
                            using (var command = new SqlCommand(script, m_connection, transaction))
                            {
                                // Each script gets 180 seconds in the transactional path, compared
                                // with 120 in the non-transactional one.
                                command.CommandTimeout = 180;
                                OpenConnection();

                                command.ExecuteNonQuery();
                            }
                        }
                        catch (SqlException ex)
                        {
                            // A SqlException rolls back every script run so far. It is logged with
                            // the failing script text and rethrown. Other exception types leave
                            // the transaction to be rolled back when it is disposed without a
                            // commit.
                            transaction.Rollback();

                            LogHelper.LogException($"Failed while executing: {script}", ex);

                            throw;
                        }
                    }

                    // Reached only after every script succeeded. An empty sequence commits an
                    // empty transaction.
                    transaction.Commit();
                }
            }
            else
            {
                // Each script takes effect on its own here, so a failure leaves the earlier
                // scripts applied.
                foreach (var script in scriptsToExecute)
                {
                    using (var command = new SqlCommand(script, m_connection))
                    {
                        command.CommandTimeout = 120;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Executes the specified sql
        /// </summary>
        /// <param name="cmdText">Sql to execute</param>
        /// <param name="cmdParameters">Command parameters for a given sql</param>
        public void ExecuteNonQuery(string cmdText, IEnumerable<string> cmdParameters)
        {
            using (var command = new SqlCommand(cmdText, m_connection))
            {
                // cmdText is a stored procedure name. Values bind by position as @param1, @param2
                // and so on, all VarChar, and null becomes DBNull. For example, ["a", null] gives
                // @param1 = 'a' and @param2 = NULL.
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 180;

                int paramIndex = 1;
                foreach (var parameter in cmdParameters)
                {
                    var param = new SqlParameter($"@param{paramIndex}", SqlDbType.VarChar);
                    if (parameter == null)
                    {
                        command.Parameters.Add(param).Value = DBNull.Value;
                        paramIndex++;
                    }
                    else
                    {
                        command.Parameters.Add(param).Value = parameter;
                        paramIndex++;
                    }

                }

                OpenConnection();

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Write passed data in defined table in database.
        /// </summary>
        /// <param name="objectData">IEnumerable<ObjectTableDataHelper> with data that will be written into sql</param>
        /// <param name="foDatabase">Represents a database </param>
        public void WriteData(IEnumerable<ObjectTableDataHelper> objectData, string foDatabase)
        {
            // Copied so batches can be removed from the front without touching the caller's
            // sequence.
            var commandHelpersList = new List<ObjectTableDataHelper>(objectData);

            using (var transaction = m_connection.BeginTransaction())
            {
                try
                {
                    // Column mappings are built once and reused for every batch in the same
                    // transaction.
                    SqlBulkCopy bulkCopy = MapColumns(transaction, foDatabase);

                    while (commandHelpersList.Count != 0)
                    {
                        var batchOpertion = new List<ObjectTableDataHelper>();
                        // i runs from 0 to 100 inclusive, so a batch holds up to 101 items. For
                        // example, 250 items go as 101, 101 and 48.
                        for (int i = 0; i <= 100; i++)
                        {
                            if (i == commandHelpersList.Count)
                            {
                                break;
                            }

                            batchOpertion.Add(commandHelpersList[i]);
                        }

                        // Removes exactly the items just taken. The loop ends when the list is
                        // empty, so empty input writes nothing but still commits.
                        commandHelpersList.RemoveRange(0, batchOpertion.Count);

                        using (var dataReader = new ObjectDataReader<ObjectTableDataHelper>(batchOpertion))
                        {
                            OpenConnection();

                            bulkCopy.WriteToServer(dataReader);
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // Rolls back every batch already written, not only the failing one. Errors
                    // that are not SqlException, such as the mapping exception, are rolled back
                    // when the transaction is disposed.
                    transaction.Rollback();

                    LogHelper.LogException("Failed while populatingdata: ", ex);
                    throw;
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Maps columns from the data reader to the object columns in database based on the destination constant table in sql
        /// </summary>
        /// <param name="transaction">Transaction where the copy will be performed</param>
        /// <param name="foDatabase">Represents the Fos database</param>
        /// <returns>The SqlBulkCopy object instance</returns>
        private SqlBulkCopy MapColumns(SqlTransaction transaction, string foDatabase)
        {
            // Shares the connection and transaction, so the copied rows commit or roll back with
            // them.
            var sqlBulkCopy = new SqlBulkCopy(m_connection, SqlBulkCopyOptions.Default, transaction);

            var linkingSchemaTable = $"{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_OBJECTS_TABLE_NAME}";

            // With a database name, the destination is db.schema.table. Without one, the table is
            // resolved in the connection's current database.
            sqlBulkCopy.DestinationTableName = !string.IsNullOrEmpty(foDatabase)
                                                ? $"{foDatabase}.{linkingSchemaTable}"
                                                : linkingSchemaTable;

            // Every public instance property of ObjectTableDataHelper must appear in the list
            // (exact, case-sensitive match), or the write throws. SetColumnsList must be called
            // first; otherwise m_columnsList is null.
            var fileds = typeof(ObjectTableDataHelper).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            var fieldsLength = fileds.Count();
            for (int i = 0; i < fieldsLength; i++)
            {
                var column = m_columnsList.Find(s => s.Equals(fileds[i].Name));
                if (!string.IsNullOrEmpty(column))
                {
                    // Source and destination names are equal here, because the column was found by
                    // an exact match on the property name.
                    sqlBulkCopy.ColumnMappings.Add(column, fileds[i].Name);
                }
                else
                {
                    throw new InvalidArgumentException("Wrong column mappings");
                }
            }

            return sqlBulkCopy;
        }

        /// <summary>
        /// Sets the columns in which yhe data will be written
        /// </summary>
        /// <param name="columns">List of columns that will be used for mapping of the columns during sql bulk row copy process</param>
        public void SetColumnsList(IEnumerable<string> columns)
        {
            // Replaces any earlier list instead of appending to it.
            m_columnsList = new List<string>();
            m_columnsList.AddRange(columns);
        }

        /// <summary>
        /// Creates a connection for a given connection string
        /// </summary>
        /// <param name="connectionString">Sql connection string.</param>
        /// <returns>Sql connection instance for the given connection string</returns>
        private SqlConnection CreateConnection(string connectionString)
        {
            // An empty string is rejected the same way as null.
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }

            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Disposed the object
        /// </summary>
        public void Dispose()
        {
            m_connection?.Dispose();
        }

        /// <summary>
        /// Method that return dasta table based on the passed data
        /// </summary>
        /// <param name="commandText">Sql command that will be applied.</param>
        /// <param name="srvNameDbName">Name of the data set that will be holding the result.</param>
        /// <returns>Data table with the appropriate rows</returns>
        public DataTable GetTable(string commandText, string srvNameDbName)
        {
            // The adapter uses the open connection and leaves it open.
            var dataAdapter = new SqlDataAdapter(commandText, m_connection);

            var dataSet = new DataSet(srvNameDbName);
            dataAdapter.Fill(dataSet);

            // Only the first result set is returned. The name passed in names the DataSet only.
            return dataSet.Tables[0];
        }
    }
}
