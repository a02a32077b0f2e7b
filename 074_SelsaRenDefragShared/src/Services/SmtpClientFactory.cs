/*
 * Builds SMTP clients behind ISmtpClient. The factory sets host, port, SSL and explicit login
 * credentials. The wrapper inherits SmtpClient and forwards the interface's methods to the base
 * implementations.
 */
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Shared.Services
{
    public class SmtpClientFactory : ISmtpClientFactory
    {
        public ISmtpClient Create(string host, int port, bool useSsl, string login, string password)
        {
            return new SmtpClientWrapper(host, port)
            {
                EnableSsl = useSsl, UseDefaultCredentials = false, Credentials = new NetworkCredential(login, password)
            };
        }
    }

    internal class SmtpClientWrapper : SmtpClient, ISmtpClient
    {
        public SmtpClientWrapper()
        {
        }

        public SmtpClientWrapper(string host, int port) : base(host, port)
        {
        }

        /// <summary>
        /// This explicit implementation routes interface calls to SmtpClient's own SendMailAsync.
        /// </summary>
        Task ISmtpClient.SendMailAsync(MailMessage mailMessage)
        {
            return SendMailAsync(mailMessage);
        }

        void ISmtpClient.SendAsyncCancel()
        {
            SendAsyncCancel();
        }
    }
}
