/*
 * Backs an OfflineMetadataSource with the IOfflineDataSource passed to the constructor;
 * CreateDataSource returns that same instance on every call.
 */
using SelsaRen.Common.OfflineMetadata;
using SelsaRen.Engine;

namespace SelsaRen.Common.BackupMetadata
{
	public class BackupMetadataSource : OfflineMetadataSource<IOfflineDataSource>
	{
		private IOfflineDataSource m_offlineDatabase;

		public BackupMetadataSource(IOfflineDataSource offlineDatabase)
		{
			m_offlineDatabase = offlineDatabase;
		}

		protected override IOfflineDataSource CreateDataSource()
		{
			return m_offlineDatabase;
		}
	}
}
