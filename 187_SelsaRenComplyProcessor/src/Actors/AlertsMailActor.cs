/*
 * Turns alert reports into email on central. EnqueueMailReportsMessage sorts reports into an
 * aggregate list or an individual list. The SendIndividualEmail and SendAggregateEmail messages
 * build MailMessages into MailQueue and then queue SendMailMessage, which drains the queue through
 * SendMailHelper. When a send throws, a 5-second timer is enabled whose ticks queue another
 * SendMailMessage, and after more than five failures in a row the head message is dropped. SMTP
 * settings start as localhost defaults and are replaced by the first alerting SMTP entry in the
 * CRD system settings via ChangeSmtpSettingsMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Net.Mail;
using System.Threading;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Email;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Processor.Actors
{
    internal sealed class AlertsMailActor : SqlServerConnectingActor,
        SelsaRen.Shared.Engine.IVisitor<SendIndividualEmailMessage>,
        SelsaRen.Shared.Engine.IVisitor<SendAggregateEmailMessage>,
        SelsaRen.Shared.Engine.IVisitor<EnqueueMailReportsMessage>,
        SelsaRen.Shared.Engine.IVisitor<SendMailMessage>,
        SelsaRen.Shared.Engine.IVisitor<ChangeSmtpSettingsMessage>
    {
        /// <summary>
        /// Rebuilt each time Settings changes, so sending always uses the latest settings.
        /// </summary>
        private SendMailHelper m_mailer;

        internal AlertsMailActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.AlertsMailActor, ActorCategory.CentralComply, config)
        {
            this.IndividualAlertReports = new List<AlertReport>();
            this.AggregateAlertReports = new List<AlertReport>();
            this.MailQueue = new Queue<MailMessage>();
            this.Settings = new SmtpSettingsLocalhost();
            m_mailer = new SendMailHelper(this.Settings);

            // The timer is created disabled, so TimerBeat only runs after a failed send enables
            // it.
            m_timer.Elapsed += new ElapsedEventHandler(TimerBeat);
            // Settings are applied through a queued message rather than directly, so the change
            // happens on the actor thread.
            ReadSettingsFirstTime();
        }

        /// <summary>
        /// Runs on a timer thread. The CompareExchange lets only one tick at a time enqueue a
        /// resend, and overlapping ticks skip. The send itself then happens when the actor handles
        /// the message.
        /// </summary>
        private void TimerBeat(object sender, ElapsedEventArgs e)
        {
            if (Interlocked.CompareExchange(ref m_threadSemaphore, 1, 0) == 0)
            {
                Logger.Warning("Trying to resend mail...");
                this.EnqueueMessage(new SendMailMessage());
                Interlocked.Exchange(ref m_threadSemaphore, 0);
            }
        }

        public void ReadSettingsFirstTime()
        {
            // If CRD is unreachable, the localhost defaults stay in use until a
            // ChangeSmtpSettingsMessage arrives.
            if (!SqlHelper.Connectable(this.CrdConnectionString))
            {
                Logger.Warning("Could not connect to CRD server to read settings. Aborting.");
                return;
            }

            var manager = new ComplyDbManager(this.CrdConnectionString);
            var system = manager.SystemSettings.FirstOrDefault();
            if (system != null)
            {
                var unpackedSettings = system.UnpackSystemSettings();
                // Only the first alerting SMTP entry is used.
                var smtp = unpackedSettings.AlertingSmtpSettings.FirstOrDefault();
                if (smtp != null)
                {
                    this.EnqueueMessage(new ChangeSmtpSettingsMessage(smtp));
                }
            }
        }

        

        /// <summary>
        /// While empty, it is filled with a fixed default address the first time an aggregate mail
        /// is built.
        /// </summary>
        public string AggregateEmailTo { get; private set; }
        private readonly System.Timers.Timer m_timer = new System.Timers.Timer(5000);

        public List<AlertReport> IndividualAlertReports { get; private set; }
        public List<AlertReport> AggregateAlertReports { get; private set; }
        private Queue<MailMessage> MailQueue { get; set; }
        public SmtpSettings Settings { get; private set; }

        #region IVisitor<SendIndividualEmailMessage> Members

        public void Visit(SendIndividualEmailMessage visited)
        {
            this.VerifyIsActorThread();
            // Reports without a To address are logged and then lost, because the list is cleared
            // after the loop either way.
            if (this.IndividualAlertReports.Count == 0)
                return;

            foreach (var report in this.IndividualAlertReports)
            {
                if (string.IsNullOrEmpty(report.Options.EmailTo))
                {
                    Logger.Warning("Alert '{0} contains no To: address.", report.AlertName);
                }
                else
                {
                    this.MailQueue.Enqueue(this.BuildIndividualMesssage(report));
                }
            }
            // Sending is left to a separate SendMailMessage, so the queue is drained by one
            // handler for both individual and aggregate mail.
            this.EnqueueMessage(new SendMailMessage());
            this.IndividualAlertReports.Clear();
        }

        #endregion

        #region IVisitor<SendAggregateEmailMessage> Members

        public void Visit(SendAggregateEmailMessage visited)
        {
            this.VerifyIsActorThread();
            if (this.AggregateAlertReports.Count == 0)
                return;

            // All pending aggregate reports go into a single mail.
            this.MailQueue.Enqueue(this.BuildAggregateMesssage(this.AggregateAlertReports));
            this.EnqueueMessage(new SendMailMessage());
            this.AggregateAlertReports.Clear();
        }

        #endregion

        #region ChangeSmtpSettingsMessage

        public void Visit(ChangeSmtpSettingsMessage visited)
        {
            Logger.Info("Received ChangeSmtpSettingsMessage.");
            this.VerifyIsActorThread();
            // Messages already queued keep the From address they were built with, but they are
            // sent through the new helper.
            this.Settings = visited.SmtpSettings;
            m_mailer = new SendMailHelper(this.Settings);
        }

        #endregion

        #region EnqueueMailReportsMessage

        /// <summary>
        /// Nothing is sent here; reports wait in their list until the matching send message
        /// arrives.
        /// </summary>
        public void Visit(EnqueueMailReportsMessage visited)
        {
            Logger.Info("Received EnqueueMailReportsMessage.");
            foreach (var report in visited.NewReports)
            {
                if (report.Options.ShouldBeAggregated)
                    this.AggregateAlertReports.Add(report);
                else
                    this.IndividualAlertReports.Add(report);
            }
        }

        #endregion

        /// <summary>
        /// Returns null when the MailMessage constructor throws, for example on a malformed
        /// address; the exception is only logged.
        /// </summary>
        private MailMessage BuildIndividualMesssage(AlertReport report)
        {
            MailMessage output = null;
            try
            {
                output = new MailMessage(this.Settings.EmailFrom, report.Options.EmailTo, report.Options.UserTitle, report.Options.UserSummary);
                output.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            return output;
        }

        /// <summary>
        /// For two reports with summaries A and B, the body is the fixed heading line, a dashed
        /// line, then A and B each on its own line.
        /// </summary>
        private MailMessage BuildAggregateMesssage(IEnumerable<AlertReport> reports)
        {
            if (reports == null)
                throw new ArgumentNullException("reports");

            var body = new StringBuilder();
            foreach (var report in reports)
            {
                body.Append(report.Options.UserSummary);
                body.Append(Environment.NewLine);
            }

            if (string.IsNullOrEmpty(this.AggregateEmailTo))
                this.AggregateEmailTo = "Aggregate Mail Receiver <aggregate@mail.com>";

            // Uses local time, formatted by the current culture.
            var subject = string.Format("Aggregate alert report for {0}.", DateTime.Now);

            var summary = new StringBuilder();
            summary.Append("One or more AuditEvents occurred that match defined filters.");
            summary.Append(Environment.NewLine);
            summary.Append("--------------------------------------------------------------------------");
            summary.Append(Environment.NewLine);
            summary.Append(body);

            return new MailMessage(this.Settings.EmailFrom, this.AggregateEmailTo, subject, summary.ToString());
        }


        #region IVisitor<SendMailMessage> Members

        private int m_threadSemaphore = 0;
        private int m_resendCounter = 0;

        /// <summary>
        /// Peek comes before Dequeue, so a message whose send throws stays at the head and is tried
        /// again first.
        /// </summary>
        public void Visit(SendMailMessage visited)
        {
            try
            {
                while (this.MailQueue.Count > 0)
                {
                    Logger.Info("Sending e-mail.");
                    m_mailer.SendMail(this.MailQueue.Peek());
                    this.MailQueue.Dequeue();
                }

                // A full drain turns off the resender and resets the failure count.
                if (m_timer.Enabled)
                {
                    m_timer.Enabled = false;
                    Logger.Info("Message queue is clear. Disabling re-sender.");
                    m_resendCounter = 0;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                m_resendCounter++;
                // Counts consecutive failures; the sixth one in a row drops the head message so
                // later mail can still go out.
                if (m_resendCounter > 5)
                {
                    this.MailQueue.Dequeue();
                    m_resendCounter = 0;
                }
                // Enabling the timer makes TimerBeat queue another attempt every 5 seconds until a
                // drain succeeds.
                m_timer.Enabled = true;
            }
        }

        #endregion


        /// <summary>
        /// Connections made by the base class go to the CRD server.
        /// </summary>
        protected override string ConfiguredConnectionString
        {
            get { return this.CrdConnectionString; }
        }

        protected override string DefaultDatabaseName
        {
            get { return "tempdb"; }
        }
    }
}
