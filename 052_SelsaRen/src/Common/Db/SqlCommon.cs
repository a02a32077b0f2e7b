using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Win32;

namespace SelsaRen.Common.Db
{
	/// <summary>
	/// A class with common members for SQL-related DLLs of Review/Compare.
	/// </summary>
	public class SqlCommon
	{
		/// <summary>
		/// Cleans up the SQL error message.
		/// </summary>
		/// <param name="message">The message text</param>
		/// <returns>A cleaned up message.</returns>
		static public string CleanSQLMessage(string message)
		{
			// Only the vendor and driver bracket tags are removed; any surrounding spaces stay, so
			// the result may begin with or contain extra whitespace.
			var sb = new StringBuilder(message);
			sb.Replace("[Microsoft]", String.Empty);
			sb.Replace("[SQL Server]", String.Empty);
			sb.Replace("[DBnetlib]", String.Empty);
			sb.Replace("[ODBC SQL Server Driver]", String.Empty);
			return sb.ToString();
		}

		/// <summary>
		/// Retrieves a list of SQL server instances on the network.
		/// </summary>
		/// <returns>A list of SQL-server instances.</returns>
		static public string[] FindServers()
		{
			var serverList = new ArrayList();

			// The network enumeration comes first, the UDP broadcast may add names it missed, and
			// registry names are added last only when no listed name matches them
			// case-insensitively.
			foreach(DataRow row in SqlDataSourceEnumerator.Instance.GetDataSources().Rows)
			{
				// Rows with an empty server name become empty strings and are still added to the
				// list.
				var server = BuildSQLServerName(row["ServerName"].ToString(), row["InstanceName"].ToString());
				serverList.Add(server);
			}

			FindServersWithUDP(serverList);

			string[] registryServers = GetServerListFromRegistry();
			if (registryServers != null)
			{
				foreach (var server in registryServers)
				{
					bool regexists = false;
					foreach(var exsrvr in serverList)
					{
						// Ignore case, since the broadcast and the registry can report the same
						// instance in different casing.
						if (String.Compare(exsrvr.ToString(), server, true) == 0)
						{
							regexists = true;
							break;
						}
					}
					if (!regexists)
						serverList.Add(server);
				}
			}

			// ArrayList is copied into a typed array because callers expect string[].
			var serverArray = new string[serverList.Count];
			serverList.CopyTo(serverArray);

			return serverArray;
		}

		/// <summary>
		/// Gets collation info for a specified server.
		/// </summary>
		/// <param name="connection">The connection</param>
		/// <returns>A collation description</returns>
		static public string GetCollationInfo(SqlConnection connection)
		{
			// Only a connection opened here is closed here, so a caller's open connection is left
			// open.
			bool isOpenedNewConnection = false;
			var info = new StringBuilder();

			try
			{
				if (connection.State != ConnectionState.Open)
				{
					connection.Open();
					isOpenedNewConnection = true;
				}

				SqlCommand cmd = connection.CreateCommand();
				cmd.CommandTimeout = 15;
				cmd.CommandText = "SELECT @@VERSION";
				cmd.CommandType = CommandType.Text;
				// ExecuteScalar returns null when there are no rows; the ToString call then throws
				// and the empty catch returns whatever text was gathered so far.
				var res = cmd.ExecuteScalar();
				if (!String.IsNullOrEmpty(res.ToString()))
				{
					// The version text spans several lines; newlines are normalised and tabs
					// removed so it reads as plain lines.
					info.Append(res.ToString().Replace("\n", Environment.NewLine).Replace("\t", ""));
					info.Append(Environment.NewLine);
				}

				cmd.CommandText = "SELECT SERVERPROPERTY('Collation') c";
				res = cmd.ExecuteScalar();
				if (!String.IsNullOrEmpty(res.ToString()))
				{
					info.Append("Collation of SQL-server: ");
					info.Append(res);
					info.Append(Environment.NewLine);
				}

				cmd.CommandText = "SELECT DATABASEPROPERTYEX(db_name(),'Collation') c";
				res = cmd.ExecuteScalar();
				if (!String.IsNullOrEmpty(res.ToString()))
				{
					info.Append("    Collation of current database: ");
					info.Append(res);
					info.Append(Environment.NewLine);
				}

				// Any exception skips this close, so a connection opened here stays open after a
				// failure.
				if (isOpenedNewConnection)
					connection.Close();
			}
			catch{}
			return info.ToString();
		}

		private static string BuildSQLServerName(string serverName, string instanceName)
		{
			if (String.IsNullOrEmpty(serverName))
			{
				return string.Empty;
			}

			if (String.IsNullOrEmpty(instanceName))
			{
				return serverName;
			}

			// The default instance is addressed by the bare server name, so it never gets a
			// "\MSSQLSERVER" suffix.
			string[] defaultInstance = new string[] {"MSSQLSERVER"};

			foreach(string standardInstance in defaultInstance)
			{
				// Trim and case are ignored, so " mssqlserver" also maps to the bare server name.
				if (String.Compare(instanceName.Trim(), standardInstance, true) == 0)
				{
					return serverName;
				}
			}
			return String.Format("{0}\\{1}", serverName, instanceName);
		}

