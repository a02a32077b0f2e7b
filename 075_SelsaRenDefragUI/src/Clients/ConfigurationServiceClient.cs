/*
 * Client for the agent's configuration service. Each IConfigurationService call goes straight to
 * the channel that AgentClientBase creates and aborts on fault. Only the connection-string setter
 * translates service faults into typed exceptions.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.UI.Clients
{
	class ConfigurationServiceClient : AgentClientBase<IConfigurationService>, IConfigurationService
	{
		public ConfigurationServiceClient(string remoteAddress) : base(remoteAddress)
		{
		}

		public Task<AgentConfigurationError> CheckConfigurationAsync()
		{
			return Channel.CheckConfigurationAsync();
		}

		public CommunicationState GetCommunicationState()
		{
			return Channel.GetCommunicationState();
		}

		public void RestartManagementService()
		{
			// Every exception from the restart call is swallowed, so the caller never learns
			// whether the restart succeeded.
			try
			{
				Channel.RestartManagementService();
			}
			catch
			{
			}
		}

		public int ReturnAgentVersion()
		{
			return Channel.ReturnAgentVersion();
		}

		public void SetRepositoryConnectionString(string connectionString)
		{
			try
			{
				Channel.SetRepositoryConnectionString(connectionString);
			}
			catch (FaultException ex)
			{
				// Only a FaultException is translated here. Other failures propagate unchanged,
				// just as they do from the methods that do not wrap their calls.
				throw CreateDefragAgentException(ex);
			}
		}

		public void UpdateLicenseInfo(bool isValid)
		{
			Channel.UpdateLicenseInfo(isValid);
		}
	}
}
