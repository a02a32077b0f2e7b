namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search SiteHitRule of Backup Operation
	/// </summary>
	public class SiteHitRule : BaseMetadata
	{
		public SiteHitRule(object spObject) : base(spObject)
		{
		}

		public SiteHitRuleBehavior Behavior { get; internal set; }

	}
}
