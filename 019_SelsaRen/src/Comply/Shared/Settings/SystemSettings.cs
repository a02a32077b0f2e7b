/*
 * Serializable bundle of general settings: SMTP, web console URL, auditing filter and alerting
 * configuration.
 */
using System;

namespace SelsaRen.Comply.Shared.Settings
{
    /// <summary>
    /// Represents general settings
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SystemSettings
    {
        /// <summary>
        /// SmtpSettings and AdvancedFilterConfiguration start as new objects, but
        /// AlertingConfiguration stays null until it is set.
        /// </summary>
        public SystemSettings()
        {
            SmtpSettings = new Email.SmtpSettings();
            AdvancedFilterConfiguration = new AuditingConfiguration();
        }
        public SelsaRen.Comply.Shared.Email.SmtpSettings SmtpSettings { get; set; }
        public string WebConsoleUrl { get; set; }
        public AuditingConfiguration AdvancedFilterConfiguration { get; set; }
        public AlertingConfiguration AlertingConfiguration { get; set; }
        /// <summary>
        /// The SMTP settings the alert mails go out with.
        /// </summary>
        public System.Collections.Generic.IEnumerable<SelsaRen.Comply.Shared.Email.SmtpSettings> AlertingSmtpSettings
        {
            // Yields an empty sequence when SmtpSettings is null, otherwise a one-element array;
            // each read builds a new array.
            get { return SmtpSettings == null ? new SelsaRen.Comply.Shared.Email.SmtpSettings[0] : new[] { SmtpSettings }; }
        }
    }
}
