namespace SelsaRen.Ssc.Installer
{
    using System;
    using System.Linq;
    using Communication;
    using SelsaRen.Common.Logging;
    using Properties;
    using System.IO;
    using System.Reflection;

    /// <summary>
    ///     Represents methods for testing, updating SSC agent for user scripts, version history
    /// </summary>
    public class PermanentAgentInstaller : HostInstaller
    {
        /// <summary>
        ///     Mode for permanent agent installer
        /// </summary>
        public enum InstallerMode
        {
            /// <summary>
            ///     Copy configuration files
            /// </summary>
            CopyFiles = 0,
            /// <summary>
            ///     Update configuration files
            /// </summary>
            UpdateConfiguration = 1,
            /// <summary>
            ///     Test configuration files
            /// </summary>
            TestConfiguration = 2,
        }

        private InstallerMode m_mode;

        /// <summary>
        ///     Get/set the test timeout in miliseconds
        /// </summary>
        public int TestTimeout { get; set; } = 5000;

        /// <summary>
        ///     SSC agent definition
        /// </summary>
        public RemoteAgent Agent { get; }

        /// <summary>
        ///     Error code to message wrapper
        /// </summary>
        public Func<int, string> ErrorCodeToMessage;

        /// <summary>
        ///     Auto restart the installer after copying the files
        /// </summary>
        public bool AutoRestartOnFileCopy { get; set; }

        /// <summary>
        ///     Gets or sets the folder of local installer files (in case it needs to be changed)
        /// </summary>
        public string SourceFilesLocation { get; private set; }

        /// <summary>
        ///     Fires when user inserted invalid password or username
        /// </summary>
        public event Action IncorrectUsernameOrPassword;

        /// <summary>
        ///     Creates a new instance of <see cref="PermanentAgentInstaller"/>
        /// </summary>
        /// <param name="machineNetBiosAddress">Address of the host machine or instance machine</param>
        /// <param name="agent">Agent definition, <see cref="RemoteAgent"/></param>
        /// <param name="mode">Installer mode type</param>
        public PermanentAgentInstaller(string machineNetBiosAddress, RemoteAgent agent, InstallerMode mode = InstallerMode.CopyFiles) : base(machineNetBiosAddress)
        {
            // AutoInstallLocalSsc is enabled for every permanent agent installer, in every mode.
            AutoInstallLocalSsc = true;
            Agent = agent;
            m_mode = mode;
        }

        /// <summary>
        ///     Initializes the steps into
        ///     which the specific tasks will be logically divided.
        /// </summary>
        public override System.Collections.Generic.List<string> InitializeSteps()
        {
            // Update and test modes report a single step; only CopyFiles uses the base steps.
            switch (m_mode)
            {
                case InstallerMode.UpdateConfiguration:
                    return new System.Collections.Generic.List<string>() {GuiStrings.SscUpdateConfiguration };
                case InstallerMode.TestConfiguration:
                    return new System.Collections.Generic.List<string>() {GuiStrings.SscTestConfiguration };
                default:
                    return base.InitializeSteps();
            }
        }

