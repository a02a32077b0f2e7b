/*
 * Hosts the monitor as a Windows service. OnStart brings up its parts in a fixed order and logs
 * after each step. OnStop stops the scheduler and signals the web server thread through a shared
 * static flag. The options file's existence is checked before anything else, and InitAutoPurge
 * later uses that result to seed purge settings into the cache. Communication is given the
 * scheduler instance before the scheduler starts, and the web server starts last, on a background
 * thread. DebugStart runs the same startup without the service control manager.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Service.Controller;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Scheduler;
using SelsaRenWeb = SelsaRen.Api.WebServer;

namespace SelsaRen.Monitor.Service.NtService
{
    using Communication = SelsaRen.Monitor.Communication.Communication;

    /// <summary>
    /// The display name, service name and description constants are public to the assembly so the
    /// installer registers the service under the same values.
    /// </summary>
    internal class MonitorService : ServiceBase
    {
        #region Members
        internal const string SERVICE_DISPLAY_NAME = "SelsaRen Monitor Service";
        internal const string SERVICE_NAME = "SelsaRenMonitor";
        internal const string SERVICE_DESCRIPTION = "Collects availability and configuration data from the monitored instances and stores the collected data into the central repository database";
        private const int ADDITONAL_STARTUP_TIME = 30000;

        /// <summary>
        /// Shared state: OnStop sets it, and the web server thread polls it once a second and
        /// leaves its loop once it is true.
        /// </summary>
        private static bool s_stopService = false;

        private IContainer components;

        #endregion

        public MonitorService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Executes the monitor service
        /// </summary>
        internal static int DebugStart()
        {
            var service = new MonitorService();
            // OnStart is called with null arguments, and the endless sleep loop below keeps the
            // process alive, so this method never returns its int.
            service.OnStart(null);

            while (true)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Opens a connection to the monitor database on the given server with NT authentication
        /// and passes it to the controller to add a user with the password; the using block
        /// disposes the connection afterwards.
        /// </summary>
        internal static void AddDefaultPassword(string server, string password)
        {
            SqlConnectionParams sqlConnectionParams =
                new SqlConnectionParams(server, String.Empty, String.Empty, ServerAuthenticationType.NtAuth,
                    ExternalInfo.Instance.MonitorDatabaseName);

            using (SqlServerConnection conn = new SqlServerConnection(sqlConnectionParams, 150))
            {
                MonitorServiceController.AddUser(conn, password);
            }
        }

        /// <summary>
        /// Runs when monitor service starts
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                Logger.Info($"Starting {SERVICE_DISPLAY_NAME} {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major}.{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor}.{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build}.");

                // Captured before CreateIfNotExists runs, so the flag records whether the options
                // file existed at startup.
                bool serviceOptionsExists = FileSystem.Exists(FileSystem.ServiceOptionsFile);
                Logger.Info($"Service options exists : {serviceOptionsExists}");

                ServiceOptions.Instance.CreateIfNotExists();
                Logger.Info("Create service options");

                ConnectionFactory.Initialize(resetCache: false);
                Logger.Info("Initialize connection factory ");

                // The lambda is only stored here; it asks the communication layer for the regular
                // and Azure server counts each time activation calls it.
                MonitorActivation.Instance.GetNumberOfRegularAndAzureServers = new Func<LicenseCounter>(() => { return Communication.Invoke.GetNumberOfRegularAndAzureServers(); });
                Logger.Info("Initialize activation callback  ");

                ReportGenerator.Messenger = new ReportingMessenger();

                Communication.Invoke.Initialize(Scheduler.Scheduler.Instance);
                Logger.Info("Initialize communication ");

                // The report callback is assigned before Start, so it is already set when the
                // scheduler begins running.
                Scheduler.Scheduler.ScheduleReportsCallBack = SelsaRen.BusinessLayer.Managers.ReportsManager.ScheduleReports;
                Scheduler.Scheduler.Instance.Start();

                Logger.Info("Scheduler has started ");

                InitAutoPurge(serviceOptionsExists);
                Logger.Info("Auto purge initiated ");

                RunWebServer();
                Logger.Info("Running web server ");
            }
            catch (Exception e)
            {
                Logger.Error("{0} failed to start: {1}", SERVICE_DISPLAY_NAME, e.Message);
                Logger.Fatal("StackTrace: {0}", e.StackTrace);

                // Exit code 1 marks the failed start, and the rethrow lets the service host see
                // the exception after it has been logged.
                ExitCode = 1;

                throw;
            }
        }

        public static void RunWebServer()
        {
            // As a background thread it does not keep the process alive once the service stops.
            Thread webThread = new Thread(StartWebServer) { IsBackground = true };
            webThread.Start();
        }

        private static void StartWebServer()
        {
            SelsaRenWeb.StartWebServer();

            // Keeps this thread alive after the web server starts, until OnStop sets the flag.
            while (!s_stopService)
            {
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Runs when monitor service is stopped
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                s_stopService = true;
                Scheduler.Scheduler.Instance.Stop();
            }
            catch (Exception ex)
            {
                Logger.Error("{0} has failed on stop: {1}", SERVICE_DISPLAY_NAME, ex.Message);

                throw ex;
            }
        }

        private void UpgradeDatabase()
        {

        }

        private void InitAutoPurge(bool serviceOptionsExists)
        {
            bool setDefault = false;
            // Because || short-circuits, setDefault is assigned only when the options file
            // existed, and it becomes true when the stored last-purge date equals 0001-01-01
            // 01:00:00. In either case (file absent, or that date) the last-purge date is reset to
            // now and saved.
            if (!serviceOptionsExists || (setDefault = ServiceOptions.Instance.DateOfLastPurging == new DateTime(1, 1, 1, 1, 0, 0)))
            {
                ServiceOptions.Instance.DateOfLastPurging = DateTime.Now;
                ServiceOptions.Instance.Save();
            }

            // Entries are seeded only when servers are cached and there are no purge-time entries
            // yet, so existing purge settings are left alone; each server gets one entry with a
            // new Id.
            if (!MonitorCache.Cache.Servers.IsEmpty && MonitorCache.Cache.PurgingTime.IsEmpty)
            {
                foreach (var server in MonitorCache.Cache.Servers)
                {
                    var po = new MonitorPurgingTime()
                    {
                        Id = Guid.NewGuid(),
                        SourceId = server.Value.Id
                    };

                    var purgingTime = po;
                    // When setDefault is true, the entry keeps MonitorPurgingTime's own flag and
                    // period values. Otherwise all four categories are switched on with the
                    // configured day count; for example, if AmountOfDaysToPurgeAutomatic is 30,
                    // each period is 30.
                    if (!setDefault)
                    {
                        purgingTime.AutomatedPurgingOn = true;
                        purgingTime.AlertsPeriodOn = true;
                        purgingTime.DeadlocksPeriodOn = true;
                        purgingTime.MeasuredValuesPeriodOn = true;
                        purgingTime.QueryWaitsPeriodOn = true;                        

                        purgingTime.AlertsPeriodValue = ServiceOptions.Instance.AmountOfDaysToPurgeAutomatic;
                        purgingTime.DeadlocksPeriodValue = ServiceOptions.Instance.AmountOfDaysToPurgeAutomatic;
                        purgingTime.MeasuredValuesPeriodValue = ServiceOptions.Instance.AmountOfDaysToPurgeAutomatic;
                        purgingTime.QueryWaitsPeriodValue = ServiceOptions.Instance.AmountOfDaysToPurgeAutomatic;
                    }

                    MonitorCache.Cache.PurgingTime.InsertInto(purgingTime);

                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
}
