using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Smtp
{
    /// <summary>
    /// All SMTP servers of the settings page.
    /// </summary>
    public class SmtpServersViewModel
    {
        public List<SmtpServerViewModel> SmtpServers { get; set; } = new List<SmtpServerViewModel>();
    }
}
