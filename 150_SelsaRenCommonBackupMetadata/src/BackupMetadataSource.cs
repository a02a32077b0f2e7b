/*
 * Supplies offline metadata from a data source handed in at construction instead of creating one
 * itself.
 */
using SelsaRen.Engine;
using SelsaRen.Common.OfflineMetadata;

namespace SelsaRen.Common.BackupMetadata
{
	public class BackupMetadataSource : OfflineMetadataSource<IOfflineDataSource>
	{
		private IOfflineDataSource m_offlineDatabase;

		public BackupMetadataSource(IOfflineDataSource offlineDatabase)
		{
			m_offlineDatabase = offlineDatabase;
		}

		/// <summary>
		/// Returns the constructor's instance on every call, without creating or copying it.
		/// </summary>
		protected override IOfflineDataSource CreateDataSource()
		{
			return m_offlineDatabase;
		}
	}
}
