/*
 * Groups SMTP settings with an email recipient list. The constructor starts both non-null, so a
 * new instance can be used without null checks.
 */
using SelsaRen.Audit.Shared.Email;
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Settings
{
    [Serializable]
    public class SystemSettings
    {
        #region Constructors

        public SystemSettings()
        {
            SmtpSettings = new SmtpSettings();
            EmailRecipientList = new List<EmailRecipient>();
        }

        #endregion

        public SmtpSettings SmtpSettings { get; set; }

        public List<EmailRecipient> EmailRecipientList { get; set; }
    }
}
