/*
 * Implements the agent's remote-call surface by forwarding each request to a shared singleton
 * (MainManager, JobManager, HealthManager, CommandExecutor), to SqlUtils and
 * AgentDatabaseConnection, or by acting directly on Windows services and files. The SQL methods
 * read their connection from MainManager.Instance.CrdConnection. Many methods catch every
 * exception, log it and turn it into false or null, so callers see failure as a return value
 * rather than as a thrown error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Agent.Classes;
using SelsaRen.Manage.Agent.WindowsService;
using SelsaRen.Manage.Communications.Agent;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels;

namespace SelsaRen.Manage.Agent
{
	public class AgentServiceHandler : IAgent
	{
		/// <summary>
		/// Windows service name used by the Start/Stop updater methods; ServiceController looks the
		/// service up by this exact name.
		/// </summary>
		public const string AGENT_UPDATER_SERVICE_NAME = "SelsaRenManageAgentUpdater";

		public bool AddColumn(SqlInstanceAddressInfo instanceAddress, string database, string table, string column, string type)
		{
			try
			{
				var connectionInfo = MainManager.Instance.CrdConnection;

				// Returns SqlUtils' result; any exception it throws is logged and reported as
				// false.
				return SqlUtils.AddColumn(connectionInfo, database, table, column, type);
			}
			catch (Exception e)
			{
				Logger.Exception(e);

				return false;
			}
		}

		public bool CheckFilepath(SqlInstanceAddressInfo instanceAddress, string path)
		{
			try
			{
				var connectionInfo = MainManager.Instance.CrdConnection;

				// The using block disposes the connection on every path; a failed Connect falls
				// through to the final false.
				using (var connection = new AgentDatabaseConnection(connectionInfo))
				{
					if (connection.Connect())
					{
						return connection.CheckFilepath(path);
					}
				}
			}
			catch (Exception e)
			{
				Logger.Exception(e);
			}

			return false;
		}

		public void ExecuteCommand(Guid jobId, JobInfo job)
		{
			CommandExecutor.ExecuteCommand(jobId, job);
		}

		public OperationStatus ExecuteCommandSync(JobInfo job)
		{
			return CommandExecutor.ExecuteCommand(job);
		}

		/// <summary>
		/// Hands back the agent's current log file as raw bytes; data stays null and the result is
		/// false when the file does not exist or reading throws.
		/// </summary>
		public bool GetLogFile(out byte[] data)
		{
			data = null;

			try
			{
				var logFile = Path.Combine(Logger.LogFolder, Logger.LogFileName);

				if (File.Exists(logFile) == false)
				{
					return false;
				}

				var fileStream = new FileStream(logFile, FileMode.Open, FileAccess.Read);
				var buffer = new byte[fileStream.Length];
				fileStream.Read(buffer, 0, (int)fileStream.Length);
				fileStream.Close();

				data = buffer;

				return true;
			}
			catch (Exception e)
			{
				Logger.Exception(e);

				return false;
			}
		}

		/// <summary>
		/// Returns null, not an empty list, when the lookup throws, so callers must check for null.
		/// </summary>
		public List<CurrentJobInfo> GetProcessID(string dbName)
		{
			try
			{
				var connectionInfo = MainManager.Instance.CrdConnection;
				return SqlUtils.GetProcessID(connectionInfo, dbName);
			}
			catch (Exception e)
			{
				Logger.Exception(e);

				return null;
			}
		}

		public List<int> GetRunningJobs()
		{
			return JobManager.Instance.GetRunningJobs();
		}

		public Version GetVersion()
		{
			return Assembly.GetExecutingAssembly().GetName().Version;
		}

		public bool IsAzure(SqlConnectionInfo sqlConnectionInfo)
		{
			try
			{
				return SqlUtils.IsAzure(sqlConnectionInfo);
			}
			catch (Exception e)
			{
				Logger.Exception(e);

				return false;
			}
		}

		/// <summary>
		/// Maps the instance name to the SQL Server Windows service name: "(local)" is the default
		/// instance, whose service is MSSQLSERVER, while a named instance such as SQL2019 is the
		/// service MSSQL$SQL2019.
		/// </summary>
		public bool IsServerRunning(SqlConnectionInfo connection)
		{
			string serviceName;

			if (connection.InstanceAddress.InstanceName == "(local)")
			{
				serviceName = "MSSQLSERVER";
			}
			else
			{
				serviceName = "MSSQL$" + connection.InstanceAddress.InstanceName;
			}

			var sc = new ServiceController(serviceName);

			if (sc.Status == ServiceControllerStatus.Running)
			{
				return true;
			}

			return false;
		}

		public void KillProcess(int id, string dbName)
		{
			try
			{
				var connectionInfo = MainManager.Instance.CrdConnection;

				SqlUtils.KillProcess(connectionInfo, id, dbName);
			}
			catch (Exception e)
			{
				Logger.Exception(e);
			}
		}

		/// <summary>
		/// Returns true unconditionally, so any answer at all shows the agent is reachable.
		/// </summary>
		public bool Ping()
		{
			return true;
		}

		public void RunJobNow(int jobId)
		{
			JobManager.Instance.RunJobNow(jobId);
		}

		public void SaveHealthServer(HealthCheckViewModel healthCheck)
		{
			HealthManager.Instance.SaveHealth(healthCheck);
		}

		/// <summary>
		/// Only a Stopped service is started; in any other state, such as Running or StartPending,
		/// the method returns true without acting. If the service does not reach Running within 10
		/// seconds, WaitForStatus throws and the result is false, as it is for a missing service.
		/// </summary>
		public bool StartAgentUpdater()
		{
			try
			{
				using (var sc = new ServiceController(AGENT_UPDATER_SERVICE_NAME))
				{
					if (sc.Status == ServiceControllerStatus.Stopped)
					{
						sc.Start();
						sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
					}
				}
			}
			catch {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Mirrors StartAgentUpdater: only a Running service is stopped, with the same 10-second
		/// wait and false on any exception.
		/// </summary>
		public bool StopAgentUpdater()
		{
			try
			{
				using (var sc = new ServiceController(AGENT_UPDATER_SERVICE_NAME))
				{
					if (sc.Status == ServiceControllerStatus.Running)
					{
						sc.Stop();
						sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 10));
					}
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		public void StoreAgentInfo(SqlConnectionInfo connection)
		{
			MainManager.Instance.StoreAgentInfo(connection);
		}

		public bool TestConnection(SqlConnectionInfo connection)
		{
			try
			{
				return new AgentDatabaseConnection(connection).Connect();
			}
			catch (Exception e)
			{
				Logger.Exception(e);

				return false;
			}
		}

		/// <summary>
		/// Overwrites the updater executable in the entry assembly's folder with the received
		/// bytes; any write failure returns false.
		/// </summary>
		public bool UpdateAgentUpdater(byte[] data)
		{
			try
			{
				string updaterPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "SelsaRen.Manage.AgentUpdater.exe");
				File.WriteAllBytes(updaterPath, data);
			}
			catch
			{
				return false;
			}

			return true;
		}
		
		public void Sync(SyncFlagsEnum flags)
		{
			JobManager.Instance.Sync();
		}
	}
}
