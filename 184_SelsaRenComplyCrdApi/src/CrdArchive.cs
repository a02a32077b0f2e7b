/*
 * Archives the central repository database by renaming it to a timestamped name, installing a
 * fresh database under the original name, and copying essential records across through two
 * ComplyDbManager instances, one per database. Encryption keys, system settings and repository
 * records are always copied. Data sources, user options and instances are copied or rebuilt
 * depending on the flags. If installing or copying throws, the fresh database is uninstalled and
 * the archived one is renamed back. The archived database name is returned to the caller.
 */
using System;
using System.Linq;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using System.Data.SqlClient;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Crd.Api
{
    public class CrdArchive
    {
        public static string ArchiveDatabase(string connectionString, bool isUpgrade = false, bool is201401 = false, bool isPreCluster = false)
        {
            // rename current database to ArchiveCrd_dateandtime
            // create new central repository database with the name SelsaRenCrd
            // copy data source and settings from archived crd
            string archivedDbName = string.Format("ArchiveCrd_{0}", SqlHelper.GetCurrentDateFormated());
            Logger.Info("Archiving - changing database name to {0}", archivedDbName);
            CrdInstaller.RenameDatabase(connectionString, "SelsaRenCrd", archivedDbName);
            // Connections pooled before the rename are discarded, so the install and copy steps
            // below open new connections against the renamed databases.
            SqlConnection.ClearAllPools();
            // Only failures after the rename are rolled back; if the rename itself throws, the
            // exception propagates with nothing to undo.
            try
            {
                Logger.Info("Archiving - Installing new database");
                CrdInstaller.InstallCentralRepositoryDatabase(connectionString);
                Logger.Info("Archiving - copying SelsaRenCrd data");
                return CopyEsentialData(connectionString, archivedDbName, isUpgrade, is201401, isPreCluster);
            }
            catch
            {
                RollbackArchiving(connectionString, archivedDbName);
                throw;
            }
        }

        /// <summary>
        /// Archiving has failed for some reason, uninstall altered database and rename it back to
        /// database name before archiving happened
        /// </summary>
        /// <param name="connectionString">connection string to server</param>
        /// <param name="archivedDbName">database name before archiving</param>
        private static void RollbackArchiving(string connectionString, string archivedDbName)
        {
            CrdInstaller.TryUninstallCentralRepositoryDatabase(connectionString);
            CrdInstaller.RenameDatabase(connectionString, archivedDbName, "SelsaRenCrd");
        }

        private static string CopyEsentialData(string connectionString, string archivedDbName, bool isUpgrade, bool is201401, bool isPreCluster)
        {
            // The archived manager reads the renamed catalog, with false passed as
            // setDefaultCrdName and the upgrade flag carried in its context. The fresh manager
            // uses the caller's original connection string.
            ComplyDbManager archivedManager = new ComplyDbManager(GetArchivedConnectionString(connectionString, archivedDbName), false,
                                                          new ManagerContext() { IsUpgrade = isUpgrade });
            ComplyDbManager freshManager = new ComplyDbManager(connectionString, false);

            // The key that is copied last becomes the default key for rebuilt instance records.
            // With no keys it stays null, and Guid.Empty is used instead.
            EncryptionKeyEntity defaultEncryptionKey = null;
            foreach (EncryptionKeyEntity key in archivedManager.EncryptionKeys)
            {
                defaultEncryptionKey = key;
                freshManager.EncryptionKeys.Add(key);
            }

            foreach (SystemSettingsEntity systemSettings in archivedManager.SystemSettings)
            {
                freshManager.SystemSettings.Add(systemSettings);
            }
            foreach (CentralRepositoryEntity record in archivedManager.CentralRepositories)
            {
                freshManager.CentralRepositories.Add(record);
            }

            // On the is201401 path, data sources and user options are not copied. Instances and
            // the default data source are built from SystemConfig instead.
            if (!is201401)
            {
                foreach (DataSourceEntity record in archivedManager.DataSources)
                {
                    freshManager.DataSources.Add(record);
                    LogHelper.Log("Copied data source" ,record.Name);
                }
                foreach (UserOptionsEntity record in archivedManager.UserOptions)
                {
                    freshManager.UserOptions.Add(record);
                    LogHelper.Log("Copied user options record", record.Id);
                }

                // For pre-cluster databases, instance rows are rebuilt from SystemConfig rather
                // than copied from the archive.
                if (!isPreCluster)
                {
                    foreach (ComplyInstanceEntity record in archivedManager.ComplyInstances)
                    {
                        freshManager.ComplyInstances.Add(record);
                        LogHelper.Log("Copied instance record", record.Id);
                    }
                }
                else
                {
                    CreateInstanceRecords(freshManager, defaultEncryptionKey != null ? defaultEncryptionKey.Id : Guid.Empty);
                }
                // The returned data source id is not used here; only the added record matters.
                AddDataSourceRecord(connectionString, archivedDbName, freshManager);
            }
            else
            {
                CreateInstanceRecords(freshManager, defaultEncryptionKey != null ? defaultEncryptionKey.Id : Guid.Empty);

                SystemConfig systemConfig = SystemConfig.Read();
                CrdInstaller.AddDefaultDataSourceRecord(freshManager, systemConfig.CentralData.Instance.Name);
            }

            // Each Save writes its sets ordered by their table DependencyLevel, inside a
            // transaction that is rolled back on failure. The archived database is saved before
            // the fresh one.
            archivedManager.Save();
            freshManager.Save();

            return archivedDbName;
        }

        /// <summary>
        /// Reads SystemConfig and adds one new instance row per configured instance, each with a
        /// new Guid and the given encryption key id. Each row gets a default configuration built
        /// from its instance.
        /// </summary>
        private static void CreateInstanceRecords(ComplyDbManager manager, Guid encryptionKeyId)
        {
            SystemConfig systemConfig = SystemConfig.Read();

            LogHelper.Log("Copying instances based on SystemConfig");
            foreach (InstanceData instanceData in systemConfig.Instances)
            {
                LogHelper.Log("Copying instance", instanceData.Instance);

                ComplyInstanceEntity complyInstanceEntity = new ComplyInstanceEntity
                    {
                        Id = Guid.NewGuid(),
                        IsCentralInstance = instanceData.Instance.IsCentral,
                        ServerName = instanceData.Instance.Name.ToString(),
                        EncryptionKeyID = encryptionKeyId
                    };

                complyInstanceEntity.SetConfiguration(Configuration.CreateDefaultConfiguration(instanceData.Instance));
                manager.ComplyInstances.Add(complyInstanceEntity);
            }
        }
        
        /// <summary>
        /// Registers the archived database as a data source in the destination manager. The
        /// DataSource object is serialized with CryptoSerialize into the entity's Data field, and
        /// the entity reuses the same id and name.
        /// </summary>
        private static Guid AddDataSourceRecord(string connectionString, string archivedDbName, ComplyDbManager destinationManager)
        {
            LogHelper.Log("Adding data source record for {0} to database {1}", archivedDbName, new SqlConnectionStringBuilder(destinationManager.ConnectionString).InitialCatalog);
            DataSource dataSource = new DataSource();
            
            dataSource.ConnectionString = GetArchivedConnectionString(connectionString, archivedDbName);
            dataSource.Id = Guid.NewGuid();
            dataSource.Name = archivedDbName;

            DataSourceEntity dataSourceEntity = new DataSourceEntity { Id = dataSource.Id, Name = dataSource.Name, Data = Serialization.CryptoSerialize(dataSource) };

            destinationManager.DataSources.Add(dataSourceEntity);
            return dataSource.Id;
        }

        /// <summary>
        /// Only the catalog is replaced, while server and credentials are kept. For example, a
        /// string for SelsaRenCrd becomes the same string with InitialCatalog set to the
        /// ArchiveCrd_ name.
        /// </summary>
        private static string GetArchivedConnectionString(string connectionString, string archivedDbName)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            builder.InitialCatalog = archivedDbName;
            return builder.ToString();
        }
    }
}