        /// <summary>
        ///     Checks if SSC agent is running on remote machine
        /// </summary>
        /// <param name="address">Address of the machine</param>
        /// <returns><c>True</c> if SSC agent is running; otherwise <c>false</c></returns>
        public bool IsAgentRunning(string address)
        {
            try
            {
                var controller = GetController(address);
                return controller.IsServiceRunning(Agent.Configuration.ServiceId);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }

        /// <summary>
        ///     Fires when agent needs to stop its operation 
        /// </summary>
        public event Action OnStopAgent;

        /// <summary>
        ///     Starts SSC agent if it is installed (updated or not)
        /// </summary>
        /// <param name="address">Address of the machine</param>
        /// <returns><c>True</c> if SSC agent is started successfully; otherwise <c>false</c></returns>
        public bool StartAgentIfInstalled(string address)
        {
            try
            {
                string serviceId = Agent.Configuration.ServiceId;
                var controller = GetController(address);

                // A service that is not installed counts as success, so hosts without the agent do
                // not fail a restart.
                if (!controller.IsServiceInstalled(Agent.Configuration.ServiceId))
                    return true;

                return controller.StartService(serviceId);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }

        /// <summary>
        ///     Starts the process of installing SSC user agent.
        /// </summary>
        /// <returns><c>true</c> on success, <c>false</c> on error.</returns>
        public override bool StartWork()
        {
            // Only CopyFiles runs the base host work; update and test modes go straight to the
            // agent.
            switch (m_mode)
            {
                case InstallerMode.UpdateConfiguration:
                    return UpdateConfiguration();
                case InstallerMode.TestConfiguration:
                    return TestConfiguration();
                default:
                    if (!base.StartWork())
                        return false;

                    return CopyAgentFilesAndRestart();
            }
        }

        /// <summary>
        ///     Stops SSC user agent service, but doesn't uninstall it.
        /// </summary>
        /// <param name="address">Address of the host machine or instance machine</param>
        public void StopService(string address)
        {
            var controller = GetController(address);

            // Monitoring is stopped before the service so the stop is not reported or undone as a
            // failure.
            controller.StopMonitoringService(Agent.Configuration.ServiceId);

            try
            {
                // Listeners are notified only while the agent is still running; errors from the
                // check or handler are ignored so the service stop still happens.
                if (IsAgentRunning(address))
                    OnStopAgent?.Invoke();
            }
            catch (Exception)
            {
                // ignored
            }

            controller.StopService(Agent.Configuration.ServiceId);
        }

        /// <summary>
        ///     Force update of the SSC agent to the latest version of the SSC host.
        /// </summary>
        /// <returns><c>true</c> on success; otherwise false.</returns>
        public bool UpdateAgent()
        {
            // The host is updated before the agent files so the agent matches the host version.
            if (!UpdateSscHost(m_machineNetBiosAddress))
                return false;

            return CopyAgentFilesAndRestart(m_machineNetBiosAddress);
        }

        private bool CopyAgentFilesAndRestart()
        {
            // Without cluster nodes or replicas only the configured machine is updated; otherwise
            // that machine itself is skipped and only nodes and replica hosts are updated.
            if ((ClusterNodes == null || ClusterNodes.Count == 0) && (AlwaysOn == null || !AlwaysOn.ExistReplicas))
                return CopyAgentFilesAndRestart(m_machineNetBiosAddress);

            if (ClusterNodes != null)
            {
                // Machines are updated one after another and the first failure stops the rest,
                // leaving earlier machines already updated.
                foreach (var address in ClusterNodes)
                {
                    if (!CopyAgentFilesAndRestart(address))
                        return false;
                }
            }

            if (AlwaysOn != null)
            {
                if (AlwaysOn.Replicas != null)
                {
                    foreach (var address in AlwaysOn.Replicas)
                    {
                        if (!CopyAgentFilesAndRestart(address.HostName))
                            return false;
                    }
                }

                if (AlwaysOn.FciReplicas != null)
                {
                    foreach (var replica in AlwaysOn.FciReplicas)
                    {
                        // Each failover-cluster replica has its agent updated on every node, since
                        // any node can host the instance.
                        foreach (var address in replica.ClusterNodes)
                        {
                            if (!CopyAgentFilesAndRestart(address.HostName))
                                return false;
                        }
                    }
                }
            }

            return true;
        }

        private bool CopyAgentFilesAndRestart(string address)
        {
            try
            {
                // The service is stopped first so the copied files can replace ones in use.
                StopService(address);

                string defaultSourcePath = SourceFilesLocation;

                // Got installer files from folder
                if (string.IsNullOrWhiteSpace(defaultSourcePath))
                    defaultSourcePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                var controller = GetController(address);
                foreach (RemoteFile file in Agent.Files)
                {
                    var sourceFilePath = GetFileSourcePath(defaultSourcePath, file);
                    if (!controller.CopyFileToServer(sourceFilePath, Agent.GetDestinationPath(file)) && !file.IgnoreCopyFail)
                        return false;
                }

                foreach (RemoteFile file in Agent.Files.Where(p => p.ExecuteAfterCopy))
                {
                    if (!controller.ExecuteFile(Agent.GetDestinationFilenameWithPath(file), file.Parameters) && !file.IgnoreExecutionErrors)
                        return false;
                }

                // Without AutoRestartOnFileCopy the service stays stopped after the copy.
                if (AutoRestartOnFileCopy)
                {
                    if (!StartAgentIfInstalled(address))
                        return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }

        private bool TestConfiguration()
        {
            try
            {
                SscController controller = GetController();
                Logger.Info($"Testing configuration, controller: {controller}, agent configuration: {Agent.Configuration}, timeout: {TestTimeout}");
                var result = controller.TestConfiguration(Agent.Configuration, TestTimeout);

                string message;
                // The negative codes are handled here; any other code is mapped through
                // ErrorCodeToMessage, and an empty or missing message means the test passed.
                switch (result)
                {
                    case -10001:
                        // A subscribed IncorrectUsernameOrPassword handler replaces the generic
                        // start-failed error, so the caller can ask for credentials again.
                        if (IncorrectUsernameOrPassword != null)
                            IncorrectUsernameOrPassword();
                        else
                            ProgressUpdate?.ReportError(GuiStrings.TestErrorStartFailed);
                        return false;
                    case -10002:
                        ProgressUpdate?.ReportError(GuiStrings.TestErrorStopFailed);
                        return false;
                    case -10000: // Unhandled exceptions on service
                        ProgressUpdate?.ReportError(GuiStrings.TestErrorUnknown);
                        return false;
                    default:
                        message = null;
                        // With no ErrorCodeToMessage set every unhandled code, including errors,
                        // counts as success.
                        message = ErrorCodeToMessage?.Invoke(result);
                        if (string.IsNullOrEmpty(message))
                            return true;
                        else
                            ProgressUpdate?.ReportError(message);
                        return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                ProgressUpdate?.ReportError(ex.Message);
                return false;
            }
        }

        private bool UpdateConfiguration()
        {
            try
            {
                // The service is stopped before the new configuration is applied and it is started
                // again.
                StopService(m_machineNetBiosAddress);

                SscController controller = GetController();

                return controller.StartAndUpdateServiceConfiguration(Agent.Configuration);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }
    }
}
