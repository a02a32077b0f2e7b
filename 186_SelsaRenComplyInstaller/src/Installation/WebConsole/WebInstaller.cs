/*
 * Installs, removes and upgrades a reporting web site on the local IIS, picking the
 * Microsoft.Web.Administration API for IIS 7 and later or the IIS 6 helper classes from the major
 * version read from the registry. Install runs in a fixed order: drop any old site and pool,
 * create new ones on a free port, write the shortcut file, update web.config, grant logon rights,
 * create the SQL login, then store the site URL in the system settings record. The shortcut file
 * is shared state: SavePortConfiguration writes it and UpdateWebConsoleUrlInSystemSettings reads
 * its last line back, so the shortcut must be written before the URL update runs. Upgrade repoints
 * the existing site, copies the old web.config and takes the port and server name from the stored
 * external info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Installation.Tools;
using Microsoft.Win32;
using SelsaRen.Comply.Installer.Installation.WebConsole.IIS6;
using Microsoft.Web.Administration;
using SelsaRen.Comply.Shared;
using System.DirectoryServices.AccountManagement;
using System.IO;
using SelsaRen.Comply.Installer.Installation.WebConsole.Tools;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Reflection;
using System.Security.Principal;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Crd.Api;
using System.Net.Sockets;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Comply.Installer.Installation.Upgrade;

namespace SelsaRen.Comply.Installer.Installation.WebConsole
{
	internal class WebInstaller
	{
		#region Private constants
		/// <summary>
		/// The site name.
		/// </summary>
		private const string APP_NAME = "SelsaRenComplyWebConsole";

		/// <summary>
		/// The application pool name.
		/// </summary>
		private const string APP_POOL_NAME = "SelsaRenComplyWebConsoleAppPool";

		#endregion

		#region Public constants
		/// <summary>
		/// Name of the Internet shortcut file kept in the web console folder; it holds the port the
		/// site was bound to.
		/// </summary>
		public const string WEB_CONSOLE_SHORTCUT_FILENAME = "SelsaRen Comply Reports.url";

		#endregion

		#region Private static fields
		/// <summary>
		/// The version of IIS.
		/// </summary>
		private static int m_iisVersion = GetIISVersion();
		#endregion

		#region Public properties

		/// <summary>
		/// Set by Install and Upgrade before any helper runs; the instance made by
		/// UninstallWebConsole leaves it null, and the uninstall path does not read it.
		/// </summary>
		public InstallerOptions InstallerOptions { get; private set; }

		/// <summary>
		/// Gets the Web Console shortcut path.
		/// </summary>
		/// <value>The shortcut path.</value>
		public static string WebConsoleShortcutPath
		{
			get
			{
				// Joins the web console folder and the shortcut file name with a backslash.
				return MiscFormatting.FormatAuto("{0}\\{1}", ComplyFileSystem.GetWebConsolePath(), WEB_CONSOLE_SHORTCUT_FILENAME);
			}
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Installs the specified install options.
		/// </summary>
		/// <param name="options">The install options.</param>
		internal void Install(InstallerOptions options)
		{
			// Stored first because every helper below reads the credentials and session settings
			// from this property.
			InstallerOptions = options;

			//Detect System Specification
			if (m_iisVersion < 6)
			{
				// A missing InetStp key or value reads as version 0, so machines without IIS stop
				// here without touching anything.
				LogHelper.Log("IIS not detected. Failed to install.");
				return;
			}

			//First uninstall
			RemoveSiteAndAppPool();

			//Create site and apppool
			CreateSiteAndAppPool();

			//Update web.config
			UpdateWebConfig();

			//Configure LSA policy
			ConfigureSecurityPolicy();

			//Setup SQL login
			SetupLoginForWebApp();
			
			//Update CRD
			UpdateWebConsoleUrlInSystemSettings();
		}

		/// <summary>
		/// Static entry point; it needs no options because Uninstall uses only the IIS version and
		/// the fixed site and pool names.
		/// </summary>
		public static void UninstallWebConsole()
		{
			WebInstaller w = new WebInstaller();
			w.Uninstall();
		}

		/// <summary>
		/// Uninstalls Web Console.
		/// </summary>
		internal void Uninstall()
		{
			LogHelper.Log("Uninstalling Web Reports");
			// The cached version is read again from the registry before deciding which removal
			// path to take.
			m_iisVersion = GetIISVersion();
			if (m_iisVersion < 6)
			{
				LogHelper.Log("IIS not detected. Failed to uninstall.");
				return;
			}

			//Remove previously installed site and app pool
			RemoveSiteAndAppPool();
		}


		#endregion

		#region Private methods

		/// <summary>
		/// Returns IIS version
		/// </summary>
		/// <returns></returns>
		private static int GetIISVersion()
		{
			// GetValue returns the default 0 when the value is absent and null when the key is
			// absent; Convert.ToInt32 turns null into 0, so both cases give 0.
			int version = Convert.ToInt32(Registry.GetValue(string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\InetStp"), "MajorVersion", 0));
			LogHelper.Log("Detected IIS version ", version);
			return version;
		}

		/// <summary>
		/// Configures LSA policy in IIS6.
		/// </summary>
		private void ConfigureSecurityPolicy()
		{
			// Logon rights are granted only on IIS 6; every other version returns here.
			if (m_iisVersion != 6)
				return;

			LogHelper.Log("Updating LSA policy so account {0} can run the web application (IIS6)...", InstallerOptions.Web.FullCredentialsName);

			// The pool account gets both the service and the batch logon right.
			WinUtility.SetRight(InstallerOptions.Web.FullCredentialsName, PrivilegeType.SeServiceLogonRight);
			WinUtility.SetRight(InstallerOptions.Web.FullCredentialsName, PrivilegeType.SeBatchLogonRight);
		}

		/// <summary>
		/// Saves the port configuration for Web Console to the shortcut file
		/// </summary>
		/// <param name="port">Port to be saved</param>
		public static void SavePortConfiguration(int port)
		{
			//Save port

			using (StreamWriter sw = new StreamWriter(WebConsoleShortcutPath))
			{
				sw.WriteLine("[InternetShortcut]");
				sw.WriteLine(String.Format(@"URL=http://localhost:{0}", port));
				sw.Flush();
			}
		}	

		/// <summary>
		/// Create a specified Web Console instance.
		/// </summary>
		private void CreateSiteAndAppPool()
		{
			//----------------------------------------------------------
			//1. Get free port
			//----------------------------------------------------------
			int port = GetFreePort();
			// 0 is the sentinel GetFreePort returns when no port in its range could be bound.
			if (port == 0)
			{
				LogHelper.Error("Cannot find free port");
				throw new Exception("Cannot find free port.");
			}
			//----------------------------------------------------------
			//2. Check IIS version
			//----------------------------------------------------------
			if (m_iisVersion >= 7)
			{
				// Changes made through ServerManager take effect only once CommitChanges is
				// called.
				ServerManager mgr = new ServerManager();

				// Create application pool with settings
				ApplicationPool pool = mgr.ApplicationPools.Add(APP_POOL_NAME);
				// The pool runs under the account given in the web options rather than a built-in
				// identity.
				pool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
				pool.ProcessModel.UserName = InstallerOptions.Web.FullCredentialsName;
				pool.ProcessModel.Password = InstallerOptions.Web.Password;
				// Idle timeout of 29 hours; a zero periodic restart time turns off time-based
				// recycling.
				pool.ProcessModel.IdleTimeout = new TimeSpan(29, 0, 0);
				pool.Recycling.PeriodicRestart.Time = new TimeSpan(0);
				pool.ManagedRuntimeVersion = "v2.0";

				// Create web site placed in the app pool
				Site site = mgr.Sites.Add(APP_NAME, ComplyFileSystem.GetWebConsolePath(), port);
				// Sites.Add creates the root application at index 0, which is moved into the new
				// pool; the commit must come before UpdateAuthenticationMethodsIIS7, which opens
				// its own ServerManager and finds the site by name.
				site.Applications[0].ApplicationPoolName = APP_POOL_NAME;

				// Save changes
				mgr.CommitChanges();

				//Update ant/auth methods
				UpdateAuthenticationMethodsIIS7();

				//Save port settings
				SavePortConfiguration(port);
			}
			else if (m_iisVersion == 6)
			{
				// IIS 6 is handled by helper classes that create the pool and site with the same
				// names, account and runtime.
				IisAppPool.CreateAppPool(APP_POOL_NAME, InstallerOptions.Web.FullCredentialsName, InstallerOptions.Web.Password, "v2.0");
				IisWebsite.CreateWebsite(APP_NAME, port, ComplyFileSystem.GetWebConsolePath(), APP_POOL_NAME, isForWebConsole: true);

				SavePortConfiguration(port);
			}
			else
			{
				// Reached only for versions below 6, which Install has already turned away.
				LogHelper.Error("Error: Unsupported IIS version");
				throw new Exception("Unsupported IIS version.");
			}
		}

		/// <summary>
		/// Remove site and app pool if exist
		/// </summary>
		private void RemoveSiteAndAppPool()
		{
			LogHelper.Log("Proceeding to remove existing site and app pool (if they exist)");

			// Both branches tolerate a missing site or pool, so this can run on a clean machine
			// before creation.
			if (m_iisVersion >= 7)
			{
				//1. Check site
				bool neededCommit = false;

				ServerManager mgr = new ServerManager();

				Site existing = (from s in mgr.Sites
								where s.Name == APP_NAME
								select s).SingleOrDefault();

				if (existing != null)
				{
					LogHelper.Log("Detected existing site on IIS 7. Deleting site...");
					mgr.Sites.Remove(existing);
					neededCommit = true;
				}
				else
				{
					LogHelper.Log("Site wasn't detected.");
				}

				ApplicationPool existingPool = (from p in mgr.ApplicationPools
											where p.Name == APP_POOL_NAME
											select p).SingleOrDefault();
				if (existingPool != null)
				{
					LogHelper.Log("Detected existing application pool on IIS 7. Deleting application pool...");
					mgr.ApplicationPools.Remove(existingPool);
					neededCommit = true;
				}
				else
				{
					LogHelper.Log("Application pool wasn't detected.");
				}

				// Committing only when something was removed avoids rewriting the IIS
				// configuration for nothing.
				if (neededCommit)
				{
					LogHelper.Log("Committing changes in IIS.");
					mgr.CommitChanges();
				}
				else
				{
					LogHelper.Log("No changes to commit in IIS.");
				}
			}
			else if (m_iisVersion == 6)
			{
				// DeleteWebsite and DeleteAppPool report through their return value whether
				// anything was found and deleted.
				if (IisWebsite.DeleteWebsite(APP_NAME))
					LogHelper.Log("Deleted existing site on IIS 6");
				else
					LogHelper.Log("Site wasn't found.");

				if (IisAppPool.DeleteAppPool(APP_POOL_NAME))
					LogHelper.Log("Deleted existing application pool on IIS 6");
				else
					LogHelper.Log("Application pool wasn't found.");
			}
		}

		/// <summary>
		/// Setups the DB side of things so the web application has access to SQL
		/// </summary>
		private void SetupLoginForWebApp()
		{
			LogHelper.Log("Creating login in SQL Server ({0}) for the web application pool identity {1}", InstallerOptions.Session.ServerName, InstallerOptions.Web.FullCredentialsName);

			string loginName = InstallerOptions.Web.FullCredentialsName;
			// The name is spliced textually into the SQL script below, so brackets, quotes and
			// semicolons are rejected; a null name skips this check.
			if (loginName != null && loginName.IndexOfAny(new[] { '[', ']', '\'', '"', ';' }) >= 0)
			{
				LogHelper.Error("Invalid characters in the web application pool identity {0}", loginName);
				throw new ArgumentException("The web application pool identity contains invalid characters.");
			}

			string query = null;
			Stream resource = null;
			try
			{
				// The script is an embedded resource; if the name does not match, the stream is
				// null and the StreamReader constructor throws.
				resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Comply.Installer.Installation.Scripts.SetupSqlSecurityForWebApp.sql");

				using (StreamReader reader = new StreamReader(resource))
				{
					query = reader.ReadToEnd();
				}
			}
			finally
			{
				if (resource != null) resource.Dispose();
			}

			SqlConnectionStringBuilder connectionStringBuilder;
			connectionStringBuilder = new SqlConnectionStringBuilder(InstallerOptions.Session.ConnectionString);
			// The database is fixed to SelsaRenCrd whatever catalog the session connection string
			// names.
			connectionStringBuilder.InitialCatalog = "SelsaRenCrd";

			using (SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString))
			{
				try
				{
					connection.Open();
					using (SqlCommand command = new SqlCommand())
					{
						// The placeholders are replaced by plain text substitution, and the whole
						// script is sent as one batch, so it cannot contain GO separators.
						string dynamicQuery = query.Replace("@@LoginName", InstallerOptions.Web.FullCredentialsName)
												   .Replace("@@DefaultDatabase", "SelsaRenCrd");

						command.Connection = connection;
						command.CommandText = dynamicQuery;
						command.ExecuteNonQuery();
						LogHelper.Log("Finished creating login");
					}
				}
				catch (Exception e)
				{
					connectionStringBuilder.Password = "";
					LogHelper.Log(e, "Error creating login:");
					// Rethrown so Install stops before updating the system settings.
					throw;
				}
			}
		}

		/// <summary>
		/// Updates the authentication methods.
		/// </summary>
		private void UpdateAuthenticationMethodsIIS7()
		{
			LogHelper.Log("Updating authentication methods IIS7...");

			using (ServerManager serverManager = new ServerManager())
			{
				Microsoft.Web.Administration.Configuration config = serverManager.GetApplicationHostConfiguration();

				// Passing the site name as location path scopes both settings to this site only:
				// anonymous access off, Windows authentication on.
				ConfigurationSection anonymousAuthenticationSection = config.GetSection("system.webServer/security/authentication/anonymousAuthentication", APP_NAME);
				anonymousAuthenticationSection["enabled"] = false;

				ConfigurationSection windowsAuthenticationSection = config.GetSection("system.webServer/security/authentication/windowsAuthentication", APP_NAME);
				windowsAuthenticationSection["enabled"] = true;

				serverManager.CommitChanges();
			}
		}

		/// <summary>
		/// Updates the web.config Server and Admin keys according with the server name entered by user
		/// </summary>
		private void UpdateWebConfig()
		{
			try
			{
				// Save must be called before the updater is disposed for the changes to reach the
				// file.
				using (WebConfigUpdater configurator = new WebConfigUpdater(Path.Combine(ComplyFileSystem.GetWebConsolePath(), "web.config")))
				{
					configurator.UpdateKey("Server", InstallerOptions.Session.ServerName);
					// The Admin key gets the Windows account running the installer.
					configurator.UpdateKey("Admin", WindowsIdentity.GetCurrent().Name);
					configurator.Save();
					LogHelper.Log("Updated Web.Config Server value to:", InstallerOptions.Session.ServerName);
				}
			}
			catch (Exception e)
			{
				LogHelper.Log(e, "Failed to update web.config.");
				throw;
			}
		}
		
		/// <summary>
		/// Returns free port.
		/// </summary>
		/// <returns></returns>
		private int GetFreePort()
		{
			// Candidate ports are 41300 through 41399, since the loop stops before END_PORT.
			const int	START_PORT = 41300,
						END_PORT = 41400;

			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			int freePort = 0;

			for (int i = START_PORT; i < END_PORT; i++)
			{
				// The first successful bind ends the loop with freePort set to that port; failed
				// binds leave it at 0.
				if (BindSocketTest(socket, i, out freePort))
					break;
			}

			if(freePort == 0)
				return 0;

			try
			{
				// Closing the socket releases the port so IIS can bind it; a failure while closing
				// is logged and reported as no port.
				socket.Close();
				socket = null;
				GC.Collect();
			}
			catch (Exception e)
			{
				LogHelper.Log(e, null);
				return 0;
			}

			return freePort;
		}

		/// <summary>
		/// Binds socket test.
		/// </summary>
		/// <param name="testSocket">The test socket.</param>
		/// <param name="testPortNumber">The test port number.</param>
		/// <param name="portNumber">The port number.</param>
		/// <returns></returns>
		[DebuggerHidden]
		private bool BindSocketTest(Socket testSocket, int testPortNumber, out int portNumber)
		{
			// Set to 0 first so every failed attempt reports no port.
			portNumber = 0;
			try
			{
				// Binding to IPAddress.Any detects the port being held on any local interface.
				testSocket.Bind(new IPEndPoint(IPAddress.Any, testPortNumber));
				portNumber = testPortNumber;
				return true;
			}
			catch (SocketException)
			{ }
			return false;
		}	
		#endregion

		#region Upgrade
		internal void Upgrade(InstallerOptions options)
		{
			// The site is repointed and the old web.config copied before the external info is
			// read; Upgrade creates no site or pool.
			InstallerOptions = options;										
			//1. Update path if needed
			UpdateSitePath();
			//2. Preserve web.config
			PreserveWebConfig();

			//3. Update ExternalInfo
			if (ExternalInfo.Exists())
			{
		                LogHelper.Log("External info detected. Loading...");
				ExternalInfo info = ExternalInfo.Load();
				// Clears only the web console bit from the install type flags and keeps the
				// others.
				info.InstallType &= ~Enums.InstallType.InstallWebConsole;
				LogHelper.Log("Updated external info: removed Web Reports from install type."); 
				
				// Rewrites the shortcut with the stored port so the URL update below has a file to
				// read.
				SavePortConfiguration(info.Port);
				LogHelper.Log("Created a shortcut to Web Reports in WebConsole folder in ProgramData");
				
				if (options.IsUpgrade)
				{
					// Only for a real upgrade is the server name taken from the external info;
					// otherwise the session value stays.
					InstallerOptions.Session.ServerName = info.CentralComplyServerName;
					LogHelper.Log("CRD server name from ExternalInfo: {0}", InstallerOptions.Session.ServerName);
				}

				// Update web reports URL in configuration
				UpdateWebConsoleUrlInSystemSettings();

				//Save updated
				ExternalInfo.Save(info);

				LogHelper.Log("Saved external info.");
			}
			else
			{
				LogHelper.Error("Error reading external info.");
			}
		}

		/// <summary>
		/// Preserves web.config from previous version.
		/// </summary>
		private void PreserveWebConfig()
		{
			LogHelper.Log("Preserving web.config.");
			
			// The old install folder is looked up by its uninstall key name, and the old
			// web.config overwrites the newly installed one.
			string installPath = UpgradeToV2.GetInstalledAppPath("SelsaRen Comply 2013_is1");
			string oldWebConfigFullName = Path.Combine(installPath, @"ComplyWebConsole\web.config");
			string newWebConfigFullName = Path.Combine(ComplyFileSystem.GetWebConsolePath(), "web.config");
			
			LogHelper.Log("Copying web.config from \"{0}\" to \"{1}\"", oldWebConfigFullName, newWebConfigFullName);
			// Any failure here, such as a missing old file, propagates out of Upgrade.
			File.Copy(oldWebConfigFullName, newWebConfigFullName, true);
		}


		/// <summary>
		/// Updates the web console URL.
		/// </summary>
		private void UpdateWebConsoleUrlInSystemSettings()
		{
			LogHelper.Log("Updating Web Reports URL in SystemSettings");
			try
			{
				// Update central CRD
				ComplyDbManager crdManager = new ComplyDbManager(InstallerOptions.Session.ConnectionString, null);

				// Only the first system settings row is updated.
				SystemSettingsEntity systemSettingsEntity = crdManager.SystemSettings.FirstOrDefault();
				if (systemSettingsEntity != null)
				{
					SystemSettings systemSettings = systemSettingsEntity.UnpackSystemSettings();
					systemSettings.WebConsoleUrl = File.ReadAllLines(WebConsoleShortcutPath).LastOrDefault().Replace(@"URL=http://localhost", @"http://" + Environment.MachineName);
					systemSettingsEntity.PackSystemSettings(systemSettings);
				}
				else
				{
					LogHelper.Error("System settings record wasn't found");
				}

				// Save runs even when no settings row was found.
				crdManager.Save();
			}
			catch (Exception e)
			{
				// Errors are only logged, so a failed URL update does not stop install or upgrade.
				LogHelper.Log(e, "Error updating Web Reports URL in SystemSettings.");
			}
		}

		/// <summary>
		/// Updates the site path to point to the Web Console.
		/// </summary>
		public static void UpdateSitePath()
		{
			// Static, so it relies on the version cached when the class was first used.
			LogHelper.Log("Updating web site path.");
			//Check IIS
			if (m_iisVersion >= 7)
			{
				LogHelper.Log("IIS 7+ detected.");

				//1. Check web site
				bool needsCommit = false;

				ServerManager mgr = new ServerManager();
				Site existing = (from s in mgr.Sites
								 where s.Name == APP_NAME
								 select s).SingleOrDefault();

				if (existing != null)
				{
					LogHelper.Log("Detected existing site on IIS 7. Updating physical path to: \"{0}\"", ComplyFileSystem.GetWebConsolePath());
					// The root application and its root virtual directory hold the site's physical
					// path.
					var app = existing.Applications["/"];
					var dir = app.VirtualDirectories["/"];
					dir.PhysicalPath = ComplyFileSystem.GetWebConsolePath();
					needsCommit = true;
				}
				else
				{
					LogHelper.Log("Site wasn't detected.");
				}

				//3. Commit changes if any made
				if (needsCommit)
				{
					LogHelper.Log("Committing changes in IIS.");
					mgr.CommitChanges();
				}
				else
				{
					LogHelper.Log("No changes to commit in IIS.");
				}
			}
			//IIS 6
			else if (m_iisVersion == 6)
			{
				LogHelper.Log("IIS 6 detected.");
				// UpdatePhysicalPath returns false when no site with that name exists.
				if (IisWebsite.UpdatePhysicalPath(APP_NAME, ComplyFileSystem.GetWebConsolePath()))
				{
					LogHelper.Log("Updated physical path of existing site on IIS 6 to \"{0}\"", ComplyFileSystem.GetWebConsolePath());
				}
				else
				{
					LogHelper.Log("Site wasn't found.");
				}
			}
			else
			{
				LogHelper.Error("No supported IIS version detected.");
			}
		}
		#endregion
	}
}
