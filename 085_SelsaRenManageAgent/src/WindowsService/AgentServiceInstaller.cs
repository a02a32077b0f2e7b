/*
 * Registers the agent as an automatically started Windows service when the assembly is run through
 * the .NET installer helper. The constructor takes the service name, display name and description
 * from AgentService and adds the service and process installers. The account the service runs
 * under is chosen just before installation, from the "Account" parameter passed on the installer
 * command line.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SelsaRen.Manage.Agent.WindowsService
{
    /// <summary>
    /// RunInstaller(true) is what makes ManagedInstallerClass.InstallHelper find and run this
    /// installer in the assembly.
    /// </summary>
    [RunInstaller(true)]
    public class AgentServiceInstaller : Installer
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }

        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the AgentServiceInstaller class.
        /// </summary>
        public AgentServiceInstaller()
        {
            InitializeComponent();

            // Hooking BeforeInstall puts off the account choice until Context, which holds the
            // command-line parameters, is available.
            BeforeInstall += new InstallEventHandler(AgentInstaller_BeforeInstall);

            m_serviceInstaller.DisplayName = AgentService.SERVICE_DISPLAY_NAME;
            m_serviceInstaller.Description = AgentService.SERVICE_DESCRIPTION;
            m_serviceInstaller.ServiceName = AgentService.SERVICE_NAME;
            m_serviceInstaller.StartType = ServiceStartMode.Automatic;

            Installers.Add(m_serviceInstaller);
            Installers.Add(m_processInstaller);
        }

        #endregion

        #region Event handlers

        private void AgentInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            try
            {
                // Account values are matched exactly; a missing or unknown value matches no case
                // and leaves the process installer's account unchanged.
                switch (Context.Parameters["Account"])
                {
                    case "LocalService":
                        m_processInstaller.Account = ServiceAccount.LocalService;
                        break;

                    case "LocalSystem":
                        m_processInstaller.Account = ServiceAccount.LocalSystem;
                        break;

                    case "NetworkService":
                        m_processInstaller.Account = ServiceAccount.NetworkService;
                        break;

                    case "User":
                        m_processInstaller.Account = ServiceAccount.User;
                        // Only the User account reads credentials, taken from the "/Username=" and
                        // "/Password=" install arguments.
                        m_processInstaller.Username = Context.Parameters["Username"];
                        m_processInstaller.Password = Context.Parameters["Password"];
                        break;
                }
            }
            catch (Exception exc)
            {
                SelsaRen.Common.Logging.Logger.Exception(exc);
                // If reading the parameters throws, the service falls back to running as
                // LocalSystem.
                m_processInstaller.Account = ServiceAccount.LocalSystem;
            }
        }

        #endregion

        #region Clean up any resources being used

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Member variables

        /// <summary>
        /// Field initialisers run before the constructor body, so both installers already exist
        /// when the constructor configures and registers them.
        /// </summary>
        private ServiceProcessInstaller m_processInstaller = new ServiceProcessInstaller();
        private ServiceInstaller m_serviceInstaller = new ServiceInstaller();

        #endregion
    }
}
