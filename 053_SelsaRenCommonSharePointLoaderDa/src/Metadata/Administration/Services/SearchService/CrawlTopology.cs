using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search CrawlTopology of Backup Operation
	/// </summary>
	public class CrawlTopology : BaseMetadata
	{
		public CrawlTopology(object spObject) : base(spObject)
		{
		}

		public List<CrawlComponent> CrawlComponents { get; internal set; }
		public CrawlTopologyState State { get; internal set; }
	}
}
