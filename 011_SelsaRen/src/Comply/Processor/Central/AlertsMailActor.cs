/*
 * Collects alert reports into aggregate and individual lists, turns them into mail messages and
 * sends them through a shared queue with timed retries. EnqueueMailReports sorts reports by their
 * aggregation option, and SendAggregateEmail and SendIndividualEmail build messages, enqueue them,
 * call SendMail and then clear their list. SendMail drains the queue head first and, on failure,
 * enables a five-second timer whose TimerBeat calls SendMail again until the queue empties. SMTP
 * settings start unset and are replaced only by validated settings announced through the manager's
 * SystemSettingsChanged event; until then no aggregate message can be built.
 */
namespace SelsaRen.Comply.Processor.Central
{
    using SelsaRen.Comply.Processor.Core;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Alerts;
    using SelsaRen.Comply.Shared.Email;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Mail;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Timers;

    /// <summary>
    /// Actor for e-mailing alert reports.
    /// </summary>
    public sealed class AlertsMailActor : WorkerActor<CentralManagerActor>
    {
        /// <summary>
        /// Interval in milliseconds; the timer stays disabled until a send fails and is switched
        /// off again after a full drain.
        /// </summary>
        private readonly System.Timers.Timer m_timer = new System.Timers.Timer(5000);
        /// <summary>
        /// Starts with localhost settings and is rebuilt whenever Settings takes a new value.
        /// </summary>
        private SendMailHelper m_mailer;
        /// <summary>
        /// Counts failures against the message at the head of the queue; after the sixth failure
        /// that message is dropped.
        /// </summary>
        private int m_resendCounter;
        /// <summary>
        /// Zero when no timer beat is running and one while a beat is inside SendMail, set
        /// atomically in TimerBeat.
        /// </summary>
        private int m_threadSemaphore;
        private SmtpSettings m_settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertsMailActor"/> class.
        /// </summary>
        /// <param name="manager">Central manager actor.</param>
        public AlertsMailActor(CentralManagerActor manager)
            : base(manager)
        {
            IndividualAlertReports = new List<AlertReport>();
            AggregateAlertReports = new List<AlertReport>();
            MailQueue = new Queue<MailMessage>();

            // m_settings stays null here, so Settings reports null until a valid settings change
            // arrives, even though a mailer already exists.
            m_mailer = new SendMailHelper(new SmtpSettingsLocalhost());
            m_timer.Elapsed += TimerBeat;

            // This subscription is paired with the remove-then-add in Started, which keeps the
            // handler attached only once.
            ManagerActor.SystemSettingsChanged += ManagerActor_SystemSettingsChanged;
        }

        /// <summary>
        /// Gets the resulting aggregate alert reports.
        /// </summary>
        /// <value>Aggregate alert reports.</value>
        public List<AlertReport> AggregateAlertReports { get; private set; }

        /// <summary>
        /// Gets the aggregate e-mail to.
        /// </summary>
        /// <value>The aggregate e-mail to.</value>
        public string AggregateEmailTo { get; private set; }

        /// <summary>
        /// Gets the resulting individual alert reports.
        /// </summary>
        /// <value>Individual alert reports.</value>
        public List<AlertReport> IndividualAlertReports { get; private set; }

        /// <summary>
        /// Gets the smtp settings.
        /// </summary>
        public SmtpSettings Settings
        {
            get
            {
                return m_settings;
            }

            private set
            {
                // Null is ignored, so the current mailer and settings survive; a non-null value is
                // logged even when it equals the current one.
                if (value == null)
                {
                    AlertsLogger.Debug("Received null for SMTP settings!");
                    return;
                }

                AlertsLogger.Debug("SMTP settings changed. New account: {0}", value.EmailFrom);
                // The mailer is replaced only when the value differs under !=, so reassigning the
                // same settings keeps the existing SendMailHelper.
                if (m_settings != value)
                {
                    m_settings = value;
                    m_mailer = new SendMailHelper(value);
                }
            }
        }

        private Queue<MailMessage> MailQueue { get; set; }

