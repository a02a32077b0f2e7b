using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search LinksStore of Backup Operation
	/// </summary>
	public class LinksStore : BaseMetadata
	{
		public LinksStore(object spObject) : base(spObject)
		{
		}

		/// <summary>
		/// This setter is public, unlike the internal setters on most metadata types.
		/// </summary>
		public DatabaseMetadata Database { get; set; }
	}
}
