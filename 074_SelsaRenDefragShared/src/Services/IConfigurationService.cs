/*
 * WCF service contract for configuring an agent: setting the repository connection string,
 * checking configuration, restarting the management service, updating license state, and reporting
 * version and communication state.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Shared.Services
{
	[ServiceContract(Namespace = "http://vendor.example/defrag")]
	public interface IConfigurationService : IDisposable
	{
		[OperationContract]
		void SetRepositoryConnectionString(string connectionString);

		[OperationContract]
		Task<AgentConfigurationError> CheckConfigurationAsync();

		[OperationContract]
		void RestartManagementService();

		[OperationContract]
		void UpdateLicenseInfo(bool isValid);

		[OperationContract]
		int ReturnAgentVersion();

		[OperationContract]
		CommunicationState GetCommunicationState();
	}
}
