/*
 * Creates, removes, upgrades and fills the SelsaRenCrd central repository database on SQL Server.
 * Installation works from master: it builds the database under a dated name, runs the embedded
 * schema scripts in a fixed order, and only then renames it to SelsaRenCrd. CreateCentralInstance,
 * CreateSystemSettings and CreateAuditingInstance then add the first records through
 * ComplyDbManager, and InstallCentralInstance calls them in exactly that order. The encryption key
 * written by CreateCentralInstance is reused by every auditing instance, so the central instance
 * must exist first. The upgrade methods replay selected scripts, and some of them stamp
 * Constants.VersionString into the CentralRepository record.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Crd.Api
{
    /// <summary>
    /// Create CRD object and populate DB with default recorsds
    /// Update helper records (for instanece and config...)
    /// </summary>
    public class CrdInstaller
    {                                              
        #region Public Methods

        /// <summary>
        /// Create new CRD in database identifed by connectionString.
        /// </summary>
        /// <param name="connectionString">Master database must be specifed</param>
        public static void InstallCentralRepositoryDatabase(string connectionString)
        {
            // The whole install runs against master. Any failure is logged and rethrown with its
            // original stack trace, and the connection pools are cleared whether it succeeds or
            // fails.
            try
            {
                // The database is first created under a dated name and only renamed to SelsaRenCrd
                // after every script has run, so a failed install never leaves a half-built
                // database under the final name.
                var newDbName = string.Format("{0}_{1}", "SelsaRenCrd", SqlHelper.GetCurrentDateFormated());

                //db cmd's
                var offline = string.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK IMMEDIATE"
                                            , newDbName);
                // Reopens the new database to other sessions once the scripts are done.
                // RenameDatabase switches it back to single-user for the rename itself.
                var online = string.Format("ALTER DATABASE {0} SET MULTI_USER", newDbName);
                // The collation is fixed here instead of taking the server default, so string
                // comparisons inside the schema do not depend on how the server is set up.
                var create = string.Format("CREATE DATABASE {0} COLLATE SQL_Latin1_General_CP1_CI_AS", newDbName);
                // SQL Server only lets READ_COMMITTED_SNAPSHOT change while the current session is
                // the only one in the database. The single-user step queued just before it
                // provides that.
                var readCommittedSnapshotOn = string.Format("ALTER DATABASE {0} SET READ_COMMITTED_SNAPSHOT ON", newDbName);

                // script files to use
                var scriptFiles = new[]
                                      {
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.RequiredObjects.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.CentralRepository#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.CentralRepository#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.Package#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.Package#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.EncryptionKey.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ComplyInstance#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ComplyInstance#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ApplicationName.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ClientHostName.sql", 
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.DatabaseName.sql", 
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.LoginName.sql", 
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ObjectName.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.SchemaName.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ServerName.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.UserName.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.Event.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.SystemEvent.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.EventView.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.BeforeAfterChangeView.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.AccessedObject.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.AccessedObjectView.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.DataSource#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.DataSource#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.UserOptions#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.UserOptions#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ReportDefinition#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ReportDefinition#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ExportedReport#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.ExportedReport#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.SystemSettings#Const.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.SystemSettings#Var.sql",
                                          "SelsaRen.Comply.Crd.Api.CrdSchema.AlertReport.sql"
                                      };

                // db commands with replaced db name (to actual one)
                connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);
                // set offline state to make sure that database is empty
                var commands = new List<string>();
                // Commands run in this order: create, single-user, snapshot isolation, switch to
                // the new database, every script in array order, then multi-user. Each script's
                // queries keep the order they have in the file.
                commands.Add(string.Format(create, newDbName));
                commands.Add(offline);
                commands.Add(readCommittedSnapshotOn);
                // Switches the session to the new database so the script queries that follow
                // create their objects there rather than in master.
                commands.Add(string.Format("USE {0}", newDbName));
                commands.AddRange(scriptFiles.SelectMany(p => SqlHelper.GetSqlQueries(p, typeof(CrdInstaller).Assembly)));
                commands.Add(online);

                // install schema
                SqlHelper.ExecuteQueries(connectionString, commands, SqlHelper.COMMAND_TIMEOUT);

                // The rename is reached only after every script has succeeded. If any step throws,
                // a database already created under the dated name is left as it is and never
                // becomes SelsaRenCrd.
                RenameDatabase(connectionString, newDbName, "SelsaRenCrd");
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "CRD installation error:");
                throw;
            }
            finally
            {
                // Drops the pooled connections opened during the install so they do not keep
                // sessions open on the server.
                SqlConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Try to install CRD; in case of failure returns false and no exception is thrown!
        /// </summary>
        public static bool TryInstallCentralRepositoryDatabase(string connectionString)
        {
            // InstallCentralRepositoryDatabase already logs its error before rethrowing, so this
            // wrapper only turns the exception into false.
            try
            {
                InstallCentralRepositoryDatabase(connectionString);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Remove central repository database from the given SQL server
        /// </summary>
        public static void UninstallCentralRepositoryDatabase(string connectionString)
        {
            try
            {
                // The drop statement comes entirely from the embedded DropDatabase.sql resource.
                // It runs with master as the catalog because SQL Server cannot drop a database
                // that the connection is currently using.
                var cmd = SqlHelper.GetSqlQuery("SelsaRen.Comply.Crd.Api.CrdSchema.DropDatabase.sql", typeof(CrdInstaller).Assembly);
                connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);

                SqlHelper.ExecuteQuery(connectionString, cmd, SqlHelper.COMMAND_TIMEOUT);
            }
            finally
            {
                SqlConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// Try to uninstall CRD; in case of failure returns false and no exception is thrown!
        /// </summary>
        public static bool TryUninstallCentralRepositoryDatabase(string connectionString)
        {
            // This wrapper logs the exception itself, because UninstallCentralRepositoryDatabase
            // has no catch block of its own.
            try
            {
                UninstallCentralRepositoryDatabase(connectionString);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Uninstall CRD error: ");
                return false;
            }
        }


        /// <summary>
        /// Check if CRD database exists and can be opened.
        /// If anything is not OK return false (insted of throwing exception).
        /// </summary>                                                                          
        [DebuggerHidden]
        public static bool IsCrdInstalled(string connectionString)
        {
            // set database
            var sb = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "SelsaRenCrd" };

            // Opening the connection is the whole check. Success means the SelsaRenCrd catalog
            // exists and these credentials can open it; any exception from Open is mapped to
            // false.
            try
            {
                using(var c = new SqlConnection(sb.ToString()))
                {
                    c.Open();
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Clears the pools so the probe connection does not stay pooled against
                // SelsaRenCrd.
                SqlConnection.ClearAllPools();
            }
        }

        public static void CreateCentralInstance(string connectionStringCrd, InstanceData data)
        {
            // The data must describe the central instance, and its name must match the server in
            // the connection string after Misc.ConfigureServerName. Otherwise the method throws
            // before anything is added.
            if(!data.Instance.IsCentral)
                throw new Exception("Incorrect instance data: must have isCentral = true");

            // The server name is normalised once for the name check and again for the instance's
            // ServerName, so both use the same form.
            string serverName = new SqlConnectionStringBuilder(connectionStringCrd).DataSource;
            var currentInstance = new InstanceName(Misc.ConfigureServerName(serverName));

            if(currentInstance != data.Instance.Name)
                throw new Exception("Invalid instance data: instance name must match server name in connection string");

            var manager = new ComplyDbManager(connectionStringCrd);

            LogHelper.Log("Adding instance and configuration records for central instance:", currentInstance);

            /// Important!!!
            /// 1. generte encryption key
            /// 2. generate CentralRepository
            /// 3. generate config for central repository
            /// 4. generate ComplyInstance for central repository  (block: association between central instance and encryption key)

            var key = new EncryptionKeyEntity
                          {
                              Id = Guid.NewGuid(),
                              Name = "EncryptiontEntity",
                              BelongTo = "EncryptionEntity",
                              Key = Guid.NewGuid().ToByteArray()
                          };

            // The key bytes come from a fresh Guid, which gives 16 bytes. The key's Id is the
            // value the central instance below points to.
            manager.EncryptionKeys.Add(key);

            // Starts the repository at the current version string. UpdateVersionInCRD and
            // UpgradeArchive later read or overwrite this Version field.
            var crd = new CentralRepositoryEntity { Name = "CRD", Version = Constants.VersionString};

            manager.CentralRepositories.Add(crd);

            // EncryptionKeyID ties the central instance to the key added above. Auditing instances
            // later pick up the same key through EncryptionKeys.
            var ins = new ComplyInstanceEntity
                          {
                              Id = Guid.NewGuid(),
                              IsCentralInstance = true,
                              ServerName = Misc.ConfigureServerName(serverName),
                              EncryptionKeyID = key.Id
                          };

            // The default configuration is keyed by the instance's own id, so Id must already be
            // set, which the initializer above does.
            ins.SetConfiguration(Configuration.CreateDefaultConfiguration(ins.AsInstanceId()));

            // add instance to comply
            manager.ComplyInstances.Add(ins);

            // create new data source record with crd connection string for this instance
            AddDefaultDataSourceRecord(manager, currentInstance);

            // The key, the repository, the instance and the data source are all added to the
            // manager first and are persisted by this one Save call.
            manager.Save();
        }

        /// <summary>
        /// Adds a "Current CRD" data source that points at SelsaRenCrd on the given instance with
        /// integrated security. It does not save; the caller must call Save, as
        /// CreateCentralInstance does.
        /// </summary>
        public static void AddDefaultDataSourceRecord(ComplyDbManager manager, InstanceName fullInstanceName)
        {
            LogHelper.Log("Adding default data source record for:", fullInstanceName);

            var ds = new DataSource();
            ds.Id = Guid.NewGuid();
            ds.Name = "Current CRD";

            var csc = new SqlConnectionStringBuilder
                          {
                              DataSource = fullInstanceName.AccessName,
                              InitialCatalog = "SelsaRenCrd",
                              IntegratedSecurity = true
                          };

            // Id and Name stay readable as columns on the entity. The full DataSource, including
            // this connection string, is stored only in Data through CryptoSerialize.
            ds.ConnectionString = csc.ConnectionString;

            var dataSourceEntity = new DataSourceEntity
                                       {
                                           Id = ds.Id,
                                           Name = ds.Name,
                                           Data = Serialization.CryptoSerialize(ds)
                                       };

            manager.DataSources.Add(dataSourceEntity);
        }

        /// <summary>
        /// Create Auditing instance - only one instance to report on
        /// </summary>
        /// <param name="connectionStringCrd">
        /// Specified background CRD. Method will use database connection string  from this connection string. 
        /// </param>
        /// <param name="data">Specifies instance (and related entities) to insert in database</param>      
        public static void CreateAuditingInstance(string connectionStringCrd, InstanceData data)
        {
            // Derives the default configuration from the instance in data and passes it to the
            // overload below, which does the work.
            var config = Shared.Configuration.CreateDefaultConfiguration(data.Instance);
            CreateAuditingInstance(connectionStringCrd, data, config);
        }

        public static void CreateAuditingInstance(string connectionStringCrd,InstanceData data, Shared.Configuration config)
        {
            // Auditing instances must be the non-central ones, so central instance data is
            // rejected here.
            if(data.Instance.IsCentral)
                throw new Exception("Incorrect instance data: must have isCentral = false");

            var manager = new ComplyDbManager(connectionStringCrd);
            
            var auditingServerName = new SqlConnectionStringBuilder(connectionStringCrd).DataSource;
            var auditingInstance = new InstanceName(auditingServerName);

            var ins = new ComplyInstanceEntity
                          {
                              Id = Guid.NewGuid()
                          };

            ins.SetConfiguration(config);

            ins.IsCentralInstance = false;
            // The server name comes from the instance data, not from the CRD connection string, so
            // an auditing instance can describe a server other than the one hosting the CRD.
            ins.ServerName = Misc.ConfigureServerName(data.Instance.Name.FullName);
            ins.IsCluster = data.Instance.Name.IsCluster;
            ins.ClusterName = data.Instance.Name.ClusterName;
            // Every auditing instance shares the first encryption key in the CRD, normally the one
            // CreateCentralInstance created. That record must therefore exist before this method
            // runs.
            ins.EncryptionKeyID = manager.EncryptionKeys.FirstOrDefault().Id;

            // add instance to comply
            manager.ComplyInstances.Add(ins);
            manager.Save();
        }

        public static void CreateSystemSettings(string connectionStringCrd)
        {
            // Uses its own manager and saves right away, independent of the records added by
            // CreateCentralInstance.
            LogHelper.Log("Creating SystemSettings record.");
            var manager = new ComplyDbManager(connectionStringCrd);
            manager.SystemSettings.Add(SystemSettingsEntity.CreateDefaultRecord());
            manager.Save();
        }

        public static void UpgradeToLatestSchemaR2(string connectionString)
        {
            // Replays the listed schema scripts inside SelsaRenCrd. Unlike the R1 upgrade, it does
            // not update the version stored in the CentralRepository record.
            LogHelper.Log("Upgrading CRD to {0} schema.", Shared.Versioning.VersionHistory.Current.VersionName);
            
            const string baseCommand = "USE {0};";
            var useCrdCommand = string.Format(baseCommand, "SelsaRenCrd");
            // These scripts are a subset of the install list. ExportedReport is loaded from a
            // single ExportedReport.sql file here, not from the #Const/#Var pair the install uses.
            var scriptNamesForExecution = new[]
                                              {
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.UserOptions#Const.sql",
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.UserOptions#Var.sql",
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.ReportDefinition#Const.sql",
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.ReportDefinition#Var.sql",
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.ExportedReport.sql",
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.SystemSettings#Const.sql",
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.SystemSettings#Var.sql",
                                                  "SelsaRen.Comply.Crd.Api.CrdSchema.AlertReport.sql"
                                              };


            // Puts USE SelsaRenCrd first so that every script query runs in that database. Union
            // also yields each distinct query text only once.
            var queriesToExecute = new[]{useCrdCommand}.Union(scriptNamesForExecution.SelectMany(script => SqlHelper.GetSqlQueries(script, typeof(CrdInstaller).Assembly)));
            SqlHelper.ExecuteSqlBatchesAndClearAllPools(connectionString, queriesToExecute);

            LogHelper.Log("CRD upgraded to {0} schema.", Shared.Versioning.VersionHistory.Current.VersionName);
        }

        /// <summary>
        /// Upgrade CRD object and schema to newer version.
        /// </summary>
        public static void UpgradeToLatestSchemaR1(string connectionString)
        {
            try
            {
                Logger.Info("Upgrading CRD.");

                // The dated upgrade script runs first, and then BeforeAfterChangeView.sql from the
                // install schema is replayed.
                var sqlFiles = new[]
                                   {
                                       "SelsaRen.Comply.Crd.Api.DatabaseUpgrade.2013.01.1100.sql",
                                       "SelsaRen.Comply.Crd.Api.CrdSchema.BeforeAfterChangeView.sql"
                                   };

                connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);

                var commands = new List<string>();

                foreach(var sqlFile in sqlFiles)
                {
                    commands.AddRange(SqlHelper.GetSqlQueries(sqlFile, typeof(CrdInstaller).Assembly));
                }

                // install schema
                SqlHelper.ExecuteQueries(connectionString, commands, SqlHelper.COMMAND_TIMEOUT);

                Logger.Info("CRD upgraded.");
            }
            finally
            {
                SqlConnection.ClearAllPools();
            }

            // Runs after the finally block, so the pools have already been cleared. The version is
            // stamped only if the scripts did not throw.
            UpdateVersionInCRD(connectionString);
        }

        public static void RenameDatabase(string connectionString, string oldName, string newName)
        {                                    
            connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);

            // The rename needs exclusive access. Other sessions get five seconds before their
            // transactions are rolled back.
            var offline = string.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK AFTER 5 SECONDS", QuoteName(oldName));
            // important
            var rename = string.Format("ALTER DATABASE {0} MODIFY NAME = {1}", QuoteName(oldName), QuoteName(newName));
            // Uses the new name because the database no longer answers to the old one after the
            // rename.
            var online = string.Format("ALTER DATABASE {0} SET MULTI_USER", QuoteName(newName));

            var commands = new[]{offline, rename, online};

            SqlHelper.ExecuteQueries(connectionString, commands, SqlHelper.COMMAND_TIMEOUT);
        }

        public static void UpdateVersionInCRD(string connectionString)
        {
            Logger.Info("Updating version in CentralRepository record...");
            var manager = new ComplyDbManager(connectionString);
            // Updates only the first CentralRepository record. CreateCentralInstance adds a single
            // one.
            var cr = manager.CentralRepositories.FirstOrDefault();
            cr.Version = Constants.VersionString;
            manager.Save();
            Logger.Info("Updated version in CentralRepository record.");
        }

        public static void InstallCentralInstance(string connectionString, InstanceData centralInstanceData, InstanceData auditingInstanceData)
        {
            // The order matters. The database must exist before any records are added, and the
            // auditing instance reuses the encryption key that CreateCentralInstance creates.
            InstallCentralRepositoryDatabase(connectionString);
            CreateCentralInstance(connectionString, centralInstanceData);
            CreateSystemSettings(connectionString);

            // The auditing instance is optional; when null, only the central records are created.
            if(auditingInstanceData != null)
            {
                CreateAuditingInstance(connectionString, auditingInstanceData);                
            }
        }

        /// <summary>
        /// Upgrades a data source's archive below 2016.01.1256 with DatabaseUpgrade/2016.01.sql, then stamps the current
        /// version (the central's reports handler runs it for a new data source).
        /// </summary>
        public static void UpgradeArchive(DataSource dataSource)
        {
            var queries = SqlHelper.GetSqlQueries("SelsaRen.Comply.Crd.Api.DatabaseUpgrade.2016.01.sql", typeof(CrdInstaller).Assembly);
            var connectionStringBuilder = new SqlConnectionStringBuilder(dataSource.ConnectionString);

            LogHelper.Log("Reading archive {0} ({1} on {2})", dataSource.Name, connectionStringBuilder.DataSource, connectionStringBuilder.InitialCatalog);
            // Reads the archive's CentralRepository record through the data source's own
            // connection string, not the central CRD's.
            var manager = new ComplyDbManager(dataSource.ConnectionString, false);
            var repo = manager.CentralRepositories.FirstOrDefault();
            LogHelper.Log("Detected archive version: {0}", repo.Version);
            // Both sides go through GetVersionString, so they are compared in the same form. An
            // archive at exactly 2016.01.1256 compares equal and is skipped.
            if (Shared.Versioning.VersionInfo.GetVersionString(repo.Version).CompareTo(Shared.Versioning.VersionInfo.GetVersionString("2016.01.1256")) < 0)
            {
                LogHelper.Log("Upgrading");
                using (var connection = new SqlConnection(dataSource.ConnectionString))
                {
                    connection.Open();
                    // The upgrade queries run on a connection opened directly to the archive
                    // database.
                    SqlHelper.ExecuteQueries(connection, queries);
                }
                // The current version is stamped only after every upgrade query has run without
                // throwing.
                repo.Version = Constants.VersionString;
                manager.Save();
            }
            else
            {
                LogHelper.Log("Version is 2016 R1 or higher. Skipping repository upgrade.");
            }
        }

        #endregion

        private static string QuoteName(string name)
        {
            // Wraps a name as a bracketed SQL identifier and doubles any closing bracket, so a]b
            // becomes [a]]b] and null becomes [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

    }
}
