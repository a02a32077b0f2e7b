/*
 * Archives the repository database by renaming it to a date-stamped name, then installing a fresh
 * database under the original name in the same file directory. Permissions and essential rows are
 * then copied from the archive into the new database, and the archive is registered there as a
 * data source. Central repository rows are saved before anything else is copied, and both
 * databases are saved at the end. If any step after the rename throws, the new database is
 * uninstalled and the archive is renamed back before the exception is rethrown.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Crd.Api
{
	/// <summary>
	/// Carries one TamperedTable to event handlers; Entity can be set only through the constructor.
	/// </summary>
	public class TamperedTableEventArgs : EventArgs
	{
		public TamperedTableEventArgs(TamperedTable entity)
		{
			Entity = entity;
		}

		public TamperedTable Entity { get; private set; }
	}

	public class CrdArchive
	{
		public static string ArchiveDatabaseByRenaming(string connectionString)
		{
			var archiveDbName = string.Format("ArchiveCrd_{0}", SqlHelper.GetCurrentDateFormated());
			Logger.Info("Archiving - changing database name to {0}", archiveDbName);
			// Read before the rename so the new database's files go in the same folder as the
			// current ones; First throws if the query returns no rows.
			var physicalFilesDirPath = Path.GetDirectoryName(SqlHelper.GetData(connectionString, "SELECT physical_name FROM sys.database_files", s => s.GetString(0)).First());

			CrdInstaller.RenameDatabase(connectionString, "SelsaRenCrd", archiveDbName);

			// Drops pooled connections so none opened before the rename is reused against the
			// renamed database.
			SqlConnection.ClearAllPools();

			try
			{
				Logger.Info("Archiving - Installing new database");
				var installedCrdSchemaVersion = CrdInstaller.InstallCentralRepositoryDatabase(connectionString, physicalFilesDirPath, null);

				Logger.Info("Archiving - Copying SelsaRenCrd permissions and role members");
				CrdInstaller.CopyDbPermissionsFromCrdToArchive(connectionString, archiveDbName);

				Logger.Info("Archiving - Copying SelsaRenCrd data");
				var archivedCrdRepositoryName = CopyEsentialData(connectionString, archiveDbName, installedCrdSchemaVersion);

				CrdInstaller.UpgradeDatabase(connectionString, true, false);
				return archivedCrdRepositoryName;
			}
			catch
			{
				RollbackArchiving(connectionString, archiveDbName);
				throw;
			}
		}

		/// <summary>
		/// Only adds the entity to the destination context; the caller's later Save writes it. The
		/// generated Id is shared by the DataSource and its entity.
		/// </summary>
		private static Guid AddDataSourceRecord(string connectionString, string archivedDbName, DatabaseManager destinationManager)
		{
			Logger.Info("Adding data source record for {0} to database {1}", archivedDbName, new SqlConnectionStringBuilder(destinationManager.ConnectionString).InitialCatalog);
			var dataSorce = new DataSource();
			dataSorce.ConnectionString = GetArchivedConnectionString(connectionString, archivedDbName);
			dataSorce.Id = Guid.NewGuid();
			dataSorce.Name = archivedDbName;
			var dataSorceEntity = new DataSourceEntity {Id = dataSorce.Id, Name = dataSorce.Name};
			dataSorceEntity.SetDataSourceData(dataSorce);
			destinationManager.DataSources.Add(dataSorceEntity);

			return dataSorce.Id;
		}

		private static string CopyEsentialData(string connectionString, string archivedDbName, Version installedCrdSchemaVersion)
		{
			var sourceManager = new DatabaseManager(GetArchivedConnectionString(connectionString, archivedDbName), false, null);
			var destinationManager = new DatabaseManager(connectionString, false, null);

			//save CentralRepository to be able to save other references to it
			//after it get the auto-generated id form the db
			foreach (var cr in sourceManager.CentralRepositories)
			{
				destinationManager.CentralRepositories.Add(cr);
			}
			// Saved alone first so the central repository row exists before the remaining rows are
			// copied.
			destinationManager.Save();

			var destinationCR = destinationManager.CentralRepositories.FirstOrDefault();
			if (destinationCR != null) destinationCR.Version = installedCrdSchemaVersion.ToString(); //mark that current version is the same for archived one so there is no need for upgrade
			CrdInstaller.UpgradeDatabase(GetArchivedConnectionString(connectionString, archivedDbName),
				true, true);
			
			// Copies from the archive into the new database only after the archive has been
			// upgraded.
			EssentialDataProcessing(sourceManager, destinationManager);
			AddDataSourceRecord(connectionString, archivedDbName, destinationManager);

			// Both contexts are saved; the destination save also writes the data source record
			// added just above.
			sourceManager.Save();
			destinationManager.Save();

			return archivedDbName;
		}

		private static void EssentialDataProcessing(DatabaseManager sourceManager, DatabaseManager destinationManager)
		{
			foreach (var ek in sourceManager.EncryptionKeys)
			{
				destinationManager.EncryptionKeys.Add(ek);
			}

			foreach (var ss in sourceManager.SystemSettings)
			{
				destinationManager.SystemSettings.Add(ss);
			}

			foreach (var ds in sourceManager.DataSources)
			{
				destinationManager.DataSources.Add(ds);
			}

			foreach (var uo in sourceManager.UserOptions)
			{
				destinationManager.UserOptions.Add(uo);
			}

			if (!sourceManager.GetVersion().StartsWith("2014")) //does not exist ReportDefinition table in older version
			{
				foreach (var r in sourceManager.ReportDefinitions)
				{
					destinationManager.ReportDefinitions.Add(r);
				}
			}

			foreach (var ar in sourceManager.AlertReports)
			{
				destinationManager.AlertReports.Add(ar);
			}

			foreach (var ar in sourceManager.ComplyInstances)
			{
				destinationManager.ComplyInstances.Add(ar);
			}
		}

		/// <summary>
		/// Keeps every key of the given string and replaces only the catalog, e.g.
		/// Database=SelsaRenCrd becomes Initial Catalog=ArchiveCrd_ plus the date.
		/// </summary>
		private static string GetArchivedConnectionString(string connectionString, string archivedDbName)
		{
			return new SqlConnectionStringBuilder(connectionString) { InitialCatalog = archivedDbName }.ToString();
		}

		private static void RollbackArchiving(string connectionString, string archivedDbName)
		{
			// The new database is removed first so the original name is free again for the rename
			// back.
			CrdInstaller.TryUninstallCentralRepositoryDatabase(connectionString);
			CrdInstaller.RenameDatabase(connectionString, archivedDbName, "SelsaRenCrd");
		}
	}
}
