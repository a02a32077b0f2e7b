using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search CrawlStore of Backup Operation
	/// </summary>
	public class CrawlStore : BaseMetadata
	{
		public CrawlStore(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		/// The crawl database is carried as DatabaseMetadata so that it can be backed up with the
		/// other databases.
		/// </summary>
		public DatabaseMetadata Database { get; internal set; }
		public string Name { get; internal set; }
	}
}
