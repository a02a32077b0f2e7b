using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.SourceControl.StaticData
{
    internal class DataTableSqlAdapter : IDataTableSqlAdapter
    {
        /// <summary>
        /// Connection from static data repository
        /// </summary>
        private readonly SqlConnection m_conn;
        /// <summary>
        /// Adapter for querying data from destination database
        /// </summary>
        private readonly SqlDataAdapter m_dap;
        /// <summary>
        /// Builds insert, update and delete commands 
        /// </summary>
        private readonly SqlCommandBuilder m_sqlCommandBuilder;
        /// <summary>
        /// Transaction
        /// </summary>
        private SqlTransaction m_trans;

        /// <summary>
        /// Construct data table sql apater
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="name">Table name</param>
        public DataTableSqlAdapter(string connectionString, string name)
        {
            var indexOfSchemaName = name.IndexOf(".", StringComparison.Ordinal) ;
            SchemaName = name.Substring(0, indexOfSchemaName);

            var tableName = name.Substring(indexOfSchemaName+1, name.Length - SchemaName.Length - 1);

            m_conn = new SqlConnection(connectionString);
            m_dap = new SqlDataAdapter("SELECT * FROM [" + SchemaName.Replace("]", "]]") + "].[" + tableName.Replace("]", "]]") + "]", m_conn);
            m_sqlCommandBuilder = new SqlCommandBuilder(m_dap);
            OriginalTable = new DataTable();
        }

        /// <summary>
        /// Original data table
        /// </summary>
        public DataTable OriginalTable { get; }

        /// <summary>
        /// Schema name of current table
        /// </summary>
        public string SchemaName { get; }

        /// <summary>
        /// Opens connection and gets the original data table
        /// </summary>
        public void LoadOriginalDataTable()
        {
            m_conn.Open();
            m_trans = m_conn.BeginTransaction(IsolationLevel.Serializable);

            try
            {
                SetTransaction(m_dap);
                m_dap.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                m_dap.Fill(OriginalTable);

                m_dap.AcceptChangesDuringUpdate = true;
            }
            catch (SqlException e)
            {
                throw new StaticDataException("Error while filling table from database.", e);
            }
        }

        /// <summary>
        /// Sets transaction for data adapter
        /// </summary>
        /// <param name="dap">Data adapter</param>
        private void SetTransaction(SqlDataAdapter dap)
        {
            dap.SelectCommand.Transaction = m_trans;
            dap.UpdateCommand = m_sqlCommandBuilder.GetUpdateCommand();
            dap.InsertCommand = m_sqlCommandBuilder.GetInsertCommand();
            dap.DeleteCommand = m_sqlCommandBuilder.GetDeleteCommand();
            dap.UpdateCommand.Transaction = m_trans;
            dap.InsertCommand.Transaction = m_trans;
            dap.DeleteCommand.Transaction = m_trans;
        }

        /// <summary>
        /// Rollbacks transaction
        /// </summary>
        public void RollbackTransaction()
        {
            m_trans.Rollback();
        }


        /// <summary>
        /// Closes the connection
        /// </summary>
        public void Dispose()
        { 
            m_conn.Close();
            m_sqlCommandBuilder.Dispose();
        }

        /// <summary>
        /// Executes an update command on the original table
        /// </summary>
        public void Update()
        {
            m_dap.Update(OriginalTable);
        }

        /// <summary>
        /// Commits transaction
        /// </summary>
        public void CommitTransaction()
        {
            m_trans.Commit();
        }

        /// <summary>
        /// Copying data on the destination database
        /// </summary>
        /// <param name="computedColumnsList">Computed column list</param>
        public void BulkCopy(IEnumerable<string> computedColumnsList)
        {
            using (var sbc = new SqlBulkCopy(m_conn, SqlBulkCopyOptions.KeepIdentity | SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.KeepNulls, m_trans))
            {
                sbc.DestinationTableName = SchemaName + "." + OriginalTable.TableName;
                var computedColumns = computedColumnsList as IList<string> ?? computedColumnsList.ToList();
                foreach (DataColumn col in OriginalTable.Columns)
                {
                    if (!computedColumns.ToList().Contains(col.ColumnName))
                    {
                        sbc.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                    }
                }

                var bigResultSetsSize = 5000;
                var batchSize = Math.Min(OriginalTable.Rows.Count, bigResultSetsSize);

                sbc.BatchSize = batchSize;
                var defaultBulkCopyTimeout = 180;

                sbc.BulkCopyTimeout = batchSize >= bigResultSetsSize ? 0 : defaultBulkCopyTimeout;
                sbc.WriteToServer(OriginalTable);
            }
        }

        /// <summary>
        /// Gets list of computed columns for work table
        /// </summary>
        /// <param name="commandText">Sql command</param>
        /// <returns>DataTable</returns>
        public DataTable GetTable(string commandText)
        {
            var dataAdapter = new SqlDataAdapter(commandText, m_conn);
            SetTransaction(dataAdapter);
            var ds = new DataSet();
            dataAdapter.Fill(ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// Executes non querying commands
        /// </summary>
        /// <param name="cmdText">Command text</param>
        public void ExecuteNonQuery(string cmdText)
        {
            using (var sqlCmd = new SqlCommand(cmdText, m_conn))
            {
                sqlCmd.Transaction = m_trans;
                sqlCmd.ExecuteNonQuery();
            }
        }
    }
}
