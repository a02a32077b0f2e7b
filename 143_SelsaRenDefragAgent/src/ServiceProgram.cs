using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Properties;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Program that this service encapsulates
    /// </summary>
    internal class ServiceProgram
    {
        /// <summary>
        /// Management service host object
        /// </summary>
        private ManagementServiceHost m_managementServiceHost;
        
        /// <summary>
        /// Configuration service host object
        /// </summary>
        private readonly ConfigurationServiceHost m_configurationServiceHost;

        /// <summary>
        /// Agent self test object
        /// </summary>
        private readonly AgentSelfTest m_agentSelfTest;

        /// <summary>
        /// Run task sub-routine
        /// </summary>
        public Task RunTask => this.m_runTaskCompletionSource.Task;

        /// <summary>
        /// Run task completion source object
        /// </summary>
        private readonly TaskCompletionSource<bool> m_runTaskCompletionSource = new TaskCompletionSource<bool>();
        
        /// <summary>
        /// Get management service host lock
        /// </summary>
        private readonly object m_managementServiceLock = new object();
        
        /// <summary>
        /// Base address
        /// </summary>
        private readonly Uri m_baseUri;

        /// <summary>
        /// Create an instance of service program
        /// </summary>
        public ServiceProgram()
        {
            var defaultAddress = $"Localhost:{53124}";

            //get default address 
            var address = ConfigurationManager.AppSettings["BaseAddress"] ?? defaultAddress;
            if (!Uri.TryCreate($"net.tcp://{address}", UriKind.Absolute, out this.m_baseUri ))
            {
                this.m_baseUri = new Uri($"net.tcp://{defaultAddress}");
            }

            //create and open configuration service host
            this.m_configurationServiceHost = new ConfigurationServiceHost(this.m_baseUri);
            this.m_configurationServiceHost.Service.ManagementServiceRestartRequested += OnManagementServiceRestartRequested;
            this.m_configurationServiceHost.Service.LicenseInfoUpdated += this.ServiceOnLicenseInfoUpdated;
            this.m_configurationServiceHost.Closed += this.ConfigurationServiceHostOnClosed;

            //create agent self-test object
            this.m_agentSelfTest = new AgentSelfTest(this.m_configurationServiceHost.Service,5);
        }

        /// <summary>
        /// Update license information
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="eventArgs">Event arguments</param>
        private void ServiceOnLicenseInfoUpdated(object sender, EventArgs eventArgs)
        {
            var validLicense = this.m_configurationServiceHost.Service.Settings.ValidLicense;
            if (!validLicense && this.m_managementServiceHost != null && this.m_managementServiceHost.State == CommunicationState.Opened)
            {
                //close
                this.CloseManagementServiceHost();
            }
            else
            {
                if (validLicense &&
                    (this.m_managementServiceHost == null || this.m_managementServiceHost.State != CommunicationState.Opened))
                {
                    //try to open
                    this.TryOpenManagementServiceHost();
                }
            }
        }

        /// <summary>
        /// Handle faulted event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="eventArgs">Event arguments</param>
        private void ManagementServiceHostOnFaulted(object sender, EventArgs eventArgs)
        {
            //show warning to users
            Logger.Error(Properties.Resources.ManagementServiceHostFaulted);

            // Update communication state to Faulted. This is important because a faulted service host object cannot be re-used.
            this.m_configurationServiceHost.Service.CommunicationState = CommunicationState.Faulted;
        }

        /// <summary>
        /// On closed event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventArgs">Event arguments</param>
        private void ConfigurationServiceHostOnClosed(object sender, EventArgs eventArgs)
        {
            m_runTaskCompletionSource.SetResult(true);
        }

        /// <summary>
        /// Handle request to restart management service host
        /// </summary>
        /// <param name="sender">Event arguments</param>
        /// <param name="eventArgs">Event arguments</param>
        private void OnManagementServiceRestartRequested(object sender, EventArgs eventArgs)
        {
            //call close then open 
            this.TryOpenManagementServiceHost();
        }

        /// <summary>
        /// Start non-main service programs
        /// </summary>
        public void Start()
        {
            //open configuration service host
            this.m_configurationServiceHost.Open();
            Logger.Info("Configuration service started.");
            
            //start self test
            this.m_agentSelfTest.Start();
            Logger.Info("Self test started.");

            //try to open management service 
            this.TryOpenManagementServiceHost();
        }

        /// <summary>
        /// Close management service host
        /// </summary>
        private void CloseManagementServiceHost()
        {
            //check if not empty
            if (this.m_managementServiceHost != null)
            {
                //lock others
                lock (this.m_managementServiceLock)
                {
                    //check again, if not empty
                    if (this.m_managementServiceHost != null)
                    {
                        //detach event handler
                        this.m_managementServiceHost.Faulted -= this.ManagementServiceHostOnFaulted;

                        try//close host
                        {
                            if (this.m_managementServiceHost.State == CommunicationState.Faulted)
                            {
                                this.m_managementServiceHost.Abort();
                            }
                            else
                            {
                                this.m_managementServiceHost.Close();
                            }

                            //show in log
                            Logger.Info(Properties.Resources.ManagementServiceHostClosed);

                            // Update communication state. Must be done after Close because event handler in target service host checks this value: 
                            // CommunicationState.Opened or CommunicationState.Faulted
                            this.m_configurationServiceHost.Service.CommunicationState = CommunicationState.Closed;
                        }
                        catch (Exception ex) //if problem, show error
                        {
                            Logger.Error(ex.Message);
                        }
                        //disable host
                        this.m_managementServiceHost = null;
                    }
                }
            }
        }

        /// <summary>
        /// Open management service host
        /// </summary>
        /// <returns>True if able to open management host</returns>
        private bool TryOpenManagementServiceHost()
        {
            //lock for others
            lock (this.m_managementServiceLock)
            {
                //close management host
                this.CloseManagementServiceHost();

                try//to re-open host
                {
                    //create instance of host 
                    this.m_managementServiceHost = new ManagementServiceHost(this.m_baseUri);

                    //attach faulted event hanlder
                    this.m_managementServiceHost.Faulted += this.ManagementServiceHostOnFaulted;

                    //open service
                    this.m_managementServiceHost.Open();

                    Logger.Info(Resources.ManagementServiceHostOpened);
                    
                    // Update communication state. Must be done after Open because event handler in target service host checks this value: CommunicationState.Opened
                    this.m_configurationServiceHost.Service.CommunicationState = CommunicationState.Opened;
                    
                    return true;
                }
                catch (Exception ex)//if problem, return false
                {
                    //show error
                    Logger.Error(ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Stop service program
        /// </summary>
        public void Stop()
        {
            //stop self test
            this.m_agentSelfTest.Stop();
            
            //close management host service
            this.CloseManagementServiceHost();

            //close configuration service
            this.m_configurationServiceHost.Close();

            //wait for all to complete stop
            this.RunTask.Wait();
        }
    }
}