        /// <summary>
        /// Fills lists of reports for e-mailing.
        /// </summary>
        /// <param name="newReports">Final reports.</param>
        public Task EnqueueMailReports(IEnumerable<AlertReport> newReports)
        {
            return Invoke(
                () =>
                {
                    AlertsLogger.Debug("Adding reports to e-mail queue lists.");
                
                    foreach (var rep in newReports)
                    {
                        // Each report goes to exactly one of the two lists; nothing is sent until
                        // one of the Send methods runs.
                        if (rep.Options.ShouldBeAggregated)
                        {
                            AggregateAlertReports.Add(rep);
                        }
                        else
                        {
                            IndividualAlertReports.Add(rep);
                        }
                    }
                });
        }

        /// <summary>
        /// Sends the aggregate e-mail.
        /// </summary>
        public Task SendAggregateEmail()
        {
            return Invoke(
                () =>
                {
                    AlertsLogger.Debug("Sending aggregate e-mail.");
                    if (AggregateAlertReports.Count == 0)
                    {
                        return;
                    }

                    var aggregateMail = BuildAggregateMesssage(AggregateAlertReports);
                    // A null message, as when Settings is unset, is not queued, yet the aggregate
                    // list is still cleared below, so those reports are not sent later.
                    if (aggregateMail != null)
                    {
                        MailQueue.Enqueue(aggregateMail);
                    }
                    SendMail();
                    AggregateAlertReports.Clear();
                });
        }

        /// <summary>
        /// Sends the individual e-mail.
        /// </summary>
        public Task SendIndividualEmail()
        {
            return Invoke(
                () =>
                {
                    if (IndividualAlertReports.Count == 0)
                    {
                        return;
                    }

                    AlertsLogger.Debug("Sending individual e-mail.");
                    foreach (var rep in IndividualAlertReports)
                    {
                        // Reports without a recipient produce no message and are discarded with
                        // the rest when the list is cleared.
                        if (!string.IsNullOrEmpty(rep.Options.EmailTo))
                        {
                            var messgae = BuildIndividualMesssage(rep);

                            if (messgae != null)
                            {
                                MailQueue.Enqueue(messgae);
                            }
                        }
                    }

                    // SendMail is started after every message is queued, so one drain covers the
                    // whole batch.
                    SendMail();
                    IndividualAlertReports.Clear();
                });
        }

        /// <summary>
        /// Sends the contents of the mailbox queue.
        /// </summary>
        public Task SendMail()
        {
            return Invoke(
                () =>
                {
                    try
                    {
                        AlertsLogger.Debug("Inside the send mail worker.");
                        while (MailQueue.Count > 0)
                        {
                            // Peek before Dequeue removes a message only after SendMail returns,
                            // so a failing message stays at the head for the next attempt.
                            m_mailer.SendMail(MailQueue.Peek());
                            MailQueue.Dequeue();
                        }

                        // After a full drain the retry timer and failure count are reset, but only
                        // if a retry was pending.
                        if (m_timer.Enabled)
                        {
                            m_timer.Enabled = false;
                            m_resendCounter = 0;
                        }
                    }
                    catch (SmtpException ex)
                    {
                        string message = ex.Message;

                        if (ex.InnerException != null)
                        {
                            message += ex.InnerException.Message;
                        }

                        LogHelper.Warn(message);

                        // Example: five failures leave the counter at 5 and the message queued;
                        // the sixth raises it to 6, which exceeds 5, so the head message is
                        // dropped and counting restarts for the next one.
                        m_resendCounter++;
                        if (m_resendCounter > 5)
                        {
                            MailQueue.Dequeue();
                            m_resendCounter = 0;
                        }

                        // Enabling the timer schedules another SendMail every 5000 ms through
                        // TimerBeat.
                        m_timer.Enabled = true;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log(ex);

                        // Any other exception follows the same retry and drop rule as an SMTP
                        // failure.
                        m_resendCounter++;
                        if (m_resendCounter > 5)
                        {
                            MailQueue.Dequeue();
                            m_resendCounter = 0;
                        }

                        m_timer.Enabled = true;
                    }
                });
        }

