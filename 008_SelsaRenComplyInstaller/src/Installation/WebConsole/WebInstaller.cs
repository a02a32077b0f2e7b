/*
 * Installs, upgrades and removes the web reports site in IIS. Install first deletes any site and
 * app pool under the legacy or current names. It then picks a free TCP port from 41400 to 41499
 * and creates the pool and site, through the IIS 7+ ServerManager API or the IIS 6 helpers. The
 * port is written into a .url shortcut, and web.config, the IIS 6 logon rights, the stored Web
 * Reports URL and a SQL Server login are set up in that order. The cached IIS major version is
 * shared by every method, and the shortcut must exist before the URL is read back from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Installer.Installation.Model;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using SelsaRen.Comply.Installer.Installation.Tools;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types.Entities;
using System.Data.SqlClient;
using System.Net;
using System.Reflection;
using System.Security.Principal;

namespace SelsaRen.Comply.Installer.Installation.WebConsole
{
     class WebInstaller
      {
        /// <summary>
        /// The site name the installer creates. RemoveSiteAndAppPool also deletes sites under
        /// APP_NAME_EX, so both names are cleaned up on reinstall and uninstall.
        /// </summary>
        public const string APP_NAME = "SelsaRenAuditWebReports"; // IIS site name
        public const string APP_NAME_EX = "SelsaRenComplyWebReports"; // IIS site name
        /// <summary>
        /// The pool name the installer creates. APP_POOL_NAME_EX is only ever removed, never
        /// created.
        /// </summary>
        private const string APP_POOL_NAME = "SelsaRenAuditWebReportsAppPool"; // IIS app pool name
        private const string APP_POOL_NAME_EX = "SelsaRenComplyWebReportsAppPool"; // IIS app pool name
        public const string WEB_CONSOLE_SHORTCUT_FILENAME = "SelsaRen Comply Reports.url";
        public const string NEW_WEB_CONSOLE_SHORTCUT_FILENAME = "SelsaRen Audit Reports.url";

        /// <summary>
        /// Read once when the type is first used and then shared by the static and instance
        /// methods. Uninstall reads it again from the registry; the other methods use the cached
        /// value.
        /// </summary>
        private static int m_iisVersion = GetIISVersion();

        /// <summary>
        /// The port search covers START_PORT up to but not including END_PORT, so 41400 to 41499.
        /// </summary>
        private const int START_PORT = 41400;
        private const int END_PORT = 41500;

        public InstallerOptions InstallerOptions { get; private set; }

        /// <summary>
        /// The shortcut file doubles as the record of the chosen port.
        /// UpdateWebConsoleUrlInSystemSettings reads its last line back to build the URL it stores.
        /// </summary>
        public static string WebConsoleShortcutPath { get { return "{0}\\{1}".FormatAuto(ComplyFileSystem.GetWebConsolePath(), NEW_WEB_CONSOLE_SHORTCUT_FILENAME); } }

        internal void Install(InstallerOptions options)
        {
            // Kept on the instance because the later steps read the credentials, password and
            // connection string from it, not from a parameter.
            InstallerOptions = options;
            if (m_iisVersion >= 6)
            {
                RemoveSiteAndAppPool(); //  remove any existing app pool and site with the same name (makes this method safe to call in retry scenario)

                CreateSiteAndAppPool();

                // The database argument is null, so the Database key in web.config is left as
                // shipped. The Admin key is set to the Windows account running the installer.
                UpdateWebConfig(
                    Path.Combine(ComplyFileSystem.GetWebConsolePath(), "web.config"),
                    InstallerOptions.Session.ServerName,
                    null,
                    WindowsIdentity.GetCurrent().Name);

                ConfigureSecurityPolicy();

                // Must run after CreateSiteAndAppPool, because it reads the port back from the
                // shortcut that SavePortConfiguration wrote.
                UpdateWebConsoleUrlInSystemSettings();

                try
                {
                    SetupLoginForWebApp();

                }
                catch (Exception e)
                {
                    // A failed login setup is wrapped rather than rethrown as is, so the caller
                    // can tell it apart from IIS failures. The site and pool have already been
                    // committed at this point.
                    throw new IgnorableException(
                        "Couldn't create a SQL Server login for the account specified to run the Web Reports.", e);
                }
            }
            else
            {
                LogHelper.Log("IIS not detected. Failed to install.");
            }

        }

        /// <summary>
        /// Used in log restore
        /// </summary>
        public static void UninstallWebConsole()
        {
            // Builds a fresh instance with no InstallerOptions. This works because the removal
            // path reads only constants and the IIS version.
            WebInstaller installer = new WebInstaller();
            installer.Uninstall();
        }


        internal void Uninstall()
        {
            LogHelper.Log("Uninstalling Web Reports");
            // Refreshes the cached version so uninstall acts on the IIS present now, not the value
            // read at type initialization.
            m_iisVersion = GetIISVersion();
            if (m_iisVersion >= 6)
                RemoveSiteAndAppPool();
            else
            {
                LogHelper.Log("IIS not detected. Failed to uninstall.");
            }
        }

        /// <summary>
        /// Gets the IIS version.
        /// </summary>
        private static int GetIISVersion()
        {
            // A missing InetStp key makes Registry.GetValue return null, and Convert.ToInt32(null)
            // yields 0. A missing MajorVersion value returns the default 0. Both cases fall below
            // 6 and are treated as IIS not present.
            int iisVersion = Convert.ToInt32(Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\InetStp", "MajorVersion", 0));
            LogHelper.Log("Detected IIS version ", iisVersion);
            return iisVersion; 
        }

        /// <summary>
        /// Grants the user running the IIS application pool identity on IIS 6 the rights "Logon as a Service" and "Logon as
        /// a Batch Job" needed to load the application pool 
        /// </summary>
        private void ConfigureSecurityPolicy()
        {
            // On IIS 7+ the pool identity is set through ServerManager, so these LSA rights are
            // granted only on IIS 6.
            if (m_iisVersion != 6)
                return;

            LogHelper.Log("Updating LSA policy so account {0} can run the web application (IIS6)...", InstallerOptions.Web.FullCredentialsName);
            WinUtility.SetRight(InstallerOptions.Web.FullCredentialsName, PrivilegeType.SeServiceLogonRight);
            WinUtility.SetRight(InstallerOptions.Web.FullCredentialsName, PrivilegeType.SeBatchLogonRight);
        }

        /// <summary>
        /// Records the port number chosen by the installer.
        /// This is needed by future upgrades to retrieve the previously selected port
        /// </summary>
        public static void SavePortConfiguration(int port)
        {
            using (StreamWriter writer = new StreamWriter(WebConsoleShortcutPath))
            {
                writer.WriteLine("[InternetShortcut]");
                writer.WriteLine(string.Format("URL=http://localhost:{0}", port));
                writer.Flush();
            }
        }

        /// <summary>
        /// Creates the site and app pool associated with the web reports app.
        /// If possible use IIS7 APIs otherwise revert to the IIS6 WMI methods.
        /// </summary>
        private void CreateSiteAndAppPool()
        {
            // Zero is GetFreePort's signal that no port in the range could be bound. Nothing is
            // created in IIS in that case.
            int port = GetFreePort();

            if (port == 0)
            {
                LogHelper.Error("Cannot find free port");
                throw new Exception("Cannot find free port.");
            }

            if (m_iisVersion >= 7)
            {
                ServerManager serverManager = new ServerManager();
                // Add throws if a pool of this name already exists, which is why Install removes
                // the old site and pool first.
                ApplicationPool newPool = serverManager.ApplicationPools.Add(APP_POOL_NAME);
                newPool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
                newPool.ProcessModel.UserName = InstallerOptions.Web.FullCredentialsName;
                newPool.ProcessModel.Password = InstallerOptions.Web.Password;
                newPool.ProcessModel.IdleTimeout = new TimeSpan(29, 0, 0); // timeout of app pool 29 hours
                // A zero periodic restart time turns off time-based recycling of the pool.
                newPool.Recycling.PeriodicRestart.Time = new TimeSpan(0);
                newPool.ManagedRuntimeVersion = "v4.0";
                // This Sites.Add overload binds HTTP on all addresses at the chosen port. It also
                // creates the root application that the next line assigns to the new pool.
                Site newSite = serverManager.Sites.Add(APP_NAME, ComplyFileSystem.GetWebConsolePath(), port);

                newSite.Applications[0].ApplicationPoolName = APP_POOL_NAME;

                // The site must be committed before UpdateAuthenticationMethodsIIS7 runs. That
                // method opens its own ServerManager and looks up configuration by the site name.
                serverManager.CommitChanges();

                UpdateAuthenticationMethodsIIS7();

                // Persisting the port only after the commit means the shortcut never points at a
                // site that failed to be created.
                SavePortConfiguration(port);
            }
            else if (m_iisVersion == 6)
            {
                IIS6.IisAppPool.CreateAppPool(APP_POOL_NAME, InstallerOptions.Web.FullCredentialsName,
                        InstallerOptions.Web.Password, "v4.0");
                IIS6.IisWebsite.CreateWebsite(APP_NAME, port,
                        ComplyFileSystem.GetWebConsolePath(), APP_POOL_NAME);

                SavePortConfiguration(port);
            }
            else
            {
                LogHelper.Error("Error: Unsupported IIS version");
                throw new Exception("Unsupported IIS version.");
            }

        }

        /// <summary>
        /// Removes related IIS sites, app pools, if exist.
        /// Only for currently supported IIS versions 
        /// </summary>
        private void RemoveSiteAndAppPool()
        {
            LogHelper.Log("Proceeding to remove existing site and app pool (if they exist)");

            if (m_iisVersion >= 7)
            {
                bool needsCommit = false;

                ServerManager serverManager = new ServerManager();
                // The matches are copied to a list first, so removing entries does not modify the
                // collection being enumerated.
                List<Site> sitesToRemove = serverManager.Sites.Where(s => s.Name == APP_NAME || s.Name == APP_NAME_EX).ToList();
                if (sitesToRemove.Count() > 0)
                {
                    foreach (Site site in sitesToRemove)
                    {
                        LogHelper.Log("Detected existing site on IIS 7. Deleting site...", site.Name);
                        serverManager.Sites.Remove(site);
                        needsCommit = true;
                    }
                }
                else
                    LogHelper.Log("Site wasn't detected.");

                List<ApplicationPool> appPoolToRemove = serverManager.ApplicationPools.Where(
                    p => p.Name == APP_POOL_NAME || p.Name == APP_POOL_NAME_EX).ToList();
                if (appPoolToRemove.Count() > 0)
                {
                    foreach (ApplicationPool appPool in appPoolToRemove)
                    {
                        LogHelper.Log("Detected existing application pool on IIS 7. Deleting application pool...", appPool.Name);
                        serverManager.ApplicationPools.Remove(appPool);
                        needsCommit = true;
                    }
                }
                else
                    LogHelper.Log("Application pool wasn't detected.");

                // Committing only when something was removed leaves applicationHost.config
                // untouched when there was nothing to delete.
                if (needsCommit)
                {
                    LogHelper.Log("Committing changes in IIS.");
                    serverManager.CommitChanges();
                }
                else
                    LogHelper.Log("No changes to commit in IIS.");
            }

            else if (m_iisVersion == 6)
            {
                // Delete site if name is APP_NAME (legacy) and APP_NAME_EX
                if (IIS6.IisWebsite.DeleteWebsite(APP_NAME))
                    LogHelper.Log("Deleted existing site on IIS 6", APP_NAME);
                else
                    LogHelper.Log("Site wasn't found", APP_NAME);

                // Each name is tried on its own, so a missing legacy site does not stop the
                // current one from being deleted.
                if (IIS6.IisWebsite.DeleteWebsite(APP_NAME_EX))
                    LogHelper.Log("Deleted existing site on IIS 6", APP_NAME_EX);
                else
                    LogHelper.Log("Site wasn't found", APP_NAME_EX);

                // Delete app pool if name is APP_POOL_NAME (legacy) and APP_POOL_NAME_EX
                if (IIS6.IisAppPool.DeleteAppPool(APP_POOL_NAME))
                    LogHelper.Log("Deleted existing application pool on IIS 6", APP_POOL_NAME);
                else
                    LogHelper.Log("Application pool wasn't found.", APP_POOL_NAME);

                if (IIS6.IisAppPool.DeleteAppPool(APP_POOL_NAME_EX))
                    LogHelper.Log("Deleted existing application pool on IIS 6", APP_POOL_NAME_EX);
                else
                    LogHelper.Log("Application pool wasn't found.", APP_POOL_NAME_EX);

            }
        }

        /// <summary>
        /// Setups the needed logins for the website to connect to the database
        /// </summary>
        private void SetupLoginForWebApp()
        {
            LogHelper.Log("Creating login in SQL Server ({0}) for the web application pool identity {1}",
                          InstallerOptions.Session.ServerName, InstallerOptions.Web.FullCredentialsName);

            // The script comes from an embedded resource. If the name does not match a resource,
            // the stream is null and the StreamReader constructor throws.
            string loginScript = null;
            using (
                Stream stream =
                    Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "SelsaRen.Comply.Installer.Installation.Scripts.SetupSqlSecurityForWebApp.sql"))
            using (StreamReader reader = new StreamReader(stream))
                loginScript = reader.ReadToEnd();

            var csb = new SqlConnectionStringBuilder(InstallerOptions.Session.ConnectionString);
            // Uses the server and credentials from the session but forces the connection to the
            // SelsaRenCrd database, whatever catalog the session named.
            csb.InitialCatalog = "SelsaRenCrd";

            using (var objConn = new SqlConnection(csb.ConnectionString))
            {
                try
                {
                    objConn.Open();
                    using (var objCommand = new SqlCommand())
                    {
                        // The placeholders are replaced as plain text before the script runs. A
                        // login such as DOMAIN\svc is placed in the script exactly as written.
                        var sql = loginScript.Replace("@@LoginName", this.InstallerOptions.Web.FullCredentialsName)
                                             .Replace("@@DefaultDatabase", "SelsaRenCrd");
                        objCommand.Connection = objConn;
                        objCommand.CommandText = sql;
                        objCommand.ExecuteNonQuery();
                        LogHelper.Log("Finished creating login");
                    }
                }
                catch (Exception ex)
                {
                    // Clears the password in the builder before logging. The exception is then
                    // rethrown and reaches Install, which wraps it.
                    csb.Password = string.Empty;
                    LogHelper.Log(ex, "Error creating login:");
                    throw;
                }
            }
        }

        /// <summary>
        /// Updates the authentication methods of the website through the IIS 7 API 
        /// </summary>
        private void UpdateAuthenticationMethodsIIS7()
        {
            LogHelper.Log("Updating authentication methods IIS7...");

            using (ServerManager serverManager = new ServerManager())
            {
                Configuration config = serverManager.GetApplicationHostConfiguration();

                // The location path APP_NAME targets only this site. Anonymous access is turned
                // off and Windows authentication turned on, so users must sign in with Windows
                // credentials.
                ConfigurationSection anonymousAuthSection = config.GetSection(
                    "system.webServer/security/authentication/anonymousAuthentication", APP_NAME);
                anonymousAuthSection["enabled"] = false;

                ConfigurationSection windowsAuthSection = config.GetSection(
                    "system.webServer/security/authentication/windowsAuthentication", APP_NAME);
                windowsAuthSection["enabled"] = true;

                serverManager.CommitChanges();
            }
        }

        /// <summary>
        /// Updates the web.config file and puts the correct Server, Database for the log, and Admin settings
        /// </summary>
        /// <param name="serverName">The name of SQL server hosting the log</param>
        /// <param name="databaseName">The database name hosting the log</param>
        /// <param name="admin">The name of the account that is the Admin for the site</param>
        private void UpdateWebConfig(string path, string serverName = null, string databaseName = null, string admin = null)
        {
            try
            {
                using (Tools.WebConfigUpdater webConfig = new Tools.WebConfigUpdater(path))
                {
                    // A null argument leaves that key unchanged, so callers can update any subset
                    // of Server, Database and Admin.
                    if (serverName != null)
                        webConfig.UpdateKey("Server", serverName);
                    if (databaseName != null)
                        webConfig.UpdateKey("Database", databaseName);
                    if (admin != null)
                        webConfig.UpdateKey("Admin", admin);

                    // Save is called inside the using block so the changes are written before the
                    // updater is disposed.
                    webConfig.Save();
                    LogHelper.Log("Updated Web.Config Server value to: {0}, database name: {1}, admin: {2}", serverName, databaseName, admin);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log(e, "Failed to update web.config.");
                throw;
            }
        }


        /// <summary>
        /// Determines if there are any open ports between 41400 and 41500 and returns it's number
        /// </summary>
        private int GetFreePort()
        {
            // One socket is reused for every attempt. The loop stops at the first port that binds,
            // and BindSocketTest sets freePortNumber to 0 on each failure.
            Socket testSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            int freePortNumber = 0;

            for (int testPortNumber = START_PORT; testPortNumber < END_PORT; testPortNumber++)
            {
                if (BindSocketTest(testSocket, testPortNumber, out freePortNumber))
                    break;
            }

            if (freePortNumber == 0)
                return 0;

            try
            {
                // Closing the socket releases the port, so IIS can bind the same port when the
                // site is created.
                testSocket.Close();
                testSocket = null;
                GC.Collect();
                return freePortNumber;
            }
            catch (Exception e)
            {
                LogHelper.Log(e);
                return 0;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        private bool BindSocketTest(Socket testSocket, int testPortNumber, out int portNumber)
        {
            // A failed bind returns false with portNumber set to 0. Only a SocketException is
            // treated as an occupied port; any other exception reaches the caller.
            portNumber = 0;
            try
            {
                testSocket.Bind(new IPEndPoint(IPAddress.Any, testPortNumber));
                portNumber = testPortNumber;
                return true;
            }
            catch (SocketException)
            {
                //Port Binding failed
            }
            return false;
        }

        internal void Upgrade(InstallerOptions options)
        {
            InstallerOptions = options;

            // Older installs get a full reinstall on a new port. Newer installs keep their
            // existing site and only have its physical path moved.
            if (Shared.InstallationInfo.IsPre2015Installed())
            {
                Install(options); //For up to 1.3.21 install options are almost similar - would be the same if Delete existing would be true
                // The copy from the previous version overwrites the web.config that Install just
                // updated, so the old settings win.
                PreserveWebConfig(options);
                ComplyDbManager dbManager = new ComplyDbManager(InstallerOptions.Session.ConnectionString);
                SelsaRen.Comply.Shared.Types.Entities.SystemSettingsEntity systemSettingsEntity = dbManager.SystemSettings.FirstOrDefault();

                if (systemSettingsEntity != null)
                {
                    SelsaRen.Comply.Shared.Settings.SystemSettings systemSettings = systemSettingsEntity.UnpackSystemSettings();
                    WriteUrlShortcut(systemSettings.WebConsoleUrl, WebConsoleShortcutPath);
                }

            }
            else
            {
                LogHelper.Log("Upgrading web reports from 2014.02+");
                // Only the APP_NAME site is repointed. A site named APP_NAME_EX is not touched on
                // this path.
                UpdateSitePath(APP_NAME, ComplyFileSystem.GetWebConsolePath());
                PreserveWebConfig(options);
                ComplyDbManager dbManager = new ComplyDbManager(InstallerOptions.Session.ConnectionString);
                SelsaRen.Comply.Shared.Types.Entities.SystemSettingsEntity systemSettingsEntity = dbManager.SystemSettings.FirstOrDefault();

                if (systemSettingsEntity != null)
                {
                    SelsaRen.Comply.Shared.Settings.SystemSettings systemSettings = systemSettingsEntity.UnpackSystemSettings();
                    WriteUrlShortcut(systemSettings.WebConsoleUrl, WebConsoleShortcutPath);
                }
            }
        }

        /// <summary>
        /// The parameter hides the static property of the same name. The file goes to whatever path
        /// is passed in.
        /// </summary>
        private void WriteUrlShortcut(string url, string WebConsoleShortcutPath)
        {
            using (StreamWriter writer = new StreamWriter(WebConsoleShortcutPath))
            {
                writer.WriteLine("[InternetShortcut]");
                writer.WriteLine(string.Format("URL={0}", url));
                writer.Flush();
            }
        }

        private void PreserveWebConfig(InstallerOptions options)
        {
            LogHelper.Log("Preserving web.config.");
            // The source is the previous install's bin path plus WebConsole\web.config. File.Copy
            // with overwrite set to true replaces the new file, and throws if the source is
            // missing.
            var source = Path.Combine(options.PreviousVersionBinPath, Path.Combine("WebConsole", "web.config"));
            var destination = Path.Combine(ComplyFileSystem.GetWebConsolePath(), "web.config");
            LogHelper.Log("Copying web.config from \"{0}\" to \"{1}\"", source, destination);
            File.Copy(source, destination, true);
        }

        private void UpdateWebConsoleUrlInSystemSettings()
        {
            LogHelper.Log("Updating Web Reports URL in SystemSettings");

            try
            {
                ComplyDbManager dbManager = new ComplyDbManager(InstallerOptions.Session.ConnectionString);
                SelsaRen.Comply.Shared.Types.Entities.SystemSettingsEntity systemSettingsEntity = dbManager.SystemSettings.FirstOrDefault();

                if (systemSettingsEntity != null)
                {
                    SelsaRen.Comply.Shared.Settings.SystemSettings systemSettings = systemSettingsEntity.UnpackSystemSettings();
                    systemSettings.WebConsoleUrl = File.ReadAllLines(WebConsoleShortcutPath).LastOrDefault().Replace("URL=http://localhost", "http://" + Environment.MachineName);
                    systemSettingsEntity.PackSystemSettings(systemSettings);
                }
                else
                    LogHelper.Error("System settings record wasn't found");

                // Called even when no settings record exists; in that case there is nothing
                // changed to save.
                dbManager.Save();
            }
            catch (Exception e)
            {
                // Failures are only logged, so Install goes on to create the SQL login.
                LogHelper.Log(e, "Error updating Web Reports URL in SystemSettings.");
            }
        }


        /// <summary>
        /// Update the path of existing website on IIS.
        /// </summary>
        /// <param name="siteName">The name of the website on IIS to update</param>
        /// <param name="newPath">New location of files to host</param>
        public static void UpdateSitePath(string siteName, string newPath)
        {
            LogHelper.Log("Updating web site path for site {0} to '{1}'", siteName, newPath);

            if (m_iisVersion >= 7)
            {
                LogHelper.Log("IIS 7+ detected.");
                bool needsCommit = false;

                ServerManager serverManager = new ServerManager();
                // SingleOrDefault gives null when no site has this name, and that case is only
                // logged.
                Site e = serverManager.Sites.Where(s => s.Name == siteName).SingleOrDefault();

                if (e != null)
                {
                    LogHelper.Log("Detected existing site on IIS 7. Updating physical path to: \"{0}\"", newPath);
                    // Only the root virtual directory of the root application is repointed.
                    // Bindings and the app pool are unchanged.
                    e.Applications["/"].VirtualDirectories["/"].PhysicalPath = newPath;
                    needsCommit = true;
                }
                else
                    LogHelper.Log("Site wasn't detected.");

                if (needsCommit)
                {
                    LogHelper.Log("Committing changes in IIS.");
                    serverManager.CommitChanges();
                }
                else
                    LogHelper.Log("No changes to commit in IIS.");
            }

            else if (m_iisVersion == 6)
            {
                LogHelper.Log("IIS 6 detected.");
                // The IIS 6 helper reports a site it cannot find by returning false rather than
                // throwing.
                if (IIS6.IisWebsite.UpdatePhysicalPath(siteName, newPath))
                    LogHelper.Log("Updated physical path of existing site on IIS 6 to \"{0}\"", newPath);
                else
                    LogHelper.Log("Site wasn't found.");
            }
            else
                LogHelper.Error("No supported IIS version detected.");
        }
    }
}
