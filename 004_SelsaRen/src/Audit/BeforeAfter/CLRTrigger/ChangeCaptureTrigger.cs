using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Config;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger
{
    /// <summary>
    /// The capture triggers that 003's installer puts on each audited table, one per change type.
    /// SQL Server runs them after the table's pre-operation trigger has set CONTEXT_INFO to
    /// "table|schema|"; they write the audited changes to the store database's change log, and
    /// their own failures to its error log.
    /// </summary>
    public class ChangeCaptureTrigger
    {
        private const string CONTEXT_CONNECTION = "context connection=true";

        private const string READ_SESSION = "SELECT CONTEXT_INFO(), DB_NAME(), SUSER_SNAME(), APP_NAME(), HOST_NAME(), (SELECT transaction_id FROM sys.dm_tran_current_transaction)";

        /// <summary>
        /// Runs a statement in the store database, which holds the symmetric key; {0} lists the
        /// statement's parameters.
        /// </summary>
        private const string IN_STORE_DATABASE = "EXEC [" + SharedConstants.BEFORE_AFTER_DATABASE_NAME + "].sys.sp_executesql @Statement, @ParameterList{0}";

        private const string WITH_KEY = "OPEN SYMMETRIC KEY BeforeAfterKey DECRYPTION BY PASSWORD = '{0}'; {1}; CLOSE SYMMETRIC KEY BeforeAfterKey";

        public static void CaptureInsertBeforeAfter()
        {
            Capture(TableChangeType.Insert);
        }

        public static void CaptureUpdateBeforeAfter()
        {
            Capture(TableChangeType.Update);
        }

        public static void CaptureDeleteBeforeAfter()
        {
            Capture(TableChangeType.Delete);
        }

        /// <summary>
        /// A failure is written to the error log and the statement that fired the trigger goes on.
        /// </summary>
        private static void Capture(TableChangeType changeType)
        {
            ErrorWrapper error = new ErrorWrapper();
            using (SqlConnection connection = new SqlConnection(CONTEXT_CONNECTION))
            {
                connection.Open();
                try
                {
                    error.ActivityMessage = "Reading the session and the table from the trigger context";
                    ChangeDefinition session = new ChangeDefinition { ChangeTimestamp = DateTime.Now };
                    using (SqlCommand command = new SqlCommand(READ_SESSION, connection))
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        reader.Read();
                        string[] tableAndSchema = Encoding.Default.GetString((byte[])reader[0]).Split('|');
                        session.TableName = tableAndSchema[0];
                        session.SchemaName = tableAndSchema[1];
                        session.DatabaseName = reader.GetString(1);
                        session.User = reader.GetString(2);
                        session.ApplicationName = reader.IsDBNull(3) ? null : reader.GetString(3);
                        session.ClientHostname = reader.IsDBNull(4) ? null : reader.GetString(4);
                        session.TransactionId = reader.GetInt64(5);
                    }

                    error.ActivityMessage = string.Format("Reading the audit settings of [{0}].[{1}].[{2}]", session.DatabaseName, session.SchemaName, session.TableName);
                    TableAuditConfig configuration = ReadTableConfiguration(connection, session);
                    if (!configuration.ApplicableChangeTypes.Contains(changeType))
                    {
                        return;
                    }

                    error.ActivityMessage = string.Format("Detecting the {0} changes of [{1}].[{2}].[{3}]", changeType, session.DatabaseName, session.SchemaName, session.TableName);
                    ChangeDetector detector = new ChangeDetectorFactory().ConstructChangeDetector(changeType,
                        ReadRows(connection, "SELECT * FROM INSERTED"), ReadRows(connection, "SELECT * FROM DELETED"), configuration);
                    ChangeDefinition change = detector.DetectChanges();
                    if (change.Changes.Count == 0)
                    {
                        return;
                    }
                    change.SchemaName = session.SchemaName;
                    change.User = session.User;
                    change.ApplicationName = session.ApplicationName;
                    change.ClientHostname = session.ClientHostname;
                    change.TransactionId = session.TransactionId;
                    change.ChangeTimestamp = session.ChangeTimestamp;

                    error.ActivityMessage = string.Format("Logging the {0} changes of [{1}].[{2}].[{3}]", changeType, session.DatabaseName, session.SchemaName, session.TableName);
                    using (SqlCommand command = InStoreDatabase(connection, "exec InsertLogRecord @LogContents, @LogDateTime", "@LogContents nvarchar(max), @LogDateTime datetime",
                        new SqlParameter("@LogContents", SqlDbType.NVarChar, -1) { Value = change.ToXml() },
                        new SqlParameter("@LogDateTime", SqlDbType.DateTime) { Value = change.ChangeTimestamp }))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    error.ErrorDetails = ex;
                    using (SqlCommand command = InStoreDatabase(connection, "exec InsertErrorLog @ErrorAction, @ErrorDetails, @ErrorTime", "@ErrorAction nvarchar(250), @ErrorDetails nvarchar(max), @ErrorTime datetime",
                        new SqlParameter("@ErrorAction", SqlDbType.NVarChar, 250) { Value = error.ActivityMessage },
                        new SqlParameter("@ErrorDetails", SqlDbType.NVarChar, -1) { Value = error.ErrorDetails.ToString() },
                        new SqlParameter("@ErrorTime", SqlDbType.DateTime) { Value = DateTime.Now }))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// The columns of the table that 003 stores as audited, each with its change type.
        /// </summary>
        private static TableAuditConfig ReadTableConfiguration(SqlConnection connection, ChangeDefinition session)
        {
            TableAuditConfig configuration = new TableAuditConfig { DatabaseName = session.DatabaseName, TableName = session.TableName };
            using (SqlCommand command = InStoreDatabase(connection, "exec ListAuditConfig", string.Empty))
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    if ((string)reader["DBName"] == session.DatabaseName && (string)reader["Schema"] == session.SchemaName && (string)reader["TableName"] == session.TableName)
                    {
                        configuration.ColumnConfigs.Add(new ColumnAuditConfig
                        {
                            ColumnName = (string)reader["ColumnName"],
                            ChangeType = (TableChangeType)Enum.Parse(typeof(TableChangeType), (string)reader["ChangeType"])
                        });
                    }
                }
            }
            return configuration;
        }

        private static IRecordSource ReadRows(SqlConnection connection, string query)
        {
            DataTable rows = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(query, connection))
            {
                adapter.Fill(rows);
            }
            return new DataTableRecordSource(rows);
        }

        /// <summary>
        /// The statement runs with the key open; parameterList declares its parameters, whose
        /// values are passed on by name.
        /// </summary>
        private static SqlCommand InStoreDatabase(SqlConnection connection, string statement, string parameterList, params SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(string.Format(IN_STORE_DATABASE, string.Concat(parameters.Select(p => ", " + p.ParameterName))), connection);
            command.Parameters.Add("@Statement", SqlDbType.NVarChar, -1).Value = string.Format(WITH_KEY, BeforeAfterEncryption.INITIALISE_STRING, statement);
            command.Parameters.Add("@ParameterList", SqlDbType.NVarChar, -1).Value = parameterList;
            command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
