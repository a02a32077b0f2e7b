/*
 * Provides query-store features for a database through script texts held in
 * SelsaRenOpenQueryStore, run over plain SqlConnection objects. Each public method opens its own
 * connection, so no connection or state is shared between calls. Clearing, restarting, reading and
 * enabling first call IsQueryStoreInstalledAsync, which costs an extra connection per call.
 * Clearing and restarting show a warning when the store is missing, while reading and enabling
 * throw instead. Installation runs an ordered chain of scripts and, if any of them fails, calls
 * the private uninstall routine to remove what was created. Options that need a newer server only
 * show an information message.
 */
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Has no fields, so one instance can serve concurrent calls as long as the connection view
    /// models are not shared in a conflicting way.
    /// </summary>
    public class OpenQueryStoreProvider : IQueryStoreProvider
    {
        #region Methods

        /// <summary>
        /// The model argument is not read; only the connection is used to run the clear script.
        /// </summary>
        public async Task ClearContentAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model)
        {
            // Installation is checked on a separate connection before the clear connection is
            // opened.
            if (await IsQueryStoreInstalledAsync(dbConnection))
            {
                using (var connection = new SqlConnection(dbConnection.ConnectionString()))
                {
                    await connection.OpenAsync();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SelsaRenOpenQueryStore.OpenQueryStoreQueries.ClearData;
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }
            else
            {
                DialogInvocationHelper.Instance.ShowWarningMessage("You should install Open query store first", true);
            }
        }

        /// <summary>
        /// Completes at once after the message; no database work is done and the arguments are
        /// ignored.
        /// </summary>
        public Task FlushDataAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model)
        {
            DialogInvocationHelper.Instance.ShowInformationMessage("This option is available for SQL Server 2016 or higher");
            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns a completed task without reading the connection or filling the model, so the
        /// model keeps whatever values it already had.
        /// </summary>
        public Task GetQueryStoreParametersAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model,
            SqlConnection sqlConnection = null)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Runs the statistics-collection script and then the select on the same open connection,
        /// so the rows read reflect statistics gathered just before.
        /// </summary>
        public async Task<List<QueryStore>> GetStoredQueriesAsync(DbConnectionViewModel dbConnectionViewModel, QueryStoreCategory selectedCategory, int topRecords)
        {
            if (!await IsQueryStoreInstalledAsync(dbConnectionViewModel))
            {
                // Thrown to the caller rather than shown as a dialog, so callers of this method
                // must handle InvalidOperationException.
                throw new System.InvalidOperationException("You should install Open query store first");
            }
            
            List<QueryStore> toReturn = new List<QueryStore>();

            using (var connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                await connection.OpenAsync();
                SqlCommand command = new SqlCommand(SelsaRenOpenQueryStore.OpenQueryStoreQueries.CollectStatistics, connection);
                using (command)
                {
                    await command.ExecuteNonQueryAsync();
                }

                // topRecords becomes format argument 0 and the category's FieldName argument 1 of
                // the select text; for example topRecords 25 puts 25 wherever {0} appears in that
                // script.
                string commandText = string.Format(SelsaRenOpenQueryStore.OpenQueryStoreQueries.SelectQueryStore, topRecords, selectedCategory.FieldName);
                command = new SqlCommand(commandText, connection);
                using (command)
                {
                    // Column positions 0 to 11 are read by ordinal, so the select script must
                    // return its columns in exactly this order.
                    using (SqlDataReader reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            // Every numeric column except column 5 goes through Convert and
                            // accepts any convertible type; column 5 uses an unboxing cast, so it
                            // must come back as bigint or the read throws InvalidCastException.
                            var model = new QueryStore
                            {
                                query_sql_text = reader.IsDBNull(0) ? string.Empty : reader.GetValue(0).ToString(),
                                query_id = reader.IsDBNull(1) ? (long?)null : Convert.ToInt64(reader.GetValue(1)),
                                plan_id = reader.IsDBNull(2) ? (long?)null : Convert.ToInt64(reader.GetValue(2)),
                                interval_start_time = reader.IsDBNull(3) ? (DateTimeOffset?)null : Convert.ToDateTime(reader.GetValue(3)),
                                avg_duration_microseconds = reader.IsDBNull(4) ? (double?)null : Convert.ToDouble(reader.GetValue(4)),
                                count_executions = reader.IsDBNull(5) ? (long?)null : (long)reader.GetValue(5),
                                avg_cpu_time_microseconds = reader.IsDBNull(6) ? (double?)null : Convert.ToDouble(reader.GetValue(6)),
                                avg_logical_io_reads = reader.IsDBNull(7) ? (double?)null : Convert.ToDouble(reader.GetValue(7)),
                                avg_logical_io_writes = reader.IsDBNull(8) ? (double?)null : Convert.ToDouble(reader.GetValue(8)),
                                avg_physical_io_reads = reader.IsDBNull(9) ? (double?)null : Convert.ToDouble(reader.GetValue(9)),
                                avg_rowcount = reader.IsDBNull(10) ? (double?)null : Convert.ToDouble(reader.GetValue(10)),
                                QueryPlan = reader.IsDBNull(11) ? null : reader.GetValue(11)?.ToString(),
                            };
                            toReturn.Add(model);
                        }
                    }
                }
            }

            return toReturn;
        }

        public async Task InstallQueryStoreAsync(DbConnectionViewModel dbConnection)
        {
            // Installs into the database named by the connection view model itself.
            await InstallQueryStoreAsync(dbConnection, dbConnection.DatabaseName);
        }

        /// <summary>
        /// Connects with the parameterless connection string and reads a single scalar; only a
        /// value that converts to 1 counts as enabled, so a null result (converted to 0) gives
        /// false.
        /// </summary>
        public async Task<bool> IsQueryStoreEnabledAsync(DbConnectionViewModel dbConnectionViewModel, string dbName)
        {
            using (var connection = new SqlConnection(dbConnectionViewModel.ConnectionString()))
            {
                await connection.OpenAsync();
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = SelsaRenOpenQueryStore.OpenQueryStoreQueries.GetStatus;
                    return Convert.ToInt32(await command.ExecuteScalarAsync()) == 1;
                }
            }
        }

        public async Task<bool> IsQueryStoreInstalledAsync(DbConnectionViewModel dbConnection)
        {
            // Any failure, whether opening the connection, running the query or the int cast on
            // the scalar, is turned into false, so an unreachable server looks the same as a
            // missing install.
            try
            {
                using (var connection = new SqlConnection(dbConnection.ConnectionString()))
                {
                    await connection.OpenAsync();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SelsaRenOpenQueryStore.OpenQueryStoreQueries.GetQueryStoreInstalled;
                        // The unboxing cast requires the scalar to be an int; a null or a
                        // different numeric type throws and is caught below as not installed.
                        return (int)await command.ExecuteScalarAsync() == 1;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task RestartQueryStoreAsync(DbConnectionViewModel dbConnection, QueryStorePropertiesViewModel model)
        {
            if (await IsQueryStoreInstalledAsync(dbConnection))
            {
                using (var connection = new SqlConnection(dbConnection.ConnectionString()))
                {
                    await connection.OpenAsync();
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Stop and start are sent as one batch in that order, so a restart is a
                        // single round trip and the start always follows the stop.
                        command.CommandText =
                            SelsaRenOpenQueryStore.OpenQueryStoreQueries.StopQueryStore + ";\r\n" +
                            SelsaRenOpenQueryStore.OpenQueryStoreQueries.StartQueryStore + ";";
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }
            else
            {
                DialogInvocationHelper.Instance.ShowWarningMessage("You should install Open query store first", true);
            }
        }

        public async Task SetQueryStoreEnabledAsync(DbConnectionViewModel dbConnectionViewModel, string dbName, bool value)
        {
            if (!await IsQueryStoreInstalledAsync(dbConnectionViewModel))
            {
                throw new InvalidOperationException("Query store needs to be installed");
            }

            // Unlike the installation check, which uses the default connection string, this
            // connection targets dbName explicitly.
            using (var connection = new SqlConnection(dbConnectionViewModel.ConnectionString(dbName)))
            {
                await connection.OpenAsync();
                using (SqlCommand command = connection.CreateCommand())
                {
                    // true runs the start script, false the stop script.
                    command.CommandText = value ?
                        SelsaRenOpenQueryStore.OpenQueryStoreQueries.StartQueryStore
                        : SelsaRenOpenQueryStore.OpenQueryStoreQueries.StopQueryStore;
                    await command.ExecuteNonQueryAsync();
                }
            }
        }

        public Task SetQueryStoreParametersAsync(DbConnectionViewModel dbConnection, 
            QueryStorePropertiesViewModel model, 
            bool isDefault)
        {
            // Like FlushDataAsync, this only informs the user; isDefault and the model are not
            // used.
            DialogInvocationHelper.Instance.ShowInformationMessage("This option is available for SQL Server 2016 or higher");
            return Task.FromResult(0);
        }

        public async Task UninstallQueryStoreAsync(DbConnectionViewModel dbConnection)
        {
            // Removes the store from the database named by the connection view model.
            await UninstallOpenQueryStoreAsync(dbConnection, dbConnection.DatabaseName);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs each install step in order on one open connection; later steps may depend on
        /// objects created by earlier ones, so the order matters when adding steps.
        /// </summary>
        private async Task InstallQueryStoreAsync(DbConnectionViewModel dbConnection, string dbName)
        {
            try
            {
                using (var connection = new SqlConnection(dbConnection.ConnectionString(dbName)))
                {
                    QueryExecutionHelper queryHelper = new QueryExecutionHelper(connection);
                    await connection.OpenAsync();

                    // The install script receives dbName as format argument 0.
                    await queryHelper.ExecuteCommands(string.Format(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.InstallQuery, dbName));
                    await queryHelper.ExecuteCommands(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.CreateCleanupProcedure);
                    await queryHelper.ExecuteCommands(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.InstallGatherStatistics);

                    await queryHelper.ExecuteCommand(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.InstallServiceBroker);
                    await queryHelper.ExecuteCommand(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.CreateServiceBrokerDataCollectionProcedure);
                    await queryHelper.ExecuteCommand(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.CreateServiceBrokerStartupProcedure);
                    await queryHelper.ExecuteCommand(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.CreateServiceBrockerStopProcedure);

                    // Switches the open connection's current database to master, so the three
                    // commands after it run in master instead of dbName.
                    await queryHelper.ExecuteCommand(
                        "USE[master];\r\nSET ANSI_NULLS ON;\r\nSET QUOTED_IDENTIFIER ON;");

                    await queryHelper.ExecuteCommand(string.Format(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.CreateGolbalStartupProcedure, dbName));
                    // A fresh GUID is format argument 0 and dbName argument 1, so each install
                    // produces different certificate text.
                    await queryHelper.ExecuteCommand(string.Format(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.InstallServiceBrokerCertificate, Guid.NewGuid(), dbName));
                    await queryHelper.ExecuteCommand(string.Format(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.StartDataCollecting, dbName));
                }
            }
            catch (Exception)
            {
                await UninstallOpenQueryStoreAsync(dbConnection, dbName);
            }
        }

        /// <summary>
        /// Removes the database objects first and then the master-side objects for dbName; used
        /// both by the public uninstall and as rollback after a failed install.
        /// </summary>
        private async Task UninstallOpenQueryStoreAsync(DbConnectionViewModel dbConnectionViewModel, string dbName)
        {
            try
            {
                using (var connection = new SqlConnection(dbConnectionViewModel.ConnectionString(dbName)))
                {
                    await connection.OpenAsync();
                    var commandText = SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.UninstallQuery;
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = commandText;
                        // If this script throws, the master cleanup below is skipped because the
                        // catch ends the method.
                        await command.ExecuteNonQueryAsync();
                    }

                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // dbName is format argument 0 of the master cleanup script.
                        command.CommandText = string.Format(SelsaRenOpenQueryStore.OpenQueryStoreInstallationQueries.DropFromMaster, dbName);
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }
            catch (Exception)
            {
                //Don't show any exception if any
            }
        }

        #endregion
    }
}
