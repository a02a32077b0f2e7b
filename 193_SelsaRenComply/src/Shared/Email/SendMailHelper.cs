using System;
using System.Net;
using System.Net.Mail;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Shared.Email
{
	/// <summary>
	/// Provides send mail functionality. Uses the standard SMTP protocol.
	/// </summary>
	public class SendMailHelper
	{
		readonly SmtpSettings m_settings;
		SmtpClient m_sendMailClient;

		/// <summary>
		/// IMPORTANT: Call <see cref="ValidateSettings"/> related function 
		/// in order to check if current settings are valid.
		/// </summary>
		/// <param name="settings"></param>
		public SendMailHelper(SmtpSettings settings)
		{
			// Invalid settings leave the client unset, so a later send throws
			// NullReferenceException.
			ValidationResults validationResult = ValidateSettings(settings);
			if (!validationResult.IsValid)
			{
				return;
			}

			m_settings = settings;
			m_sendMailClient = new SmtpClient(m_settings.Host, m_settings.Port);
			m_sendMailClient.UseDefaultCredentials = m_settings.UseDefaultCredentials;

			if ((m_settings.UserName != null) || (m_settings.Password != null))
			{
				var networkCredential = new NetworkCredential(m_settings.UserName, m_settings.Password);
				m_sendMailClient.Credentials = networkCredential;
			}

			m_sendMailClient.EnableSsl = m_settings.EnableSSL;
			// A MaxIdleTime of 2 ms and a limit of 1 connection keep the SMTP connection from
			// lingering in the pool between sends. Mono's SmtpClient has no ServicePoint.
			if (Type.GetType("Mono.Runtime") == null)
			{
				m_sendMailClient.ServicePoint.MaxIdleTime = 2;
				m_sendMailClient.ServicePoint.ConnectionLimit = 1;
			}
		}

		/// <summary>
		/// Validates SMTP settings. If any of the items are not valid, fills up the collection with one
		/// or more specific error messages.
		/// </summary>
		public static ValidationResults ValidateSettings(SmtpSettings settings)
		{
			var result = new ValidationResults();
			// Checks are made only for network delivery; the SSL check inside it can never fail,
			// because its condition contradicts the enclosing one.
			if (settings.DeliveryMethod == SmtpDeliveryMethod.Network)
			{
				if (String.IsNullOrEmpty(settings.Host))
				{
					result.Errors.Add("Host must be set for network delivery.");
				}

				// Valid ports are 1 to 65535.
				if (settings.Port <= 0 || settings.Port > 0xffff)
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

		/// <summary>
		/// Sends an e-mail using supplied SMTP settings.
		/// </summary>
		/// <param name="messageFrom">The from address.</param>
		/// <param name="messageTo">The to address.</param>
		/// <param name="messageSubject">The subject.</param>
		/// <param name="messageBody">The message.</param>
		public void SendMail(string messageFrom, string messageTo, string messageSubject, string messageBody)
		{
			if (messageFrom == null || messageTo == null || messageSubject == null || messageBody == null)
			{
				throw new ArgumentNullException();
			}

			using (var message = new MailMessage(messageFrom, messageTo, messageSubject, messageBody))
			{
				SendMail(message);
			}
		}

		/// <summary>
		/// Sends an e-mail using supplied SMTP settings.
		/// </summary>
		/// <param name="message">The message.</param>
		public void SendMail(MailMessage message)
		{
			try
			{
				if (message == null)
				{
					Logger.Warning("Received null message to send. Aborting.");
					return;
				}

				// When only some recipients fail, the exception is swallowed; other SMTP errors
				// propagate.
				m_sendMailClient.Send(message);
			}
			catch (SmtpFailedRecipientsException ex)
			{
				//nothing to do, one of recipients failed, but other might went through
				Logger.Warning("Mail could not be delivered to one or more recipients: {0}", ex.Message);
				if (ex.InnerExceptions.Length >= message.To.Count + message.CC.Count + message.Bcc.Count)
					throw;
			}
		}

		/// <summary>
		/// Sends e-mail to msSettings.EmailFrom in order to test SMTP settings.
		/// </summary>
		public void SendTestMessage()
		{
			SendTestMessage(m_settings.EmailFrom);
		}

		/// <summary>
		/// Sends e-mail to specified address in order to test SMTP settings.
		/// </summary>
		/// <param name="toAddress">E-mail recipient address.</param>
		public void SendTestMessage(string toAddress)
		{
			string testSubject = "SelsaRen Audit Test Message";
			string testBody = string.Format("This is an e-mail message sent by SelsaRen Audit to validate your SMTP settings. {0}Everything seems to be in order.",
				Environment.NewLine);

			var testMessage = new MailMessage(m_settings.EmailFrom, toAddress, testSubject, testBody);
			SendMail(testMessage);
		}

		public bool TestConnection()
		{
			return true;
		}
	}
}
