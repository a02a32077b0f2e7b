using System;
using System.Linq;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using System.Data.SqlClient;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Types.Interfaces;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Crd.Api
{
    /// <summary>
    /// Moves the live repository aside under a dated name and rebuilds a fresh one holding the
    /// settings needed to keep running.
    /// </summary>
    public class CrdArchive
    {

        /// <summary>
        /// Archives the database. Creates a new database in the current server and copies all the required data from the current SelsaRenCrd
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="isUpgrade">
        /// This is used with upgrade scenario because when upgrading to a new machine, original instance is not connected to the CRD database. 
        /// So, it has to be created again based on the SystemConfig.
        /// </param>
        /// <returns>The source database name</returns>
        public static string ArchiveDatabase(
            string connectionString,
            bool isUpgrade = false,
            bool isPreCluster = false)
        {
            // The date suffix makes the archive name unique per date only; a second archive on the
            // same date would hit an existing name.
            var archivedDbName = string.Format("ArchiveCrd_{0}", SqlHelper.GetCurrentDateFormated());

            Logger.Info("Archiving - changing database name to {0}", archivedDbName);
            // The rename runs before the try, so a failed rename leaves nothing to roll back and
            // the error propagates directly.
            CrdInstaller.RenameDatabase(connectionString, "SelsaRenCrd", archivedDbName);

            // If the rename is the only operation done, archiving would probably be fine. 
            // But, the timeout would be reached if registration of the instances is done, 
            // which doesn't work with renamed CRD database, so just to be sure, clear the pool cache 
            // so the renamed connection isn't going to be available.
            System.Data.SqlClient.SqlConnection.ClearAllPools();

            try
            {
                Logger.Info("Archiving - Installing new database");
                // The new database takes the original name, so the given connection string now
                // points at it, while the archive is reached by changing only its catalog.
                CrdInstaller.InstallCentralRepositoryDatabase(connectionString);

                Logger.Info("Archiving - copying SelsaRenCrd data");
                return CopyEsentialData(connectionString, archivedDbName, isUpgrade, isPreCluster);
            }
            catch
            {
                // remove the new CRD database and rename the copy back
                RollbackArchiving(connectionString, archivedDbName);

                throw;
            }
        }

        /// <summary>
        /// Order matters: the fresh database must be removed first, because the rename back would
        /// collide with the name it holds.
        /// </summary>
        private static void RollbackArchiving(string connectionString, string archivedDbName)
        {
            CrdInstaller.TryUninstallCentralRepositoryDatabase(connectionString);
            CrdInstaller.RenameDatabase(connectionString, archivedDbName, "SelsaRenCrd");
        }

        /// <summary>
        /// Reads every table from the archived database and queues copies in the new one. Returns
        /// the archive name, which ArchiveDatabase passes back to its caller.
        /// </summary>
        private static string CopyEsentialData(
            string connectionString,
            string archivedDbName,
            bool isUpgrade,
            bool isPreCluster)
        {
            //connect to archived DB and get the needed data
            var sourceManager = new ComplyDbManager(GetArchivedConnectionString(connectionString, archivedDbName));

            var destManager = new ComplyDbManager(connectionString);

            EncryptionKeyEntity encryptionKey = null;
            sourceManager.EncryptionKeys
                .Select(it => it)
                .ToList()
                .ForEach(it =>
                {
                    // After the loop this holds the last key read, or null when the source has
                    // none; it is used only for instance records built from SystemConfig in the
                    // pre-cluster branch.
                    encryptionKey = it;
                    destManager.EncryptionKeys.Add(it);
                });

            sourceManager.SystemSettings
                .Select(it => it)
                .ToList()
                .ForEach(it => destManager.SystemSettings.Add(it));

            sourceManager.CentralRepositories
                .Select(it => it)
                .ToList()
                .ForEach(it => destManager.CentralRepositories.Add(it));

            sourceManager.DataSources
                .Select(it => it)
                .ToList()
                .ForEach(it =>
                {
                    destManager.DataSources.Add(it);
                    LogHelper.Log("Copied data source", it.Name);
                });

            sourceManager.UserOptions
                .Select(it => it)
                .ToList()
                .ForEach(it =>
                {
                    destManager.UserOptions.Add(it);
                    LogHelper.Log("Copied user options record", it.Id);
                });

            // no need to move report definitions when coming from 6.0
            var archiveDbVersion = sourceManager.GetVersion();
            // Report definitions are copied only when the archived version string does not start
            // with "2014"; a source reporting "2014.x" keeps its definitions in the archive alone.
            if (!archiveDbVersion.StartsWith("2014"))
            {
                sourceManager.ReportDefinitions
                    .Select(it => it)
                    .ToList()
                    .ForEach(it => destManager.ReportDefinitions.Add(it));
            }

            sourceManager.AlertReports
                .Select(it => it)
                .ToList()
                .ForEach(it => destManager.AlertReports.Add(it));


            // Outside pre-cluster mode the instance records are copied as they are. In pre-cluster
            // mode they are rebuilt from SystemConfig instead.
            if (!isPreCluster)
            {
                sourceManager.ComplyInstances
                    .Select(it => it)
                    .ToList()
                    .ForEach(it =>
                    {
                        destManager.ComplyInstances.Add(it);
                        LogHelper.Log("Copied instance record", it.Id);
                    });
            }
            else
            {
                // this is usefull when archiving DB from pre-cluster versions because
                // the data source archived is already pointing to the new DB instance
                // and it's not involved in the cluster so it can't report any errors or data
                // and original instance record might have different data
                CreateInstanceRecords(destManager, encryptionKey != null ? encryptionKey.Id : Guid.Empty);
            }

            // The archived copy becomes a data source in the new database, so its data stays
            // reachable after the rename.
            AddDataSourceRecord(connectionString, archivedDbName, destManager);

            // Nothing reaches either database until these calls. If the destination save throws,
            // the catch in ArchiveDatabase drops the new database and restores the original name.
            sourceManager.Save();
            destManager.Save();

            return archivedDbName;
        }

        private static void CreateInstanceRecords(ComplyDbManager manager, Guid encryptionKeyId)
        {
            var config = SystemConfig.Read();
            LogHelper.Log("Copying instances based on SystemConfig");

            // Each configured instance gets a new id and default configuration, so values held in
            // the archived instance records are not carried over.
            foreach (var instance in config.Instances)
            {
                LogHelper.Log("Copying instance", instance.Instance);

                var instanceEntity = new ComplyInstanceEntity
                {
                    Id = Guid.NewGuid(),
                    IsCentralInstance = instance.Instance.IsCentral,
                    ServerName = instance.Instance.Name.ToString(),
                    EncryptionKeyID = encryptionKeyId
                };

                instanceEntity.SetConfiguration(Configuration.CreateDefaultConfiguration(instance.Instance));

                manager.ComplyInstances.Add(instanceEntity);
            }
        }
                
        /// <summary>
        /// Returns the new data source id; ArchiveDatabase does not use it.
        /// </summary>
        private static Guid AddDataSourceRecord(string connectionString, string archivedDbName, ComplyDbManager destinationManager)
        {
            //create new data source that points to the archived database
            LogHelper.Log
            (
                "Adding data source record for {0} to database {1}",
                archivedDbName,
                new System.Data.SqlClient.SqlConnectionStringBuilder(destinationManager.ConnectionString).InitialCatalog
            );

            var dataSource = new DataSource
            {
                ConnectionString = GetArchivedConnectionString(connectionString, archivedDbName),
                Id = Guid.NewGuid(),
                Name = archivedDbName
            };

            var entity = new DataSourceEntity
            {
                Id = dataSource.Id,
                Name = dataSource.Name
            };
            entity.SetDataSourceData(dataSource);

            destinationManager.DataSources.Add(entity);

            return dataSource.Id;
        }

        /// <summary>
        /// Keeps server, credentials and other options, and changes only the initial catalog.
        /// </summary>
        private static string GetArchivedConnectionString(string connectionString, string archivedDbName)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            builder.InitialCatalog = archivedDbName;

            return builder.ToString();
        }
        
    }
}
