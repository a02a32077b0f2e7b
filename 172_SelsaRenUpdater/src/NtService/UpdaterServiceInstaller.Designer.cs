using System.ComponentModel;
using System.ServiceProcess;

namespace SelsaRen.Updater.NtService
{
    [RunInstaller(true)]
    public class UpdaterServiceInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Class constructor
        /// </summary>
        public UpdaterServiceInstaller()
        {
            InitializeComponent();
            // Installer for the service process
            ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();
            ServiceInstaller serviceInstaller = new ServiceInstaller();
            // Set service account
            processInstaller.Account = ServiceAccount.LocalSystem;
            // Set service properties
            serviceInstaller.DisplayName = UpdaterService.SERVICE_DISPLAY_NAME;
            serviceInstaller.ServiceName = UpdaterService.SERVICE_NAME;
            serviceInstaller.Description = UpdaterService.SERVICE_DESCRIPTION;
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            Installers.Add(processInstaller);
            Installers.Add(serviceInstaller);
        }

        /// <summary>
        ///     Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
