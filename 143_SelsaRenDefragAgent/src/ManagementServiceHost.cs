using System;
using System.Threading;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Host for management service
    /// </summary>
    internal class ManagementServiceHost : ServiceHost<RemoteManagementService>
    {
        /// <summary>
        /// Management service initialization token
        /// </summary>
        private readonly CancellationTokenSource m_initializationCts = new CancellationTokenSource();

        /// <summary>
        /// Create an instance of management service
        /// </summary>
        /// <param name="baseAddresses">Service base addresses</param>
        public ManagementServiceHost(params Uri[] baseAddresses) : base(new RemoteManagementService(), baseAddresses)
        {
        }

        /// <summary>
        /// Apply configuration
        /// </summary>
        protected override void ApplyConfiguration()
        {
            base.ApplyConfiguration();
            
            AddServiceEndpoint(typeof(IManagementService), WcfConstants.Binding(), "/defrag/management");

            //Add Error Handler behavior for server to client fault message
            this.Description.Behaviors.Add(new AgentErrorHandler());
        }

        /// <summary>
        /// Handle open event
        /// </summary>
        protected override async void OnOpening()
        {
            base.OnOpening();

            // Check the license
            try
            {
                if (Settings.Load().ValidLicense == false)
                {
                    throw new ApplicationException("Expired license");
                }

                //initialize agent
                await this.Service.InitializeAsync(
                    m_initializationCts.Token,
                    ScanDensity.Limited
                );
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);

                //notify service
                this.Fault();
            }


        }

        /// <summary>
        /// Handle closing event
        /// </summary>
        protected override void OnClosing()
        {
            try
            {
                // Notify the service that it is shutting down
                this.m_initializationCts.Cancel();
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                this.m_initializationCts.Dispose();
            }
            
            base.OnClosing();
        }
    }
}
