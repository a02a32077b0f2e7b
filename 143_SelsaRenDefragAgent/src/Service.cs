using System.ComponentModel;
using System.ServiceProcess;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Service implementation for agent management service
    /// </summary>
    public class Service : ServiceBase
    {
        /// <summary>
        /// Program that this service encapsulates
        /// </summary>
        private readonly ServiceProgram m_serviceProgram;

        private IContainer components = null;

        /// <summary>
        /// Create an instance of service
        /// </summary>
        public Service()
        {
            //init components
            this.InitializeComponent();
            
            //create instance of inner program of this service
            this.m_serviceProgram = new ServiceProgram();
        }

        /// <summary>
        /// On service start
        /// </summary>
        /// <param name="args">start-up arguments</param>
        protected override void OnStart(string[] args)
        {
            SelsaRen.Common.Logging.Logger.Info(Program.FullAppName);
            SelsaRen.Common.Logging.Logger.Info("Starting {0}", Program.AppName);  

            //start service program
            m_serviceProgram.Start();

            SelsaRen.Common.Logging.Logger.Info("Agent started...");   
        }

        /// <summary>
        /// On service stop
        /// </summary>
        protected override void OnStop()
        {
            SelsaRen.Common.Logging.Logger.Info("Stopping {0}", Program.AppName);  

            //stop service program
            m_serviceProgram.Stop();

            SelsaRen.Common.Logging.Logger.Info("Agent stopped.");   
        }

        /// <summary>
        /// Dispose objects
        /// </summary>
        /// <param name="disposing">Wither to dispose</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            //call base method
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            //set service name
            this.ServiceName = "SelsaRenDefragAgent";
        }
    }
}
