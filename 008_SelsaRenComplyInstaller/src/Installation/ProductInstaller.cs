/*
 * Carries out the installer's work on this machine according to an InstallerOptions instance:
 * fresh installs of the central or auditing service instance and the web console, upgrades from
 * older versions, file and registry updates, and uninstall. InstallUninstallComponents is the
 * entry point; it dispatches through InstallUninstallInternal and, on an exception or a user
 * cancel, calls RollbackInstall, which only undoes fresh installs. Progress is reported to an
 * optional ProgressBarForm, and every progress helper does nothing when none is attached, so the
 * same code runs in silent mode. Options are read and also written back, for example the session
 * server name, the archived database name and warnings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.ProxyView;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Installation.Tools;
using SelsaRen.Comply.Installer.Installation.Upgrade;
using SelsaRen.Comply.Installer.Installation.WebConsole;
using SelsaRen.Comply.Installer.Localization.Attributes;
using SelsaRen.Comply.Installer.Properties;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Helpers.LinkedServer;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Service;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Versioning;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.Shared;


namespace SelsaRen.Comply.Installer.Installation {
  public class ProductInstaller {
    /// <summary>
    /// Optional progress window; leave it null for silent runs.
    /// </summary>
    public ProgressBarForm ProgressForm { get; set; }

    private void ProgressStartStep(string stepInfo, int maxSteps, bool useWaitingControl) {
      if (ProgressForm != null) {
        ProgressForm.StartStep(stepInfo, maxSteps, useWaitingControl);
      }
    }

    private void ProgressIncrementSubStep() {
      if (ProgressForm != null) {
        ProgressForm.IncrementSubStep();
      }
    }

    private void ProgressFinishStep() {
      if (ProgressForm != null) {
        ProgressForm.FinishStep();
      }
    }

    private bool ProgressIfCanceling() {
      return ProgressForm != null && ProgressForm.IfCanceling();
    }

    private void SetProgressResult(DialogResult dialogResult) {
      if (ProgressForm != null) ProgressForm.DialogResult = dialogResult;
    }

    /// <summary>
    /// Picks one mode from the options: install, upgrade, uninstall or update. For install and
    /// upgrade the service instance is handled before the web console, and both run when both flags
    /// are set; a run that matches none of these does nothing.
    /// </summary>
    private void InstallUninstallInternal(InstallerOptions options) {
      if (options.IsInstall) {
        if (options.IsCentral || options.IsAuditing) {
          InstallInstance(options, options.IsCentral);
        }
        if (options.IsWebConsole) {
          InstallWebConsole(options);
        }
      }
      else if (options.IsUpgrade) {
        if (options.IsCentral || options.IsAuditing) {
          UpgradeInstance(options, options.IsCentral);
        }
        if (options.IsWebConsole) {
          UpgradeWebConsole(options);
        }
      }
      else if (options.InstallType == InstallType.Uninstall) {
        Uninstall(options);
      }
      else if (options.InstallType == InstallType.Update || options.InstallType == InstallType.UpdateRemote) {
        Update(options);
      }
    }

    private void RollbackInstall(InstallerOptions options) {
      // Upgrades, updates and uninstalls are left as they are when they fail.
      if (options.IsUpgrade || !options.IsInstall) {
        Logger.Warning("Rollback on upgrade, update and uninstall is not supported");
        return;
      }
      if (options.IsCentral) {
        // The central repository database is removed first, before the service that uses it.
        CrdInstaller.TryUninstallCentralRepositoryDatabase(options.Session.ConnectionString);
      }

      if (options.IsAuditing || options.IsCentral) {
        // Errors here are logged and swallowed so the web console rollback below still runs.
        try {
          UninstallService();
          SystemConfig.DeleteFromRegistry();
          FirewallUtility.RemoveObsoleteRules();
        }
        catch (Exception e) {
          LogHelper.Log(e, "Rollback error: ");
        }
      }

      if (options.IsWebConsole) {
        var webInstaller = new WebInstaller();
        try {
          webInstaller.Uninstall();
        }
        catch (Exception e) {
          LogHelper.Log(e, "Rollback error: ");
        }
      }
    }

    private void InstallInstance(InstallerOptions options, bool isCentral) {
      // Central install: creates the repository database, writes the registry system config and
      // saves the central instance, plus a second, non-central instance record for the same server
      // when the central instance is to audit itself.
      if (isCentral) {
        var connectionString = options.Session.ConnectionString;
        ProgressStartStep(InstallerStrings.InstallingCentralRepositoryDatabaseCRD, 1, false);
        var centralInstance = new InstanceData(options.Session.ServerName, true, options.DataFolder);
        InstanceData serverInstance = null;
        if (options.AuditCentralComplyInstance) {
          serverInstance = new InstanceData(options.Session.ServerName, false, options.DataFolder);
        }

        CrdInstaller.InstallCentralInstance(connectionString, centralInstance, serverInstance);
        SystemConfig.Create(centralInstance.Instance.Name.HostName, options.CentralInstancePort, options.DataFolder);
        SystemConfig.SaveInstance(centralInstance);
        if (options.AuditCentralComplyInstance) {
          SystemConfig.SaveInstance(serverInstance);
        }
        if (options.ShouldAddFirewallException) {
          FirewallUtility.AddFirewallExceptions();
        }
        using (var config = new AppConfigUpdater(Path.Combine(ComplyFileSystem.GetVersionSpecificBinFolder(), @"SelsaRen.Audit.Gui.exe.config"))) {
          // Records the installing Windows user as Admin in the GUI's config file in the
          // version-specific bin folder.
          config.UpdateKey("Admin", WindowsIdentity.GetCurrent().Name);
          config.Save();
        }

        ProgressIncrementSubStep();
        ProgressFinishStep();
      }
      else {
        // installing only Audit, need to fill centralData only
        SystemConfig.Create(options.CentralInstanceAddress, options.CentralInstancePort, options.DataFolder);
      }
      // Both branches then create SQL logins for the service account, open up the data folders,
      // and install and start the service.
      EnsureLoginsForCredentials(options);
      ProgressStartStep(InstallerStrings.InstallingSelsaRenComplyService, 1, true);
      EnsureDefaultComplyDataFolderAccess(options.DataFolder);
      InstallService(options.Credentials, ServiceInstaller.GetServiceExeLocation(options.ServicePath), true);
      ProgressIncrementSubStep();
      ProgressFinishStep();
    }

    public void InstallWebConsole(InstallerOptions options) {
      ProgressStartStep(InstallerStrings.InstallingSelsaRenComplyWebReports, 1, true);
      try {
        var webInstaller = new WebInstaller();
        webInstaller.Install(options);
      }
      catch (IgnorableException ex) {
        LogHelper.Log(ex);
        if (!options.IsSilent) {
          MessageBox.Show(ex.Message + ": " + ex.InnerException.Message);
        }
      }
      ProgressIncrementSubStep();
      ProgressFinishStep();
    }

    public void UpgradeInstance(InstallerOptions options, bool isCentral) {
      ProgressStartStep(InstallerStrings.UpgradingSelsaRenComplyService, 1, true);
      // The central instance name comes from the existing registry system config and is copied
      // into the session so later steps target the same server.
      if (isCentral) {
        SystemConfig systemConfig = SystemConfig.Read();
        if (systemConfig == null) {
          LogHelper.Error("System config in registry not found.");
          throw new Exception("System config in registry not found.");
        }
        InstanceName instanceName = systemConfig.CentralData.Instance.Name;
        options.Session.ServerName = instanceName.ToString();
        LogHelper.Log("Central instance full name:", instanceName.AccessName);
        string tempConnectionString = Helper.GetDefaultCrdConnectionString(instanceName.AccessName);

        // Installations older than 2015 first run the external upgrader on the current repository;
        // a nonzero exit throws and aborts the upgrade.
        if (InstallationInfo.IsPre2015Installed()) {
          UpdateUserOptionsAndDataSources(options);
        }

        // The current database is archived before its version is bumped; the archive's name is
        // kept on the options, and the pre-cluster flag is passed along.
        options.ArchivedDbName = CrdArchive.ArchiveDatabase(tempConnectionString, true, options.IsPreCluster());
        CrdInstaller.UpdateVersionInCRD(tempConnectionString);
        if (options.IsPre201502Installed()) {
          ConfigurationUpgrader.UpgradeConfigurations(tempConnectionString);
        }

        // Pre-2015 installs keep the older GUI executable name, so the config file picked here
        // depends on the installed version.
        var configPath = Path.Combine(InstallationInfo.GetVersionSpecificBinFolder(),
          (InstallationInfo.IsPre2015Installed() ? "SelsaRen.Comply.Gui.exe" : "SelsaRen.Audit.Gui.exe") + ".config");
        AppConfigUpdater appConfig = new AppConfigUpdater(configPath);
        try {
          appConfig.UpdateKey("Admin", WindowsIdentity.GetCurrent().Name);
          appConfig.Save();
          LogHelper.Log("Updated app.config Server value to:", instanceName.HostName);
        }
        finally {
          if (appConfig != null) {
            ((IDisposable)appConfig).Dispose();
          }
        }


        if (InstallationInfo.IsPre2015Installed()) {
          EnsureLoginsForCredentials(options);
        }

        FirewallUtility.UpgradeFirewallRule();
        // Archive databases are upgraded only for installs where
        // InstallationInfo.IsPreNativeBeforeAfter holds.
        if (InstallationInfo.IsPreNativeBeforeAfter())
          UpdateArchives(options);

        try {
          // Linked servers are created for every data source recorded in the repository; failures
          // are collected and shown as one warning, not thrown.
          var creationErrors = LinkedServerManagement.CreateLinkedServersWhereNeeded(
            new ComplyDbManager(tempConnectionString, false)
              .DataSources.Select(ds => ds.GetDataSourceData()), instanceName, tempConnectionString);
          if (!options.IsSilent && creationErrors.Count() > 0) {
            MetroMessage.Warning("Errors occurred while creating linked servers:" + Environment.NewLine + Environment.NewLine +
                                 string.Join(Environment.NewLine, creationErrors),
              MessageBoxButtons.OK);
          }
          ProxyViewGenerator.RecreateProxyViews(tempConnectionString, instanceName);
        }
        catch (Exception e) {
          LogHelper.Log(e, "Error occurred while creating proxy views:");
          if (!options.IsSilent) {
            MetroMessage.Warning(
              "Error occurred while creating proxy views. Reports may be inaccessible until data sources are updated.",
              MessageBoxButtons.OK);
          }
        }
      }
      // Runs for central and audit-only upgrades alike. A missing system config ends the upgrade
      // here, skipping the service and shortcut steps.
      SystemConfig config2 = SystemConfig.Read();
      if (config2 == null) {
        LogHelper.Error("System config not found in registry.");
        return;
      }
      if (InstallationInfo.IsPre2015Installed()) {
        // Pre-2015 services are removed and reinstalled: the loop polls once a second until the
        // old service is gone, then the new one is installed without starting it and the config is
        // saved again.
        ServiceInstaller.UninstallService_Ex();
        while (ServiceInstaller.IsComplyServiceInstalled_Ex())
          Thread.Sleep(1000);
        InstallService(options.Credentials, ServiceInstaller.GetServiceExeLocation(options.ServicePath), false);
        config2.Save();
      }
      // Final steps for every upgrade: the registry version, GUI shortcuts under both names, a
      // service restart in update mode, and removal of the old version's Add/Remove Programs entry
      // and shortcuts.
      UpdateProcess.UpdateVersionInSystemConfigInRegistry();
      UpdateProcess.UpdateGuiShortcut("SelsaRenComply");
      UpdateProcess.UpdateGuiShortcut("SelsaRenAudit");
      UpdateProcess.RestartServiceInUpdateMode();
      UpdateProcess.DeleteOldVersionInAddRemovePrograms();
      UpdateProcess.DeleteOldVersionShortcuts();
      ProgressIncrementSubStep();
      ProgressFinishStep();
    }

    private void UpdateArchives(InstallerOptions options) {
      LogHelper.Log("Upgrading archives");
      ComplyDbManager manager = options.CreateDbManager();
      // Each data source other than the one named Current CRD is treated as an archive and
      // upgraded in turn; an exception stops the loop and propagates.
      foreach (var archive in manager.DataSources) {
        DataSource archiveData = archive.GetDataSourceData();
        if (archiveData.Name == "Current CRD") continue;
        CrdInstaller.UpgradeArchive(archiveData);
      }
    }

    private void UpdateUserOptionsAndDataSources(InstallerOptions options) {
      // Blocks until the upgrader process ends and judges success only by its exit code.
      var process = ExecuteUpgrader("SelsaRenCrd", options.Session.ServerName);
      if (process.ExitCode != 0) {
        LogHelper.Error("Error upgrading current CRD.");
        throw new Exception("Error upgrading current CRD.");
      }
    }

    private Process ExecuteUpgrader(string targetCrd, string targetServer) {
      // The upgrader lives in an UpgradeFrom2014 folder beside the installer assembly, not in the
      // installed product folders.
      var exePath = Path.Combine(
        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
        @"UpgradeFrom2014\SelsaRen.Comply.Upgrader.Console.exe");
      LogHelper.Log("Running upgrader for {0} on {1}", targetCrd, targetServer);
      // Both arguments are wrapped in quotes, so a server name such as HOST\INSTANCE reaches the
      // process as a single argument.
      var startInfo = new ProcessStartInfo(exePath)
      {
        UseShellExecute = false,
        Arguments = string.Format("\"{0}\" \"{1}\"", targetCrd, targetServer)
      };
      var process = Process.Start(startInfo);
      process.WaitForExit();

      return process;
    }

    private void UpgradeWebConsole(InstallerOptions options) {
      ProgressStartStep(InstallerStrings.UpgradingSelsaRenComplyWebReports, 1, true);
      WebInstaller webInstaller = new WebInstaller();
      webInstaller.Upgrade(options);
      ProgressIncrementSubStep();
      ProgressFinishStep();
    }

    private void Update(InstallerOptions options) {
      ProgressStartStep(InstallerStrings.UpdatingSelsaRenComply, 1, true);
      LogHelper.Log("Installer mode: {0}.", options.InstallType);

      // Update copies binaries and refreshes shortcuts locally. UpdateRemote skips both but still
      // updates the registry version and the web site path, restarts the service and sets the
      // uninstall version.
      if (options.InstallType == InstallType.Update) {
        UpdateProcess.CopyToProgramDataVersionSpecificBin();
      }
      UpdateProcess.UpdateVersionInSystemConfigInRegistry();
      UpdateProcess.UpdateWebSitePhysicalPath();

      if (options.InstallType == InstallType.Update) {
        UpdateProcess.UpdateGuiShortcut("SelsaRen Comply");
        UpdateProcess.UpdateGuiShortcut("SelsaRen Audit");
      }
      UpdateProcess.RestartServiceInUpdateMode();

      InstallationInfo.UpdateUninstallVersion(Constants.FormattedVersion);

      ProgressFinishStep();
    }

    private void Uninstall(InstallerOptions options) {
      ProgressStartStep(InstallerStrings.UninstallingComplyService, 1, true);
      SystemConfig config = SystemConfig.Read();
      if (config == null) {
        LogHelper.Error("System config in registry not found.");
      }
      else if (config.CentralData != null) {
        LogHelper.Log("Attempting to connect to central instance on: {0} {1}", config.CentralHostName, config.CentralPort);
        CentralCommunicationId centralCommunicationId = new CentralCommunicationId(config.CentralHostName, config.CentralPort);
        ClientCommunicationManager communicationManager = new ClientCommunicationManager(new InstallerCommunicationId(Environment.MachineName), centralCommunicationId);
        communicationManager.Start();
        LogHelper.Log("Connected to central instance, sending prepare for uninstall message to all auditing instances");
        var replyMessage = communicationManager.SendMessage(new CommPrepareForUninstall(), 900000);
        if (replyMessage.Success) LogHelper.Log("Finished sending prepare for uninstall message to all instances.");
        else LogHelper.Log("Finished sending prepare for uninstall message to all instances. One or more errors occured: {0} (more info in central instance log)"
          , replyMessage.FailureReason);
        communicationManager.Stop();
      }
      else {
        LogHelper.Log("SystemConfig.CentralData was null");
      }
      // The service, firewall rules and web console are removed whether or not the config was
      // found.
      UninstallService();
      FirewallUtility.RemoveObsoleteRules();
      WebInstaller.UninstallWebConsole();

      ProgressFinishStep();
    }

    private static bool ElevationNeeded() {
      // Below OS major version 6 no elevation is asked for; otherwise elevation is needed whenever
      // the current user is not in the Administrators role.
      if (Environment.OSVersion.Version.Major < 6) return false;
      WindowsIdentity id = WindowsIdentity.GetCurrent();
      WindowsPrincipal principal = new WindowsPrincipal(id);
      return !principal.IsInRole(WindowsBuiltInRole.Administrator);
    }

    public void EnsureDefaultComplyDataFolderAccess(string customTempFolder) {
      DirectoryInfo dInfo = new DirectoryInfo(ComplyFileSystem.DefaultFolder);
      DirectorySecurity dSecurity = dInfo.GetAccessControl();
      // Everyone (the World SID) gets full control, inherit-only, so the rule applies to files and
      // subfolders created inside the folder rather than to the folder itself.
      SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
      dSecurity.AddAccessRule(new FileSystemAccessRule(sid,
        FileSystemRights.FullControl,
        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
        PropagationFlags.InheritOnly,
        AccessControlType.Allow));

      dInfo.SetAccessControl(dSecurity);

      // The same rule goes on the given folder; when that equals the default folder, as with the
      // default DataFolder, the rule is added to it a second time.
      dInfo = new DirectoryInfo(customTempFolder);
      dSecurity = dInfo.GetAccessControl();
      dSecurity.AddAccessRule(new FileSystemAccessRule(sid,
        FileSystemRights.FullControl,
        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
        PropagationFlags.InheritOnly,
        AccessControlType.Allow));
      dInfo.SetAccessControl(dSecurity);
    }

    public void InstallService(DomainCredentials credentials, string serviceExeLocation, bool shouldStart = true) {
      // The account needs the log-on-as-service right before the service is registered under it;
      // afterwards it also gets write access to the system config registry key.
      WinUtility.SetRight(credentials.FullCredentialsName, PrivilegeType.SeServiceLogonRight);
      ServiceInstaller.Install(credentials.FullCredentialsName, credentials.Password, serviceExeLocation);
      SystemConfig.EnsureRegistryWriteAccess(credentials.FullCredentialsName);
      if (shouldStart) {
        ServiceInstaller.Start();
      }
    }

    public void UninstallService() {
      ServiceInstaller.UninstallService();
    }

    private void EnsureLoginsForCredentials(InstallerOptions options) {
      // Logins are only created when the credentials ask for it. Failures never stop the install;
      // they only become a warning, which silent runs leave out.
      if (!options.Credentials.CreateSqlLogin) return;

      var notCreated = AddServiceAccountLogin(options.Credentials);
      if (!options.IsSilent && notCreated.Count > 0) {
        string allNotCreated = string.Join(",", notCreated.Select(i => i.AccessName).ToArray());
        options.Warnings.Add(InstallerStrings.SomeSqlServerLoginsNotCreatedWarning.FormatAuto(allNotCreated));
      }
    }

    private List<InstanceName> AddServiceAccountLogin(DomainCredentials credentials) {
      string setupScript = Misc.GetResourceString(Assembly.GetExecutingAssembly(),
        "SelsaRen.Comply.Installer.Installation.Scripts.SetupSqlSecurityForService.sql");
      // Tries every SQL Server instance listed in the local registry and returns those where the
      // script failed; an empty list means all succeeded or none were found.
      IEnumerable<InstanceName> instances = Utils.ReadLocalServersFromRegistry();
      List<InstanceName> notAdded = new List<InstanceName>();
      foreach (InstanceName instanceName in instances) {
        bool result = AddServiceAcountLoginOn(instanceName, credentials, setupScript);
        if (!result) notAdded.Add(instanceName);
      }
      return notAdded;
    }

    private bool AddServiceAcountLoginOn(InstanceName instanceName, DomainCredentials credentials, string setupScript) {
      try {
        using (SqlConnection con = new SqlConnection(instanceName.AsConnectionString())) {
          con.Open();
          using (SqlCommand cmd = new SqlCommand(setupScript.Replace("@@LoginName", credentials.FullCredentialsName), con)) {
            cmd.ExecuteNonQuery();
          }
        }
        return true;
      }
      catch (Exception e) {
        LogHelper.Log(e, "Error adding service account as login to target SQL Server instance.");
        return false;
      }
    }

    internal void InstallUninstallComponents(InstallerOptions options) {
      try {
        InstallUninstallInternal(options);
        // A cancel that is seen after the work finishes still rolls back a fresh install.
        if (ProgressIfCanceling()) {
          RollbackInstall(options);
        }
      }
      catch (Exception e) {
        LogHelper.Log(e, "Error installing/uninstalling components:");
        RollbackInstall(options);
        if (options.IsSilent) {
          SetProgressResult(DialogResult.Cancel);
        }
        else {
          throw;
        }
      }
    }
  }
}
