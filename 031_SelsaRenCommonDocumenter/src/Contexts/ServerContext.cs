/*
 * Wraps a server data source for document generation. The list properties pass straight through to
 * the server's collections, and the lookup methods scan those lists in memory. The one database
 * call, the login check, runs its query under the shared DbMutex lock and then loads the reader
 * into a DataTable.
 */
namespace SelsaRen.Common.Documenter.Contexts
{
	using System.Collections.Generic;
	using System.Data;
	using Helpers;
	using Internal;
	using Internal.DataSources;
	using Microsoft.Data.SqlClient;

	internal class ServerContext
	{
		internal ServerContext(ServerDataSource server)
		{
			Server = server;
		}

		internal List<ServerObject> Alerts => Server.Alerts;
		internal List<ServerObject> BackupDevices => Server.BackupDevices;
		internal List<ServerObject> Credentials => Server.Credentials;
		internal List<ServerObject> Jobs => Server.Jobs;
		internal List<ServerObject> LinkedServers => Server.LinkedServers;
		internal List<ServerObject> Logins => Server.Logins;
		internal List<ServerObject> Operators => Server.Operators;
		public ServerDataSource Server { get; }
		internal List<ServerObject> ServerRoles => Server.ServerRoles;

		internal bool CheckIfLoginEnabled(string name)
		{
			// Single quotes are doubled, so a name such as O'Brien becomes 'O''Brien' inside the
			// literal; only rows for disabled logins are selected.
			string query = "SELECT is_disabled FROM sys.server_principals WHERE name='" + name?.Replace("'", "''") + "' AND is_disabled='1'";
			SqlDataReader reader;
			// Only the query execution is held under the lock; loading the rows happens after it
			// is released.
			lock (DbMutex.Mutex)
			{
				reader = Server.ExecuteQuery(query);
			}
			DataTable tbl = new();
			tbl.Load(reader);

			// True when no disabled row matched, which includes a name that has no login at all.
			return tbl.Rows.Count <= 0;
		}

		internal ServerObject GetJobByName(string name)
		{
			if (Jobs != null)
			{
				foreach (ServerObject job in Jobs)
				{
					// Case-sensitive ordinal match; the first hit wins, and a null list or no
					// match yields null.
					if (job.Name.Equals(name))
					{
						return job;
					}
				}
			}

			return null;
		}

		internal ServerObject GetLoginByName(string name)
		{
			if (Logins != null)
			{
				foreach (ServerObject login in Logins)
				{
					if (login.Name.Equals(name))
					{
						return login;
					}
				}
			}

			return null;
		}

		internal ServerObject GetOperatorByName(string name)
		{
			if (Operators != null)
			{
				foreach (ServerObject operation in Operators)
				{
					if (operation.Name.Equals(name))
					{
						return operation;
					}
				}
			}

			return null;
		}

		internal List<ServerObject> GetRolesByLoginName(string name)
		{
			List<ServerObject> roles = new();

			if (ServerRoles != null)
			{
				foreach (ServerObject role in ServerRoles)
				{
					// Every role whose login list contains the name is collected; no match gives
					// an empty list, never null.
					if (role.ServerRole.Logins.Contains(name))
					{
						roles.Add(role);
					}
				}
			}

			return roles;
		}
	}
}
