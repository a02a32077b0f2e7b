namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search AuthorityPage of Backup Operation
	/// </summary>
	public class AuthorityPage : BaseMetadata
	{
		internal AuthorityPage(object spObject) : base(spObject)
		{
		}

		public float Level { get; internal set; }
		public AuthorityPageStatus Status { get; internal set; }
		public System.Uri Url { get; internal set; }
	}
}
