/*
 * Mail sending behind an interface, with a factory that builds a client from host, port, SSL flag
 * and login credentials.
 */
using System;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Shared.Services
{
	public interface ISmtpClient : IDisposable
	{
		Task SendMailAsync(MailMessage mailMessage);

		void SendAsyncCancel();
	}

	public interface ISmtpClientFactory
	{
		ISmtpClient Create(string host, int port, bool useSsl, string login, string password);
	}
}
