/*
 * Holds one email profile: its recipient and copy addresses, the SMTP settings it uses by Guid,
 * and an alert action flag.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Emails
{
    public class EmailProfileModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string ToAddress { get; set; }

        public string CcAddress { get; set; }

        public Guid SmtpSettingsId { get; set; }

        public bool EmailAlertAction { get; set; }
    }
}
