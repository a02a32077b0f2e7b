/*
 * Holds the settings for one installer run: which components to install, upgrade, update or
 * uninstall, the accounts, folders and ports to use, and the warnings collected along the way. The
 * constructor fills defaults from the current user and the default data folder. The mode
 * properties are derived from the InstallType flags and IsUpgrade. InstalledVersion is read lazily
 * from the machine's install info and feeds the version checks, and CreateDbManager builds a
 * database manager from the central instance recorded in the registry system config.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Versioning;
using SelsaRen.Common.Db;
namespace SelsaRen.Comply.Installer.Installation.Model {
  public class InstallerOptions {
    /// <summary>
    /// Cache for InstalledVersion; it stays null while nothing is installed, so the lookup repeats
    /// on every read until a version is found.
    /// </summary>
    private string m_installedVersion = null;

    public InstallerOptions() {
      this.Warnings = new List<string>();
      this.Session = new CurrentSession();
      this.Credentials = DomainCredentials.GetCurrentUserCredentials();
      this.Web = WebCredentials.GetCurrentUserCredentials();
      this.DataFolder = ComplyFileSystem.DefaultFolder;
      this.ServicePath = string.Empty;
      this.CentralInstancePort = 64561;
      this.ShouldAddFirewallException = true;
    }

    public CurrentSession Session { get; set; }

    public DomainCredentials Credentials { get; set; }

    public string CentralComplyInstanceAddress { get; set; }

    public WebCredentials Web { get; set; }

    public InstallType InstallType { get; set; }

    public string DataFolder { get; set; }

    public bool IsInstall {
      get {
        // True for a fresh install only: an uninstall, update, remote update or upgrade run makes
        // this false, even when component flags are set.
        return InstallType != InstallType.Uninstall &&
            InstallType != InstallType.Update &&
            InstallType != InstallType.UpdateRemote
            && !this.IsUpgrade;
      }
    }

    public bool IsUpgrade { get; set; }

    public bool IsCentral {
      get {
        return InstallType.HasFlag(InstallType.InstallCentral);
      }
    }

    public bool IsAuditing {
      get {
        return InstallType.HasFlag(InstallType.InstallAuditing);
      }
    }

    public bool IsWebConsole {
      get {
        return InstallType.HasFlag(InstallType.InstallWebConsole);
      }
    }

    public bool AuditCentralComplyInstance { get; set; }

    public string ServicePath { get; set; }

    public ICollection<string> Warnings { get; private set; }

    public bool IsSilent { get; set; }

    public int CentralInstancePort { get; set; }

    public bool ShouldAddFirewallException { get; set; }

    public string UpgradePrerequsitesWarning { get; set; }

    public string InstalledVersion {
      get {
        if (m_installedVersion == null) {
          m_installedVersion = InstallationInfo.GetInstalledVersionInfo()?.Version;
        }
        return m_installedVersion;
      }
    }

    public string ArchivedDbName { get; set; }

    internal bool IsPreCluster() {
      // True only when a version is installed and its version string sorts before that of
      // 2014.4.1198.0; false when nothing is installed.
      return InstalledVersion != null && VersionInfo.GetVersionString(InstalledVersion).CompareTo(VersionInfo.GetVersionString("2014.4.1198.0")) < 0;
    }  

    public string PreviousVersionBinPath { get; set; }

    internal ComplyDbManager CreateDbManager(string crdName = null) {
      var config = SystemConfig.Read();
      if (config == null) {
        LogHelper.Error("System config not found in registry.");
        throw new System.InvalidOperationException("System config not found in registry.");
      }
      InstanceName cInstanceName = config.CentralData.Instance.Name;
      string connection = Helper.GetDefaultCrdConnectionString(cInstanceName.AccessName);

      // Without a database name the default central repository connection is used as it is;
      // otherwise only InitialCatalog is swapped, keeping the server and credentials.
      if (string.IsNullOrWhiteSpace(crdName)) return new ComplyDbManager(connection);
      SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(connection);
      csb.InitialCatalog = crdName;
      
      var manager = new ComplyDbManager(csb.ConnectionString, false);

      return manager;
    }

    internal bool IsPre201502Installed() {
      return InstalledVersion != null && VersionInfo.GetVersionString(InstalledVersion).CompareTo(VersionInfo.GetVersionString("2015.2.1222.0")) < 0;
    }
  }
}
