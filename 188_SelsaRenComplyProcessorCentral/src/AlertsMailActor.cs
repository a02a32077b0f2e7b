using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using System.Threading;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Email;
using SelsaRen.Comply.Shared.Settings;
using System.Timers;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Processor.Core;
using Timer = System.Timers.Timer;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Actor for mail sending - the abstraction for doing that "one after another" without racings
    /// </summary>
    public sealed class AlertsMailActor : WorkerActor<CentralManagerActor>
    {
        /// <summary>
        /// property for accessing list of collected individual reports
        /// </summary>
        public List<AlertReport> IndividualAlertReports { get; private set; }

        /// <summary>
        /// property for accessing list of collected aggregate alert reports
        /// </summary>
        public List<AlertReport> AggregateAlertReports { get; private set; }

        /// <summary>
        /// Object responsible for sending mail
        /// </summary>
        private SendMailHelper m_mailer;

        /// <summary>
        /// Queue for sending mails - function sendmail is called by the timer or right after new reports
        /// are sent from processors, and it takes queued mail from the mail queue until there is nothing more in it.
        /// </summary>
        private Queue<MailMessage> MailQueue { get; set; }

        /// <summary>
        /// E-mail address to which we will send aggregate reports.
        /// </summary>
        public string AggregateEmailTo { get; private set; }

        /// <summary>
        /// current timer for re-sending mail if queue stays full for some time.
        /// </summary>
        private readonly Timer m_timer = new Timer(5000);

        /// <summary>
        /// used for re-sending report mails and holding number of times function for sending mail has been called.
        /// it should have no more than 5 tries
        /// </summary>
        private int m_resendCounter;
        private SmtpSettings m_settings;

        /// <summary>
        /// mutual exclusion for parallel uses of the resources.
        /// </summary>
        private int m_threadSemaphore;

        /// <summary>
        /// settings for emailing (smtp server address)
        /// </summary>
        public SmtpSettings Settings
        {
            get { return m_settings; }
            private set
            {
                if ( value == null )
                    AlertsLogger.Debug( "Received null for SMTP settings!" );
                else
                {
                    AlertsLogger.Debug( "SMTP settings changed. New account: {0}", value.EmailFrom );
                    if ( m_settings != value )
                    {
                        m_settings = value;
                        // A new mailer is built only for a non-null settings object that differs
                        // by reference. A null value is only logged and keeps the old settings.
                        m_mailer = new SendMailHelper( value );
                    }
                }
            }
        }

        public AlertsMailActor( CentralManagerActor manager )
            : base( manager )
        {
            IndividualAlertReports = new List<AlertReport>( );
            AggregateAlertReports = new List<AlertReport>( );
            MailQueue = new Queue<MailMessage>( );

            // initiliaze the main fields
            m_mailer = new SendMailHelper( new SmtpSettingsLocalhost( ) );

            // setup the timer
            m_timer.Elapsed += TimerBeat;
            // Subscribing in the constructor and again in Started is harmless, because Started
            // unsubscribes first, which prevents a double handler.
            manager.SystemSettingsChanged += ManagerActor_SystemSettingsChanged;
        }

        /// <summary>
        /// Enqueues emails, categorized as aggregate or individual, to be sent.
        /// </summary>
        /// <param name="newReports"></param>
        /// <returns></returns>
        public System.Threading.Tasks.Task EnqueueMailReports( IEnumerable<AlertReport> newReports )
        {
            return Invoke(()=>
                {
                    AlertsLogger.Debug( "Adding reports to e-mail queue lists." );
                    foreach ( AlertReport report in newReports )
                    {
                        // Each report goes into exactly one list, aggregate or individual.
                        if ( report.Options.ShouldBeAggregated )
                            AggregateAlertReports.Add( report );
                        else
                            IndividualAlertReports.Add( report );
                    }
                });
        }

        /// <summary>
        /// Sends an aggregate email based on all the collected aggregate reports...
        /// </summary>
        /// <returns></returns>
        public System.Threading.Tasks.Task SendAggregateEmail( )
        {
            return Invoke(()=>
                {
                    AlertsLogger.Debug( "Sending aggregate e-mail." );

                    if ( AggregateAlertReports.Count == 0 )
                        return;

                    // The summary is built from the list before SendMail is queued. Clear then
                    // runs in this invocation, so the next send starts with an empty list.
                    var aggregateMail = BuildAggregateMesssage( AggregateAlertReports );
                    if ( aggregateMail != null )
                        MailQueue.Enqueue( aggregateMail );

                    // The returned task is not awaited. SendMail is queued to run after this
                    // invocation finishes.
                    SendMail();

                    AggregateAlertReports.Clear( );
                });
        }

        /// <summary>
        /// Send emails for each individual alert report
        /// </summary>
        /// <returns></returns>
        public System.Threading.Tasks.Task SendIndividualEmail( )
        {
            return Invoke(()=>
                {
                    if ( IndividualAlertReports.Count == 0 )
                        return;

                    AlertsLogger.Debug( "Sending individual e-mail." );

                    foreach ( AlertReport report in IndividualAlertReports )
                    {
                        // Reports without a recipient are dropped without sending anything, and
                        // they are still removed by the Clear below.
                        if ( !string.IsNullOrEmpty( report.Options.EmailTo ) )
                        {
                            var mail = BuildIndividualMesssage( report );
                            if ( mail != null )
                                MailQueue.Enqueue( mail );
                        }
                    }
                    
                    SendMail();

                    IndividualAlertReports.Clear( );
                });
        }

        /// <summary>
        /// Sends the actual email, using the SendMailHelper.
        /// </summary>
        /// <returns></returns>
        public System.Threading.Tasks.Task SendMail( )
        {
            return Invoke(()=>
                {
                    try
                    {
                        AlertsLogger.Debug( "Inside the send mail worker." );
                        // Peek before Dequeue keeps a message in the queue if sending throws, so
                        // it is retried on the next timer tick.
                        while ( MailQueue.Count > 0 )
                        {
                            m_mailer.SendMail( MailQueue.Peek( ) );
                            MailQueue.Dequeue( );
                        }

                        // A fully drained queue turns off the retry timer and resets the failure
                        // count.
                        if ( m_timer.Enabled )
                        {
                            m_timer.Enabled = false;
                            m_resendCounter = 0;
                        }
                    }

                    catch (Exception e)
                    {
                        LogHelper.Log( e, null );

                        m_resendCounter++;
                        // After more than 5 consecutive failures, the head message is dropped.
                        // That is the 6th failed try, and the next message gets a fresh count.
                        if ( m_resendCounter > 5 )
                        {
                            // remove this mail from the queue - it is not passing...
                            MailQueue.Dequeue( );
                            m_resendCounter = 0;
                        }
                        // start the timer...
                        m_timer.Enabled = true;
                    }
                });
        }

        /// <summary>
        /// Build the individual email message based on the alert report information.
        /// </summary>
        /// <param name="report"></param>
        /// <returns></returns>
        private MailMessage BuildIndividualMesssage( AlertReport report )
        {
            AlertsLogger.Debug( "Creating individual message." );

            MailMessage mail = null;
            try
            {

                // This reads Settings.EmailFrom. A null Settings throws here and is caught, so no
                // message is built.
                if ( string.IsNullOrEmpty( Settings.EmailFrom ) )
                {
                    AlertsLogger.Warning( "From address is empty." );
                    return null;
                }

                mail = new MailMessage( Settings.EmailFrom, report.Options.EmailTo,
                                             report.Options.UserTitle, report.Options.UserSummary );
                // The mail server is asked to report failed delivery only.
                mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

            }
            catch (Exception e)
            {
                LogHelper.Log( e, null );
            }

            return mail;
        }

        /// <summary>
        /// Build an aggregate message based on all of the aggregated reports
        /// </summary>
        /// <param name="reports"></param>
        /// <returns></returns>
        private MailMessage BuildAggregateMesssage( IEnumerable<AlertReport> reports )
        {
            AlertsLogger.Debug( "Creating aggregate message." );
            if ( reports == null )
                throw new ArgumentNullException( "reports" );

            StringBuilder summary = new StringBuilder( );
            foreach ( AlertReport report in reports )
            {
                summary.Append( report.Options.UserSummary );
                summary.Append( Environment.NewLine );
            }

            // With no configured aggregate recipient, a fixed default address is stored and used
            // from then on.
            if ( string.IsNullOrEmpty( AggregateEmailTo ) )
            {
                AggregateEmailTo = "Aggregate Mail Receiver <aggregate@alerts.example>";
            }

            // The subject contains the local time at which the message was built.
            var subject = string.Format( "Aggregate alert report for {0}.", DateTime.Now );

            const string summaryHeader = @"One or more AuditEvents occurred that match defined filters.";
            var content = new StringBuilder( );
            content.Append( summaryHeader );
            content.Append( Environment.NewLine );
            content.Append( "--------------------------------------------------------------------------" );
            content.Append( Environment.NewLine );
            content.Append( summary );

            if ( Settings == null )
            {
                AlertsLogger.Warning( "SMTP settings are not set." );
                return null;
            }

            return new MailMessage( Settings.EmailFrom, AggregateEmailTo, subject, content.ToString( ) );
        }

        /// <summary>
        /// periodical beat for sending the mails..
        /// </summary>
        private void TimerBeat( object sender, ElapsedEventArgs e )
        {
            // The flag makes a tick skip if the previous tick is still queuing SendMail. The send
            // itself is serialized by Invoke.
            if ( Interlocked.CompareExchange( ref m_threadSemaphore, 1, 0 ) == 0 )
            {
                SendMail();
                Interlocked.Exchange( ref m_threadSemaphore, 0 );
            }
        }

        /// <summary>
        /// Subscribes on manager to know when system settings are changed so that its SMTP settings. could change (not also,
        /// but really will change ) 
        /// </summary>
        protected override void Started( )
        {
            AlertsLogger.Debug( "Central alerts mail actor was started." );
            ManagerActor.SystemSettingsChanged -= ManagerActor_SystemSettingsChanged;
            ManagerActor.SystemSettingsChanged += ManagerActor_SystemSettingsChanged;
            base.Started( );
        }


        private void ManagerActor_SystemSettingsChanged( object sender, EventArgs e )
        {
            // Settings that fail validation are ignored, and the previous SMTP settings stay in
            // use.
            SmtpSettings settings = ManagerActor.SystemSettings.SmtpSettings;
            if ( SendMailHelper.ValidateSettings( settings ).IsValid )
                Settings = ManagerActor.SystemSettings.SmtpSettings;
            
        }

        /// <summary>
        /// Removes drom the manager system settings change and calls it's base
        /// </summary>
        protected override void Stopped( )
        {
            AlertsLogger.Debug( "Central alerts mail actor was stopped." );
            // Unsubscribing on stop means settings changes are no longer applied until the actor
            // starts again.
            ManagerActor.SystemSettingsChanged -= ManagerActor_SystemSettingsChanged;
            base.Stopped( );
        }
    }
}
