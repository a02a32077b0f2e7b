/*
 * Checks for, installs and updates the server-side components service on a SQL Server machine and
 * on every cluster node and AlwaysOn replica it finds. StartWork runs the full sequence: for the
 * main machine, then each cluster node, each replica and each FCI replica node, it installs
 * locally, remotely or by manual hand-off; it then updates every host through UpdateSscHost.
 * UpdateClusterData and UpdateAlwaysOnData fill ClusterNodes and AlwaysOn, which both phases read,
 * so they must run before UpdateSscHost. Each query builds a fresh SscController, and most methods
 * log exceptions and return false or null rather than throw.
 */
using SelsaRen.Ssc.Installer.Forms;
using SelsaRen.Ssc.Installer.Properties;
using SelsaRen.Ssc.Communication;
using System;
using System.Net;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Ssc.Installer
{
	public class HostInstaller: IProgressInfo
	{
		/// <summary>
		/// The installer file is expected beside the running assembly, for both local runs and
		/// remote runs through paexec.
		/// </summary>
		private const string SSC_INSTALLER_FILENAME = "SelsaRenServerSideComponents.exe";
		private const string PAEXEC_FILENAME = "paexec.exe";

		/// <summary>
		/// Milliseconds, so 15 seconds; only the credential test waits with this limit.
		/// </summary>
		private const int MAX_PROCESS_TIMEOUT = 15000;

		/// <summary>
		/// The same switches are passed to the local run and to the remote paexec run.
		/// </summary>
		private const string SSC_INSTALLER_ARGUMENTS = "/SP /VERYSILENT /NOCANCEL /NORESTART";

		/// <summary>
		/// Lets StartStep report the update phase only once per StartWork run.
		/// </summary>
		private bool m_updateStepStarted;
		private const int ERROR_SUCCESS = 0;
		/// <summary>
		/// Values follow the order of the Win32 NETSETUP_JOIN_STATUS values that
		/// NetGetJoinInformation returns.
		/// </summary>
		public enum NetJoinStatus
		{
			NetSetupUnknownStatus = 0,
			NetSetupUnjoined,
			NetSetupWorkgroupName,
			NetSetupDomainName
		}

		/// <summary>
		/// Machine part of the address, used for controller calls and installs.
		/// </summary>
		protected string m_machineNetBiosAddress;
		/// <summary>
		/// Address as given, instance suffix included, passed to the cluster and AlwaysOn queries.
		/// </summary>
		protected string m_sqlServerFullName;

		public List<string> ClusterNodes {get; private set;}
		public string ClusterVirtualName {get; private set;}
        public AlwaysOnDataWithFCI AlwaysOn { get; private set; }

		/// <summary>
		/// Resolved once in the constructor by DNS and not refreshed.
		/// </summary>
		public bool IsLocalHost {get;}
		
		public IWin32Window Parent { get; set; }
		public bool AutoInstallLocalSsc { get; set; }
		public bool SilentInstall { get; set; }
		public bool ForceInstall { get; set; }
		public IProgressUpdate ProgressUpdate { get; set; }

		/// <summary>
		/// When a handler is attached, it supplies remote credentials in place of the built-in
		/// domain credentials form.
		/// </summary>
		public event Func<IWin32Window, string, ExecData> OnRequestRemoteCredentials;

		/// <summary>
		/// Example: "SQL01\INST1" keeps the full string for SQL queries and "SQL01" as the machine
		/// name.
		/// </summary>
		public HostInstaller(string machineNetBiosAddress)
		{
			m_sqlServerFullName = machineNetBiosAddress;
			m_machineNetBiosAddress = ExtractMachineName(machineNetBiosAddress);
			IsLocalHost = CheckLocalHost(m_machineNetBiosAddress);
		}

		/// <summary>
		/// Builds a throwaway instance and logs any failure, so a failure yields null rather than
		/// an exception.
		/// </summary>
		public static MvoInfo CheckSQLServerSupport(string sqlServerAddress)
		{
			try
			{
				HostInstaller hostInstaller = new HostInstaller(sqlServerAddress);

				return hostInstaller.GetSQLServerSupportInfo(sqlServerAddress);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return null;
		}

		public static AlwaysOnDataWithFCI GetAlwaysOnInfo(string sqlAddress)
		{
			try
			{
				HostInstaller hostInstaller = new HostInstaller(sqlAddress);
                hostInstaller.UpdateAlwaysOnData();
				return hostInstaller.AlwaysOn;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return null;
		}

		/// <summary>
		/// Returns null both when the machine is not a cluster and when the lookup fails.
		/// </summary>
		public static ClusterData GetClusterInfo(string sqlAddress)
		{
			try
			{
				HostInstaller hostInstaller = new HostInstaller(sqlAddress);

				hostInstaller.UpdateClusterData();
				if (hostInstaller.ClusterNodes != null)
				{
					return new ClusterData 
					{
						ClusterVirtualName = hostInstaller.ClusterVirtualName, 
						ClusterNodes = hostInstaller.ClusterNodes 
					};
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return null;
		}

		/// <summary>
		/// Tries sourceLocation\Filename first and falls back to sourceLocation\SubFolder\Filename
		/// only when the first is missing; if neither exists, it still returns the first path.
		/// </summary>
		public static string GetFileSourcePath(string sourceLocation, RemoteFile file)
		{
			string sourcePath = Path.Combine(sourceLocation, file.Filename);

			if (!string.IsNullOrEmpty(file.SubFolder) && !File.Exists(sourcePath))
			{
				Logger.Info("File not exist: " + sourcePath);

				string subSourcePath = Path.Combine(sourceLocation, file.SubFolder, file.Filename);
				bool isExist = File.Exists(subSourcePath);

				Logger.Info(string.Format("Check for file in SubFolder({0}): {1}", isExist, subSourcePath));

				if (isExist)
				{
					sourcePath = subSourcePath;
				}
			}

			return sourcePath;
		}

		/// <summary>
		/// Runs the installer elevated and waits with no time limit; it returns the installer's
		/// exit code, or the exception HResult if the start fails, for example when the elevation
		/// prompt is declined.
		/// </summary>
		public static int InstallHostLocally()
		{
			try
			{
				using (Process process = new Process())
				{		
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.FileName = Path.Combine(
						Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), SSC_INSTALLER_FILENAME);
					// The "runas" verb is honoured only through the shell, which is why
					// UseShellExecute is true here.
					process.StartInfo.Verb = "runas";
					process.StartInfo.Arguments = SSC_INSTALLER_ARGUMENTS;
					process.StartInfo.UseShellExecute = true;

					process.Start();
					process.WaitForExit();
					return process.ExitCode;
				}	
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return ex.HResult;
			}

			return 0;
		}

		/// <summary>
		/// Runs paexec with the credential-test arguments; a zero exit code means the credentials
		/// worked.
		/// </summary>
		public static bool TestRemoteCredentials(ExecData execData)
		{
			try
			{
				using (Process process = new Process())
				{		
					var fileDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.FileName = Path.Combine(fileDir, PAEXEC_FILENAME);
					process.StartInfo.Verb = "runas";
					process.StartInfo.Arguments = execData.GetCompiledArgumentsCredentialTest();
					process.StartInfo.UseShellExecute = false;

					process.Start();
					// If paexec is still running after the timeout, reading ExitCode throws and
					// the catch returns false.
					process.WaitForExit(MAX_PROCESS_TIMEOUT);
					return process.ExitCode == ERROR_SUCCESS;
				}	
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}
		}

		public virtual void CancelWork()
		{
		}
		
		/// <summary>
		/// Does nothing when the main host is not reachable; cluster and AlwaysOn data are
		/// refreshed first because UpdateSscHost walks them.
		/// </summary>
		public bool CheckAndUpdateSscHost()
		{
			if (!IsSscHostInstalled()) {
				return false;
			}

			UpdateClusterData();
			UpdateAlwaysOnData();
			
			return UpdateSscHost();
		}

		public List<LogFileData> CollectLogFiles(List<Tuple<string, string>> additionalLogFiles = null)
		{
			return GetController().CollectLogFiles(additionalLogFiles);
		}

		/// <summary>
		/// IsClusterV1 selects the controller API; the other API gives no FCI data, so FciReplicas
		/// is null in that case.
		/// </summary>
		public AlwaysOnDataWithFCI GetAlwaysOnData()
		{
			try
			{
				if (IsClusterV1)
				{
					return GetController().GetAlwaysOnDataV1(m_sqlServerFullName);
				}
				else
				{
					var aoData = GetController().GetAlwaysOnData(m_sqlServerFullName);
					return new AlwaysOnDataWithFCI(aoData.AgListener, aoData.Replicas, null);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			return null;
		}

		public List<SqlClusterData> GetClusterData()
		{
			try
			{
				if (IsClusterV1)
				{
					return GetController().GetClusterDataV1(m_sqlServerFullName);
				}
				else
				{
					return GetController().GetClusterData();
				}
				
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			return null;
		}

		public string HostVersion()
		{
			try
			{
				return GetController().ServiceVersion();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			// "N/A" marks a version that could not be read.
			return "N/A";
		}

		public virtual List<string> InitializeSteps()
		{
			return new List<string>(new[] { GuiStrings.SscCheck, GuiStrings.SscUpdate });
		}

		/// <summary>
		/// Returns -1 when no credentials are supplied, which CheckOrInstallHost treats as a user
		/// cancel. Otherwise it returns paexec's nonzero exit code, the exception HResult, or 0 on
		/// success.
		/// </summary>
		public int InstallHostRemotly(IWin32Window parent, string serverAddress)
		{
			try
			{
				ExecData remoteCredentials = GetRemoteCredentials(serverAddress);
				if (remoteCredentials == null)
					return -1;

				using (Process process = new Process())
				{		
					var fileDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.FileName = Path.Combine(fileDir, PAEXEC_FILENAME);
					process.StartInfo.Verb = "runas";
					process.StartInfo.Arguments = remoteCredentials.GetCompiledArguments(Path.Combine(fileDir, SSC_INSTALLER_FILENAME), SSC_INSTALLER_ARGUMENTS);
					process.StartInfo.UseShellExecute = false;

					process.Start();
					process.WaitForExit();
					if (process.ExitCode != ERROR_SUCCESS)
					{
						return process.ExitCode;
					}
				}	
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return ex.HResult;
			}
			return 0;
		}

		/// <summary>
		/// True only when the call succeeds and reports a domain join; a workgroup, unjoined or
		/// unknown status gives false.
		/// </summary>
		public bool IsServerPartOfTheDomain(string serverAddress)
		{
			IntPtr pStatus = IntPtr.Zero;

			try
			{
				NetJoinStatus status;

				if (NetGetJoinInformation(serverAddress, out pStatus, out status) == ERROR_SUCCESS && 
					status == NetJoinStatus.NetSetupDomainName)
					return true;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			finally
			{
				// NetGetJoinInformation allocates the name buffer, and it must be released with
				// NetApiBufferFree even when the status check fails.
				if (pStatus != IntPtr.Zero)
				{
					NetApiBufferFree(pStatus);
				}
			}
			return false;
		}
		
		/// <summary>
		/// A successful ping of the controller counts as installed; a null address means the main
		/// machine.
		/// </summary>
		public bool IsSscHostInstalled(string address = null)
		{
			try
			{
				return GetController(address).Ping(false, 1);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			return false;
		}

		public bool IsSscHostUpdateRequired(string address = null)
		{
			try
			{
				return GetController(address).UpdateNeeded();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			return false;
		}
		
		public virtual bool StartWork()
		{
			// Resetting the flag lets the later update phase report its step again in this run.
			ProgressUpdate?.StartStep(0);
			m_updateStepStarted = false;

			// The main machine comes first; the first host that fails stops the whole run without
			// going on to the update phase.
			if (!CheckOrInstallHost(m_machineNetBiosAddress))
				return false;

			UpdateClusterData();
			if (ClusterNodes != null && ClusterNodes.Count > 0)
			{
				foreach (string clusterNode in ClusterNodes)
				{
					Logger.Info("Checking server-side components on node: " + clusterNode);
					if (!CheckOrInstallHost(clusterNode))
						return false;
				}
			}

            UpdateAlwaysOnData();
			if (AlwaysOn != null)
			{
				foreach (var replica in AlwaysOn.Replicas)
				{
					Logger.Info("Checking server-side components on replica: " + replica.HostName);
					if (!CheckOrInstallHost(replica.HostName))
						return false;
				}
				if (AlwaysOn.FciReplicas != null)
				{
					foreach (var fciReplica in AlwaysOn.FciReplicas)
					{
						Logger.Info("Checking server-side components on FCI Replica: " + fciReplica.ClusterName.HostName);
						foreach (var fciReplicaNode in fciReplica.ClusterNodes)
						{
							Logger.Info("FCI Replica node: " + fciReplicaNode.HostName);
							if (!CheckOrInstallHost(fciReplicaNode.HostName))
								return false;

						}
					}
				}
			}

			return UpdateSscHost();
		}

		/// <summary>
		/// Clearing AlwaysOn first means a failed query leaves null and not stale data from an
		/// earlier call.
		/// </summary>
		public void UpdateAlwaysOnData()
		{
			AlwaysOn = null;
			try
			{
				AlwaysOn = GetAlwaysOnData();
				if (AlwaysOn != null)
				{
					Logger.Info("AlwaysOn detected on " + m_machineNetBiosAddress + ". Updating node data:");
					foreach (HostInfo replica in AlwaysOn.Replicas)
					{
						// Host names are replaced in place with reachable addresses, so the
						// install and update loops use those addresses.
						replica.HostName = replica.GetAccessibleAddress();
						Logger.Info("Found replica on: " + replica.HostName);
                    }
                    
                    if (AlwaysOn.FciReplicas != null)
                    {
                        foreach (SqlClusterData clusterFci in AlwaysOn.FciReplicas)
                        {
                            Logger.Info("Found replica on FCI: " + clusterFci.ClusterName.HostName);
                            foreach (HostInfo clusterNode in clusterFci.ClusterNodes)
                            {
                                clusterNode.HostName = clusterNode.GetAccessibleAddress();
                            }
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public bool UpdateHostService(string updatePath = "", string address = null)
		{
			try
			{
				// An empty path means the directory of the running assembly, where the installer
				// files sit.
				if (string.IsNullOrEmpty(updatePath))
				{
					updatePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				}
				return GetController(address).Update(updatePath);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return false;
		}

		public bool UpdateSscHost()
		{
			StartStep();
			
			// With no cluster nodes and no AlwaysOn replicas, only the main machine is updated;
			// otherwise only the listed nodes and replicas are updated, and the first failure
			// stops the loop.
			if ((ClusterNodes == null || ClusterNodes.Count == 0) && (AlwaysOn == null || !AlwaysOn.ExistReplicas))
			{
				return UpdateSscHost(m_machineNetBiosAddress);
			}

			if (ClusterNodes != null && ClusterNodes.Count > 0)
			{
				foreach (string clusterNode in ClusterNodes)
				{
					if (!UpdateSscHost(clusterNode))
						return false;
				}
			}

			if (AlwaysOn != null)
			{
				if (AlwaysOn.Replicas != null)
				{
					foreach (var replica in AlwaysOn.Replicas)
					{
						if (!UpdateSscHost(replica.HostName))
							return false;
					}
				}

				if (AlwaysOn.FciReplicas != null)
				{
					foreach (var fciReplica in AlwaysOn.FciReplicas)
					{
						if (fciReplica.ClusterNodes != null)
						{
							foreach (var fciNode in fciReplica.ClusterNodes)
							{
								if (!UpdateSscHost(fciNode.HostName))
									return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// A new controller is built on every call; a null or empty address targets the main
		/// machine.
		/// </summary>
		protected SscController GetController(string serverAddress = null)
		{
			if (string.IsNullOrEmpty(serverAddress))
				serverAddress = m_machineNetBiosAddress;

			return new SscController(serverAddress);
		}

		protected void StartStep()
		{
			if (!m_updateStepStarted)
			{
				if (ProgressUpdate != null)
				{
					ProgressUpdate.StartStep(0);
				}
				m_updateStepStarted = true;
			}
		}

		/// <summary>
		/// ClusterNodes stays null when no cluster matches the machine name or the query fails;
		/// ClusterVirtualName is set only on a match, so otherwise it keeps its earlier value.
		/// </summary>
		protected void UpdateClusterData()
		{
			ClusterNodes = null;
			try
			{
				var clusters = GetClusterData();
				if (clusters == null)
				{
					return;
				}
				// Picks the cluster whose virtual name matches this machine, so a node name alone
				// does not match.
				SqlClusterData clrData = clusters.FirstOrDefault(p => p.ClusterName.Equal(m_machineNetBiosAddress));
				if (clrData != null)
				{
					ClusterVirtualName = clrData.ClusterName.HostName;
					Logger.Info("Cluster: " + this.ClusterVirtualName + " detected on " + m_machineNetBiosAddress + ". Updating node data:");

					ClusterNodes = new List<string>();

                    foreach (HostInfo clusterNode in clrData.ClusterNodes)
					{
						var hostName = clusterNode.GetAccessibleAddress();
						Logger.Info("Found cluster node on: " + hostName);
						ClusterNodes.Add(hostName);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		/// <summary>
		/// A host that needs no update counts as a success; a failed update reports the update
		/// error before returning false.
		/// </summary>
		protected bool UpdateSscHost(string address)
		{
			if (!IsSscHostUpdateRequired(address))
				return true;

			if (UpdateHostService(address: address))
				return true;

			if (ProgressUpdate != null)
			{
				ProgressUpdate.ReportError(GuiStrings.SscHostUpdateFailed);
			}
			return false;
		}

		/// <summary>
		/// A host is local when any address it resolves to is a loopback address or one of this
		/// machine's addresses; any DNS failure gives false.
		/// </summary>
		private bool CheckLocalHost(string address)
		{
			try
			{
				var hostIPs = Dns.GetHostAddresses(address);
				var localIPs = Dns.GetHostAddresses(Dns.GetHostName());

				return hostIPs.Any(hostIp => IPAddress.IsLoopback(hostIp) || localIPs.Contains(hostIp));
			}
			catch
			{
				return false;
			}
		}

		private bool CheckOrInstallHost(string serverAddress)
		{
			// ForceInstall reinstalls even where the service already answers.
			if (IsSscHostInstalled(serverAddress) && !ForceInstall)
				return true;

			var isLocal = CheckLocalHost(serverAddress);
			// A remote host outside a domain cannot be reached through paexec, so the user gets
			// the manual install path and the run stops.
			if (!isLocal && !IsServerPartOfTheDomain(serverAddress))
			{
				ManualInstall(serverAddress);
				return false;
			}

			var exitCode = 0;

			if (isLocal)
			{
				// Unless auto-install is on, any answer other than Yes, Cancel included, ends the
				// run with a null error, which raises no failure message.
				if (!AutoInstallLocalSsc && MetroMessage.Question((IWin32Window)ProgressUpdate, GuiStrings.SscInstallPrompt, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
				{
					ProgressUpdate.ReportError(null);
					return false;
				}
					
				exitCode = InstallHostLocally();
			}
			else
			{
				exitCode = InstallHostRemotly(Parent, serverAddress);
			}

			if (exitCode != ERROR_SUCCESS)
			{
				if (exitCode == -1) 
				{
					ProgressUpdate.ReportError(null); //don't show critical error message if user cancels remote credential validation	
				}
				else
				{
					ProgressUpdate.ReportError(string.Format(GuiStrings.SscInstallFailed, exitCode));
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// The text before the first backslash is the machine; "(local)" and "." map to this
		/// computer's name.
		/// </summary>
		private string ExtractMachineName(string fullAddress)
		{
			string machineName = fullAddress.Split('\\')[0];

			if (machineName.Equals("(local)", StringComparison.OrdinalIgnoreCase) || machineName.Equals(".", StringComparison.OrdinalIgnoreCase))
			{
				machineName = Environment.MachineName;
			}

			return machineName;
		}

		/// <summary>
		/// The form or event handler must run on the UI thread, so a call from a worker thread is
		/// re-sent through Invoke when ProgressUpdate is a Control. A null result means the user
		/// cancelled.
		/// </summary>
		private ExecData GetRemoteCredentials(string serverAddress)
		{
			Control parent = ProgressUpdate as Control;
			if (parent != null && parent.InvokeRequired)
			{
				return (ExecData)parent.Invoke(new Func<string, ExecData>(GetRemoteCredentials), serverAddress);
			}
			
			if (OnRequestRemoteCredentials != null)
			{
				return OnRequestRemoteCredentials(parent, serverAddress);
			}

			using (DomainCredentialsForm credentialsForm = new DomainCredentialsForm(serverAddress))
			{
				if (credentialsForm.ShowForm(parent) != DialogResult.OK)
					return null;

				return credentialsForm.ExecData;
			}
		}

        /// <summary>
        /// Asks the main machine's controller about the full SQL address, instance included.
        /// </summary>
        private MvoInfo GetSQLServerSupportInfo(string sqlServerAddress)
		{
			try
			{
				SscController controller = GetController();

				return controller.CheckSQLServerSupport(sqlServerAddress);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return null;
		}

		/// <summary>
		/// The method re-runs itself on the UI thread for the same reason as GetRemoteCredentials.
		/// If the user confirms, it copies the installer into a per-server temp folder and opens
		/// Explorer with the file selected.
		/// </summary>
		private void ManualInstall(string serverAddress)
		{
			Control parent = ProgressUpdate as Control;
			if (parent != null && parent.InvokeRequired)
			{
				parent.Invoke(new Action<string>(ManualInstall), serverAddress);
				return;
			}

			using (var form = new ManualSscInstallForm(serverAddress))
			{
				if (form.ShowDialog((IWin32Window)ProgressUpdate) != DialogResult.OK)
					return;
			}

			var saveDir = Path.Combine(Path.GetTempPath(), string.Format(GuiStrings.CopyToServerAndRun, serverAddress));
			var sscPath = Path.Combine(saveDir, SSC_INSTALLER_FILENAME);

			Directory.CreateDirectory(saveDir);
			try
			{
				// An existing copy is deleted because File.Copy does not overwrite by default;
				// copy errors are ignored and Explorer still opens.
				if (File.Exists(sscPath))
				{
					File.Delete(sscPath);
				}
				File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
					SSC_INSTALLER_FILENAME), sscPath);

			}
			catch
			{ }

			Process.Start("explorer.exe", "/select," + sscPath);
		}

		[DllImport("Netapi32.dll", SetLastError = true)]
		private static extern int NetApiBufferFree(IntPtr Buffer);

		[DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);

		private bool IsClusterV1
		{
			get
			{
				var sscControllerVersion = new System.Version(GetController().ServiceVersion());
				var fivePointHundredSevenVersion = new System.Version("5.0.0107.0");

				return new System.Version(sscControllerVersion.Major, sscControllerVersion.Minor, sscControllerVersion.Build, 0) > fivePointHundredSevenVersion;
			}
		}
	}
}
