/*
 * Sends job outcome notifications by email, using SMTP settings loaded from the central
 * repository. The lazily created single instance loads EmailConfiguration in its constructor
 * through Sync, and Sync can be called again to reload it. A failed load is logged and leaves the
 * previous value in place. SendMailNotification returns early when the notification or the
 * configuration is missing. Otherwise it builds an SMTP client on a worker task, picks the
 * recipients, and chooses the body by the job result and by the events the notification subscribes
 * to. The two ExtractHtmlTemplate overloads fill an HTML summary table from the alert, and the
 * second one adds a per-category count of comparison differences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Comparison;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels;

namespace SelsaRen.Manage.Agent.Classes
{
    /// <summary>
    /// Singleton for handling email manager operations
    /// </summary>
    public class EmailManager
    {
        /// <summary>
        /// Singleton thread safe initialization
        /// </summary>
        ///
        private static readonly Lazy<EmailManager> m_instance = new Lazy<EmailManager>(() => new EmailManager());

        //Singleton backing
        /// <summary>
        /// Sinlgeton for EmailManager
        /// </summary>
        public static EmailManager Instance
        {
            get
            {
                // Lazy<T> in its default mode creates the instance once, even under concurrent
                // first access, so the constructor and its repository load run a single time.
                return m_instance.Value;
            }
        }

        /// <summary>
        /// Default constructor, ensures synchronization with central crd on first time usage
        /// </summary>
        public EmailManager()
        {
            // Loading here means the first access to Instance already has settings. If the
            // repository call fails, EmailConfiguration stays null and every SendMailNotification
            // returns without sending until a later Sync succeeds.
            Sync();
        }

        /// <summary>
        /// Holds the sender address, password, SMTP server, port, SSL flag and subject prefix. Each
        /// successful Sync replaces it as a whole.
        /// </summary>
        public EmailConfiguration EmailConfiguration { get; private set; }

        /// <summary>
        /// Synchronize all email managers from repository
        /// </summary>
        public void Sync()
        {
            try
            {
                // The settings come through MainManager's repository, so any exception from
                // reaching it is logged and the configuration stays as it was.
                EmailConfiguration = MainManager.Instance.CentralRepository.GetEmailConfiguration();
            }
            catch (Exception x)
            {
                Logger.Exception(x);
            }
        }

        /// <summary>
        /// Sends mail notification to recipients according to provided schedule and log results
        /// </summary>
        /// <param name="alert">Alert information about job</param>
        /// <param name="notification">Notification information for provided job</param>
        /// <param name="comparison">Comparison results</param>
        /// <param name="documentationFile">Documentation report</param>
        /// <param name="attachedMessage">Message for JobSuccessWithInfoNotification</param>
        public async void SendMailNotification(Alert alert, NotificationInfo notification, List<ComparedObjectViewModel> comparison = null, string documentationFile="", string attachedMessage="")
        {
            
            // A job without notification settings sends nothing, and because this check runs
            // before the worker task, no client is built.
            if (notification == null)
                return;
            // Null when Sync has never succeeded.
            if (EmailConfiguration == null)
            {
                return;
            }

            // Sending runs on a thread-pool task. Since the method is async void, callers such as
            // Job.OnCompleted continue immediately and get no result back, so failures surface
            // only through the log in the catch below.
            await Task.Run(() =>
            {
                try
                {
                    //get email account sending settings from central database
                    SmtpEmailClient sender = new SmtpEmailClient(EmailConfiguration.EmailAddress,
                    EmailConfiguration.Password, EmailConfiguration.SmtpServerAddress,
                    EmailConfiguration.EnableSsl, EmailConfiguration.SmtpServerPort);

                    // The subject is the configured prefix joined to the job name; for example,
                    // prefix "Agent" and job "Nightly" give "Agent - Nightly".
                    string subject = EmailConfiguration.Subject + " - " + alert.JobName;
                    // Only entries whose Checker flag is set become recipients. An empty selection
                    // still reaches SendEmail, as an empty array.
                    string[] emails = notification.NotifyEmails.Where(x => x.Checker).ToList().Select(i => i.Email).ToArray();
                    // Each case checks that the matching NotifyEvents value is subscribed before
                    // sending. A result with no case here, or an unsubscribed event, sends
                    // nothing.
                    switch (alert.Result)
                    {
                        case JobResultEnum.Fail:
                            if (!notification.NotifyOn.Contains(NotifyEvents.Failure))
                                break;
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = Shared.Properties.Resources.JobFailureNotification;
                            }
                            // Failure mail uses the plain summary body, with an empty file
                            // argument and an empty attached message.
                            sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, "", "");
                            break;

                        case JobResultEnum.Success:
                            // The comparison report wins when a comparison list is present,
                            // Dependent2 is subscribed, and the total of all differences exceeds
                            // EventCount. For example, EventCount 5 with objects holding 3 and 4
                            // differences sums to 7, so this branch sends. A total of exactly 5
                            // falls through to the later branches.
                            if (comparison != null && notification.NotifyOn.Contains(NotifyEvents.Dependent2) && notification.EventCount < comparison.Sum(x => x.Obj.Differences.Count))
                            {
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = Shared.Properties.Resources.JobSuccessWithComparisonReportNotification;
                                }
                                // Uses the overload that appends the comparison summary table to
                                // the body.
                                sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert, comparison), true, "", "");
                            }
                            else if (attachedMessage != "" && notification.NotifyOn.Contains(NotifyEvents.Dependent2))
                            {
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = Shared.Properties.Resources.JobSuccessWithDocumentationReportNotification;
                                }
                                // The attached message, which Job passes from health and discovery
                                // command results, goes in the last SendEmail argument while the
                                // file argument stays empty.
                                sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, "", attachedMessage);
                            }
                            else if (documentationFile != "" && notification.NotifyOn.Contains(NotifyEvents.Dependent2))
                            {
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = Shared.Properties.Resources.JobSuccessWithDocumentationReportNotification;
                                }
                                // The documentation file path, which Job passes for document
                                // commands, goes in the fifth argument.
                                sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, documentationFile, "");
                            }
                            else if (notification.NotifyOn.Contains(NotifyEvents.Success))
                            {
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = Shared.Properties.Resources.JobSuccessNotification;
                                }
                                // Plain success mail is the last choice. It is sent only when
                                // Success is subscribed and none of the Dependent2 branches above
                                // applied.
                                sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, "", "");
                            }

                            break;

                        case JobResultEnum.Cancel:
                            if (!notification.NotifyOn.Contains(NotifyEvents.Canceled))
                                break;
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = Shared.Properties.Resources.JobCancelNotification;
                            }
                            // Cancel mail, like failure mail, carries only the summary body.
                            sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, "", "");
                            break;

                        case JobResultEnum.Skipped:
                            // A skipped job with a documentation file and Dependent2 subscribed
                            // sends the file even when Skipped itself is not subscribed.
                            // Otherwise, the Skipped event decides.
                            if (documentationFile != "" && notification.NotifyOn.Contains(NotifyEvents.Dependent2))
                            {
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = Shared.Properties.Resources.JobSkipNotification;
                                }
                                sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, documentationFile, "");
                            }
                            else if (notification.NotifyOn.Contains(NotifyEvents.Skipped))
                            {
                                if (string.IsNullOrEmpty(subject))
                                {
                                    subject = Shared.Properties.Resources.JobSkipNotification;
                                }
                                sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, "", "");
                            }
                            break;
                            
                        case JobResultEnum.Info:
                            // Info results have no report variants and send only when the Info
                            // event is subscribed.
                            if (!notification.NotifyOn.Contains(NotifyEvents.Info))
                                break;
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = Shared.Properties.Resources.JobSuccessWithInfoNotification;
                            }
                            sender.SendEmail(emails, subject, ExtractHtmlTemplate(alert), true, "", "");
                            break;
                    }

                    
                }
                catch (Exception x)
                {
                    // Any failure while building the client, reading the alert or sending is
                    // logged here and does not leave the task.
                    Logger.Exception(x);
                }
            });
        }

        /// <summary>
        /// Extracts html template for mail based on provided alert and replaces custom properties
        /// </summary>
        /// <param name="alert">Provided alert</param>
        /// <returns>Html string on success, String.Empty on failed</returns>
        private string ExtractHtmlTemplate(Alert alert)
        {
            try
            {
                // Tokens such as #name# are literal placeholders replaced below. The Description
                // row shows the alert's ServerInstance.
                string htmlPart1 = "Action summary: </br></br><table><tr><td>Schedule:</td><td>#name#</td></tr><tr><td>Status:</td><td>#status#</td></tr><tr><td>Action:</td><td>#action#</td></tr><tr><td valign='top' style='vertical - align:top;'>Description:</td><td>#description#</td></tr><tr><td>Time:</td><td>#time#</td></tr><tr><td>Duration:</td><td>#duration#</td></tr><tr><td valign='top' style='vertical - align:top;'>Message:</td><td>#message#</td></tr></table>";

                // A null Action or Message makes string.Replace remove the placeholder, leaving an
                // empty cell. If Duration holds no value, Duration.Value throws and the catch
                // returns an empty body.
                string htmlFinal = htmlPart1 
                    .Replace("#name#", alert.JobName)
                    .Replace("#status#", alert.Result.ToString())
                    .Replace("#action#", alert.Action)
                    .Replace("#description#", alert.ServerInstance)
                    .Replace("#time#", alert.Time.ToString())
                    .Replace("#duration#", alert.Duration.Value.ToString())
                    .Replace("#message#", alert.Message);

                return htmlFinal;
            }
            catch (Exception e)
            {
                // The caller still sends the mail, now with an empty body.
                Logger.Exception(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Extracts html template for mail based on provided alert and replaces custom properties
        /// </summary>
        /// <param name="alert">Provided alert</param>
        /// <returns>Html string on success, String.Empty on failed</returns>
        private string ExtractHtmlTemplate(Alert alert, List<ComparedObjectViewModel> comparison)
        {
                // Where is deferred, so the filter on Result "Different" first runs in the foreach
                // below, inside the try. Only the comparison reference itself must be non-null
                // here, and SendMailNotification calls this overload only after checking that.
                var differentObjects = comparison.Where(x => x.Result == "Different");

            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(@"Action summary: </br></br><table><tr><td>Schedule:</td><td>#name#</td></tr><tr><td>Status:</td><td>#status#</td></tr><tr><td>Action:</td><td>#action#</td></tr><tr><td valign='top' style='vertical - align:top;'>Description:</td><td>#description#</td></tr><tr><td>Time:</td><td>#time#</td></tr><tr><td>Duration:</td><td>#duration#</td></tr><tr><td valign='top' style='vertical - align:top;'>Message:</td><td>#message#</td></tr></table>");
                // StringBuilder.Replace works on the whole buffer, which at this point holds only
                // the summary table.
                sb.Replace("#name#", alert.JobName)
                .Replace("#status#", alert.Result.ToString())
                .Replace("#action#", alert.Action)
                .Replace("#description#", alert.ServerInstance)
                .Replace("#time#", alert.Time.ToString())
                .Replace("#duration#", alert.Duration.Value.ToString())
                    .Replace("#message#", alert.Message);

                sb.Append(@"</br></br></br></br>Comparison summary: </br><table>");
                sb.Append(@"<tr><td>Category</td><td>Number of differences</td></tr>");
                foreach (var diff in differentObjects)
                {
                    // Each row is appended with fresh placeholders and then replaced across the
                    // whole buffer. Earlier rows no longer contain the tokens, so only the new row
                    // changes. For example, a Different object of type Table with 3 differences
                    // yields the row "Table | 3".
                    sb.Append(@"<tr><td>#category#</td><td>#count#</td></tr>");
                    sb.Replace("#category#", diff.Type)
                .Replace("#count#", diff.Obj.Differences.Count.ToString());
                }
                sb.Append(@"</table>");

                // The result is the summary table followed by the comparison table. With no
                // Different objects, the second table holds only its header row.
                return sb.ToString();

            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // As in the other overload, an empty body is still mailed by the caller.
                return string.Empty;
            }
        }
    }
}
