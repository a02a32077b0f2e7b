/*
 * Sends mail over SMTP using the server, optional port, sender account and SSL choice fixed at
 * construction. Each SendEmail call builds and disposes its own client and message and reports
 * success as a boolean. On any exception it stores the exception text in LastError instead of
 * throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

namespace SelsaRen.Manage.Shared.Alerts
{
  public class SmtpEmailClient
  {
    public SmtpEmailClient(string emailAddress, string password, string smptServer, bool enableSsl, int? port = null)
    {
      SmtpServer = smptServer;
      Port = port;
      EmailAddress = emailAddress;
      Password = password;
      LastError = string.Empty;
      EnableSsl = enableSsl;
    }

    public string SmtpServer { get; private set; }

    public int? Port { get; private set; }

    public string EmailAddress { get; private set; }

    public string Password { get; private set; }

    public string LastError { get; private set; }

    public bool EnableSsl { get; private set; }

    public bool SendEmail(string[] toRecipientsEmails, string emailSubject, string emailBody, bool isHtmlBodyType = true, string file = "", string attachedMessage = "")
    {
      try
      {
        using (var smptpClient = new SmtpClient(SmtpServer))
        {
          // With no port given, the client keeps its default port.
          if (Port != null)
            smptpClient.Port = (int)Port;
          smptpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
          // This is set before Credentials because changing this flag replaces the client's
          // credentials.
          smptpClient.UseDefaultCredentials = false;
          smptpClient.EnableSsl = EnableSsl;
          smptpClient.Credentials = new NetworkCredential(EmailAddress, Password);

          using (var mail = new MailMessage())
          {
            //Setting From and To
            mail.From = new MailAddress(EmailAddress);
            // Each address is trimmed; a malformed one throws, so the whole send fails and returns
            // false.
            foreach (var email in toRecipientsEmails)
              mail.To.Add(new MailAddress(email.Trim()));

            if (attachedMessage != "")
              emailBody += attachedMessage;

            mail.Subject = emailSubject.Trim();
            mail.Body = emailBody.Trim();

            //Support html body message
            var sendMailBodyAs = new ContentType(isHtmlBodyType? "text/html": "text/plain");
            // The body is also added as an alternate view in HTML or plain text, as isHtmlBodyType
            // chooses.
            AlternateView sendMailBodyas_html = AlternateView.CreateAlternateViewFromString(mail.Body, sendMailBodyAs);
            mail.AlternateViews.Add(sendMailBodyas_html);

            // An empty path means no attachment; a missing file throws, and the send returns
            // false.
            if (file != "")
            {
              var mailAttachment = new Attachment(@file, MediaTypeNames.Application.Octet);
              var disposition = mailAttachment.ContentDisposition;
              disposition.CreationDate = File.GetCreationTime(@file);
              disposition.ModificationDate = File.GetLastWriteTime(@file);
              disposition.ReadDate = File.GetLastAccessTime(@file);
              mail.Attachments.Add(mailAttachment);
            }
            smptpClient.Send(mail);
          }
        }

        return true;
      }
      catch (Exception ex)
      {
        // Only the message text is kept, and a later successful send does not clear it.
        LastError = ex.Message;
        return false;
      }
    }
  }
}
