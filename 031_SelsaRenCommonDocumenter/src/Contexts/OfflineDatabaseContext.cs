/*
 * Pairs an offline database data source with the snapshot container holding it, and exposes it
 * through the shared database-context interface with the type fixed to Offline.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using Internal.DataSources;

	internal class OfflineDatabaseContext : IDatabaseContext<OfflineDatabaseDataSource>
	{
		public OfflineDatabaseContext(DbSnapshotContainerDataSource container, OfflineDatabaseDataSource offlineDatabase)
		{
			SnapshotContainer = container;
			OfflineDatabase = offlineDatabase;
			// Read once here, so offlineDatabase must not be null; the get-only property keeps the
			// reference taken at construction.
			SnapshotInfo = offlineDatabase.SnapshotInfo;
		}

		public OfflineDatabaseDataSource OfflineDatabase { get; }
		public DbSnapshotContainerDataSource SnapshotContainer { get; }
		public DbSnapshotInfo SnapshotInfo { get; }

		public OfflineDatabaseDataSource Database => OfflineDatabase;
		public DatabaseSourceType DatabaseType => DatabaseSourceType.Offline;
	}
}
