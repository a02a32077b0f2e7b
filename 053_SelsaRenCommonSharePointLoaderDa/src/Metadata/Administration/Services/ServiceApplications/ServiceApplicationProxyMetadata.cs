using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	/// <summary>
	/// This is serialized data for a service application proxy. Members marked Ignore are internal
	/// and stay out of the serialized message.
	/// </summary>
	public class ServiceApplicationProxyMetadata : PersistedBaseItem
	{
		internal ServiceApplicationProxyMetadata(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		///     Connection mode
		/// </summary>
		public UPAConnectionMode ConnectedUpaMode { get; set; }

		/// <summary>
		///     FASTAdminProxy
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		internal object FASTAdminProxy { get; set; }

		/// <summary>
		///     IsSynchronizationRunning
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		internal bool IsSynchronizationRunning { get; set; }

		/// <summary>
		///     Location configurations
		/// </summary>
		public List<LocationConfiguration> LocationConfigurations { get; internal set; }

		/// <summary>
		///     Manage link
		/// </summary>
		public AdministrationLinkMetadata ManageLink { get; internal set; }

		/// <summary>
		///     Properties link
		/// </summary>
		public AdministrationLinkMetadata PropertiesLink { get; internal set; }

		/// <summary>
		///     Service endpoint uri
		/// </summary>
		public Uri ServiceEndpointUri { get; set; }
	}
}
