/*
 * Polls the central instance for status data on a background thread and exposes the reply as
 * bindable properties. LoadStatus sends a CommGetStatusDataMessage and waits up to 30 seconds. On
 * success, LoadData copies the summary fields and SyncStates hands each server's reported status
 * to the matching server view model in ParentModel.AllServers, through the WPF dispatcher. On
 * failure, ClearData resets the summary fields and records the failure reason. After every attempt
 * the Loaded event is queued on the UI thread with the raw reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.SystemStatus;

using Telerik.Windows.Controls;

namespace SelsaRen.Comply.Gui.Status
{
    /// <summary>
    /// The parent MainViewModel supplies the AllServers collection that SyncStates updates.
    /// </summary>
    public class StatusControlViewModel : BaseViewModel<StatusControlViewModel, MainViewModel>
    {
        #region Constructors

        public StatusControlViewModel(MainViewModel mainModel)
            : base(mainModel)
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Each call starts another polling thread. The thread is a background thread, so it does
        /// not keep the process alive at exit.
        /// </summary>
        public void StartMessageLoop()
        {
            Thread p = new Thread(MessageLoop);
            p.IsBackground = true;
            p.Start();
        }
        /// <summary>
        /// Loops forever and sleeps 5 seconds after each LoadStatus. A poll can block for up to its
        /// 30 second timeout, so the gap between requests runs from about 5 to about 35 seconds.
        /// </summary>
        private void MessageLoop()
        {
            while (true)
            {
                LoadStatus();
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Runs on the calling thread, so the summary property setters below fire from that thread.
        /// Only SyncStates and the Loaded event are marshalled to the dispatcher.
        /// </summary>
        internal void LoadStatus()
        {
            ReplyMessage<CommGetStatusDataMessage> reply =
                SendMessage<CommGetStatusDataMessage>(new CommGetStatusDataMessage(), timeoutMiliseconds: 30000);

            if (reply.Success)
            {
                LoadData(reply.Message);
            }
            else
            {
                // The failure path reuses ClearData with failedAttempt true, so the failure reason
                // becomes StatusDetails.
                ClearData(failedAttempt: true, failureReason: reply.FailureReason);
            }
            // Loaded is raised only when there are subscribers and a WPF Application exists.
            // BeginInvoke queues the handler, so it runs after this method has returned. Any
            // exception from BeginInvoke itself is swallowed.
            if (Loaded != null)
            {
                if (Application.Current != null)
                {
                    try
                    {
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        Loaded(this, reply)));
                    }
                    catch { }
                }
            }
        }

        private void LoadData(CommGetStatusDataMessage message)
        {
            #region Load agents statuses

            // DateTime.ToString() with no format uses the current culture's format.
            LastEventReceivedOn = message.LastEventRecieved.ToString();
            LastTextData = message.LastEventTextData;
            // The mapping is an indexer lookup. An operation type that is not a key in
            // OperationTypeFriendlyName throws rather than yielding a default.
            LastOperation = Mappings.OperationTypeFriendlyName[message.LastEventOperationType];
            TotalEvents = message.NumberOfEvents.ToString();

            #endregion

            var systemStatus = message.SystemStatus;

            AuditingInstanceCount = systemStatus.FullInstanceCount;
            RunningCount = systemStatus.RunningCount;
            StoppedCount = systemStatus.StoppedCount;
            UnresponsiveCount = systemStatus.UnresponsiveCount;
            CentralStatus = systemStatus.CentralStatus;
            // IsOK alone picks between the two summary messages.
            Status = systemStatus.IsOK() ? GuiStrings.AllServersAreRunningFine : "Some issues are detected with running servers.";
            // The activation flag drives three properties. When activated, StatusDetails is
            // cleared. When not, it carries the expiry message, and both
            // IsCentralConnectionWorking and IsActivated are false.
            StatusDetails = systemStatus.IsActivated ? "" : GuiStrings.ActivationExpiredMessage;
            IsCentralConnectionWorking = systemStatus.IsActivated;
            IsActivated = systemStatus.IsActivated;
            LookupsLastChangedOn = systemStatus.LookupsLastChangedOn;

            // Per-server statuses are applied only after all summary fields are set.
            SyncStates(message.Statuses.ToList());
        }

        /// <summary>
        /// For each known server, the first status whose InstanceId equals ServerId is used, and
        /// any duplicates are ignored. Servers with no reported status keep whatever status they
        /// last had. Servers the reply lists but AllServers lacks are skipped.
        /// </summary>
        private void SyncStates(IEnumerable<InstanceStatus> statuses)
        {
            List<InstanceStatus> allStatuses = statuses.ToList();
            foreach (ManageContainerViewModel server in ParentModel.AllServers)
            {
                // The copy gives each queued dispatcher lambda its own server reference rather
                // than sharing the loop variable.
                ManageContainerViewModel tmpClosureServer = server;
                InstanceStatus reportedStatusForServer = allStatuses.FirstOrDefault(s => s.InstanceId == server.ServerId);

                if (reportedStatusForServer != null)
                {
                    // The status update is queued rather than run inline, because it changes
                    // objects bound to the UI. It therefore completes after SyncStates returns.
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {

                        // Only auditing and central containers take a status. Any other container
                        // type found in AllServers is left untouched.
                        if (tmpClosureServer is AuditingManageContainerViewModel || tmpClosureServer is CentralManageContainerViewModel)
                        {
                            tmpClosureServer.StatusContainerViewModel.StatusViewModel.SetStatus(reportedStatusForServer);
                            // A server counts as stopped only when it reports the configuration-stopped
                            // problem. Any other problem leaves IsStopped false.
                            tmpClosureServer.Configuration.IsStopped = reportedStatusForServer.HasProblem(ProblemId.ConfigurationIsStopped);
                            // Raised after SetStatus and IsStopped are updated, so the bound
                            // status image is re-evaluated against the new state.
                            tmpClosureServer.OnPropertyChanged(p => p.StatusImage);
                        }
                    }));
                }
             }
        }

        private string GetImageSourcePath(string path)
        {
            return path;
        }
        #endregion

        /// <summary>
        /// Resets the summary fields but leaves the per-server statuses alone. With failedAttempt
        /// false, the status text is built from the local configuration, so for example host
        /// "central" and port 8080 give "Attempting to connect to central instance on
        /// central:8080". In that branch StatusDetails keeps its previous value.
        /// </summary>
        public void ClearData(bool failedAttempt, string failureReason = "")
        {
            LastEventReceivedOn = null;
            LastTextData = "";
            LastOperation = "";
            TotalEvents = "";
            AuditingInstanceCount = 0;
            RunningCount = 0;
            StoppedCount = 0;
            UnresponsiveCount = 0;
            CentralStatus = "";

            if (failedAttempt)
            {
                Status = "Not connected to central instance";
                StatusDetails = failureReason;
            }
            else
            {
                Status = "Attempting to connect to central instance on {0}:{1}".FormatAuto(MainProgram.LocalConfig.CentralHostName, MainProgram.LocalConfig.CentralPort);
            }
            // Both flags are cleared on every reset, whether or not the attempt failed.
            IsCentralConnectionWorking = false;
            IsActivated = false;
        }

        #region Properties

        /// <summary>
        /// Each setter below stores the value and calls OnPropertyChanged without comparing it to
        /// the old one, so every poll raises notifications even when nothing changed.
        /// </summary>
        private string m_status;

        public string Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
                OnPropertyChanged(p => p.Status);
            }
        }

        private int m_runningCount;

        public int RunningCount
        {
            get
            {
                return m_runningCount;
            }
            set
            {
                m_runningCount = value;
                OnPropertyChanged(p => p.RunningCount);
            }
        }

        private int m_unresponsiveCount;

        public int UnresponsiveCount
        {
            get
            {
                return m_unresponsiveCount;
            }
            set
            {
                m_unresponsiveCount = value;
                OnPropertyChanged(p => p.UnresponsiveCount);
            }
        }

        private int m_stoppedCount;

        public int StoppedCount
        {
            get
            {
                return m_stoppedCount;
            }
            set
            {
                m_stoppedCount = value;
                OnPropertyChanged(p => p.StoppedCount);
            }
        }

        private string m_statusDetails;

        public string StatusDetails
        {
            get
            {
                return m_statusDetails;
            }
            set
            {
                m_statusDetails = value;
                OnPropertyChanged(p => p.StatusDetails);
            }
        }

        private string m_lastEventRecievedOn;

        public string LastEventReceivedOn
        {
            get
            {
                return m_lastEventRecievedOn;
            }
            set
            {
                m_lastEventRecievedOn = value;
                OnPropertyChanged(p => p.LastEventReceivedOn);
            }
        }

        private string m_lastTextData;

        public string LastTextData
        {
            get
            {
                return m_lastTextData;
            }
            set
            {
                m_lastTextData = value;
                OnPropertyChanged(p => p.LastTextData);
            }
        }

        private string m_totalEvents;

        public string TotalEvents
        {
            get
            {
                return m_totalEvents;
            }
            set
            {
                m_totalEvents = value;
                OnPropertyChanged(p => p.TotalEvents);
            }
        }

        private string m_lastOperation;

        public string LastOperation
        {
            get
            {
                return m_lastOperation;
            }
            set
            {
                m_lastOperation = value;
                OnPropertyChanged(p => p.LastOperation);
            }
        }

        private bool m_isCentralConnectionWorking;

        public bool IsCentralConnectionWorking
        {
            get
            {
                return m_isCentralConnectionWorking;
            }
            set
            {
                m_isCentralConnectionWorking = value;
                OnPropertyChanged(p => p.IsCentralConnectionWorking);
            }
        }

        private string m_centralStatus;

        public string CentralStatus
        {
            get
            {
                return m_centralStatus;
            }
            set
            {
                m_centralStatus = value;
                OnPropertyChanged(p => p.CentralStatus);
            }
        }

        private int m_auditingInstanceCount;

        public int AuditingInstanceCount
        {
            get
            {
                return m_auditingInstanceCount;
            }
            set
            {
                m_auditingInstanceCount = value;
                OnPropertyChanged(p => p.AuditingInstanceCount);
            }
        }

        /// <summary>
        /// Typed as object rather than string, so a binding may receive any value assigned here.
        /// </summary>
        private object m_statusImagePath;

        public object StatusImagePath
        {
            get
            {
                return m_statusImagePath;
            }
            set
            {
                m_statusImagePath = value;
                OnPropertyChanged(p => p.StatusImagePath);
            }
        }

        private bool m_isActivated;

        public bool IsActivated
        {
            get
            {
                return m_isActivated;
            }
            set
            {
                m_isActivated = value;
                OnPropertyChanged(p => p.IsActivated);
            }
        }

        /// <summary>
        /// This auto-property does not call OnPropertyChanged, unlike the properties above, so
        /// bindings are not told when LoadData changes it.
        /// </summary>
        public DateTime LookupsLastChangedOn { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised after every poll, successful or not. Subscribers receive the whole reply so they
        /// can check Success and FailureReason themselves.
        /// </summary>
        public event EventHandler<ReplyMessage<CommGetStatusDataMessage>> Loaded;
        #endregion
    }
}
