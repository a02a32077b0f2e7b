using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search CrawlMapping of Backup Operation
	/// </summary>
	public class CrawlMapping : BaseMetadata
	{
		public CrawlMapping(object spObject) : base(spObject)
		{
		}

		public System.Uri Source { get; internal set; }
		public System.Uri Target { get; internal set; }
	}
}
