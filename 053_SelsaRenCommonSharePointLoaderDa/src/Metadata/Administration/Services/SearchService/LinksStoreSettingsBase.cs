using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search LinksStoreSettingsBase of Backup Operation
	/// </summary>
	public class LinksStoreSettingsBase : BaseMetadata
	{
		public LinksStoreSettingsBase(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		/// This back-reference is not serialized.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		internal SearchServiceApplication SearchServiceApplication { get; set; }
	}
}
