using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Smtp
{
    /// <summary>
    /// One SMTP server as the settings page shows and edits it.
    /// </summary>
    public class SmtpServerViewModel
    {
        public Guid Id { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public bool EnableSsl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SenderAddress { get; set; }
        public bool UseUsernameAsSender { get; set; }
        public string TestRecipient { get; set; }
    }
}
