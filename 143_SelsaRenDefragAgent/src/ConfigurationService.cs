using System;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Configuration service implementation that provides service-related commands
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class ConfigurationService : IConfigurationService, IDisposable
    {
        /// <summary>
        /// Handles <see cref="ManagementServiceRestartRequested"/> event
        /// </summary>
        public event EventHandler ManagementServiceRestartRequested;

        /// <summary>
        /// Handles <see cref="LicenseInfoUpdated"/> event
        /// </summary>
        public event EventHandler LicenseInfoUpdated;

        /// <summary>
        /// Settings instance
        /// </summary>
        public Settings Settings => m_lazySettings.Value;
        
        /// <summary>
        /// Data context factory instance
        /// </summary>
        private readonly IDataContextFactory m_dataContextFactory;

        /// <summary>
        /// Machine ID provider instance
        /// </summary>
        private readonly IMachineIdProvider m_machineIdProvider;

        /// <summary>
        /// Version provider
        /// </summary>
        private readonly IVersionProvider m_versionProvider;

        /// <summary>
        /// Lazy instance of <see cref="Settings"/>
        /// </summary>
        private readonly Lazy<Settings> m_lazySettings = new Lazy<Settings>(Settings.Load);

        /// <summary>
        /// Gets or sets the current communication status
        /// </summary>
        public CommunicationState CommunicationState { get; set; }

        /// <summary>
        /// Creates an instance of <see cref="ConfigurationService"/> with the file settings source
        /// </summary>
        public ConfigurationService()
        {
            
            this.m_machineIdProvider = new MachineIdProvider();

            this.m_dataContextFactory = new DataContextFactory(this.Settings);

            this.m_versionProvider = new VersionProvider();
        }

        /// <summary>
        /// Set the connection string for the central repository
        /// </summary>
        /// <param name="connectionString">A connection string for the central repository</param>
        public void SetRepositoryConnectionString(string connectionString)
        {
            //set value
            this.Settings.ConnectionString = connectionString;

            //save config
            this.Settings.Save();
        }

        /// <summary>
        /// Check if configuration of the current agent is valid
        /// </summary>
        /// <returns>Configuration status</returns>
        public async Task<AgentConfigurationError> CheckConfigurationAsync()
        {
            var dbIsValid = false;
            string id;
            try
            {
                using (var db = m_dataContextFactory.Create())
                {
                    dbIsValid = db.IsValid() && db.IsUpToDate();
                    id = await db.Settings.GetValueAsync("AgentMachineId", CancellationToken.None);
                }
            }
            catch (Exception)
            {
                return AgentConfigurationError.ConnectionError;
            }
            
            if (!dbIsValid)
            {
                return AgentConfigurationError.InvalidRepository;
            }

            if (!string.IsNullOrEmpty(id) && !string.Equals(this.m_machineIdProvider.GetMachineId(), id, StringComparison.OrdinalIgnoreCase))
            {
                return AgentConfigurationError.RepositoryAssociatedWithAnotherAgent;
            }

            return AgentConfigurationError.None;
        }

        /// <summary>
        /// Restart management service
        /// </summary>
        public void RestartManagementService()
        {
            this.OnManagementServiceRestartRequested();
        }

        /// <summary>
        /// Update license information
        /// </summary>
        /// <param name="isValid">Possible license parameter</param>
        public void UpdateLicenseInfo(bool isValid)
        {
            //update license value
            this.Settings.ValidLicense = isValid;
            this.Settings.Save();

            //raise event
            this.OnLicenseInfoUpdated();
        }

        /// <summary>
        /// Raise <see cref="ManagementServiceRestartRequested"/> event
        /// </summary>
        protected virtual void OnManagementServiceRestartRequested()
        {
            var handler = this.ManagementServiceRestartRequested;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raise <see cref="LicenseInfoUpdated"/> event
        /// </summary>
        protected virtual void OnLicenseInfoUpdated()
        {
            var handler = this.LicenseInfoUpdated;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Send agent version depending on DLL version
        /// </summary>
        /// <returns>DLL version of the agent</returns>
        public int ReturnAgentVersion()
        {
            return this.m_versionProvider.SendAgentVersion();
        }

        /// <summary>
        /// Return the current communication state of the agent
        /// </summary>
        /// <returns>Agent communication status</returns>
        public CommunicationState GetCommunicationState()
        {
            //Return the current agent communication state
            return this.CommunicationState;
        }
    }
}
