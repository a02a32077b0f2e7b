/*
 * Base data holder for admin, crawl and query search components: desired and current state, index
 * location, and the hosting server.
 */
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search SearchComponent of Backup Operation
	/// </summary>
	public class SearchComponent : BaseMetadata
	{
		internal SearchComponent(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		/// DesiredState and State both use CrawlComponentState, even in the admin and query
		/// subclasses.
		/// </summary>
		public CrawlComponentState DesiredState { get; internal set; }
		public string IndexLocation { get; internal set; }

		/// <summary>
		/// The server object is internal and marked [Ignore]; ServerName carries the host as plain
		/// text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		internal SearchServiceInstance Server { get; set; }

		public string ServerName { get; internal set; }

		public CrawlComponentState State { get; internal set; }
	}
}
