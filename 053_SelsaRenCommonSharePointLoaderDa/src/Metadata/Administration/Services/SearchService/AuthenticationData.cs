using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search AuthenticationData of Backup Operation
	/// </summary>
	public class AuthenticationData : BaseMetadata
	{
		public AuthenticationData(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		/// SearchApplication
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		internal SearchServiceApplication SearchApplication { get; set; }

		/// <summary>
		/// Search Context
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		[System.Obsolete]
		internal object SearchContext { get; set; }
	}
}
