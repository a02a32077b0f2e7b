/*
 * Installer found through RunInstaller that registers the monitor service to start automatically,
 * using the names and description defined on MonitorService. The run-as account is not set in the
 * constructor. A BeforeInstall handler chooses it from the install context's Username and Password
 * parameters just before installation.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Timers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Service.NtService
{
    [RunInstaller(true)]
    public class MonitorServiceInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller m_processInstaller = new ServiceProcessInstaller();
        private ServiceInstaller m_serviceInstaller = new ServiceInstaller();

        public MonitorServiceInstaller()
        {
            InitializeComponent();

            // The handler runs at install time, when the Context parameters can be read.
            BeforeInstall += new InstallEventHandler(Installer_BeforeInstall);
            m_serviceInstaller.DisplayName = MonitorService.SERVICE_DISPLAY_NAME;
            m_serviceInstaller.ServiceName = MonitorService.SERVICE_NAME;
            m_serviceInstaller.Description = MonitorService.SERVICE_DESCRIPTION;
            m_serviceInstaller.StartType = ServiceStartMode.Automatic;

            // The service installer creates the service entry, and the process installer sets the
            // account it runs under.
            this.Installers.Add(m_serviceInstaller);
            this.Installers.Add(m_processInstaller);
        }
        private void Installer_BeforeInstall(object sender, InstallEventArgs e)
        {
            try
            {
                // The three built-in account names map to their ServiceAccount values. Any other
                // value, including a missing parameter, reaches default and is used as a user
                // account name.
                switch (this.Context.Parameters["Username"])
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
                    default:
                        m_processInstaller.Account = ServiceAccount.User;
                        m_processInstaller.Username = this.Context.Parameters["Username"];
                        // A missing Password parameter gives an empty string. For example,
                        // Username=DOMAIN\svc with no Password installs that user with an empty
                        // password.
                        if (this.Context.Parameters.ContainsKey("Password"))
                        {
                            m_processInstaller.Password = this.Context.Parameters["Password"];
                            break;
                        }
                        else
                        {
                            m_processInstaller.Password = string.Empty;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged, and the service falls back to LocalSystem instead of
                // stopping the install.
                Logger.Exception(ex);
                m_processInstaller.Account = ServiceAccount.LocalSystem;
            }
                        
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
        }
    }
}
