/*
 * Installs, upgrades, updates or uninstalls the monitoring service, the central repository
 * database and the web console, and reports progress to an optional form.
 * InstallUninstallComponents is the entry point. It calls InstallUninstallInternal, which chooses
 * the install, upgrade, update or uninstall routines from the InstallerOptions flags. If that call
 * throws, or the form reports cancelling once it returns, RollbackInstall runs, and it only undoes
 * fresh installs. Fresh service installs go in this order: system configuration, SQL logins, data
 * folder access, then service installation and start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Installer.Installation.Upgrade;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared.Types;
using System.Reflection;
using System.Data.SqlClient;
using System.IO;
using SelsaRen.Comply.Shared.Service;
using System.Security.Principal;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Installer.Installation.Tools;
using System.Security.AccessControl;
using Microsoft.Win32;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using Microsoft.Web.Administration;
using SelsaRen.Comply.Shared.Service.Legacy_R1;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Installer.Installation.WebConsole;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Versioning;

namespace SelsaRen.Comply.Installer.Installation
{
    public class ProductInstaller
    {
        /// <summary>
        /// May be left null, as in headless runs; each Progress helper below checks it first, so
        /// installation works without any UI.
        /// </summary>
        public ProgressBarForm ProgressForm { get; set; }

        #region Methods

        #region (Small)

        void ProgressStartStep(string stepInfo, int maxSteps, bool useWaitingControl)
        {
            if (ProgressForm != null)
            {
                ProgressForm.StartStep(stepInfo, maxSteps, useWaitingControl);
            }
        }

        void ProgressIncrementSubStep()
        {
            if (ProgressForm != null)
            {
                ProgressForm.IncrementSubStep();
            }
        }

        void ProgressFinishStep()
        {
            if (ProgressForm != null)
            {
                ProgressForm.FinishStep();
            }
        }

        /// <summary>
        /// Returns false when no form is attached, so a run without a form is never treated as
        /// cancelled.
        /// </summary>
        bool ProgressIfCanceling()
        {
            return (ProgressForm != null && ProgressForm.IfCanceling());
        }

        /// <summary>
        /// Used only in silent mode, where a failure is reported through the dialog result instead
        /// of by rethrowing.
        /// </summary>
        void SetProgressResult(System.Windows.Forms.DialogResult dialogResult)
        {
            if (ProgressForm != null)
            {
                ProgressForm.DialogResult = dialogResult;
            }
        }

        #endregion

        #region Install/Uninstall/Upgrade/update

        /// <summary>
        /// Central and auditing share one routine, told apart by the isCentral flag; when both
        /// flags are set, the central path runs. The web console is handled on its own, so one run
        /// can do both. Example: IsInstall, IsUpgrade and IsAuditing true with IsCentral false
        /// gives UpgradeInstance(options, false), then the silent uninstall of the distributed R1
        /// product.
        /// </summary>
        void InstallUninstallInternal(InstallerOptions options)
        {
            if (options.IsInstall)
            {
                if (options.IsCentral || options.IsAuditing)
                {
                    if (options.IsUpgrade)
                    {
                        UpgradeInstance(options, options.IsCentral);
                    }
                    else
                    {
                        InstallInstance(options, options.IsCentral);
                    }
                }

                if (options.IsWebConsole)
                {
                    if (options.IsUpgrade)
                    {
                        UpgradeWebConsole(options);
                    }
                    else
                    {
                        InstallWebConsole(options);
                    }
                }

                // Old R1 products are removed only after the new components have been upgraded; if
                // an earlier step throws, these calls are never reached.
                if (options.IsUpgrade && options.IsAuditing)
                {
                    UpgradeToV2.UninstallSelsaRenDistributedR1Silently();
                }
                if (options.IsUpgrade && options.IsCentral)
                {
                    UpgradeToV2.UninstallSelsaRenCentralR1Silently();
                }
            }
            else if(options.InstallType == InstallType.Uninstall)
            {
                Uninstall();
            }
            else if (options.InstallType == InstallType.Update)
            {
                Update(options);
            }
        }

        /// <summary>
        /// Upgrades, updates and uninstalls are left as they are and only logged. For a fresh
        /// install, the central database is removed first, then the service and registry
        /// configuration, then the web console. Errors in the last two are logged and swallowed so
        /// the remaining steps still run; the database removal call sits outside any try block
        /// here.
        /// </summary>
        void RollbackInstall(InstallerOptions options)
        {
            if (options.IsUpgrade || !options.IsInstall)
            {
                Logger.Warning("Rollback on upgrade, update and uninstall is not supported");
                return;
            }

            if (options.IsCentral)
            {
                CrdInstaller.TryUninstallCentralRepositoryDatabase(options.Session.ConnectionString);
            }

            // The service is installed and the system configuration created for both auditing and
            // central installs, so both are removed in either case.
            if (options.IsAuditing || options.IsCentral)
            {
                try
                {
                    UninstallService();
                    SystemConfig.DeleteFromRegistry();
                }
                catch (Exception e)
                {
                    LogHelper.Log(e, "Rollback error: ");
                }
            }

            if (options.IsWebConsole)
            {
                var webInstaller = new WebInstaller();
                try
                {
                    webInstaller.Uninstall();
                }
                catch (Exception e)
                {
                    LogHelper.Log(e, "Rollback error: ");
                }
            }
        }

        /// <summary>
        /// On the central path, it builds an InstanceData for the repository (true), plus a second
        /// (false) when the central server's own instance is to be audited. It creates the database
        /// from these and writes SystemConfig under the central host name, saving both instances.
        /// The auditing-only path just records where the central instance is. Both paths then
        /// create logins, open up data folders, and install and start the service.
        /// </summary>
        void InstallInstance(InstallerOptions options, bool isCentral)
        {
            if (isCentral)
            {
                ProgressStartStep(InstallerStrings.InstallingCentralRepositoryDatabaseCRD, 1, false);

                var centralInstance = new InstanceData(options.Session.ServerName, true, options.DataFolder);
                InstanceData centralComplyInstance = null;
                if (options.AuditCentralComplyInstance)
                {
                    centralComplyInstance = new InstanceData(options.Session.ServerName, false, options.DataFolder);
                }
                CrdInstaller.InstallCentralInstance(options.Session.ConnectionString, centralInstance, centralComplyInstance);

                // Create runs before the SaveInstance calls on this path, and the host name comes
                // from the InstanceData built from the session's server name.
                SystemConfig.Create(centralInstance.Instance.Name.HostName, options.CentralInstancePort, options.DataFolder);
                SystemConfig.SaveInstance(centralInstance);
                if (options.AuditCentralComplyInstance)
                {
                    SystemConfig.SaveInstance(centralComplyInstance);
                }

                if (options.ShouldAddFirewallException)
                {
                    FirewallUtility.AddFirewallExceptions();                   
                }

                ProgressIncrementSubStep();
                ProgressFinishStep();
            }
            else
            {
                // An auditing-only machine creates no database; it stores the central address,
                // port and data folder.
                SystemConfig.Create(options.CentralComplyInstanceAddress, options.CentralInstancePort, options.DataFolder);
            }

            // Runs before InstallService starts the service, so the logins already exist when the
            // service first runs.
            EnsureLoginsForCredentials(options);

            ProgressStartStep(InstallerStrings.InstallingSelsaRenComplyService, 1, true);
            EnsureDefaultComplyDataFolderAccess(options.DataFolder);
            InstallService(
                options.Credentials,
                ServiceInstaller.GetServiceExeLocation(options.ServicePath));

            ProgressIncrementSubStep();
            ProgressFinishStep();
        }

        public void InstallWebConsole(InstallerOptions options)
        {
            ProgressStartStep(InstallerStrings.InstallingSelsaRenComplyWebReports, 1, true);
            var webInstaller = new WebInstaller();
            webInstaller.Install(options);
            ProgressIncrementSubStep();
            ProgressFinishStep();
        }

        /// <summary>
        /// Stops the R1 services and writes their configuration to a temp file, which is read back
        /// here. For a central install it then brings the repository to the latest schema,
        /// re-registers a self-audit if one existed, and clears the GUI's cached configuration.
        /// After that, both roles delete the R1 services, reorganize folders, save the temp-file
        /// configuration and install the new service.
        /// </summary>
        public void UpgradeInstance(InstallerOptions options, bool isCentral)
        {                        
            ProgressStartStep(InstallerStrings.UpgradingSelsaRenComplyService, 1, true);
            ServiceUpgradeFromR1.StopR1ServicesAndCreateSystemConfigTempFile();
            SystemConfig systemConfig = ServiceUpgradeFromR1.GetSystemConfigFromTempFile();

            if (isCentral)
            {
                InstanceName centralInstanceFullName = systemConfig.CentralData.Instance.Name;
                LogHelper.Log("Central instance full name:", centralInstanceFullName.FullName);
                string crdConnection = Helper.GetDefaultCrdConnectionString(centralInstanceFullName.FullName);

                var crdManager = new ComplyDbManager(crdConnection);

                // Example: a stored version whose major release number is 1 gets the "TryFromV1"
                // configuration upgrade before the R2 schema upgrade; any other major number goes
                // straight to the schema upgrade.
                string version = crdManager.GetVersion();
                int majorVersionNumber = VersionHistory.GetMajorReleaseNumber(version);
                if (majorVersionNumber == 1)
                {
                    LogHelper.Log("Detected previous version of CRD (V1). Updating configurations.");
                    ConfigurationUpgrader.Upgrade(crdConnection, "TryFromV1");
                }

                CrdInstaller.UpgradeToLatestSchemaR2(crdConnection);
                UpgradeToV2.UpdateConfigurationsInCRD(crdConnection);

                //update CRD
                if (systemConfig.GetAuditingInstances().Any(i => i.Instance.Name == centralInstanceFullName))
                {
                    CrdInstaller.CreateAuditingInstance(crdConnection, new InstanceData(systemConfig.CentralData.Instance.Name, false, systemConfig.CentralData.Folder));
                }

                CrdInstaller.CreateSystemSettings(crdConnection);

                LogHelper.Log("Deleting configuration cached by GUI.");
                // Removes the GUI's cached copy so configuration from before the upgrade is not
                // read back.
                File.Delete(ComplyFileSystem.ComplyCachedConfiguration);
            }

            EnsureLoginsForCredentials(options);
            ProgressIncrementSubStep();
            ServiceUpgradeFromR1.DeleteR1Services();
            UpgradeToV2.ReorganizeDataFolders();
            EnsureDefaultComplyDataFolderAccess(options.DataFolder);
            SystemConfig.EnsureServiceKeyExists();
            // Reads the temp file again rather than reusing systemConfig, and saves it after the
            // service key is ensured and the folders are reorganized.
            ServiceUpgradeFromR1.GetSystemConfigFromTempFile().Save();
            // Unlike a fresh install, firewall exceptions are added here without checking
            // ShouldAddFirewallException.
            FirewallUtility.AddFirewallExceptions();
            InstallService(options.Credentials, ServiceInstaller.GetServiceExeLocation(options.ServicePath));

            UpgradeToV2.CleanUp();

            ProgressFinishStep();
        }
             
        void UpgradeWebConsole(InstallerOptions options)
        {
            ProgressStartStep(InstallerStrings.UpgradingSelsaRenComplyWebReports, 1, true);
            var webInstaller = new WebInstaller();
            webInstaller.Upgrade(options);
            ProgressIncrementSubStep();
            ProgressFinishStep();
        }

        /// <summary>
        /// The steps run in a fixed order, and the service restart comes last, after the binaries,
        /// registry configuration, web site path and shortcuts have been updated.
        /// </summary>
        void Update(InstallerOptions options)
        {            
            ProgressStartStep(InstallerStrings.UpdatingSelsaRenComply, 1, true);
            LogHelper.Log("Installer mode: update.");
            UpdateProcess.CopyToProgramDataVersionSpecificBin();
            UpdateProcess.UpdateSystemConfigInRegistry();
            UpdateProcess.UpdateWebSitePhysicalPath();
            UpdateProcess.UpdateShortcuts();
            UpdateProcess.RestartServiceInUpdateMode();
            ProgressFinishStep();
        }

        /// <summary>
        /// Takes no options: the service and the web console are both removed whatever was
        /// installed.
        /// </summary>
        void Uninstall()
        {
            ProgressStartStep(InstallerStrings.UninstallingComplyService, 1, true);
            UninstallService();
            WebInstaller.UninstallWebConsole();
            ProgressFinishStep();
        }

        /// <summary>
        /// Returns false on Windows versions before major version 6, which have no UAC; otherwise
        /// it returns true when the current user is not in the Administrators role.
        /// </summary>
        static bool ElevationNeeded()
        {
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                return false;
            }

            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            return !(principal.IsInRole(WindowsBuiltInRole.Administrator));
        }

        /// <summary>
        /// Grants Everyone full control on the default data folder and then on the given folder.
        /// With InheritOnly, the rule applies to the subfolders and files they contain but not to
        /// the folders themselves.
        /// </summary>
        public void EnsureDefaultComplyDataFolderAccess(string customTempFolder)
        {
            FileSystemAccessRule accessRule = new FileSystemAccessRule("everyone",
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.InheritOnly,
                AccessControlType.Allow);
            var dir = new DirectoryInfo(ComplyFileSystem.DefaultFolder);
            var accessControl = dir.GetAccessControl();
            accessControl.AddAccessRule(accessRule);
            dir.SetAccessControl(accessControl);
            dir = new DirectoryInfo(customTempFolder);
            accessControl = dir.GetAccessControl();
            accessControl.AddAccessRule(accessRule);
            dir.SetAccessControl(accessControl);
        }

        #region Installing/uninstalling service

        /// <summary>
        /// The logon-as-service right is granted before the service is registered under that
        /// account, and registry write access is granted before the service is started.
        /// </summary>
        public void InstallService(DomainCredentials credentials, string serviceExeLocation)
        {
            WinUtility.SetRight(credentials.FullCredentialsName, PrivilegeType.SeServiceLogonRight);
            ServiceInstaller.Install(credentials.FullCredentialsName, credentials.Password, serviceExeLocation);
            SystemConfig.EnsureRegistryWriteAccess(new NTAccount(credentials.Domain, credentials.Username));
            ServiceInstaller.Start();
        }

        public void UninstallService()
        {
            ServiceInstaller.UninstallService();
        }
        #endregion 

        /// <summary>
        /// Does nothing unless CreateSqlLogin is set. Failed instances become a warning only in
        /// interactive runs; in silent runs they appear only in the log. Example: failures on two
        /// instances produce their full names joined as "A,B".
        /// </summary>
        void EnsureLoginsForCredentials(InstallerOptions options)
        {
            if (!options.Credentials.CreateSqlLogin) return;
            var failedServers = AddServiceAccountLogin(options.Credentials);
            if (!options.IsSilent && failedServers.Count > 0)
            {
                var failedServerList = string.Join(",", failedServers.Select(i => i.FullName).ToArray());
                options.Warnings.Add(MiscFormatting.FormatAuto(InstallerStrings.SomeSqlServerLoginsNotCreatedWarning, failedServerList));
            }
        }

        /// <summary>
        /// Loads the embedded setup script once, then tries every SQL Server instance listed in the
        /// local registry. It returns the instances where the login could not be created, so the
        /// list is empty when all succeed or none are found.
        /// </summary>
        List<InstanceName> AddServiceAccountLogin(DomainCredentials credentials)
        {
            string scriptText = Misc.GetResourceString(
                Assembly.GetExecutingAssembly(),
                "SelsaRen.Comply.Installer.Installation.Scripts.SetupSqlSecurityForService.sql");

            var localServers = Utils.ReadLocalServersFromRegistry();
            var failedToCreate = new List<InstanceName>();
            foreach (var instance in localServers)
            {
                bool created = AddServiceAcountLoginOn(instance, credentials, scriptText);
                if (!created) failedToCreate.Add(instance);
            }

            return failedToCreate;
        }

        bool AddServiceAcountLoginOn(InstanceName instanceName, DomainCredentials credentials, string setupScript)
        {
            try
            {
                using (var connection = new SqlConnection(instanceName.AsConnectionString()))
                {
                    connection.Open();
                    using (var cmd = new SqlCommand(setupScript.Replace("@@LoginName", credentials.FullCredentialsName), connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error adding service account as login to target SQL Server instance.");
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Cancellation is checked only after InstallUninstallInternal returns, so a cancel request
        /// does not stop the work midway; the rollback runs afterwards. On an exception the
        /// rollback runs first; then silent runs report Cancel through the form and interactive
        /// runs rethrow.
        /// </summary>
        internal void InstallUninstallComponents(InstallerOptions options)
        {
            try
            {
                InstallUninstallInternal(options);
                if (ProgressIfCanceling())
                {
                    RollbackInstall(options);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error installing/uninstalling components:");
                RollbackInstall(options);
                if (options.IsSilent)
                {
                    SetProgressResult(System.Windows.Forms.DialogResult.Cancel);
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion
    }
}
