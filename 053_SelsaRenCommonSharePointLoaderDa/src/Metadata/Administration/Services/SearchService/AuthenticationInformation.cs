using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search AuthenticationInformation of Backup Operation
	/// </summary>
	public class AuthenticationInformation : BaseMetadata
	{
		public AuthenticationInformation(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		/// This describes how the location authenticates. The nested data holds only internal,
		/// non-serialized members.
		/// </summary>
		public FederationAuthType AuthenticationType { get; internal set; }
		public AuthenticationData Data { get; internal set; }

	}
}
