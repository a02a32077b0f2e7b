using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Manage.Shared.Alerts;
using SchedulerClass = SelsaRen.Discover.UI.Classes.SchedulerClass;
using SelsaRen.Manage.UI.Classes.Enums;
using SelsaRen.Manage.UI.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Manage.UI.Classes.Controller
{
    /// <summary>
    /// Forwards discovery settings to one DiscoveryManager and tracks cancellation for the latest
    /// operation.
    /// </summary>
    public class DiscoveryController
    {
        #region sngelton implementation
        private static readonly Lazy<DiscoveryController> m_instance = new Lazy<DiscoveryController>(() => new DiscoveryController());

        #endregion

        /// <summary>
        /// Replaced at the start of every operation, so Cancel only reaches the most recently
        /// started one.
        /// </summary>
        private CancellationTokenSource m_cts;
        private DiscoveryManager m_discoveryManager;
        private SmtpEmailClient m_smtpEmailClient;

        /// <summary>
        /// Indicates whether discovery servers scan has been completed at least one time
        /// </summary>
        public bool IsScanned { get; set; } = false;

        /// <summary>
        /// Initializes a new instance of the DiscoveryController class
        /// </summary>
        public DiscoveryController()
        {
            m_discoveryManager = new DiscoveryManager();
            // Auto login starts off until SetLoginOptions turns it on.
            m_discoveryManager.AutoLogin = false;
        }

        /// <summary>
        /// Gets the DiscoveryController instance
        /// </summary>
        public static DiscoveryController Instance
        {
            get
            {
                return m_instance.Value;
            }
        }

        /// <summary>
        /// Gets or sets domain login
        /// </summary>
        public string DomainLogin
        {
            get
            {
                return Manager.Login;
            }
            set
            {
                Manager.Login = value;
            }
        }

        /// <summary>
        /// Gets or sets domain name
        /// </summary>
        public string DomainName
        {
            get
            {
                return Manager.DomainName;
            }
            set
            {
                Manager.DomainName = value;
            }
        }

        /// <summary>
        /// Gets or sets domain password
        /// </summary>
        public string DomainPassword
        {
            get
            {
                return Manager.Password;
            }
            set
            {
                Manager.Password = value;
            }

        }

        /// <summary>
        /// Gets or sets a value that indicates whether the domain scan is enabled
        /// </summary>
        public bool DomainScanEnabled
        {
            get
            {
                return Manager.DomainScanEnabled;
            }
            set
            {
                Manager.DomainScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets a list of a found servers
        /// </summary>
        public List<ServiceInstance> FoundServers
        {
            // Holds every instance the manager knows, not only those found by the last scan.
            get
            {
                return Manager.AllInstances;
            }
        }

        /// <summary>
        /// Gets or sets the IP range start value
        /// </summary>
        public string IpRangeFrom
        {
            get
            {
                return Manager.IpRangeStart;
            }
            set
            {
                Manager.IpRangeStart = value;
            }
        }

        /// <summary>
        /// Gets or sets the IP range end value
        /// </summary>
        public string IpRangeTo
        {
            get
            {
                return Manager.IpRangeEnd;
            }
            set
            {
                Manager.IpRangeEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the IP range scan is enabled
        /// </summary>
        public bool IpScanEnabled
        {
            get
            {
                return Manager.IpRangeScanEnabled;
            }
            set
            {
                Manager.IpRangeScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the port scan start value
        /// </summary>
        public int PortRangeFrom
        {
            get
            {
                return Manager.PortRangeStart;
            }
            set
            {
                Manager.PortRangeStart = value;
            }
        }

        /// <summary>
        /// Gets or sets the port scan end value
        /// </summary>
        public int PortRangeTo
        {
            get
            {
                return Manager.PortRangeEnd;
            }
            set
            {
                Manager.PortRangeEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the port scan is enabled
        /// </summary>
        public bool PortScanEnabled
        {
            get
            {
                return Manager.PortScanEnabled;
            }
            set
            {
                Manager.PortScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the SCM scan is enabled
        /// </summary>
        public bool ScmScanEnabled
        {
            get
            {
                return Manager.ScmScanEnabled;
            }
            set
            {
                Manager.ScmScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the SSRP scan is enabled
        /// </summary>
        public bool SsrpScanEnabled
        {
            get
            {
                return Manager.SsrpScanEnabled;
            }
            set
            {
                Manager.SsrpScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the WMI scan is enabled
        /// </summary>
        public bool WmiScanEnabled
        {
            get
            {
                return Manager.WmiScanEnabled;
            }
            set
            {
                Manager.WmiScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the SQL server instance scan is enabled
        /// </summary>
        public bool SQLScanEnabled
        {
            get
            {
                return Manager.SqlServerInstScanEnabled;
            }
            set
            {
                Manager.SqlServerInstScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the SQL Analysis server instance scan is enabled
        /// </summary>
        public bool SSASScanEnabled
        {
            get
            {
                return Manager.SsasInstScanEnabled;
            }
            set
            {
                Manager.SsasInstScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the SQL Reporting server instance scan is enabled
        /// </summary>
        public bool SSRSScanEnabled
        {
            get
            {
                return Manager.SsrsInstScanEnabled;
            }
            set
            {
                Manager.SsrsInstScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the SQL Integration server instance scan is enabled
        /// </summary>
        public bool SSISScanEnabled
        {
            get
            {
                return Manager.SsisInstScanEnabled;
            }
            set
            {
                Manager.SsisInstScanEnabled = value;
            }
        }

        /// <summary>
        /// Gets the instance of the Discovery Manager
        /// </summary>
        public DiscoveryManager Manager
        {
            get
            {
                return m_discoveryManager;
            }
        }

        /// <summary>
        /// Add a lsit of registered server instances
        /// </summary>
        /// <param name="servers">A list of registered ServerInstance items to be added</param>
        public void AddRegisteredServers(List<ServerInstance> servers)
        {
            // Nothing is passed to the manager when the list is empty.
            List<ServiceInstance> instances = new List<ServiceInstance>();
            instances.AddRange(servers.Select(i => i.ServiceInstance));

            if (instances.Count > 0)
            {
                Manager.AddRegisteredServers(instances);
            }
        }

        /// <summary>
        /// Cancels network discovery operations
        /// </summary>
        public void Cancel()
        {
            // Does nothing if no operation has started yet.
            if (m_cts != null)
            {
                m_cts.Cancel();
            }
        }

        /// <summary>
        /// Connect to found service instances
        /// </summary>
        /// <returns>An awaitable task</returns>
        public async Task Connect()
        {
            CreateNewCancellationToken();
            await Manager.Connect(m_cts.Token);
        }

        /// <summary>
        /// Connect to single service instance
        /// </summary>
        /// <param name="instance">Service instance to connect to</param>
        /// <returns>Awaitable task of service connection object - ServiceInstanceConnection or SsisInstance</returns>
        public async Task<object> ConnectSingle(ServiceInstance instance)
        {
            CreateNewCancellationToken();
            // The manager's result is cast to Task<object>; the object is a
            // ServiceInstanceConnection or an SsisInstance.
            return await (Task<object>)Manager.ConnectSingle(instance, m_cts.Token);
        }

        /// <summary>
        /// Searches the network for services
        /// </summary>
        /// <returns>An awaitable task</returns>
        public async Task Scan(bool isScheduledScan = false)
        {
            CreateNewCancellationToken();
            await Manager.Scan(m_cts.Token, isScheduledScan);
            // Set only after the scan completes; a cancelled or failed scan leaves it unchanged.
            IsScanned = true;
        }

        /// <summary>
        /// Start a scheduled network scan. Executes the notification if enabled
        /// </summary>
        /// <param name="schedule">Schedule options required for a scheduled scan and notification</param>
        /// <returns>Awaitable task</returns>
        public async Task ScheduledScan(SchedulerClass schedule)
        {
            // Emails are sent in order: the started notice before the scan and the finished notice
            // after it, with the server list last.
            CreateNewCancellationToken();
            SendNotification(NotificationEvent.ScanStarted, schedule);
            // Scheduled runs pass true for isScheduledScan, and IsScanned is not set.
            await Manager.Scan(m_cts.Token, true);
            SendNotification(NotificationEvent.ScanFinished, schedule);

            if (schedule.NotificationInfo != null)
            {
                if (schedule.NotificationInfo.NotifyEvents.HasFlag(NotificationEvent.NewServerFound))
                {
                    CheckForNewServers(schedule);
                }
            }
        }

        /// <summary>
        /// Set auto login to discovery manager
        /// </summary>
        /// <param name="autoLogin">Indicates whether auto login should be enabled</param>
        /// <param name="askForCredential">Indicates whether login dialog should be opened prior network connection</param>
        public void SetLoginOptions(bool autoLogin, bool askForCredential)
        {
            Manager.AutoLogin = autoLogin;

            if (askForCredential)
            {
            }
        }

        /// <summary>
        /// Create a new cancellation token
        /// </summary>
        private void CreateNewCancellationToken()
        {
            // The old source is not cancelled when it is replaced, so a running operation keeps
            // its own token.
            m_cts = new CancellationTokenSource();
        }

        /// <summary>
        /// Send an email notification based on schedule setup
        /// </summary>
        /// <param name="flag">Notification type</param>
        /// <param name="schedule">Schedule that corresponds to the notification</param>
        private void SendNotification(NotificationEvent flag, SchedulerClass schedule)
        {
            // Returns without sending when no notification is set up or this event is not
            // selected.
            if (schedule.NotificationInfo == null)
            {
                return;
            }

            if (!schedule.NotificationInfo.NotifyEvents.HasFlag(flag))
            {
                return;
            }

            // A new client is built for each message from the current options, so changes to the
            // settings apply to the next send.
            m_smtpEmailClient = new SmtpEmailClient(ManageOptions.Instance.EmailAddress, ManageOptions.Instance.EmailPassword, ManageOptions.Instance.SmtpServer, ManageOptions.Instance.EnableSsl, ManageOptions.Instance.Port);

            string subject = "";
            string bodyMessage = "";

            if (flag == NotificationEvent.ScanStarted)
            {
                subject = $"{Program.AppName} - {Resources.EmailSubjectScheduleScanStarted}";
                bodyMessage = string.Format(Resources.EmailBodyScheduleScanStarted, schedule.Schedule, DateTime.Now.ToString("M/d/yyyy h:mm:ss tt"));
            }
            else if (flag == NotificationEvent.ScanFinished)
            {
                subject = $"{Program.AppName} - {Resources.EmailSubjectScheduleScanFinished}";
                bodyMessage = string.Format(Resources.EmailBodyScheduleScanFinished, schedule.Schedule, DateTime.Now.ToString("M/d/yyyy h:mm:ss tt"));
            }
            else
            {
                subject = $"{Program.AppName} - {Resources.EmailSubjectScheduleScanServer}";

                var count = 1;
                var result = string.Format(Resources.ScanResult, schedule.Schedule);
                foreach (var server in FoundServers)
                {
                    result += $"\n\n{count} - {server.ServerName}, {server.Type}, {server.IpAddress}";
                    count++;
                }

                bodyMessage = result;

            }

            bool sentEmail = m_smtpEmailClient.SendEmail(schedule.NotificationInfo.EmailAddresses.ToArray(), subject, bodyMessage);

            // A failed send is logged with the client's last error and does not throw.
            if (!sentEmail)
            {
                Logger.Error(String.Format(Resources.EmailNotificationNotSent, flag.ToString(), m_smtpEmailClient.LastError));
            }
        }

        /// <summary>
        /// Check for new servers found comparing to registered servers
        /// </summary>
        /// <param name="schedule">Current schedule</param>
        private void CheckForNewServers(SchedulerClass schedule)
        {
            // Sends when any server is known; it is not compared against the registered servers.
            if (FoundServers.Count > 0)
            {
                SendNotification(NotificationEvent.NewServerFound, schedule);
            }
        }

        /// <summary>
        /// Set discovery options to the discovery manager
        /// </summary>
        /// <param name="scanOptions">Discovery scan options</param>
        public void SetDiscoveryScanOptions(DiscoveryOptions scanOptions)
        {
            // Copies all options onto the manager; the values take effect on the next scan.
            DomainScanEnabled = scanOptions.DomainScanEnabled;
            DomainName = scanOptions.DomainName;
            DomainLogin = scanOptions.DomainLogin;
            DomainPassword = scanOptions.DomainPassword;
            IpScanEnabled = scanOptions.IpScanEnabled;
            IpRangeFrom = scanOptions.IpRangeFrom;
            IpRangeTo = scanOptions.IpRangeTo;
            PortScanEnabled = scanOptions.PortScanEnabled;
            PortRangeFrom = scanOptions.PortRangeFrom;
            PortRangeTo = scanOptions.PortRangeTo;
            WmiScanEnabled = scanOptions.WmiScanEnabled;
            ScmScanEnabled = scanOptions.ScmScanEnabled;
            SsrpScanEnabled = scanOptions.SsrpScanEnabled;
            SQLScanEnabled = scanOptions.SQLScanEnabled;
            SSISScanEnabled = scanOptions.SSISScanEnabled;
            SSRSScanEnabled = scanOptions.SSRSScanEnabled;
            SSASScanEnabled = scanOptions.SSASScanEnabled;
        }
    }
}
