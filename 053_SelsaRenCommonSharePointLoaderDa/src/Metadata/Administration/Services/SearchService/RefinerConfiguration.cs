namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search RefinerConfiguration of Backup Operation
	/// </summary>
	public class RefinerConfiguration : BaseMetadata
	{
		internal RefinerConfiguration(object spObject) : base(spObject)
		{
		}

		public RefinerAnchoring Anchoring { get; internal set; }
		public int CutoffMaxBuckets { get; internal set; }
		public int Divisor { get; internal set; }
		public int Intervals { get; internal set; }
		public int Resolution { get; internal set; }
		public RefinerType Type { get; internal set; }
	}
}
