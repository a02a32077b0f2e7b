/*
 * Fetches one status snapshot from the central service and turns it into display strings and flags
 * for a server overview panel. LoadData is the entry point: it sends a single status request,
 * scans the per-instance statuses for problems, and then fills either the global and
 * central-instance fields or the audited-instance fields, depending on whether the selected tree
 * item is the central server. Failure paths reset the affected groups to "n/a" placeholders
 * through the Clear methods. The scan sets HasProblem, HasActivationProblem,
 * SpaceLowOrTamperingDetected and ProblemsStatus, and the later load steps read these, so the scan
 * must run first. Listeners learn that the fields are settled through DataFetchingDone, which is
 * raised on every return path except a null server.
 */
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.SystemStatus;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Activation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using SelsaRen.Audit.Shared.Event;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    public class ServerOverviewViewModel
    {
        #region Definitions

        /// <summary>
        /// Chooses the overview icon. Problems is set whenever global data is cleared, and whenever
        /// the system status or the scanned problems report trouble.
        /// </summary>
        public enum Images
        {
            AllOk,
            Problems
        }

        #endregion

        #region Fields

        /// <summary>
        /// Filled by SearchForProblemsInServers with audited, non-central servers whose status
        /// lists at least one problem. It is cleared only after the null-status and activation
        /// checks pass, so those early returns keep the previous entries.
        /// </summary>
        public List<ServersTreeItemWrapper> ServersWithProblems = new List<ServersTreeItemWrapper>();

        /// <summary>
        /// Holds the text of the server currently visited in the scan loop; it is used only to
        /// build the ProblemsStatus messages.
        /// </summary>
        private string m_serverName;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the same wrapper that was passed to LoadData, including when the server is
        /// disconnected and nothing was fetched.
        /// </summary>
        public event Action<ServersTreeItemWrapper> DataFetchingDone;

        #endregion

        #region Properties

        public ActivationState? ApplicationActivation { get; private set; }

        public bool ApplicationLicence { get; private set; }

        public string ApplicationVersion { get; private set; }

        public string AuditingInstances { get; set; }

        public string AvaiableFreeSpace { get; private set; }

        public string Capacity { get; private set; }

        public string CentralStatus { get; set; }

        public string DatabaseSize { get; set; }

        public string DiskAvaiableFreeSpace { get; private set; }

        public string DiskCapacity { get; private set; }

        public string DiskTemporaryFolder { get; private set; }

        /// <summary>
        /// Set by the scan when the system status is not activated. Inside the scan loop it is
        /// reset to false for each server visited.
        /// </summary>
        public bool HasActivationProblem { get; private set; }

        public bool HasProblem { get; set; }

        public Images Image { get; set; }

        public bool? IsApplicationConfigurationStopped { get; private set; }

        public bool? IsAuditingInstanceStopped { get; private set; }

        public bool IsBAConfigured { get; set; }

        public bool? IsBeforeAfterValidated { get; private set; }

        public string LastOperation { get; set; }

        public string LastOperationRecieved { get; set; }

        public string LastOperationText { get; set; }

        public string NumberOfLicences { get; private set; }

        public string ProblemsStatus { get; private set; }

        public string Running { get; set; }

        /// <summary>
        /// While true, reported instance problems no longer cause the audited and central loaders
        /// to blank their detail fields.
        /// </summary>
        public bool SpaceLowOrTamperingDetected { get; private set; }

        public bool SQLServerCluster { get; private set; }

        public string SQLServerClusterName { get; private set; }

        public string SQLServerVersion { get; private set; }

        public string SQLVersionString { get; private set; }

        public string Status { get; set; }

        public string Stopped { get; set; }

        public string TemporaryFolder { get; private set; }

        public string TotalOperations { get; set; }

        public string Unresponsive { get; set; }

        public string Version { get; private set; }

        #endregion

        /// <summary>
        /// A null server returns without raising the event. A disconnected server raises the event
        /// without touching any field, so the values from the previous load stay in place.
        /// </summary>
        public void LoadData(ServersTreeItemWrapper server)
        {
            if (server == null)
            {
                return;
            }

            if (!server.IsConnected)
            {
                DataFetchingDone?.Invoke(server);
                return;
            }

            // The request always goes to the shared Communication instance. The selected server
            // only decides which status entry is read from the reply.
            var reply = Communication.Instance.SendMessage<CommGetStatusDataMessage>(new CommGetStatusDataMessage(), 10000);

            if (reply.Success)
            {
                SearchForProblemsInServers(reply.Message);

                // When activation is missing, every group is blanked and only the activation
                // prompt is shown. Status starts with a newline.
                if (HasActivationProblem)
                {
                    ClearAllData();
                    Image = Images.Problems;
                    Status = Environment.NewLine + GuiStrings.PleaseActivateTheSoftware;
                    DataFetchingDone?.Invoke(server);
                    return;
                }

                // The central item gets both the global counters and its own instance details.
                // Audited servers get only instance details, so the global fields keep their last
                // values.
                if (server.IsCentral)
                {
                    LoadDataGlobalInstance(reply.Message);
                    // The status is matched by InstanceId against the item's session info. When
                    // nothing matches, the result is null, which the loader turns into cleared
                    // fields.
                    LoadDataCentralInstance(reply.Message.Statuses?.FirstOrDefault(s => s.InstanceId == server.ConfigurationInfo.SessionInfo));
                }
                else
                {
                    LoadDataAuditedInstance(reply.Message.Statuses?.FirstOrDefault(s => s.InstanceId == server.ConfigurationInfo.SessionInfo));
                }
            }
            else
            {
                // On a failed request, all groups are cleared and Status reads "not connected".
                ClearAllData();
                HasProblem = true;
            }

            DataFetchingDone?.Invoke(server);
        }

        /// <summary>
        /// Calls the Windows shell helper, which writes a byte count into the buffer as short text
        /// with a unit such as KB or GB.
        /// </summary>
        [DllImport("Shlwapi.dll", CharSet = CharSet.Auto)]
        private static extern long StrFormatByteSize(
            long fileSize,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder buffer,
            int bufferSize);

        private static string StrFormatByteSize(long filesize)
        {
            // The builder's capacity of 11 is passed as the buffer size, so the formatted text has
            // to fit in that many characters.
            var sb = new StringBuilder(11);

            StrFormatByteSize(filesize, sb, sb.Capacity);

            return sb.ToString();
        }

        /// <summary>
        /// Passes true, so Status ends up as the "not connected" text rather than the "connecting"
        /// text.
        /// </summary>
        private void ClearAllData()
        {
            ClearDataGlobalInstance(true);
            ClearDataCentralInstance();
            ClearDataAuditedInstance();
        }

        private void ClearDataAuditedInstance()
        {
            Version = "n/a";
            IsBeforeAfterValidated = null;
            IsAuditingInstanceStopped = null;

            SQLServerVersion = "n/a";
            SQLServerCluster = false;
            SQLServerClusterName = "n/a";

            TemporaryFolder = "n/a";
            AvaiableFreeSpace = "n/a";
            Capacity = "n/a";
        }

        private void ClearDataCentralInstance()
        {
            ApplicationVersion = "n/a";
            IsApplicationConfigurationStopped = null;

            ApplicationActivation = null;
            ApplicationLicence = false;
            NumberOfLicences = "n/a";

            SQLVersionString = "n/a";

            DiskTemporaryFolder = "n/a";
            DiskAvaiableFreeSpace = "n/a";
            DiskCapacity = "n/a";

            // DatabaseSize is reset to null rather than "n/a".
            DatabaseSize = null;
        }

        /// <summary>
        /// failedAttempt picks between the "not connected" text and an "attempting to connect" text
        /// built from the configured central host and port. Every call shown passes true.
        /// </summary>
        private void ClearDataGlobalInstance(bool failedAttempt)
        {
            Image = Images.Problems;
            LastOperationRecieved = "n/a";
            LastOperationText = "";
            LastOperation = "n/a";
            TotalOperations = "n/a";
            AuditingInstances = "n/a";
            Running = "n/a";
            Stopped = "n/a";
            Unresponsive = "n/a";
            CentralStatus = "n/a";

            if (failedAttempt)
            {
                Status = GuiStrings.NotConnectedToCentral;
            }
            else
            {
                Status = string.Format(GuiStrings.AttemptingToConnectToCentral, CentralConfig.Instance.CentralHostName, CentralConfig.Instance.CentralPort);
            }
        }

        /// <summary>
        /// Copies fields only when the status is an AuditingInstanceStatus whose application, SQL
        /// Server and temp-folder disk parts are all present. In every other case it falls back to
        /// "n/a".
        /// </summary>
        private void LoadDataAuditedInstance(InstanceStatus instanceStatus)
        {
            if (instanceStatus == null || HasActivationProblem)
            {
                ClearDataAuditedInstance();
                return;
            }

            var auditedInstanceStatus = instanceStatus as AuditingInstanceStatus;

            // Any reported problem blanks the details, unless the scan saw a low-space, CRD size
            // or tampering problem. In that case the details are still copied.
            if ((!SpaceLowOrTamperingDetected && instanceStatus.Problems.Count > 0) || auditedInstanceStatus == null || auditedInstanceStatus.AuditingApplicationStatus == null || auditedInstanceStatus.SqlServerStatus == null || auditedInstanceStatus.TempFolderDiskStatus == null)
            {
                ClearDataAuditedInstance();
                return;
            }

            Version = auditedInstanceStatus.AuditingApplicationStatus.Version;
            IsBeforeAfterValidated = auditedInstanceStatus.AuditingApplicationStatus.IsBeforeAfterValidated;
            IsBAConfigured = auditedInstanceStatus.AuditingApplicationStatus.IsBAConfigured;
            IsAuditingInstanceStopped = auditedInstanceStatus.AuditingApplicationStatus.IsConfigurationStopped;

            SQLServerVersion = auditedInstanceStatus.SqlServerStatus.VersionString;
            SQLServerCluster = auditedInstanceStatus.SqlServerStatus.IsClustered;
            SQLServerClusterName = auditedInstanceStatus.SqlServerStatus.ClusterName;

            TemporaryFolder = auditedInstanceStatus.TempFolderDiskStatus.TemporaryFolder;
            // Both byte counts go through StrFormatByteSize. For example, a value in the gigabyte
            // range becomes a string ending in "GB".
            AvaiableFreeSpace = StrFormatByteSize(auditedInstanceStatus.TempFolderDiskStatus.TotalFreeSpace);
            Capacity = StrFormatByteSize(auditedInstanceStatus.TempFolderDiskStatus.TotalSize);
        }

        /// <summary>
        /// Mirrors the audited loader for the central instance, but its disk figures come from the
        /// packages-folder status and its free space from AvailableFreeSpace.
        /// </summary>
        private void LoadDataCentralInstance(InstanceStatus instanceStatus)
        {
            if (HasActivationProblem || instanceStatus == null)
            {
                ClearDataCentralInstance();
                return;
            }

            var centralInstanceStatus = instanceStatus as CentralInstanceStatus;

            if ((!SpaceLowOrTamperingDetected && instanceStatus.Problems.Count > 0) || centralInstanceStatus == null || centralInstanceStatus.CentralApplicationStatus == null || centralInstanceStatus.SqlServerStatus == null || centralInstanceStatus.PackagesFolderDiskStatus == null)
            {
                ClearDataCentralInstance();
                return;
            }

            ApplicationVersion = centralInstanceStatus.CentralApplicationStatus.Version;
            IsApplicationConfigurationStopped = centralInstanceStatus.CentralApplicationStatus.IsConfigurationStopped;
            ApplicationActivation = centralInstanceStatus.CentralApplicationStatus.ActivationState;
            // ApplicationLicence holds whether the licence count is exceeded, not whether a
            // licence exists.
            ApplicationLicence = centralInstanceStatus.CentralApplicationStatus.IsNumberOfLicensesExceeded;
            NumberOfLicences = centralInstanceStatus.CentralApplicationStatus.NumberOfLicenses.ToString();

            SQLVersionString = centralInstanceStatus.SqlServerStatus.VersionString;

            DiskTemporaryFolder = centralInstanceStatus.PackagesFolderDiskStatus.TemporaryFolder;
            DiskAvaiableFreeSpace = StrFormatByteSize(centralInstanceStatus.PackagesFolderDiskStatus.AvailableFreeSpace);
            DiskCapacity = StrFormatByteSize(centralInstanceStatus.PackagesFolderDiskStatus.TotalSize);
        }

        /// <summary>
        /// A null message clears the global group. Otherwise Image starts as AllOk and is only
        /// downgraded by the checks below.
        /// </summary>
        private void LoadDataGlobalInstance(CommGetStatusDataMessage message)
        {
            if (message == null)
            {
                ClearDataGlobalInstance(true);
                return;
            }

            Image = Images.AllOk;
            LastOperationRecieved = message.LastEventRecieved.ToString();
            LastOperationText = message.LastEventTextData;
            LastOperation = Mappings.OperationTypeFriendlyName[message.LastEventOperationType];
            TotalOperations = message.NumberOfEvents.ToString();
            DatabaseSize = message.DatabaseSize;

            var status = message.SystemStatus;
            AuditingInstances = status.FullInstanceCount.ToString();
            Running = status.RunningCount.ToString();
            Stopped = status.StoppedCount.ToString();
            Unresponsive = status.UnresponsiveCount.ToString();
            CentralStatus = status.CentralStatus;

            // IsOK decides both the status text and, just below, whether the image and HasProblem
            // switch to the problem state.
            Status = status.IsOK() ? GuiStrings.AllServersRunning : GuiStrings.AllServersIssue;

            if (!status.IsOK())
            {
                Image = Images.Problems;
                HasProblem = true;
            }

            // When the scan gathered problem descriptions from audited servers, that text replaces
            // the generic status line.
            if (HasProblem && !string.IsNullOrEmpty(ProblemsStatus))
            {
                Image = Images.Problems;
                Status = ProblemsStatus;
            }
        }

        /// <summary>
        /// A null Statuses list only sets HasProblem. A non-activated system only sets
        /// HasActivationProblem. Both return before the previous problem list and text are reset.
        /// </summary>
        private void SearchForProblemsInServers(CommGetStatusDataMessage reply)
        {
            if (reply.Statuses == null)
            {
                HasProblem = true;
                return;
            }

            if (!reply.SystemStatus.IsActivated)
            {
                HasActivationProblem = true;
                return;
            }

            // Resets the results of the earlier scan, so each completed scan starts from no
            // problems.
            HasProblem = false;
            ServersWithProblems.Clear();
            ProblemsStatus = "";

            var hasProblem = false;
            var statuses = reply.Statuses.ToList();
            // Iterates the servers in the tree, not the reply. Only items of type Server that are
            // not central are checked, and each is matched to a status by InstanceId.
            var servers = ServersTreeViewModel.Instance.AuditedInstances;
            foreach (var server in servers)
            {
                m_serverName = server.Text;
                HasActivationProblem = false;
                if (server.Type == ServerItemType.Server && !server.IsCentral)
                {
                    var status = statuses.FirstOrDefault(s => s.InstanceId == server.ConfigurationInfo.SessionInfo);
                    if (status != null && status.Problems.Count > 0)
                    {
                        ServersWithProblems.Add(server);
                        foreach (var item in status.Problems)
                        {
                            if (item.ProblemId == ProblemId.TmpFolderDiskSpaceIsLow || item.ProblemId == ProblemId.CrdSizeOverTheLimit || item.ProblemId == ProblemId.CrdTamperingDetected)
                            {
                                SpaceLowOrTamperingDetected = true;
                            }
                            // Each problem appends its own block. For example, two problems on
                            // server A give two blocks, each headed "Problem occurred on server
                            // A:" and followed by its description.
                            ProblemsStatus += "Problem occurred on server " + m_serverName + ":" + Environment.NewLine + item.ProblemDescription + Environment.NewLine;
                        }
                        hasProblem = true;
                    }
                }
            }

            // HasProblem ends true only if at least one audited server reported a problem.
            HasProblem = hasProblem;
        }
    }
}
