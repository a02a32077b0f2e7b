/*
 * Builds and holds the UI's shared services from the settings and the repository connection. The
 * constructor creates everything once: a data context factory, two agent client factories and two
 * exception handlers. The client factories build a new client on each call, check the agent
 * endpoint at that time and append a service path; for example, endpoint E yields
 * E/defrag/management. The lambdas read the captured connection object, so a later change to its
 * AgentEndpointAddress affects clients created afterwards.
 */
using System.ServiceModel;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Properties;

namespace SelsaRen.Defrag.UI
{
    internal class ServiceLocator
    {
        public ServiceLocator(Settings settings, RepositoryConnection repositoryConnection = null)
        {
            Settings = settings;
            RepositoryConnection = repositoryConnection;
            // Shares the same connection object as the rest of the locator.
            DataContextFactory = new DataContextFactory(RepositoryConnection);
            ManagementServiceFactory =
                new FactoryMethod<IManagementService>(
                    () =>
                    {
                        // An empty endpoint raises DefragAgentException when a client is
                        // requested, not when the locator is built.
                        if (string.IsNullOrEmpty(repositoryConnection.AgentEndpointAddress))
                        {
                            throw new DefragAgentException(Resources.AgentConnectionIsNotConfiguredError);
                        }
                        return new ManagementServiceClient(repositoryConnection.AgentEndpointAddress + "/defrag/management");
                    });

            ConfigurationServiceFactory =
                new FactoryMethod<IConfigurationService>(() => 
                {
                    if (string.IsNullOrEmpty(repositoryConnection.AgentEndpointAddress))
                    {
                        throw new DefragAgentException(Resources.AgentConnectionIsNotConfiguredError);
                    }
                    return new ConfigurationServiceClient(repositoryConnection.AgentEndpointAddress + "/defrag/configuration");
                });

            // The initial intervals come from settings; Program updates both handlers when the
            // settings change.
            AgentHealthHandler = new AgentHealthHandler(Settings.AgentHealthCheckInterval);
            RepositoryExceptionHandler = new RepositoryExceptionHandler(DataContextFactory, true, Settings.RepositoryHealthCheckInterval);
        }

        #region Services

        /// <summary>
        /// Unlike the other services, this one has a public setter, so callers may replace it.
        /// </summary>
        public RepositoryExceptionHandler RepositoryExceptionHandler { get; set; }
        public AgentHealthHandler AgentHealthHandler { get; private set; }
        public IFactory<IManagementService> ManagementServiceFactory { get; private set; }
        public FactoryMethod<IConfigurationService> ConfigurationServiceFactory { get; private set; }
        public IDataContextFactory DataContextFactory { get; private set; }

        #endregion

        #region Options 

        public Settings Settings { get; private set; }

        public RepositoryConnection RepositoryConnection { get; private set; }

        #endregion
    }
}
