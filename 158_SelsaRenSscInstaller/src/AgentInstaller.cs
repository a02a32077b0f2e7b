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
    ///     Represents installation methods related to <see cref="RemoteAgent"/>
    /// </summary>
    public class AgentInstaller : HostInstaller
    {
        /// <summary>
        ///     SSC agent definition
        /// </summary>
        public RemoteAgent Agent { get; }

        /// <summary>
        ///     Gets or sets the folder of local installer files (in case it needs to be changed)
        /// </summary>
        public string SourceFilesLocation { get; private set; }

        /// <summary>
        ///     Creates a new instance of <see cref="AgentInstaller"/>
        /// </summary>
        /// <param name="machineNetBiosAddress">Address of the machine</param>
        /// <param name="agent"><see cref="RemoteAgent"/> that is going to be installed, <see cref="ApplicationConfiguration"/> in it will be changed to new (if it exist and version is ok, the old one will be overriden)</param>
        public AgentInstaller(string machineNetBiosAddress, RemoteAgent agent) : base(machineNetBiosAddress)
        {
            Agent = agent;
        }

        /// <summary>
        ///     Check if the SSC agent is installed and up to date.
        /// </summary>
        /// <returns>Returns <c>true</c>if sql Server version is supported and SSC agent was started without errors; otherwise false.</returns>
        public bool CheckAndStartAgent()
        {
            // Short-circuits: the agent is only started or updated after the host check passes; a
            // failed host check never touches the agent.
            return CheckAndUpdateSscHost() && UpdateAndStartAgent();
        }

        /// <summary>
        ///     Checks if SSC agent is installed on the remote machine
        /// </summary>
        /// <returns>Returns <c>true</c> if the agent is installed; otherwise <c>false</c>.</returns>
        public bool IsAgentInstalled()
        {
            try
            {
                // Any failure reaching the controller or querying the service is logged and
                // reported as "not installed", which makes StartWork run the install step.
                SscController controller = GetController();
                return controller.IsServiceInstalled(Agent.Configuration.ServiceId);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }

        /// <summary>
        ///     Fires when agent update is needed (agent installed on the machine is not up to date). It can have the result values:
        ///     - <c>true</c>: when user pressed 'YES' and the agent update is required.
        ///     - <c>false</c>: when the installation process is aborted (user pressed 'NO').
        /// </summary>
        public event Func<bool> OnAgentUpdateNeeded;

        /// <summary>
        ///     Fires when agent needs to stop its operation 
        /// </summary>
        public event Action OnStopAgent;

        /// <summary>
        ///     Starts the process of installing/updating SSC agent.
        /// </summary>
        /// <returns><c>true</c> on success, <c>false</c> on error or failure.</returns>
        public override bool StartWork()
        {
            if (!base.StartWork())
                return false;

            // A missing agent gets its own step reported before UpdateAndStartAgent, which will
            // then fall through to a full install.
            if (!IsAgentInstalled())
                StartStep();

            return UpdateAndStartAgent();
        }

        /// <summary>
        ///     Uninstall SSC agent, install SSC agent from remote machine
        /// </summary>
        /// <returns><c>true</c> on success; otherwise false.</returns>
        private bool InstallAgent()
        {
            try
            {
                try
                {
                    // Gives listeners a chance to stop the running agent before its service is
                    // removed; a throwing handler must not abort the install, so errors are
                    // swallowed.
                    if (IsAgentInstalled())
                        OnStopAgent?.Invoke();
                }
                catch
                {
                    // ignored
                }

                SscController controller = GetController();

                // An empty or whitespace SourceFilesLocation falls back to the folder of the
                // executing assembly.
                string defaultSourcePath = SourceFilesLocation;

                //Uninstall the SSC agent on remote machine
                controller.StopServiceAndRemoveServiceConfiguration(Agent.Configuration.ServiceId);

                // Copies the SSC agent installation files to remote machine
                if (string.IsNullOrWhiteSpace(defaultSourcePath))
                    defaultSourcePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // Files are copied in list order; a failed copy stops the install unless the file
                // is marked IgnoreCopyFail.
                foreach (RemoteFile file in Agent.Files)
                {
                    var sourceFilePath = GetFileSourcePath(defaultSourcePath, file);
                    if (!controller.CopyFileToServer(sourceFilePath, Agent.GetDestinationPath(file)) && !file.IgnoreCopyFail)
                        return false;
                }

                // Execution runs only after every file is copied, so an executed file can rely on
                // the others being in place.
                foreach (RemoteFile file in Agent.Files.Where(p => p.ExecuteAfterCopy))
                {
                    if (!controller.ExecuteFile(Agent.GetDestinationFilenameWithPath(file), file.Parameters) && !file.IgnoreExecutionErrors)
                        return false;
                }

                // The service is started with the current configuration only after all files are
                // copied and run.
                return controller.StartAndUpdateServiceConfiguration(Agent.Configuration);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }

        /// <summary>
        ///     Starts agent if is already installed
        /// </summary>
        /// <returns><c>true</c> on success; otherwise <c>false</c>.</returns>
        private bool StartRemoteAgent()
        {
            try
            {
                SscController controller = GetController();

                return controller.RegisterOrStartOnDemandServiceAndUpdateServiceConfiguration(
                    Agent.Configuration);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return false;
            }
        }

        /// <summary>
        /// Tries to start the existing agent first; if that fails, or the update handler asks for
        /// an update, reinstalls once and retries with reinstall off, so recursion is at most one
        /// level deep.
        /// </summary>
        private bool UpdateAndStartAgent(bool reinstall = true)
        {
            if (StartRemoteAgent())
            {
                // With no handler subscribed a started agent is treated as up to date.
                if (OnAgentUpdateNeeded == null)
                    return true;

                try
                {
                    // false means the user declined the update, so the running agent is kept; true
                    // falls through to reinstall.
                    if (!OnAgentUpdateNeeded.Invoke())
                        return true;
                }
                catch (Exception ex)
                {
                    // A throwing handler is logged and treated as a request to reinstall.
                    Logger.Exception(ex);
                }
            }

            // Second pass after a reinstall: failing to start again is reported instead of
            // reinstalling in a loop.
            if (!reinstall)
            {
                ProgressUpdate.ReportError(GuiStrings.SscInstallFailed);
                return false;
            }

            if (!InstallAgent())
            {
                ProgressUpdate.ReportError(GuiStrings.SscInstallFailed);
                return false;
            }

            return UpdateAndStartAgent(reinstall: false);
        }
    }
}
