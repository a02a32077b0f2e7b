/*
 * Collects alert reports for the central processor, sends them to the CRD, e-mail and GUI, and can
 * stop or resume auditing when a CRD size limit is crossed. PerformRegularAlertingTasks is driven
 * from outside and uses three timers to decide when to run the system checks and when to ask the
 * mail actor to send individual e-mails. CheckSystemAlerts checks some monitors directly and hands
 * CRD size and CRD tampering to other actors, which report back through CheckCrdSizeAlert and
 * TamperingDetected. Every report path ends in ProcessAlertReports, which works on the shared
 * TriggeredAlertReports list. Each report's NotificationOptions flags record which channels it
 * still has to reach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Processor.Central
{
    public sealed class AlertsCentralActor : AlertsActor<CentralManagerActor>
    {
        public AlertsCentralActor(CentralManagerActor centralManagerActor)
            : base(centralManagerActor)
        {
            // The aggregate timer is first due two minutes after construction and then every three
            // minutes. The individual e-mail timer is due at once and then every five seconds. The
            // system check timer is due at once and then every thirty seconds.
            this.m_sendAggregateEmailTimer = 
                new AlertTimer(DateTimeOffset.Now.AddMinutes(2), TimeSpan.FromMinutes(3));
            this.m_sendIndividualEmailTimer =
                new AlertTimer(DateTimeOffset.Now, TimeSpan.FromSeconds(5));
            this.m_systemCheckTimer =
                new AlertTimer(DateTimeOffset.Now, TimeSpan.FromSeconds(30));
            
            this.TriggeredAlertReports = new List<AlertReport>();

            // The handler is attached here and attached again in Started after it is removed, so
            // it is never registered twice.
            this.ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;
        }

        public override bool AuditingIsRunningOnThisInstance
        {
            // Auditing counts as running here exactly when the package loading actor reports that
            // it is running.
            get { return this.ManagerActor.PackageLoadingActor.IsRunning; }
        }
        /// <summary>
        /// Holds reports that may still need delivery. A report stays in the list until
        /// RemoveOldReports finds its NotificationOptions at zero.
        /// </summary>
        public List<AlertReport> TriggeredAlertReports { get; private set; }

        /// <summary>
        /// Called back by the CRD actor after CheckSystemAlerts asks it for the CRD size.
        /// </summary>
        public Task CheckCrdSizeAlert(long sizeInBytes)
        {
            return this.Invoke(
               () =>
               {
                   AlertsLogger.Debug("The new info about CRD size arrived. Checking against the alerts.");

                   var crdAlert = CachedSystemAlerts.FirstOrDefault(alert => alert.AlertType == AlertType.SystemCrdFileSize) as CrdSizeMonitor;
                   if (crdAlert != null)
                   {
                       // The byte count is converted to the monitor's own unit, so MaximumCrdSize
                       // is compared in that same unit.
                       var crdSize = FileSystemHelper.BytesToUnit(sizeInBytes, crdAlert.Unit);

                       crdAlert.CrdSize = crdSize;

                       // IsTooggled records whether the alert is currently raised. A report is
                       // made only when the state changes, so repeated readings above the limit
                       // produce one report, not one report per reading.
                       if (crdAlert.IsTooggled == false)
                       {
                           if (crdSize > crdAlert.MaximumCrdSize)
                           {
                               // The report is built with false when the alert is raised, and with
                               // true when it clears.
                               var report = new CrdSizeReport(crdAlert,false);

                               this.ProcessAlertReports(new List<AlertReport> { report });

                               crdAlert.IsTooggled = true;

                               // Even if new instance is starting, we should still stop it from loading new packages.
                               if (crdAlert.StopPackageLoadingOnTrigger)
                               {
                                   this.StopAuditingProcess();

                                   this.AlertsThatStoppedThisInstance.Add(crdAlert.Id);
                               }
                           }
                       }
                       else
                       {
                           // The alert clears at a size equal to or below the limit. With a
                           // maximum of 10 and a reading of 12, the alert is raised. A later
                           // reading of 10 clears it. A reading of 11 leaves it raised.
                           if (crdSize <= crdAlert.MaximumCrdSize)
                           {
                               this.AlertsThatStoppedThisInstance.Remove(crdAlert.Id);

                               var report = new CrdSizeReport(crdAlert,true);

                               this.ProcessAlertReports(new List<AlertReport> { report });

                               crdAlert.IsTooggled = false;
                           }
                       }
                   }
               });
        }

        public Task CheckSystemAlerts()
        {
            return this.Invoke(
                () =>
                {
                    try
                    {
                        // Only monitors that are enabled and whose own timer is due are checked.
                        // The monitor's concrete type decides how it is handled.
                        foreach (var monitor in CachedSystemAlerts)
                        {
                            if (monitor.Enabled && monitor.Timer.ShouldTrigger)
                            {
                                // Which monitor is it?. Handle
                                {
                                    var diskMonitor = monitor as DiskSpaceMonitor;
                                    if (diskMonitor != null)
                                    {
                                        var report = this.CheckDiskSpace(diskMonitor, this.ManagerActor.Data.ReceivedPackagesFolder);
                                        if (report != null)
                                        {
                                            // The disk report is handed to ProcessAlertReports, which
                                            // stores, mails and shows it at once.
                                            this.ProcessAlertReports(new List<AlertReport> { report });
                                        }
                                    }
                                    else
                                    {
                                        var crdTamperMonitor = monitor as CrdTamperingMonitor;
                                        if (crdTamperMonitor != null)
                                        {
                                            // CRD integrity is performed in other thread. 
                                            ManagerActor.CrdIntegrityActor.StartIntegrity();

                                            // TamperingDetected() -> ProcessAlertsReports()
                                            // will be called from integrity actor
                                            // as this can take some time. 
                                        }
                                        else
                                        {
                                            var crdSizeMonitor = monitor as CrdSizeMonitor;
                                            if (crdSizeMonitor != null)
                                            {
                                                // Check the real crd size. 
                                                // CrdSizeAlert will be called from  crd actor if it should be processed. 
                                                ManagerActor.AlertsCrdActor.CheckCrdSize();
                                            }
                                            else
                                            {
                                                var sqlConnectivityMonitor = monitor as SqlConnectivityMonitor;
                                                if (sqlConnectivityMonitor != null)
                                                {
                                                    // SQL connectivity results are added straight to the
                                                    // list without calling ProcessAlertReports. They are
                                                    // only delivered when a later ProcessAlertReports
                                                    // call sends the whole list.
                                                    this.TriggeredAlertReports.AddRange(CheckSqlConnectivity(sqlConnectivityMonitor, ManagerActor.CrdConnectionString));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from a monitor is logged and ends the loop. Monitors later
                        // in the list wait until the next due check.
                        LogHelper.Log(ex);
                    }
                });
        }

        public override Task PerformRegularAlertingTasks()
        {
            return this.Invoke(
                () =>
                {
                    if (m_systemCheckTimer.ShouldTrigger)
                    {
                        // CheckSystemAlerts is called without being awaited, so its work is not
                        // finished when this method returns.
                        this.CheckSystemAlerts();
                    }

                    if (m_sendIndividualEmailTimer.ShouldTrigger)
                    {
                        this.ManagerActor.AlertsMailActor.SendIndividualEmail();
                    }

                    if (m_sendAggregateEmailTimer.ShouldTrigger)
                    {
                    }
                });
        }

        private readonly AlertTimer m_sendAggregateEmailTimer;
        private readonly AlertTimer m_sendIndividualEmailTimer;
        private readonly AlertTimer m_systemCheckTimer;

        public Task ProcessAlertReports(List<AlertReport> triggeredReports)
        {
            return this.Invoke(
                () =>
                {
                    AlertsLogger.Debug("New alert reports arrived. Processing.");

                    // A null list is ignored before the old reports are pruned, so a null list
                    // leaves the stored reports untouched.
                    if (triggeredReports == null) { return; }

                    // Remove old reports
                    this.RemoveOldReports();

                    // Add new
                    this.TriggeredAlertReports.AddRange(triggeredReports);

                    // The entire list goes to the CRD, including reports that were already sent in
                    // earlier rounds and still have channel flags left.
                    this.SendReportsToCrd();

                    // SendReportsByEmail is async void and is not awaited. Its ByEmail flags are
                    // cleared only after the mail actor has accepted the reports, which may happen
                    // after the GUI step below has already run.
                    this.SendReportsByEmail();

                    this.SendReportsToGui();
                });
        }

        public override void ResumeAuditingProcess()
        {
            // Sends a start request with forceStop false through the external actor. The returned
            // work is not awaited.
            this.ManagerActor.ExternalActor.Invoke(() =>
             {
                 return
                 this.ManagerActor.ExternalActor.Process(new CommStartStopComply(
                     instance: ManagerActor.Data.Instance,
                     forceStop: false));
             });
        }
        public override void StopAuditingProcess()
        {
            // Sends the same message with forceStop true, which asks the instance to stop.
            this.ManagerActor.ExternalActor.Invoke(() =>
            {
                return
                this.ManagerActor.ExternalActor.Process(new CommStartStopComply(
                    instance: ManagerActor.Data.Instance,
                    forceStop: true));
            });
        }
        public Task TamperingDetected()
        {
            return this.Invoke(
                () =>
                {
                    AlertsLogger.Debug("Received info that tempering was detected on CRD. Checking if alert should be triggered.");

                    // Called by the CRD integrity actor after CheckSystemAlerts starts an
                    // integrity check. If no tampering monitor is cached, the call does nothing.
                    var alert = this.CachedSystemAlerts.FirstOrDefault(alertMonitor => alertMonitor.AlertType == AlertType.SystemDataTampering) as CrdTamperingMonitor;
                    {
                        if (alert != null)
                        {
                            var alertReport = new TamperingDetectedReport(alert);
                            this.ProcessAlertReports(new List<AlertReport> { alertReport });
                        }
                    }
                });
        }

        protected override void Started()
        {
            AlertsLogger.Debug("Central alerts actor was started.");

            this.ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;
            // Removing the handler first keeps a single subscription whether or not the
            // constructor's subscription is still in place.
            this.ManagerActor.ConfigurationChanged += ManagerActor_ConfigurationChanged;

            // Asks the CRD actor to read its settings before the base start logic runs.
            this.ManagerActor.AlertsCrdActor.ReadSettings();

            base.Started();
        }
        protected override void Stopped()
        {
            AlertsLogger.Debug("Central alerts actor was stopped.");

            this.ManagerActor.ConfigurationChanged -= ManagerActor_ConfigurationChanged;

            base.Stopped();
        }

        async void ManagerActor_ConfigurationChanged(object sender, EventArgs e)
        {
            // The handler is async void, so the event source does not wait for the new alerting
            // configuration to be applied.
            await this.UpdateAlertingConfiguration(ManagerActor.Configuration.AlertingConfiguration);

            AlertsLogger.Debug("Configuration changed on central alerts actor");
        }

        void RemoveOldReports()
        {
            AlertsLogger.Debug("Removing old reports.");

            // The loop walks backwards so that RemoveAt only shifts items that have already been
            // visited. For example, with flags [0, Email, 0], index 2 is removed and then index 0,
            // leaving [Email].
            for (var counter = this.TriggeredAlertReports.Count - 1; counter >= 0; counter--)
            {
                // Zero means the report has reached every channel it asked for. A report flagged
                // ByEmail|ThroughGui loses one flag in each sender and is dropped in the next
                // round.
                if (this.TriggeredAlertReports[counter].Options.NotificationOptions == 0)
                {
                    this.TriggeredAlertReports.RemoveAt(counter);
                }
            }
        }
        async void SendReportsByEmail()
        {
            AlertsLogger.Debug("Queuing reports to be sent by e-mail.");

            var reportList = this.TriggeredAlertReports
                .Where(r => r.Options.NotificationOptions.HasFlag(InformMe.ByEmail))
                .ToList();

            if (reportList.Any())
            {
                await this.ManagerActor.AlertsMailActor.EnqueueMailReports(reportList);

                foreach (var report in reportList)
                {
                    // Clearing the flag keeps later rounds from queuing the same report for e-mail
                    // again.
                    report.Options.NotificationOptions &= ~InformMe.ByEmail;
                }
            }
        }
        void SendReportsToCrd()
        {
            AlertsLogger.Debug("Sending reports to CRD.");

            this.ManagerActor.AlertsCrdActor.InsertAlertReportsIntoCrd(
                this.TriggeredAlertReports.Select(p => p.ToEntity()).ToList());
        }
        void SendReportsToGui()
        {
            AlertsLogger.Debug("Sending reports to GUI.");

            // Only reports still flagged for the GUI are sent. PartialList marks the message as
            // holding just these new alerts.
            var reportList = this.TriggeredAlertReports.Where(r => r.Options.NotificationOptions.HasFlag(InformMe.ThroughGui))
                .ToList();

            if (!reportList.Any())
            {
                return;
            }

            var toSend = reportList
                .Select(p => p.ToEntity())
                .ToList();

            var guiManager = this.ManagerActor.CommunicationManager.GetGuiManager();
            if (guiManager != null)
            {
                this.ManagerActor.CommunicationManager.SendMessage(
                    message: new CommAlertsReceived
                    {
                        Alerts = toSend,
                        PartialList = true,
                    },
                    id: guiManager);
            }

            // The GUI flag is cleared whether or not a GUI manager was found, so each report is
            // offered to the GUI in one round only.
            foreach (var report in reportList)
            {
                report.Options.NotificationOptions &= ~InformMe.ThroughGui;
            }
        }
    }
}
