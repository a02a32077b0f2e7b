/*
 * Turns discovered instances into registered servers and records discovery output. A discovery job
 * fetches all servers from the central repository and asks the DiscoveryCommand for found
 * instances. It may then probe and register them, and it writes the job's instance list to an XML
 * file keyed by job id; audit jobs use the command's own audit methods instead. Registration
 * checks each SQL Server instance's version, connects, queries its level, version text and
 * edition, and skips instances already known. Newly registered servers can then get a quick health
 * check and snapshot, as the manage options direct.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Threading.Tasks;
using System.Configuration.Install;

using Microsoft.Data.SqlClient;

using SelsaRen.Common.Classes;
using SelsaRen.Common.Cryptography;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Classes.Helpers.SqlServer;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.Discovery;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.Shared;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Manage.Shared.RunRules;
using System.Collections.Concurrent;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using SelsaRen.Manage.Shared.Comparison;
using SelsaRen.Common.ServerLoader;
using System.Data;
using Alert = SelsaRen.Manage.Shared.Alerts.Alert;
using Logger = SelsaRen.Common.Logging.Logger;
using AuthenticationType = SelsaRen.Common.Discovery.Enums.AuthenticationType;

namespace SelsaRen.Manage.Agent.Classes
{
	public partial class DiscoveryManager
	{
		private static readonly Lazy<DiscoveryManager> m_instance = new Lazy<DiscoveryManager>(() => new DiscoveryManager());
		public static DiscoveryManager Instance => m_instance.Value;

		/// <summary>
		/// Versions are compared as the major version times ten. For "9.00.1399" the major 9 gives
		/// 90, which passes, while "8.00.194" gives 80 and is rejected.
		/// </summary>
		private const int MIN_SUPPORTED_SQL_SERVER_VERSION = 90;

		private string DiscoveryAuditPath => Path.Combine(Utils.DiscoveryXMLFolder, "DiscoveryAuditServers.xml");

		private string DiscoveryPath => Path.Combine(Utils.CommonDataFolder, "DiscoveryServers.xml");

		ConcurrentQueue<DiscoveryParams> m_health = new ConcurrentQueue<DiscoveryParams>();

		/// <summary>
		/// Both are written by IsSupported and read by SaveSelectedServers to describe an
		/// unsupported server; a failed query leaves the text from an earlier call in place.
		/// </summary>
		private string productLevel;
		private string result;

		private object m_lock = new object();

		public Enforce.Engine.Model.Controller HealthCheckController => Enforce.Engine.Model.Controller.Instance;

		public void DiscoveryJob(CommandInfo discoveryCommand, Alert alert, bool isAudit)
		{
			if (!isAudit)
			{
				List<ServerInstance> serversToAdd = new List<ServerInstance>();
				// GetAllServers returns null after a repository failure; the job then stops, as the
				// calls below need the list.
				List<SqlServerInfo> allServers = Instance.GetAllServers();
				if (allServers == null)
				{
					return;
				}
				DiscoveryCommand discovery = discoveryCommand as DiscoveryCommand;
				// GetResults receives the known servers. SaveSelectedServers runs only when
				// results are to be saved and the licence check passes for the current server
				// count.
				serversToAdd = discovery.GetResults(allServers, discovery.DiscoverySchedulerFolder);
				if (discovery.SchedulerSaveResults && discovery.CheckLicence(allServers.Count))
				{
					SaveSelectedServers(allServers, discovery.DiscoverySchedulerFolder, ref serversToAdd);
					
				}
				SaveDiscoveryResultsToXML(serversToAdd, alert.JobId, discovery.DiscoverySchedulerFolder);
			}
			else
			{
				DiscoveryCommand command = discoveryCommand as DiscoveryCommand;
				List<string> runningInstance = command.GetResultsAudit(alert.JobId);
				command.SaveDiscoveryAuditResultsToXML(runningInstance,alert.JobId);
			}
		}

		public List<SqlServerInfo> GetAllServers()
		{
			try
			{
				return MainManager.Instance.CentralRepository.GetAllServers();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return null;
			}
		}

		public async Task PerformQuicHealthCheck(Shared.Info.SqlServerInfo selectedServer, bool quickHealth = false)
		{
			// With no await in its body, the method runs to completion before returning.
			// Exceptions outside the try, such as from LoadProject, are stored in the returned
			// task rather than thrown.
			Dictionary<int, MsSQLConnectionInfo> includedServers = new Dictionary<int, MsSQLConnectionInfo>();
			Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(ConnectionHelper.GetSqlConnectionString(selectedServer.DiscoveryParams.ServerInstance));

			// Keyed by the repository id. The data source comes from the generated connection
			// string, with "master", the instance's trust flag, login and password passed
			// alongside.
			includedServers.Add(selectedServer.Id.Value, new MsSQLConnectionInfo(connection.DataSource, "master", selectedServer.DiscoveryParams.ServerInstance.ServiceInstance.IsTrustedConnection, selectedServer.DiscoveryParams.ServerInstance.ServiceInstance.Login, selectedServer.DiscoveryParams.ServerInstance.ServiceInstance.Password));

			var rulesPath = RunRulesUtils.Instance.GetAllHealthCheckRulesFilePath();
			
			HealthCheckController.Initialize();
			HealthCheckController.Application = Enforce.Engine.Model.Controller.EngineApplication.SelsaRenManage;
			HealthCheckController.LoadProject(rulesPath);

			// The rules file is deleted right after LoadProject has read it, so it is needed only
			// until the project is loaded.
			RunRulesUtils.Instance.DeleteRulesFile(rulesPath);

			try
			{
				// Only the rules ticked in the quick health check options are run, and each result
				// is stored separately in the repository.
				List<HealthCheckViewModel> healthCheckResults = RunRulesUtils.Instance.RunRules(HealthCheckController, includedServers, GetCheckedRules());
			
				foreach (HealthCheckViewModel item in healthCheckResults)
				{
					MainManager.Instance.CentralRepository.AddHealthCheck(item);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public void PerformQuickSnapshot(Shared.Info.SqlServerInfo serverExplorerSelectedServer, bool quickSnapshot = false)
		{
			string nameSnapshot = ManageOptions.Instance.QuickSnapshotOptions.NameTemplate;
			List<string> checkedNodesName = ManageOptions.Instance.QuickSnapshotOptions.QuickActionFilterNodes;
			List<SnapObjectType> checkedSnapTypes = new List<SnapObjectType>();

			foreach (string checkedNodeName in checkedNodesName)
			{
				// A node name with no mapped types throws here, outside the try below, so the
				// error reaches the caller instead of being logged.
				checkedSnapTypes.AddRange(GetSnapObjectType(checkedNodeName) ?? throw new InvalidOperationException());
			}

			SnapObjectType[] snapObjectTypes = checkedSnapTypes.ToArray();

			try
			{
				// The SqlConnection is not opened; it only supplies the connection string it was
				// built from.
				string connectionString = new Microsoft.Data.SqlClient.SqlConnection(ConnectionHelper.GetSqlConnectionString(serverExplorerSelectedServer.DiscoveryParams.ServerInstance)).ConnectionString;
				ComparisonUtils.Instance.CreateQuickSnapshot(snapObjectTypes, connectionString, nameSnapshot);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public void SaveDiscoveryResultsToXML(List<ServerInstance> serverInstances, int jobID, string folder = null)
		{
			XMLDiscovery discoveryResults = new XMLDiscovery();
			discoveryResults.JobId = jobID;
			discoveryResults.NewFoundServers = serverInstances;
			if (folder != null)
			{
				discoveryResults.Folder = folder;
			}
			// An existing file is read whole, updated and rewritten, and File.Create truncates it.
			// For example, with entries for jobs 3 and 7, saving job 7 replaces its server list
			// but keeps its stored folder, while saving job 9 appends a third entry.
			if (File.Exists(DiscoveryPath))
			{
				List<XMLDiscovery> discoveryResultsFromXML = new List<XMLDiscovery>();
				XmlSerializer serializer = new XmlSerializer(typeof(List<XMLDiscovery>));
				StreamReader reader = new StreamReader(DiscoveryPath);
				discoveryResultsFromXML = serializer.Deserialize(reader) as List<XMLDiscovery>;
				reader.Close();

				var existingDiscoveryResults = discoveryResultsFromXML.Where(i => i.JobId == discoveryResults.JobId);
				if (existingDiscoveryResults.FirstOrDefault() != null)
				{
					existingDiscoveryResults.FirstOrDefault().NewFoundServers = discoveryResults.NewFoundServers;
				}
				else
				{
					discoveryResultsFromXML.Add(discoveryResults);
				}

				XmlSerializer serial = new XmlSerializer(typeof(List<XMLDiscovery>));
				FileStream fileStream = File.Create(DiscoveryPath);
				serial.Serialize(fileStream, discoveryResultsFromXML);
				fileStream.Close();
			}
			else
			{
				List<XMLDiscovery> discoveryResultsForXML = new List<XMLDiscovery>();
				discoveryResultsForXML.Add(discoveryResults);
				XmlSerializer serial = new XmlSerializer(typeof(List<XMLDiscovery>));
				FileStream fileStream = File.Create(DiscoveryPath);
				serial.Serialize(fileStream, discoveryResultsForXML);
				fileStream.Close();
			}
		}

		public void SaveSelectedServers(List<SqlServerInfo> allServers, string folder, ref List<ServerInstance> serversToAdd)
		{
			List<ServerInstance> newFoundServers = serversToAdd;
			Boolean addServer = false, snapshotVersion = false;
			
			StringBuilder unsupportedServers = new StringBuilder();
			int countUnsupportedServers = 0;
			// The lambda assigns false and yields false, so Any never stops early and clears
			// Checker on every found instance.
			newFoundServers.Any(i => i.Checker = false);
			List<ServerInstance> serverInstances = new List<ServerInstance>();

			// Seeding with the repository's instances lets the loop skip servers already
			// registered. Instances added below are appended, so later duplicates in the same run
			// are skipped too.
			foreach(SqlServerInfo existanceServers in allServers)
            {
				serverInstances.Add(existanceServers.DiscoveryParams.ServerInstance);
            }

			int serverPre = serverInstances.Count;

			List<string> serversWithProblem = new List<string>();
			List<string> serversCannotConnect = new List<string>();
			List<ServerInstance> serversToAddToXML = new List<ServerInstance>();

			foreach (ServerInstance server in serversToAdd)
			{
				// AutoLogin is forced on for every instance, so SQL Server instances go through
				// TryConnect first.
				server.AutoLogin = true;
				addServer = true;
				snapshotVersion = false;
				
				ServerInstance instance = server;

				int versionFindingServer = 0;
				if (instance.Type == InstanceType.SqlServer)
				{
					try
					{
						// Only the part before the first dot counts: "13.0.5026" gives 13 and then
						// 130. A null or non-numeric version throws and falls back to 0, which
						// marks the instance unsupported.
						versionFindingServer = Convert.ToInt32((Convert.ToInt32(instance.Version.Split('.').First())) * 10);
					}
					catch (Exception)
					{
						versionFindingServer = 0;
					}
				}

				// Too-old SQL Server instances set snapshotVersion, which skips both the
				// connection attempt and every branch in the finally block.
				if (versionFindingServer < MIN_SUPPORTED_SQL_SERVER_VERSION && instance.Type == InstanceType.SqlServer)
				{
					addServer = false;
					snapshotVersion = true;
					unsupportedServers.AppendLine(server.ServerName + " - " +server.Version);
					countUnsupportedServers++;
				}
				else
				{
					addServer = (instance.Type == InstanceType.SqlServer) ? IsSupported(instance, versionFindingServer) : true;
				}

				try
				{
					if (server.AutoLogin && server.Type == InstanceType.SqlServer && !snapshotVersion)
					{
						instance = ConnectionHelper.TryConnect(server);
					}
					else if (!server.AutoLogin && server.Type == InstanceType.SqlServer && !snapshotVersion)
					{
						instance = ConectWithSql(server);
					}
				}
				catch (ServerInstanceException ex)
				{
					// A ServerInstanceException from TryConnect falls back to ConectWithSql, which
					// either applies supplied credentials or turns the exception into a status.
					if (server.Type == InstanceType.SqlServer)
					{
						instance = ConectWithSql(server, ex);
					}
				}
				finally
				{
					// Runs even when the connection attempt throws. Reachable or non-SQL Server
					// instances get a second support check against the connected instance and a
					// trust mode matching their authentication type.
					if ((instance.CanConnect || instance.Type != InstanceType.SqlServer) && !snapshotVersion)
					{
						if (instance.Type == InstanceType.SqlServer)
						{
							addServer = (instance.Type == InstanceType.SqlServer) ? IsSupported(instance, versionFindingServer) : true;

							if (instance.Authentication == AuthenticationType.Windows)
							{
								instance.ServiceInstance.IsTrustedConnection = true;
							}
							else if (instance.Authentication == AuthenticationType.CustomCredential)
							{
								instance.ServiceInstance.IsTrustedConnection = false;
							}
						}
						if (!addServer && !snapshotVersion)
						{
							// The message uses the version text and product level left by the last
							// IsSupported call, and duplicates are dropped.
							var error = result + " - " + productLevel;
							if (!serversWithProblem.Contains(error))
							{
								serversWithProblem.Add(error);
							}
						}
						if (!serverInstances.Any(i => i.ServiceInstance.Equals(instance.ServiceInstance)) && addServer)
						{
							// SQL Server instances without a folder take the discovery folder.
							// Instances that already have one, and non-SQL Server instances, are
							// instead marked Online.
							if (string.IsNullOrEmpty(instance.Folder) && instance.Type == InstanceType.SqlServer)
							{
								instance.Folder = folder;
							}
							else
							{
								instance.Status = ServerStatus.Online;
							}
							serverInstances.Add(instance);
							serversToAddToXML.Add(instance);
						}
					}
					else if (!instance.CanConnect && instance.Type == InstanceType.SqlServer && !snapshotVersion)
					{
						if (!serversCannotConnect.Contains(instance.ServerName))
						{
							serversCannotConnect.Add(instance.ServerName);
						}
					}
				}
			}
			SaveServerList(serversToAddToXML);

			// The repository is read again for each added server and matched by server name, so
			// every stored entry with that name gets the quick actions.
			if (serversToAddToXML.Count != 0)
			{
				foreach (ServerInstance server in serversToAddToXML)
				{
					foreach (SqlServerInfo sqlServerInfo in MainManager.Instance.CentralRepository.GetAllServers()) 
					{
						if (sqlServerInfo.DiscoveryParams.ServerInstance.ServerName == server.ServerName)
						{
							QuickActionAfterAddServer(sqlServerInfo);
						}
					}
				}
			}
		}

		public void SaveServerList(List<ServerInstance> Instances)
		{
			foreach (ServerInstance server in Instances)
			{
				SqlInstanceAddressInfo sqlInstanceAddressInfo = new SqlInstanceAddressInfo(server.Server, server.Instance, 0);
				SqlServerInfo sqlServerInfo = new SqlServerInfo(sqlInstanceAddressInfo)
				{
					DiscoveryParams = new DiscoveryParams(server),
					Folder = new FolderInfo(server.Folder)
				};
				MainManager.Instance.CentralRepository.AddOrUpdateInstance(sqlServerInfo);
			}
		}

		private ServerInstance ConectWithSql(ServerInstance instance, ServerInstanceException ex = null)
		{
			if (instance.AskForCredential)
			{
				// With AskForCredential set, the instance counts as connectable even if no login
				// is given or the connection fails. Status turns Online only when Connect
				// succeeds.
				instance.CanConnect = true;

				if (!string.IsNullOrEmpty(instance.Login) && !string.IsNullOrEmpty(instance.Password))
				{
					try
					{
						//connect with sql
						ConnectionHelper.Connect(instance);
						instance.Status = ServerStatus.Online;
					}
					catch(Exception ex1)
					{
						Logger.Exception(ex1);
					}
				}
			}
			else
			{
				// Without credentials to ask for, the exception passed in is logged and decides
				// the status.
				Logger.Exception(ex);
				instance.Status = ServerInstanceHelper.GetServerStatus(ex);
			}

			return instance;
		}

		private List<EnforceRulePrincipal> GetCheckedRules()
		{
			// Rules come back in the order of the option rows, and the full rule list is fetched
			// again for each row.
			List<HealthCheckMyDefaultViewModel> list = ManageOptions.Instance.QuickHealthCheckOptions;

			List<EnforceRulePrincipal> enforceRulePrincipals = new List<EnforceRulePrincipal>();
			EnforceRulePrincipal principal;
			foreach (var row in list)
			{
				// Rule ids are compared as strings against ID.ToString(); a row with no matching
				// rule is skipped.
				principal = RunRulesUtils.Instance.GetAllHealthCheckRules().FirstOrDefault(x => x.ID.ToString().Equals(row.RuleId));
				if (principal != null)
				{
					enforceRulePrincipals.Add(principal);
				}
			}
			return enforceRulePrincipals;
		}

		private bool IsSupported(ServerInstance instance, int version)
		{
			// An empty Version returns false without connecting.
			if (!string.IsNullOrEmpty(instance.Version))
			{
				using (Microsoft.Data.SqlClient.SqlConnection connection = new Microsoft.Data.SqlClient.SqlConnection(ConnectionHelper.GetSqlConnectionString(instance)))
				{
					try
					{
						connection.Open();
						Version systemVersion = new Version(connection.ServerVersion);
						// The version argument is replaced by the server-reported major version
						// times ten; for example, a ServerVersion of "15.00.2000" gives 150. If
						// opening fails, the value passed by the caller is used for the check
						// below.
						version = systemVersion.Major * 10;

						Microsoft.Data.SqlClient.SqlCommand command = connection.CreateCommand();
						command.CommandType = CommandType.Text;
						command.CommandText = string.Format("SELECT SERVERPROPERTY ('productlevel')");
						productLevel = command.ExecuteScalar().ToString();
						command.CommandText = string.Format("SELECT @@VERSION v");
						string resultVersion = command.ExecuteScalar().ToString();
						// The @@VERSION text is cut at the first '('. If there is none, Substring
						// throws and the error is logged, leaving the edition unread.
						result = resultVersion.Substring(0, resultVersion.IndexOf('(')).Trim();
						instance.VName = result;
						command.CommandText = string.Format("SELECT SERVERPROPERTY('Edition')");
						instance.ProductEdition = command.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
						Logger.Exception(ex);
					}
				}
				if (version >= MIN_SUPPORTED_SQL_SERVER_VERSION)
				{
					return true;
				}
			}
			return false;
		}

		private void QuickActionAfterAddServer(Shared.Info.SqlServerInfo sqlServerInfo)
		{
            // Each action runs only when its general setting is on, and the health check's task is
            // not awaited.
            if (ManageOptions.Instance.GeneralSettings.runQuickHealth)
            {
                Instance.PerformQuicHealthCheck(sqlServerInfo);
            }
            if (ManageOptions.Instance.GeneralSettings.createQuickSnapshot)
            {
                PerformQuickSnapshot(sqlServerInfo);
            }
		}
	}
}
