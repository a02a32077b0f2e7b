using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Text;
using System.Net;
using System.Net.Sockets;

using Microsoft.Win32;

using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Db
{
	/// <summary>
	/// Static helpers for building SQL Server connection strings, listing reachable servers and
	/// reading server details; the class holds no instance state.
	/// </summary>
	public class SqlCommon
	{
		/// <summary>
		/// When a handler is attached, GetLocalSQLServers returns its result and skips the registry
		/// lookup entirely.
		/// </summary>
		public static event Func<string[]> OnGetLocalSQLServers;
        
		#region Constructors
		#endregion Constructors
		/// <summary>
		/// Clears MS prefixes from message string
		/// </summary>
		/// <param name="message">Message string</param>
		/// <returns>Processed message string</returns>
		public static string CleanSQLMessage(string message)
		{
			// Only these bracketed prefixes are removed; any other driver tag and the surrounding
			// whitespace stay in the text. A null message yields an empty string.
			StringBuilder Sb = new StringBuilder(message);
			Sb.Replace("[Microsoft]", string.Empty);
			Sb.Replace("[SQL Server]", string.Empty);
			Sb.Replace("[DBnetlib]", string.Empty);
			Sb.Replace("[ODBC SQL Server Driver]", string.Empty);
			return Sb.ToString();
		}

		/// <summary>
		/// Builds connection string for communicating with MS SQL server
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Default database</param>
		/// <param name="trusted">Is trusted connection</param>
		/// <param name="login">User login</param>
		/// <param name="password">Password</param>
		/// <returns>Built connection string</returns>
		public static string BuildConnectionString(string server, string database,
			bool trusted, string login, string password)
		{
			StringBuilder sb = new StringBuilder();
						
			// Every value is wrapped in double quotes with inner quotes doubled by EncodeConn, so
			// a value containing ';' or '"' cannot add extra keywords.
			sb.Append("App=\"" + EncodeConn(ProductInfo.Instance.ProductName) + "\";");
			sb.Append("Data Source=\"" + EncodeConn(server) + "\";");
			sb.Append("Initial Catalog=\"" + EncodeConn(database) + "\";");
			if(trusted)
			{
				// The leading ';' leaves an empty segment after the previous pair, which the
				// connection string parser skips.
				sb.Append(";Integrated Security=SSPI;");
			}
			else
			{
				sb.Append("User ID=\"" + EncodeConn(login) + "\";");
				sb.Append("Password=\"" + EncodeConn(password) + "\";");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Builds connection string for communicating with MS SQL server
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Default database</param>
		/// <param name="trusted">Is trusted connection</param>
		/// <param name="login">User login</param>
		/// <param name="password">Password</param>
		/// <param name="timeout">Timeout period for connection</param>
		/// <returns>Built connection string</returns>
		public static string BuildConnectionString(string server, string database,
			bool trusted, string login, string password, uint timeout)
		{
			StringBuilder sb = new StringBuilder();
						
			sb.Append("App=\"" + EncodeConn(ProductInfo.Instance.ProductName) + "\";");
			sb.Append("Data Source=\"" + EncodeConn(server) + "\";");
			sb.Append("Initial Catalog=\"" + EncodeConn(database) + "\";");
			if(trusted)
			{
				sb.Append(";Integrated Security=SSPI;");
			}
			else
			{
				sb.Append("User ID=\"" + EncodeConn(login) + "\";");
				sb.Append("Password=\"" + EncodeConn(password) + "\";");
			}
			// The timeout is in seconds; zero is passed through as written.
			sb.Append("Connect Timeout=" + timeout.ToString() + ";");

			return sb.ToString();
		}

		/// <summary>
		/// Builds connection string for communicating with MS SQL server
		/// </summary>
		/// <param name="server">Server name</param>
		/// <param name="database">Default database</param>
		/// <param name="trusted">Is trusted connection</param>
		/// <param name="login">User login</param>
		/// <param name="password">Password</param>
		/// <param name="timeout">Timeout period for connection</param>
		/// <param name="pooling">Should using pooling connections</param>
		/// <param name="appName">Application name to specify in connection string</param>
		/// <returns>Built connection string</returns>
		public static string BuildConnectionString(string server, string database,
			bool trusted, string login, string password, uint timeout,
			bool pooling, string appName)
		{
			StringBuilder sb = new StringBuilder();
			// An empty or null appName falls back to the product name, so the App keyword is
			// always present.
			if (!string.IsNullOrEmpty(appName))
            {
				sb.Append("App=\"" + EncodeConn(appName) + "\";" );
            }
            else
            {
				sb.Append("App=\"" + EncodeConn(ProductInfo.Instance.ProductName) + "\";" );
            }
			sb.Append("Data Source=\"" + EncodeConn(server) + "\";" );
			sb.Append("Initial Catalog=\"" + EncodeConn(database) + "\";" );
			if(trusted)
			{
				sb.Append(";Integrated Security=SSPI;");
			}
			else
			{
				sb.Append("User ID=\"" + EncodeConn(login) + "\";" );
				sb.Append("Password=\"" + EncodeConn(password) + "\";" );
			}
			sb.Append("Connect Timeout=" + timeout.ToString() + ";" );
			if(pooling)
			{
				sb.Append("Pooling=true;");
			}
			else
			{
				sb.Append("Pooling=false;");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Doubles each double quote so the value can sit inside a double-quoted connection string
		/// value, e.g. a"b becomes a""b.
		/// </summary>
		private static string EncodeConn(string str)
		{
			StringBuilder sb = new StringBuilder(str);
			sb.Replace("\"", "\"\"");
			return sb.ToString();
		}

		/// <summary>
		/// Build SQL Server name, for connecting to default or named instance
		/// </summary>
		/// <param name="serverName">Server name</param>
		/// <param name="instanceName">Instance name</param>
		/// <returns>MS SQL Server name, for connecting to default or named instance</returns>
		private static string BuildSQLServerName(string serverName, string instanceName)
		{
			if (string.IsNullOrEmpty(serverName)) 
			{
				return string.Empty;
			}

			if (String.IsNullOrEmpty(instanceName)) 
			{
				return serverName;
			}
			
			// The default instance is reached by the bare server name, so "MSSQLSERVER" (any case,
			// surrounding spaces ignored) maps to serverName alone, while "SQLEXPRESS" gives
			// "HOST\SQLEXPRESS".
			string[] knowNames = new string[] { "MSSQLSERVER" };
			foreach (string name in knowNames) 
			{
				if (string.Compare(instanceName.Trim(),name,true) == 0) 
				{
					return serverName;
				}
			}			

			return string.Format("{0}\\{1}",serverName, instanceName);
		}

		/// <summary>
		/// Get local MS SQL Server instances
		/// </summary>
		/// <returns>String array of locally installed MS SQL Server instance names</returns>
		public static string[] GetLocalSQLServers()
		{
			if (OnGetLocalSQLServers != null)
            {
				return OnGetLocalSQLServers();
            }
            else
            {
				string[] serverList = null;
				try 
				{
					using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server"))
					{
						if (rk != null)
						{
							serverList = rk.GetValue("InstalledInstances") as string[];
						}
					}
				} 
				catch (System.SystemException) 
				{
					// A denied or failing registry read is treated as no instances rather than an
					// error.
					serverList = null;
				}

				if (serverList == null) 
				{
					// Callers always get an array, never null, from this branch.
					serverList = new string[0];
				}

				string machineName = System.Environment.MachineName;
				for (int i = 0; i < serverList.Length; i++) 
				{
					serverList[i] = BuildSQLServerName(machineName,serverList[i]);
				}

				return serverList;
            }
		}

		/// <summary>
		/// Unlike GetLocalSQLServers, this returns null when the key or value is absent or
		/// unreadable; FindServers checks for that.
		/// </summary>
		private static string[] GetServerListFromRegistry()
		{
			string[] serverList = null;
			try
			{
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
				if (rk != null)
				{
					serverList = rk.GetValue("InstalledInstances") as string[];
					if (serverList != null)
					{
						string machineName = System.Environment.MachineName;
						for (int i=0; i< serverList.Length; i++) 
						{
							serverList[i] = BuildSQLServerName(machineName,serverList[i]);
						}
					}
				}
			} 
			catch (System.SystemException) 
			{
				serverList = null;
			}

			return serverList;
		}

		/// <summary>
		/// Find local MS SQL servers
		/// </summary>
		/// <returns>Array of local MS SQL servers</returns>
		public static string[] FindServers()
		{
			// Results are gathered from three sources in order: the .NET enumerator, a UDP
			// broadcast, then the local registry. Duplicates are removed case-insensitively only
			// for the registry entries.
			ArrayList servers = new ArrayList();

			//First get list of all available servers
			SqlDataSourceEnumerator sds = SqlDataSourceEnumerator.Instance;
			DataTable dT = sds.GetDataSources();
			foreach (DataRow dR in dT.Rows)
			{
				// A row with an empty ServerName yields an empty string, which is still added
				// here.
				string server = BuildSQLServerName(dR["ServerName"].ToString(), dR["InstanceName"].ToString());
				servers.Add(server);
			}

			//Then try to get servers with UDP
			FindServersWithUDP(servers);

			//Query the registry on the local machine to get a list of all the SQL servers that are installed locally 
			string[] serverListFromRegistry = GetServerListFromRegistry();
			if (serverListFromRegistry != null) 
			{
				foreach(string serverName in serverListFromRegistry) 
				{
					bool found = false;
					foreach(string server in servers)
					{
						if (string.Compare(server,serverName,true) == 0) 
						{
							found = true;
							break;
						}
					}
					
					if (!found) 
					{
						servers.Add(serverName);
					}
				}
			}			
						
			string[] ret = new string[servers.Count];
			servers.CopyTo(ret);
			return ret;
		}

		/// <summary>
		/// Find local MS SQL servers with UDP
		/// </summary>
		/// <param name="servers">Available servers list</param>
		private static void FindServersWithUDP(ArrayList servers)
		{
			//Broadcast a UDP request to the SQL Server browser port, in order to find every possible MSSQL server
			//including remote located ones.
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			// Broadcast must be enabled explicitly or SendTo to the broadcast address fails.
			socket.EnableBroadcast = true;
			// The first reply may take up to 3 seconds; later replies get 300 ms, set after each
			// datagram below.
			socket.ReceiveTimeout = 3000;
			try
			{
				//Send the server enum request
				byte[] sendbuf = new byte[] { 0x2 };
				// UDP port 1434 is the SQL Server Browser service port.
				IPEndPoint ep = new IPEndPoint(IPAddress.Broadcast, 1434);
				socket.SendTo(sendbuf, ep);

				// recv starts at 0 so the first clearing pass does nothing.
				int recv = 0;
				byte[] rcvbuf = new byte[1024];
				do
				{
					//Clear the buffer
					for (int i=0; i< recv && i < rcvbuf.Length;i++) 
					{
						rcvbuf[i] = 0;
					}

					//Parse the return total length of the datagram received
					recv = socket.Receive(rcvbuf);

					//Decode the text part of the received datagram
					int length = Math.Min((int)BitConverter.ToInt16(rcvbuf,1), recv - 3);
					string rcvstr = Encoding.ASCII.GetString(rcvbuf,3,Math.Max(length,0));

					string serverName = string.Empty;
					string instanceName = string.Empty;
					
					// Parse the information into tokens
					string[] tokens = rcvstr.Split(';');
				
					// Iterate the tokens
					for (int i=0; i< tokens.Length; i ++ )
					{
						switch (tokens[i].ToLower())
						{
							case "servername":
								// Tokens come in key;value pairs, so the index is advanced past
								// the value here.
								i++;
								if (i<tokens.Length)
								{
									serverName = tokens[i];
								}
								break;
							case "instancename":
								i++;
								if (i<tokens.Length)
								{
									instanceName = tokens[i];
									
									string server = BuildSQLServerName(serverName,instanceName);
									// A server name is only known when its ServerName token came
									// before InstanceName in the same reply; the values are reset
									// after each pair.
									if (server.Length > 0 && !servers.Contains(server)) 
									{
										servers.Add(server);
									}

									//Clear the values
									serverName = string.Empty;
									instanceName = string.Empty;
								}
								break;
						}
					}

					//Shorten the timeout for further responses
					socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReceiveTimeout, 300);
				} while ( recv > 0 );

			}
			catch (SocketException)
			{
			}
			finally
			{
				// A receive timeout surfaces as a SocketException, which is the normal way this
				// loop ends; the socket is closed either way.
				socket.Close();
			}
		}

		/// <summary>
		/// Opens and closes one connection to master to check the credentials; failures propagate
		/// as exceptions from Open.
		/// </summary>
		public static void ConnectWith(bool trustedConnection, string server_name,
			string user_name, string pwd)
		{
			string connectionString = BuildConnectionString(server_name, 
				"master", trustedConnection, user_name, pwd);

			SqlConnection connection = new SqlConnection(connectionString);
			connection.Open();
			connection.Close();
		}

		/// <summary>
		/// Returns the version and collation lines that could be read; any error stops collection
		/// and the partial text gathered so far is returned.
		/// </summary>
		public static string GetCollationInfo(System.Data.SqlClient.SqlConnection connection)
		{
			bool close = false;
			StringBuilder result = new StringBuilder();
			try
			{
				// Only a connection opened here is closed here, so a caller's open connection
				// stays open.
				if (connection.State != System.Data.ConnectionState.Open)
				{
					connection.Open();
					close = true;
				}
				System.Data.SqlClient.SqlCommand cmd = connection.CreateCommand();
				cmd.CommandTimeout = 15;

				object o;
				cmd.CommandText = "SELECT @@VERSION";
				cmd.CommandType = System.Data.CommandType.Text;
				o = cmd.ExecuteScalar();
				if ( !string.IsNullOrEmpty(o.ToString())) 
				{
					// @@VERSION uses bare '\n' and tabs; lines are normalised to the platform
					// newline for display.
					result.Append(o.ToString().Replace("\n", System.Environment.NewLine).Replace("\t", ""));
					result.Append(System.Environment.NewLine);
				}

				cmd.CommandText = "SELECT SERVERPROPERTY('Collation') c";
				o = cmd.ExecuteScalar();
				if ( !string.IsNullOrEmpty(o.ToString())) 
				{
					result.Append("Collation of SQL-server: ");
					result.Append(o.ToString());
					result.Append(System.Environment.NewLine);
				}

				cmd.CommandText = "SELECT DATABASEPROPERTYEX(db_name(),'Collation') c";
				o = cmd.ExecuteScalar();
				if ( !string.IsNullOrEmpty(o.ToString())) 
				{
					result.Append("    Collation of current database: ");
					result.Append(o.ToString());
					result.Append(System.Environment.NewLine);
				}

				if (close)
                {
					connection.Close();
				}
			}
			catch
            {
            }
			return result.ToString(); 
		}
	}

	/// <summary>
	/// Object represents MS SQL Server message
	/// </summary>
	public class SQLServerMessage
	{
		private readonly int severity;
		private readonly string message;
		/// <summary>
		/// Severity 15 and above is reported as an error; lower values are informational.
		/// </summary>
		internal const int MinErrorSeverity = 15;
		private readonly int msgid;
		private readonly int scriptline;
		private readonly string procedure;
		/// <summary>
		/// Set to -1 when the message has no procedure, so Message omits the "within procedure"
		/// part.
		/// </summary>
		private readonly int lineNumber = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Message content</param>
		/// <param name="messageId">Message ID</param>
		/// <param name="severity">Message severity</param>
		/// <param name="scriptLine">Batch line number</param>
		public SQLServerMessage(string message, int messageId, int severity, int scriptLine)
		{
			this.msgid = messageId;
			this.message = message;
			this.severity = severity;
			this.scriptline = scriptLine;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="e">SqlError</param>
		internal SQLServerMessage(SqlError e)
			: this(e, 1)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="e">SqlError</param> 
		/// <param name="scriptLine">Batch line number</param>
		internal SQLServerMessage(SqlError e, int scriptLine)
		{
			this.msgid = e.Number;
			this.message = e.Message;
			this.severity = e.Class;
			this.procedure = e.Procedure;
			if (string.IsNullOrEmpty(procedure))
			{
				// Outside a procedure the server line is relative to the batch, so the batch start
				// is added: batch at line 10, error at batch line 3 gives 10 + 3 - 1 = 12.
				this.scriptline = scriptLine + e.LineNumber - 1;
				this.lineNumber = -1;
			}
			else
			{
				// Inside a procedure the server line belongs to the procedure body, so it is kept
				// apart and the batch start line is reported instead.
				this.scriptline = scriptLine;
				this.lineNumber = e.LineNumber;
			}
		}

		/// <summary>
		/// Is message an error
		/// </summary>
		public bool IsError
		{
			get
			{
				return this.severity >= MinErrorSeverity;
			}
		}

		/// <summary>
		/// Message content
		/// </summary>
		public string Message
		{
			get
			{
				if (this.IsError)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("Error {0}, Severity {1}", this.msgid, this.severity);
					if (this.scriptline > 0)
					{
						sb.AppendFormat(", Line {0}", this.scriptline);
					}
					if (!string.IsNullOrEmpty(this.procedure) && this.lineNumber > 0)
					{
						sb.AppendFormat(" (at line {0} within procedure '{1}')", this.lineNumber, this.procedure);
					}
					sb.AppendLine();
					// For text of the form "Line N: ..." the part from the colon on is kept,
					// because the line is already in the header.
					if (this.message.ToUpper().StartsWith("LINE ") && this.message.IndexOf(":") >= 0)
						sb.Append(this.message.Substring(this.message.IndexOf(":")));
					else
						sb.Append(this.message);

					return sb.ToString();
				}
				else
				{
					return this.message;
				}
			}
		}

		/// <summary>
		/// Message severity
		/// </summary>
		public int Severity
		{
			get { return this.severity; }
		}

		/// <summary>
		/// Line number in the script where message appeared
		/// </summary>
		public int ScriptLine
		{
			get { return this.scriptline; }
		}

		/// <summary>
		/// Message ID
		/// </summary>
		public int MsgId
		{
			get { return this.msgid; }
		}
	}

}
