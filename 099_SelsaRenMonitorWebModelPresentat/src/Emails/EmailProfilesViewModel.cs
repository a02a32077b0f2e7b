/*
 * Carries the SMTP servers and email profiles for one view; the constructor creates both lists
 * empty so neither starts null.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Smtp;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Emails
{
    public class EmailProfilesViewModel
    {
        public List<SmtpServerViewModel> SmtpServers { get; set; }

        public List<EmailProfileModel> EmailProfiles { get; set; }

        public EmailProfilesViewModel()
        {
            this.SmtpServers = new List<SmtpServerViewModel>();
            this.EmailProfiles = new List<EmailProfileModel>();
        }
    }
}
