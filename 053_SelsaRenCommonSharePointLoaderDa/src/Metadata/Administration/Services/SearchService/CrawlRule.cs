/*
 * Data holder for one search crawl rule: its path pattern, how the crawler authenticates for it,
 * and flags that change crawling and indexing. All values are stored as given, with no checks.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search CrawlRule of Backup Operation
	/// </summary>
	public class CrawlRule : BaseMetadata
	{
		internal CrawlRule(object spObject) : base(spObject)
		{
		}

		public string AccountName { get; internal set; }
		public string AuthenticationPath { get; internal set; }
		public CrawlRuleAuthenticationType AuthenticationType { get; internal set; }
		public bool CrawlAsHttp { get; internal set; }
		public bool FollowComplexUrls { get; internal set; }
		/// <summary>
		/// Tells how Path is to be read; this class does not parse or validate the pattern.
		/// </summary>
		public bool IsAdvancedRegularExpression { get; internal set; }
		public string Path { get; internal set; }
		public int Priority { get; internal set; }
		public bool SuppressIndexing { get; internal set; }
		public CrawlRuleType Type { get; internal set; }

	}
}
