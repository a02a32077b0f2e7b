/*
 * Creates, checks, removes and upgrades the central repository database on SQL Server, and seeds
 * its first records. InstallCentralRepositoryDatabase builds a CREATE DATABASE statement and
 * option statements, appends the queries split from embedded schema scripts, runs them all from
 * master, then renames the date-suffixed database to its fixed name. InstallCentralInstance chains
 * the install, the central instance records, the proxy views, the system settings and an optional
 * auditing instance, in that order. The auditing step reuses the encryption key that the central
 * step stored, and record changes are written through ComplyDbManager's Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Versioning;
using SelsaRen.Common.Logging;


namespace SelsaRen.Comply.Crd.Api {
    public class CrdInstaller {
        /// <summary>
        /// These are inserted as raw text into CREATE DATABASE as the data file's initial SIZE, the
        /// data FILEGROWTH and the log FILEGROWTH, so each must stay a valid T-SQL size literal
        /// such as 512MB or 20%.
        /// </summary>
        public const string INITIAL_DATA_FILE_SIZE = "5GB";
        public const string DATA_FILE_GROWTH = "512MB";
        public const string LOG_FILE_GROWTH = "20%";

        /// <summary>
        /// Creates the repository under a unique, suffixed name first and only renames it to
        /// "SelsaRenCrd" once every script has run, so a run that fails part way never leaves a
        /// half-built database under the name the rest of the tool connects to.
        /// </summary>
        public static void InstallCentralRepositoryDatabase(string connectionString) {
            try {
                // determine file names
                // for those files are used slighly modified default sqlserver paths
                // we must ensure that we will get files with unique names, in the case of the file with default name already exists
                var paths = Shared.Helpers.Sql.DefaultSqlServerPaths.GetDefaultSqlServerPaths(connectionString);
                // The name is the fixed repository name, an underscore and SqlHelper's formatted
                // current date. The same name also becomes the logical file names, the .mdf and
                // _log.ldf file names and the target of every ALTER statement.
                var crdName = string.Format("{0}_{1}",
                    "SelsaRenCrd",
                    SqlHelper.GetCurrentDateFormated()
                );
                // This runs right after CREATE DATABASE and puts the new database in single-user
                // mode, rolling other sessions back at once, while options and schema scripts are
                // applied. setMultiUserQuery reopens it at the end.
                var removeSingleUserQuery = string.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK IMMEDIATE",
                    crdName);
                // The placeholders are {0} the name, {1} the data file under the server's default
                // data folder, {2} the log file under the default log folder, {3} the data growth,
                // {4} the log growth and {5} the initial size. The arguments are listed in that
                // numeric order.
                var initializeDatabaseQuery = @"CREATE DATABASE {0}
ON PRIMARY
( NAME = N'{0}', FILENAME = N'{1}' , SIZE = {5} , MAXSIZE = UNLIMITED, FILEGROWTH = {3} )
 LOG ON
( NAME = N'{0}_log', FILENAME = N'{2}' , SIZE = 832KB , MAXSIZE = 2048GB , FILEGROWTH = {4} )
COLLATE SQL_Latin1_General_CP1_CI_AS".With(
                    crdName,
                    Path.Combine(paths.DefaultData, "{0}.mdf".With(crdName)),
                    Path.Combine(paths.DefaultLog, "{0}_log.ldf".With(crdName)),
                    DATA_FILE_GROWTH,
                    LOG_FILE_GROWTH,
                    INITIAL_DATA_FILE_SIZE

                    );
                var setMultiUserQuery = string.Format("ALTER DATABASE {0} SET MULTI_USER", crdName);
                // SQL Server enables READ_COMMITTED_SNAPSHOT only when no other connection is
                // using the database, which the single-user step before it ensures.
                var setTransactionSnapshotOnQuery = string.Format("ALTER DATABASE {0} SET READ_COMMITTED_SNAPSHOT ON", crdName);
                var setSimpleRecoveryQuery = MiscFormatting.With("ALTER DATABASE {0} SET RECOVERY SIMPLE", crdName);


                // files needed to create database
                var additionalTableFiles = new[] {
                    "SelsaRen.Comply.Crd.Api.CrdSchema.RequiredObjects.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.CentralRepository#Const.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.CentralRepository#Var.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.Package#Const.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.Package#Var.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.EncryptionKey.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ComplyInstance#Const.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ComplyInstance#Var.sql",
                    // lookup tables
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ApplicationName.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ClientHostName.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.DatabaseName.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.LoginName.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ObjectName.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ColumnName.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.SchemaName.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ServerName.sql",

                    "SelsaRen.Comply.Crd.Api.CrdSchema.Event.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.SystemEvent.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.BeforeAfterEvent.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.BeforeAfterChange.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.EventView.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.BeforeAfterChangeView.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.BeforeAfterChangeMatrixView.sql",

                    "SelsaRen.Comply.Crd.Api.CrdSchema.DataSource#Const.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.DataSource#Var.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.UserOptions#Const.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.UserOptions#Var.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ReportDefinition#Const.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.ReportDefinition#Var.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.SystemSettings#Const.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.SystemSettings#Var.sql",
                    "SelsaRen.Comply.Crd.Api.CrdSchema.AlertReport.sql",
                    };

                // CREATE DATABASE and ALTER DATABASE run from outside the database being built, so
                // the catalog is forced to master whatever the caller passed.
                connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);

                // The database is created, made single-user and given its options before USE
                // switches to it, so the schema statements appended next belong in the new
                // database rather than in master.
                var queries = new List<string>
                        {
                            initializeDatabaseQuery,
                            removeSingleUserQuery,
                            setTransactionSnapshotOnQuery,
                            setSimpleRecoveryQuery,
                            // changing database
                            string.Format("USE {0}", crdName)
                        };
                // Each embedded script from this assembly is split into queries and appended in
                // array order, so a script must come after every script whose objects it uses.
                queries.AddRange(additionalTableFiles.SelectMany(p => SqlHelper.GetSqlQueries(p, typeof(CrdInstaller).Assembly)));
                queries.Add(setMultiUserQuery);

                SqlHelper.ExecuteQueries(connectionString, queries);


                // Renaming fails if a database named "SelsaRenCrd" already exists; the suffixed
                // database is then left in place.
                RenameDatabase(connectionString, crdName, "SelsaRenCrd");
            } catch (Exception ex) {
                // throw; rethrows the original exception with its stack trace after logging, and
                // TryInstallCentralRepositoryDatabase turns it into false.
                LogHelper.Log(ex, "CRD installation error:");
                throw;
            } finally {
                // This runs on success and on failure, discarding every pooled SqlClient
                // connection, including those opened to the new database.
                System.Data.SqlClient.SqlConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// This returns false on any exception. The failure was already logged inside
        /// InstallCentralRepositoryDatabase.
        /// </summary>
        public static bool TryInstallCentralRepositoryDatabase(string connectionString) {
            try {
                InstallCentralRepositoryDatabase(connectionString);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// The embedded DropDatabase script runs as one query from master. Exceptions propagate
        /// unlogged, and the pools are cleared either way.
        /// </summary>
        public static void UninstallCentralRepositoryDatabase(string connectionString) {
            try {
                var queryDrop = SqlHelper.GetSqlQuery("SelsaRen.Comply.Crd.Api.CrdSchema.DropDatabase.sql", typeof(CrdInstaller).Assembly);

                connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);
                SqlHelper.ExecuteQuery(connectionString, queryDrop);
            } finally {
                System.Data.SqlClient.SqlConnection.ClearAllPools();
            }
        }

        public static bool TryUninstallCentralRepositoryDatabase(string connectionString) {
            try {
                UninstallCentralRepositoryDatabase(connectionString);
                return true;
            } catch (Exception ex) {
                LogHelper.Log(ex, "Uninstall CRD error: ");
                return false;
            }
        }

        /// <summary>
        /// With DebuggerHidden the debugger does not stop in here, where a failed connection is an
        /// expected outcome.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        public static bool IsCrdInstalled(string connectionString) {
            // The caller's server and credentials are kept but the catalog is forced to the fixed
            // repository name, and opening is the whole test. Any exception yields false, whether
            // the database is missing, the server is unreachable or the login is refused.
            var stringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString) {
                InitialCatalog = "SelsaRenCrd"
            };
            try {
                using (var connection = new System.Data.SqlClient.SqlConnection(stringBuilder.ToString())) {
                    connection.Open();
                }
                return true;
            } catch {
                return false;
            } finally {
                System.Data.SqlClient.SqlConnection.ClearAllPools();
            }
        }


        /// <summary>
        /// The data must describe a central instance whose name matches the connection string's
        /// server after ConfigureServerName, or a plain Exception is thrown before anything is
        /// added. The key, repository record, instance and default data source are then written by
        /// one Save.
        /// </summary>
        public static void CreateCentralInstance(string connectionStringCrd, InstanceData data) {
            if (!data.Instance.IsCentral) {
                throw new Exception("Incorrect instance data: must have isCentral = true");
            }
            var dsBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionStringCrd);

            var serverName = dsBuilder.DataSource;
            var instanceName = new InstanceName(Misc.ConfigureServerName(serverName), false);
            if (instanceName != data.Instance.Name) {
                throw new Exception("Invalid instance data: instance name must match server name in connection string");
            }

            var manager = new ComplyDbManager(connectionStringCrd);

            LogHelper.Log("Adding instance and configuration records for central instance:", instanceName);

            // The key bytes are the 16 bytes of a fresh Guid. The instance stores only its Id, and
            // CreateAuditingInstance later takes the first key.
            var encryptionKey = new EncryptionKeyEntity {
                Id = Guid.NewGuid(),
                Name = "EncryptiontEntity",
                BelongTo = "EncryptionEntity",
                Key = Guid.NewGuid().ToByteArray()
            };
            manager.EncryptionKeys.Add(encryptionKey);
            var centralRepositoryEntity = new CentralRepositoryEntity {
                Name = "CRD",
                Version = Constants.VersionString
            };
            manager.CentralRepositories.Add(centralRepositoryEntity);

            var complyInstance = new ComplyInstanceEntity {
                Id = Guid.NewGuid(),
                IsCentralInstance = true,
                ServerName = Shared.Helpers.Misc.ConfigureServerName(serverName),
                EncryptionKeyID = encryptionKey.Id
            };
            // The default configuration is built from the instance's id, so the initializer must
            // set Id first.
            complyInstance.SetConfiguration(Configuration.CreateDefaultConfiguration(complyInstance.AsInstanceId()));

            manager.ComplyInstances.Add(complyInstance);

            AddDefaultDataSourceRecord(manager, instanceName);

            manager.Save();
        }

        /// <summary>
        /// This only adds the entity to manager; the caller's Save writes it.
        /// </summary>
        public static void AddDefaultDataSourceRecord(ComplyDbManager manager, InstanceName fullInstanceName) {
            LogHelper.Log("Adding default data source record for:", fullInstanceName);
            var dataSource = new DataSource {
                Id = Guid.NewGuid(),
                Name = "Current CRD"
            };

            // The default data source always uses integrated security against "SelsaRenCrd",
            // whatever credentials were in the caller's connection string.
            var dsBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder {
                DataSource = fullInstanceName.AccessName,
                InitialCatalog = "SelsaRenCrd",
                IntegratedSecurity = true
            };

            dataSource.ConnectionString = dsBuilder.ConnectionString;
            var entity = new DataSourceEntity {
                Id = dataSource.Id,
                Name = dataSource.Name
            };
            // The entity gets Id and Name directly, while SetDataSourceData takes the whole
            // DataSource, connection string included.
            entity.SetDataSourceData(dataSource);
            manager.DataSources.Add(entity);
        }

        public static void CreateAuditingInstance(string connectionStringCrd, InstanceData data) {
            var config = Shared.Configuration.CreateDefaultConfiguration(data.Instance);

            CreateAuditingInstance(connectionStringCrd, data, config);
        }
        /// <summary>
        /// Central data is rejected. The instance uses the repository's first encryption key, so
        /// CreateCentralInstance must have run first. Its server name comes from
        /// data.Instance.Name, not from the connection string.
        /// </summary>
        public static void CreateAuditingInstance(string connectionStringCrd, InstanceData data, Configuration config) {
            if (data.Instance.IsCentral) {
                throw new Exception("Incorrect instance data: must have isCentral = false");
            }

            var manager = new ComplyDbManager(connectionStringCrd);

            var dsBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionStringCrd);

            var serverName = dsBuilder.DataSource;
            var instanceName = new InstanceName(serverName, false);
            var complyInstance = new ComplyInstanceEntity {
                Id = Guid.NewGuid()
            };
            complyInstance.SetConfiguration(config);
            complyInstance.IsCentralInstance = false;
            complyInstance.ServerName = Shared.Helpers.Misc.ConfigureServerName(data.Instance.Name.FullName);
            complyInstance.IsCluster = data.Instance.Name.IsCluster;
            complyInstance.ClusterName = data.Instance.Name.ClusterName;
            complyInstance.EncryptionKeyID = manager.EncryptionKeys.FirstOrDefault().Id;
            manager.ComplyInstances.Add(complyInstance);
            manager.Save();
        }


        public static void CreateSystemSettings(string connectionStringCrd) {
            LogHelper.Log("Creating SystemSettings record.");
            var systemSettingsEntity = new ComplyDbManager(connectionStringCrd);
            systemSettingsEntity.SystemSettings.Add(SystemSettingsEntity.CreateDefaultRecord());
            systemSettingsEntity.Save();
        }

        /// <summary>
        /// Three steps run from master. SINGLE_USER with ROLLBACK AFTER 5 SECONDS closes other
        /// sessions, which would block MODIFY NAME. The rename follows, then MULTI_USER is set on
        /// newName, the only name the database still has.
        /// </summary>
        public static void RenameDatabase(string connectionString, string oldName, string newName) {
            connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);

            var removeExclusiveLock = string.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK AFTER 5 SECONDS",
                oldName);
            var removeRestrictedAccess = string.Format("ALTER DATABASE {0} SET MULTI_USER", newName);
            var renameDatabase = string.Format("ALTER DATABASE {0} MODIFY NAME = {1}",
                oldName,
                newName);

            SqlHelper.ExecuteQueries(connectionString,
                                     new[] { removeExclusiveLock, renameDatabase, removeRestrictedAccess });
        }

        /// <summary>
        /// This method updates the version in live repo to be the same build number as the installer's version
        /// </summary>
        public static void UpdateVersionInCRD(string connectionString) {
            Logger.Info("Updating version in CentralRepository record...");
            var manager = new ComplyDbManager(connectionString);
            var centralRepository = manager.CentralRepositories.FirstOrDefault();
            centralRepository.Version = Constants.VersionString;
            manager.Save();
            Logger.Info("Updated version in CentralRepository record.");
        }


        /// <summary>
        /// Only the install gets a master catalog and only the proxy views get the fixed repository
        /// catalog. The other steps use connectionString unchanged, so its catalog decides where
        /// their records go. A null auditingInstanceData skips the last step.
        /// </summary>
        public static void InstallCentralInstance(string connectionString, InstanceData centralInstanceData, InstanceData auditingInstanceData) {
            InstallCentralRepositoryDatabase(SqlHelper.SetInitialCatalog(connectionString, "master"));
            CreateCentralInstance(connectionString, centralInstanceData);

            ProxyView.ProxyViewGenerator.RecreateProxyViews(
                SqlHelper.SetInitialCatalog(connectionString, "SelsaRenCrd"), centralInstanceData.Instance.Name);

            CreateSystemSettings(connectionString);

            if (auditingInstanceData != null) {
                CreateAuditingInstance(connectionString, auditingInstanceData);
            }
        }

        /// <summary>
        /// The archive's CentralRepository version is read first. Only when VersionInfo reports it
        /// older than 2016.01.1256 does the embedded script run on its own connection, after which
        /// the version is stamped with Constants.VersionString. Any other result leaves the archive
        /// untouched.
        /// </summary>
        public static void UpgradeArchive(DataSource dataSource) {
            var queries = SqlHelper.GetSqlQueries("SelsaRen.Comply.Crd.Api.DatabaseUpgrade.2016.01.sql", typeof(CrdInstaller).Assembly);
            var connectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(dataSource.ConnectionString);

            LogHelper.Log("Reading archive {0} ({1} on {2})",
                dataSource.Name,
                connectionStringBuilder.DataSource,
                connectionStringBuilder.InitialCatalog);
            var manager = new ComplyDbManager(dataSource.ConnectionString, false);
            var repo = manager.CentralRepositories.FirstOrDefault();
            LogHelper.Log("Detected archive version: {0}", repo.Version);
            if (VersionInfo.Version1SmallerThanVersion2(repo.Version, "2016.01.1256") == true) {
                LogHelper.Log("Upgrading");
                using (var connection = new System.Data.SqlClient.SqlConnection(dataSource.ConnectionString)) {
                    connection.Open();
                    SqlHelper.ExecuteQueries(connection, queries);
                }
                repo.Version = Constants.VersionString;
                manager.Save();
            } else {
                LogHelper.Log("Version is 2016 R1 or higher. Skipping repository upgrade.");
            }

        }
    }
}
