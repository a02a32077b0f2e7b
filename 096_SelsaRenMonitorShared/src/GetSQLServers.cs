using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Linq;
using System.Net.Sockets;
using Microsoft.Win32;

namespace SelsaRen.Monitor.Shared
{
	public static class GetSQLServers
	{
		public static string[] GetSqlServersCommon()
		{
			// this method collects data from registry and it works quick 
			return GetLocalSQLServers( false ); 
		}

		/// <summary>
		/// This function follows new SQL Server naming standard. If instance is default then
		/// instance name must be MSSQLSERVER and in this case function will return only
		/// server name.
		/// </summary>
		/// <param name="serverName"></param>
		/// <param name="instanceName"></param>
		/// <returns></returns>
		private static string BuildSQLServerName(string serverName, string instanceName)
		{
			if (string.IsNullOrEmpty(serverName))
				return string.Empty;

			if (string.IsNullOrEmpty(instanceName))
				return serverName;

			// Check list of default instance names
			var defaultInstanceNames = new string[]
			{
				"MSSQLSERVER"
				// Do not count SQL instance as default
			};

			foreach (var defaultInstanceName in defaultInstanceNames)
			{
				if (string.Compare(instanceName.Trim(), defaultInstanceName, true) == 0)
					return serverName;
			}

			return $"{serverName}\\{instanceName}";
		}

        /// <summary>
        /// Function finds on the local machine SQL Servers
        /// </summary>
        /// <param name="allInstances">If true refresh instances server list</param>
        /// <returns>List of the SQL servers</returns>
		public static string[] GetLocalSQLServers(bool allInstances = false)
		{
			string[] locals = null;

            // this function follows the new sql server naming standard
            List<string> instances = new List<string>();

			try
			{
	            #region registry read

				var reg64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
				var reg32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

				var sqlRegistry64 = reg64.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
				var sqlRegistry32 = reg32.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");

				// get SQL Server instance names from 64-bit registry
				instances.AddRange((string[])sqlRegistry64.GetValue(@"InstalledInstances"));
				// get SQL Server instance names from 32-bit registry
				instances.AddRange((string[])sqlRegistry32.GetValue(@"InstalledInstances"));

    	        #endregion
			}
			catch (SystemException)
			{
				locals = null;
			}	

	        var computerName = Environment.MachineName;
	        // build Server names based on instances found
	        for (int i = 0; i < instances.Count; i++)
            {
                instances[i] = BuildSQLServerName(computerName, instances[i]);
            }

            if ( !allInstances ) {
				// Add Load network instances
				instances.Add( "Load network instances..." );
			} else {
				instances.Add( "Refresh server list..." );
			}

			locals = instances.ToArray();
		    if (locals == null)
		        locals = new string[] {};
		    
			return locals;
		}

		/// <summary>
		/// Function finds SQL servers on the local network
		/// </summary>
		/// <returns>List of found servers</returns>
		public static string[] GetAllSQLServers()
		{
			//Get local SQL instances
			var servers = GetLocalSQLServers(true).ToList();

			//Get network SQL instances
			DataTable locals = SqlDataSourceEnumerator.Instance.GetDataSources();
			foreach (DataRow row in locals.Rows) {
				string serverName = BuildSQLServerName( row[ "ServerName" ].ToString(), row[ "InstanceName" ].ToString() );

				// if we have only network instances with the same name, it will be doubled
				// in order to prevent this issue, we will validate do we already have
				// current instance name added from GetLocalSQLServers function

                if ( !servers.Any( s => string.Equals( s, serverName,
                    StringComparison.OrdinalIgnoreCase ) ) ) {
                    servers.Add( serverName );
				}
			}

			return servers.ToArray();
		}
	}
}