        /// <summary>
        /// Builds the aggregated message.
        /// </summary>
        /// <param name="reports">The reports that are to be sent by e-mail.</param>
        /// <returns>E-mail body.</returns>
        private MailMessage BuildAggregateMesssage(IEnumerable<AlertReport> reports)
        {
            AlertsLogger.Debug("Creating aggregate message.");
            if (reports == null)
            {
                throw new ArgumentNullException("reports");
            }

            StringBuilder msgBuilder = new StringBuilder();
            foreach (AlertReport rep in reports)
            {
                msgBuilder.Append(rep.Options.UserSummary);
                msgBuilder.Append(Environment.NewLine);
            }

            // The fixed default receiver is filled in only when the property is empty, and it then
            // stays in place for later aggregate messages.
            if (string.IsNullOrEmpty(AggregateEmailTo))
            {
                AggregateEmailTo = "Aggregate Mail Receiver <aggregate@mail.com>";
            }

            // The subject carries the local time at which the message is built.
            string subject = string.Format("Aggregate alert report for {0}.", DateTime.Now);
            StringBuilder bodyMessage = new StringBuilder();
            bodyMessage.Append("One or more AuditEvents occurred that match defined filters.");
            bodyMessage.Append(Environment.NewLine);
            bodyMessage.Append("--------------------------------------------------------------------------");
            bodyMessage.Append(Environment.NewLine);
            bodyMessage.Append(msgBuilder);

            // The body is assembled before this check, but without settings there is no sender
            // address and null is returned.
            if (Settings == null)
            {
                AlertsLogger.Warning("SMTP settings are not set.");
                return null;
            }

            return new MailMessage(Settings.EmailFrom, AggregateEmailTo, subject, bodyMessage.ToString());
        }

        private MailMessage BuildIndividualMesssage(AlertReport report)
        {
            AlertsLogger.Debug("Creating individual message.");
            MailMessage mesage = null;
            try
            {
                // An empty sender address yields null, so the report produces no queued message.
                if (string.IsNullOrEmpty(Settings.EmailFrom))
                {
                    AlertsLogger.Warning("From address is empty.");
                    return null;
                }

                mesage = new MailMessage(Settings.EmailFrom, report.Options.EmailTo, report.Options.UserTitle, report.Options.UserSummary);
                // Requests a delivery status notice only when delivery fails.
                mesage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
            }

            return mesage;
        }

        private void TimerBeat(object sender, ElapsedEventArgs e)
        {
            // CompareExchange sets the flag to one only if it was zero, so a beat that fires while
            // another is still calling SendMail skips its turn.
            if (Interlocked.CompareExchange(ref m_threadSemaphore, 1, 0) == 0)
            {
                SendMail();
                Interlocked.Exchange(ref m_threadSemaphore, 0);
            }
        }
        
        protected override void Started()
        {
            AlertsLogger.Debug("Central alerts mail actor was started.");
            // Removing before adding avoids a second handler on top of the constructor's
            // subscription, so each settings change updates Settings once.
            ManagerActor.SystemSettingsChanged -= ManagerActor_SystemSettingsChanged;
            ManagerActor.SystemSettingsChanged += ManagerActor_SystemSettingsChanged;

            base.Started();
        }

        private void ManagerActor_SystemSettingsChanged(object sender, EventArgs e)
        {
            var newSettings = ManagerActor.SystemSettings.SmtpSettings;

            // Invalid SMTP settings are ignored, and the previous settings and mailer stay in use.
            if (SendMailHelper.ValidateSettings(newSettings).IsValid)
            {
                Settings = ManagerActor.SystemSettings.SmtpSettings;
            }
        }

        protected override void Stopped()
        {
            AlertsLogger.Debug("Central alerts mail actor was stopped.");
            // Unsubscribing stops settings changes from reaching this actor while it is stopped;
            // Started attaches the handler again.
            ManagerActor.SystemSettingsChanged -= ManagerActor_SystemSettingsChanged;
            base.Stopped();
        }
    }
}