		private static void FindServersWithUDP(ArrayList servers)
		{
			var sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			sock.EnableBroadcast = true;
			sock.ReceiveTimeout = 3000; // 3 seconds; if no response after that, consider it done.
			try
			{
				// A one-byte request with value 2 is broadcast to UDP port 1434; every reply is
				// parsed below.
				byte[] request = { 2 };

				var ep = new IPEndPoint(IPAddress.Broadcast, 1434);
				sock.SendTo(request, ep);

				int count = 0;
				byte[] buffer = new byte[1024];

				do
				{
					// Clear the bytes from the previous reply so a shorter reply does not carry
					// over old data.
					for (int i = 0; i < count && i < buffer.Length; i++)
					{
						buffer[i] = 0;
					}

					count = sock.Receive(buffer);
					// Bytes 1-2 hold the payload length and the text starts at byte 3; the length
					// is limited to the bytes actually received.
					int length = Math.Min((int)BitConverter.ToInt16(buffer, 1), count - 3);
					string info = Encoding.ASCII.GetString(buffer, 3, Math.Max(length, 0));

					string serverName = string.Empty;
					string instanceName = string.Empty;
					string[] serverInfo = info.Split(';');

					for (int i = 0; i < serverInfo.Length; i++)
					{
						// The payload is name;value pairs, and an instance is recorded only when
						// InstanceName follows a ServerName.
						switch (serverInfo[i].ToLower())
						{
							case "servername":
								i++;
								if (i >= serverInfo.Length)
								{
									continue;
								}
								serverName = serverInfo[i];
								break;
							case "instancename":
								i++;

								if (i < serverInfo.Length)
								{
									instanceName = serverInfo[i];
									string fullName = BuildSQLServerName(serverName, instanceName);
									if (fullName.Length > 0 && !servers.Contains(fullName))
									{
										servers.Add(fullName);
									}
									serverName = string.Empty;
									instanceName = string.Empty;
								}
								break;
							default:
								// nothing to do
								break;
						}
					}
					// The first reply waits up to 3 s, later replies only 300 ms; the loop ends
					// when one times out with a SocketException.
					sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 300); // 300 milliseconds for followup packets
				}
				while (count > 0);
			}
				// Socket methods may throw exceptions, but this should just mean there are no
				// visible servers. If an ex. is thrown for some other reason, let's not worry 
				// too much, since we still have the other method to try.
			catch (SocketException)
			{
			}
			finally
			{
				sock.Close();
			}
		}

		#region Common from Bsqe

		/// <summary>
		/// Gets the list of local servers
		/// </summary>
		/// <returns>A list of local servers</returns>
		public static string[] GetLocalSQLServers()
		{
			// A subscribed handler replaces the registry lookup completely.
			if (OnGetLocalSQLServers != null)
				return OnGetLocalSQLServers();

			string[] instances = null;
			var list = new List<string>();

			// Both views are read, so the same instance can appear twice when both list it.
			foreach (RegistryView registryView in new[] {RegistryView.Registry32, RegistryView.Registry64})
			{
				instances = null;
				try
				{
					// OpenBaseKey with an explicit view reaches 32- and 64-bit keys no matter how
					// this process runs.
					using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
					{
						using (var subKey = key.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server"))
						{
							if (subKey != null)
								instances = subKey.GetValue("InstalledInstances") as string[];
						}
					}
				}
				catch (SystemException)
				{
					instances = null;
				}

				// An empty array lets the loop below run without a null check.
				if (instances == null)
					instances = new string[] {};

				string machine = Environment.MachineName;
				for (int i = 0; i < instances.Length; i++)
				{
					instances[i] = BuildSQLServerName(machine, instances[i]);
					list.Add(instances[i]);
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// An event to allow consumers to override results of GetLocalSQLServers().
		/// </summary>
		public static event Func<string[]> OnGetLocalSQLServers;

		/// <summary>
		/// Gets the list of servers from the registry
		/// </summary>
		/// <returns>A list of servers</returns>
		private static string[] GetServerListFromRegistry()
		{
			string[] instances = null;
			try
			{
				RegistryKey localKey = Registry.LocalMachine;
				// Unlike GetLocalSQLServers, this reads only the view native to the process; null
				// means the key is missing or unreadable.
				localKey = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
				if (localKey != null)
				{
					instances = localKey.GetValue("InstalledInstances") as string[];
					if (instances != null)
					{
						string machine = Environment.MachineName;
						for (int i = 0; i < instances.Length; i++)
						{
							instances[i] = BuildSQLServerName(machine, instances[i]);
						}
					}
				}
			}
			catch (SystemException)
			{
				instances = null;
			}

			return instances;
		}
		#endregion
	}
}
