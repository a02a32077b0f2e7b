using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

namespace SelsaRen.Discover.UI.Class
{
    public class SmtpEmailClient
    {
        /// <summary>
        ///     Smtp host name set by user in the UI
        /// </summary>
        public string SmtpServer { get; private set; }

        /// <summary>
        ///     Smtp port
        /// </summary>
        public int? Port { get; private set; }

        /// <summary>
        ///     Email used to send emails
        /// </summary>
        public string EmailAddress { get; private set; }

        /// <summary>
        ///     Email user password
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        ///     Error message if email sending fails -> SendEmail returns false
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        ///     Indicate if SmtpClient is to enable SSL.
        /// </summary>
        public bool EnableSsl { get; private set; }

        /// <summary>
        ///     Construct new SmtpEmailClient with the following properties
        /// </summary>

        public SmtpEmailClient(string emailAddress, string password, string smptServer, bool enableSsl, int? port = null)
        {
            SmtpServer = smptServer;
            Port = port;
            EmailAddress = emailAddress;
            Password = password;
            LastError = string.Empty;
            EnableSsl = enableSsl;
        }

        /// <summary>
        ///     Sends an email
        /// </summary>
        /// <param name="toRecipientsEmails">List of recipients</param>
        /// <param name="emailSubject">Email subject</param>
        /// <param name="emailBody">Email body</param>
        /// <param name="isHtmlBodyType">
        ///     Email body content
        ///     true - is a literal HTML body
        ///     false - is a plain-text body
        /// </param>
        /// <param name="file">Attached file</param>
        /// <returns>
        ///     true - email has been successfully sent
        ///     false - on any failure (cf. property LastError)
        /// </returns>
        public bool SendEmail(string[] toRecipientsEmails, string emailSubject, string emailBody, bool isHtmlBodyType = false,
            string file = "")
        {
            try
            {
                using (var client = new SmtpClient(SmtpServer))
                {
                    // Without a port the SmtpClient keeps its own default port; a value here
                    // overrides it.
                    if (Port != null)
                    {
                        client.Port = Port.Value;
                    }
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // Default credentials must be off so the NetworkCredential below is used for
                    // login.
                    client.UseDefaultCredentials = false;
                    client.EnableSsl = EnableSsl;
                    // Credentials are always sent, even when the password is empty.
                    client.Credentials = new NetworkCredential(EmailAddress, Password);

                    // Send Email
                    using (var mail = new MailMessage())
                    {
                        mail.From = new MailAddress(EmailAddress);

                        // add recipients
                        foreach (var recipient in toRecipientsEmails)
                        {
                            // Each address is trimmed before parsing; a malformed or empty entry
                            // throws, and the whole send fails with that message in LastError.
                            mail.To.Add(new MailAddress(recipient.Trim()));
                        }

                        // Set email subject
                        mail.Subject = emailSubject.Trim();

                        // set body-text
                        mail.Body = emailBody.Trim();
                        // The body is also added as an alternate view with an explicit content
                        // type, so the HTML or plain-text choice is carried by the view rather
                        // than by mail.IsBodyHtml, which stays false.
                        var contentType = new ContentType(isHtmlBodyType ? "text/html" : "text/plain");
                        var avBody = AlternateView.CreateAlternateViewFromString(mail.Body, contentType);
                        mail.AlternateViews.Add(avBody);

                        // An empty path means no attachment; a path that does not exist throws and
                        // aborts the send.
                        if (file != "")
                        {
                            var attachment = new Attachment(file, "application/octet-stream");
                            var disposition = attachment.ContentDisposition;
                            // The attachment carries the file's own creation, write and access
                            // times, read from disk at send time.
                            disposition.CreationDate = File.GetCreationTime(file);
                            disposition.ModificationDate = File.GetLastWriteTime(file);
                            disposition.ReadDate = File.GetLastAccessTime(file);
                            mail.Attachments.Add(attachment);
                        }
                        // Send Mail
                        client.Send(mail);
                    }
                }

                // True only when Send returned without throwing; LastError then keeps whatever an
                // earlier failure left in it.
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including null subject, body or recipient list, ends here and only
                // the message text is kept.
                LastError = ex.Message;
            }
            return false;
        }
    }
}
