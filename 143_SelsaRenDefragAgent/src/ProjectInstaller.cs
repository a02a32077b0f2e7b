using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using SelsaRen.Common.Logging;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Project installer
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        /// <summary>
        /// Components container
        /// </summary>
        private IContainer components;

        private ServiceProcessInstaller m_processInstaller = new ServiceProcessInstaller();

        private ServiceInstaller m_serviceInstaller = new ServiceInstaller();

        /// <summary>
        /// Create an instance of project installer
        /// </summary>
        public ProjectInstaller()
        {
            //init components
            InitializeComponent();

            //attach event
            this.BeforeInstall += this.AgentInstaller_BeforeInstall;
            
            //setup installers
            this.m_serviceInstaller.DisplayName = Properties.Resources.AgentServiceDisplayName;
            this.m_serviceInstaller.Description = Properties.Resources.AgentDescription;
            this.m_serviceInstaller.ServiceName = Properties.Resources.AgentServiceName;
            this.m_serviceInstaller.StartType = ServiceStartMode.Automatic;

            Installers.Add(this.m_serviceInstaller);
            Installers.Add(this.m_processInstaller);
        }

        /// <summary>
        /// Attach event on "Before installation"
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event args</param>
        private void AgentInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            try //to set service account
            {
                switch (Context.Parameters["Account"])
                {
                    case "LocalService":
                        {
                            //local service type
                            this.m_processInstaller.Account = ServiceAccount.LocalService;
                            
                            break;
                        }
                    case "LocalSystem":
                        {
                            //local system type
                            this.m_processInstaller.Account = ServiceAccount.LocalSystem;
                            
                            break;
                        }
                    case "NetworkService":
                        {
                            //network service type
                            this.m_processInstaller.Account = ServiceAccount.NetworkService;
                            
                            break;
                        }
                    case "User":
                        {
                            //user type
                            this.m_processInstaller.Account = ServiceAccount.User;
                            this.m_processInstaller.Username = Context.Parameters["Username"];
                            this.m_processInstaller.Password = Context.Parameters["Password"];
                            
                            break;
                        }
                }
            }
            catch (Exception exc)//if problem
            {
                //set log
                SelsaRen.Common.Logging.Logger.Exception(exc);

                //set account to system default
                this.m_processInstaller.Account = ServiceAccount.LocalSystem;
            }
        }

        /// <summary>
        /// Dispose installer
        /// </summary>
        /// <param name="disposing">Wither to dispose</param>
        protected override void Dispose(bool disposing)
        {
            //on dispose
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            //call base's method
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
        }
    }
}
