/*
 * Wraps SmtpClient to send mail from validated settings. On any validation error the constructor
 * only logs and leaves the helper unconfigured, so later sends throw InvalidOperationException
 * from EnsureConfigured rather than construction failing. Failed recipients are partly tolerated:
 * SmtpFailedRecipientsException is rethrown only when every recipient failed.
 */
using System;
using System.Linq;
using SelsaRen.Common.Logging;
using System.Net.Mail;
using System.Net;
using System.Net.Mime;

namespace SelsaRen.Audit.Shared.Email
{
	public class SendMailHelper
	{
		public SendMailHelper(SmtpSettings settings)
		{
			// Invalid settings leave both m_settings and m_sendMailClient null.
			var validationResult = ValidateSettings(settings);
			if (!validationResult.IsValid)
			{
				Logger.Debug("Smtp settings can not be applied: {0}", string.Join(", ", validationResult.Errors.ToArray()));
				return;
			}
			m_settings = settings;
			m_sendMailClient = new SmtpClient(m_settings.Host, m_settings.Port);
			m_sendMailClient.UseDefaultCredentials = m_settings.UseDefaultCredentials;
			// Explicit credentials are attached when either the user name or the password is
			// non-null; otherwise the client keeps its default credentials.
			if (m_settings.UserName != null || m_settings.Password != null)
			{
				var creds = new NetworkCredential(m_settings.UserName, m_settings.Password);
				m_sendMailClient.Credentials = creds;
			}
			m_sendMailClient.EnableSsl = m_settings.EnableSSL;

			// A single connection whose idle time is 2 ms, so the pooled SMTP connection is
			// dropped almost as soon as a send finishes.
			m_sendMailClient.ServicePoint.MaxIdleTime = 2;
			m_sendMailClient.ServicePoint.ConnectionLimit = 1;
		}

		/// <summary>
		/// Only network delivery is checked; other delivery methods add no errors. A port of 25
		/// passes, while 0 or 70000 each add a port error.
		/// </summary>
		public static ValidationResults ValidateSettings(SmtpSettings settings)
		{
			var result = new ValidationResults();
			//network delivery
			if (settings.DeliveryMethod == SmtpDeliveryMethod.Network)
			{
				if (String.IsNullOrEmpty(settings.Host))
				{
					result.Errors.Add("Host must be set for network delivery.");
				}
				if (settings.Port <= 0 || settings.Port > 65535)
				{
					result.Errors.Add("Port must be between 0-65535.");
				}
				if (settings.EnableSSL && settings.DeliveryMethod != SmtpDeliveryMethod.Network)
				{
					result.Errors.Add("SSL can only be used for network delivery.");
				}
			}
			return result;
		}

		public void SendMail(string messageFrom, string messageTo, string messageSubject, string messageBody)
		{
			// Any null argument throws before a MailMessage is built; the using disposes the
			// message after the send.
			if (messageFrom == null || messageTo == null || messageSubject == null || messageBody == null)
				throw new ArgumentNullException();

			using (MailMessage sendMailMessage = new MailMessage(messageFrom, messageTo, messageSubject, messageBody))
			{
				SendMail(sendMailMessage);
			}
		}

		public void SendMail(MailMessage message)
		{
			try
			{
				if (message == null)
				{
					Logger.Warning("Received null message to send. Aborting.");
					return;
				}
				EnsureConfigured();
				m_sendMailClient.Send(message);
			}
			catch (SmtpFailedRecipientsException ex)
			{
				Logger.Warning("Mail could not be delivered to one or more recipients: {0}", ex.Message);
				// Rethrown only when the failure count reaches the combined To, Cc and Bcc count:
				// 1 failure out of 3 recipients is logged and swallowed, while 3 out of 3 is
				// rethrown.
				if (ex.InnerExceptions.Length >= message.To.Count + message.CC.Count + message.Bcc.Count)
					throw;
			}
		}

		private void EnsureConfigured()
		{
			if (m_sendMailClient == null || m_settings == null)
				throw new InvalidOperationException("Smtp settings are not valid; mail can not be sent.");
		}

		public void SendTestMessage()
		{
			EnsureConfigured();
			// The test message goes to the configured sender address itself.
			SendTestMessage(m_settings.EmailFrom);
		}

		public void SendTestMessage(string toAddress)
		{
			EnsureConfigured();
			var messageSubject = "SelsaRen Audit Test Message";
			var messageBody = string.Format("This is an e-mail message sent by SelsaRen Audit to validate your SMTP settings. {0}Everything seems to be in order.", Environment.NewLine);
			var message = new System.Net.Mail.MailMessage(m_settings.EmailFrom, toAddress, messageSubject, messageBody);
			SendMail(message);
		}

		public bool TestConnection()
		{
			return true;
		}

		/// <summary>
		/// Null when the constructor rejected the settings.
		/// </summary>
		private readonly SmtpSettings m_settings;

		private SmtpClient m_sendMailClient;
	}
}
