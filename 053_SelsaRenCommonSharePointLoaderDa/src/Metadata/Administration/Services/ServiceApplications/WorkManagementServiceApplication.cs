using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	/// <summary>
	/// Covers Work management service app data to be serialized and gets sent as a message to backup service.
	/// </summary>
	public class WorkManagementServiceApplication : IisWebServiceApplication
	{
		public WorkManagementServiceApplication(object spObject)
			: base(spObject)
		{
		}

		/// <summary>
		/// Administration settings of the Work Management Service.
		/// </summary>
		public DefaultAdminSettings AdminSettings { get; internal set; }
		/// <summary>
		/// Topology marks the owning Work Management service as a link in the topology graph.
		/// </summary>
		[Topology]
		public WorkManagementService WmaService { get; internal set; }
	}
}
