/*
 * Data holder for one search scope rule: its rule type, URL rule type, filter behaviour, matching
 * string and value, and an optional managed property it tests.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search ScopeRule of Backup Operation
	/// </summary>
	public class ScopeRule : BaseMetadata
	{
		internal ScopeRule(object spObject) : base(spObject)
		{
		}

		/// <summary>
		/// Internal and marked [Ignore], like Scope.Count, so it sits outside the public
		/// properties.
		/// </summary>
		[Ignore]
		internal int Count { get; set; }
		public ScopeRuleFilterBehavior FilterBehavior { get; internal set; }
		public int ID { get; internal set; }
		public string MatchingString { get; internal set; }
		public ManagedPropertyInfo Property { get; internal set; }
		public ScopeRuleType RuleType { get; internal set; }
		public UrlScopeRuleType UrlRuleType { get; internal set; }
		public string Value { get; internal set; }
	}
}
