namespace SelsaRen.Common.Settings
{
	using System;
	using System.IO;
	using SelsaRen.Common.Misc;
	using SelsaRen.Common.Db;

	/// <summary>
	/// Provides information about registered and connected servers.
	/// </summary>
	public static class SharedSettings
	{
		#region Application Settings Information

		/// <summary>
		/// Gets a path to the common directory.
		/// </summary>
		/// <value>A path to the directory.</value>
		internal static string DirectoryPath
		{
			// Built on every read. Path.Combine only joins strings and does not create the
			// directory.
			get
			{
				// Gets Local Application Data special folder for the current user
				string dirPath = Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData );

				// Appends company's name
				dirPath = Path.Combine( dirPath, SelsaRen.Rebranding.CompanyInfo.COMPANY_NAME );

				// Appends the name of the shared directory
				dirPath = Path.Combine( dirPath, "Common" );

				return dirPath;
			}
		}

		/// <summary>
		/// Gets a path to the file of connected Database Engine servers.
		/// </summary>
		/// <value>A path to the file.</value>
		internal static string DisplayedServersFile
		{
			get
			{
				return Path.Combine( SharedSettings.DirectoryPath, "DisplayedServers.xml" );
			}
		}

		/// <summary>
		/// Gets a path to the file of the located Database Engine servers.
		/// </summary>
		/// <value>A path to the file.</value>
		internal static string LocatedServersFile
		{
			get
			{
				return Path.Combine( SharedSettings.DirectoryPath, "LocatedServers.xml" );
			}
		}

		internal static string UpdaterSettingsDirectory
		{
			get
			{
				return Path.Combine( SharedSettings.DirectoryPath, "Updater" );
			}
		}

		public static string ExceptionReporterDirectory
		{
			get
			{
				return Path.Combine( SharedSettings.DirectoryPath, "ExceptionReporter" );
			}
		}

		internal static string UpdaterSettingsFile
		{
			get
			{
				return Path.Combine( SharedSettings.UpdaterSettingsDirectory, "options.xml" );
			}
		}

		/// <summary>
		/// Gets an application name that varries according to product and its version.
		/// </summary>
		internal static string ApplicationName
		{
			get
			{
				// Only major version 2008 appends the number, and one named product is excluded.
				// For example, a name "Tools" at major 2008 gives "Tools 2008", while at major
				// 2009 it gives just "Tools".
				string name = ProductInfo.Instance.ProductName;
				int version = ProductInfo.Instance.Version.Major;

				string result;
				if( ( version == 2008 ) && ( "SelsaRen Enforce" != name ) )
				{
					result = string.Format( "{0} {1}", name, version );
				}
				else
				{
					result = name;
				}

				return result;
			}
		}

		#endregion

		#region Displayed Servers

		/// <summary>
		/// Restores a list of servers newly connected for current user.
		/// Not saved connections will be excluded.
		/// </summary>
		/// <param name="ignoreErrors">Indicates whether any errors should be silently ignored. If
		/// you set ignoreErrors to false and any exception is thrown,
		/// the restoring process will be stopped and the exception will propagated to a caller.
		/// This means that the resulting collection could not contain ALL the connections,
		/// but it surely will contain abolutely correct connections.</param>
		/// <returns>A collection of registered servers.</returns>
		public static ServerInfoCollection LoadDisplayedServers( bool ignoreErrors )
		{
			ServerInfoCollection servers = new ServerInfoCollection();

			// Once the file exists it is the only source. The registry list is used only until the
			// first save.
			if( File.Exists( DisplayedServersFile ) )
			{
				try
				{
					servers.LoadFromFile( DisplayedServersFile );
				}
				catch( Exception )
				{
					// With ignoreErrors true the failure is swallowed, and the collection is
					// returned as it stands.
					if( !ignoreErrors )
					{
						throw;
					}
				}
			}
			else // the displayed servers file does not exist yet
			{
				// Get list of saved servers from registry
				string[] servers_names = ARegistry.Common.GetServers();
				IPersistentConnection pc;
				ServerInfo si;

				// Iterate
				foreach( string name in servers_names )
				{
					// Joint with saved option, get info
					pc = RecentSqlConnections.Instance[name];

					// A connection that ServerInfo rejects with ArgumentException is skipped, and
					// a server already in the list is not added twice.
					try
					{
						si = new ServerInfo( pc );

						// Add to list
						if( !servers.Contains( si ) )
						{
							servers.Add( si );
						}
					}
					catch( ArgumentException )
					{

					}
				}
			}

			return servers;
		}

		/// <summary>
		/// Stores a collection of servers.
		/// </summary>
		/// <param name="servers">A collection of servers to store.</param>
		public static void SaveDisplayedServers( ServerInfoCollection servers )
		{
			// Null is rejected before any file is touched.
			if( servers == null )
			{
				throw new ArgumentNullException();
			}
			servers.SaveToFile( SharedSettings.DisplayedServersFile );
		}

		#endregion

		#region Located Servers

		/// <summary>
		/// Restores a list of located servers for current user.
		/// </summary>
		/// <returns>A collection of located servers.</returns>
		public static string[] GetLocatedServers()
		{
			// Same rule as the displayed servers: the file takes precedence over the registry once
			// it exists.
			if( File.Exists( LocatedServersFile ) )
			{
				return DumpUtility.Restore( LocatedServersFile );
			}

			return ARegistry.Common.GetLocatedServers();
		}

		/// <summary>
		/// Stores a list of located servers in a user-specific file in the Application Data directory
		/// for the current user.
		/// </summary>
		/// <param name="servers">A collection of servers to store.</param>
		public static void SaveLocatedServers( string[] servers )
		{
			DumpUtility.Store( LocatedServersFile, servers );
		}

		#endregion
	}
}
