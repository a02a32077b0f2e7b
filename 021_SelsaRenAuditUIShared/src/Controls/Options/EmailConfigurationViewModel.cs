using System;
using System.Net.Mail;
using SelsaRen.Audit.Shared.E_mail;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Email;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Settings;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    /// <summary>
    /// Holds the SMTP settings being edited, checks them field by field, and exchanges them with
    /// the service through Communication.Instance. Current field values are pulled in through the
    /// UpdateEmailConfiguration event before they are checked, compared or sent.
    /// </summary>
    public class EmailConfigurationViewModel
    {
        /// <summary>
        /// Raised with the working SmtpSettings object so that a subscriber can write the entered
        /// values into it. With no subscriber, the settings stay as they were last loaded.
        /// </summary>
        public event Action<SmtpSettings> UpdateEmailConfiguration;
        public event Action EmailConfigurationLoaded;

        /// <summary>
        /// Number of failed checks from the last ValidateEmailConfiguration call, from 0 to 6. It
        /// is not recomputed by IsSavedEmailConfig.
        /// </summary>
        private int m_invalidFieldsCount;
        /// <summary>
        /// Set by ValidateEmailConfiguration to whether every field passed. GetSystemSettings
        /// overwrites it with the negation of the request's success, and SaveSmtpSettings
        /// overwrites it with the send result.
        /// </summary>
        private bool m_isUpdatedSettings;
        private SmtpSettings m_smtpSettings;

        public EmailConfigurationViewModel()
        {
            m_smtpSettings = new SmtpSettings();
        }

        public string EmailAddress
        {
            get
            {
                return m_smtpSettings.Email;
            }
        }
        public string EmailFrom
        {
            get
            {
                return m_smtpSettings.EmailFrom;
            }
        }
        public string FromProfileName
        {
            get
            {
                return m_smtpSettings.From;
            }
        }
        public int InvalidFieldsCount
        {
            get
            {
                return m_invalidFieldsCount;
            }
        }
        /// <summary>
        /// True only when From, Email, Host, Password and UserName are all null. EmailFrom, Port
        /// and EnableSSL are not considered.
        /// </summary>
        public bool IsNewEmailConfig
        {
            get
            {
                return m_smtpSettings.From == null && m_smtpSettings.Email == null && m_smtpSettings.Host == null &&
                       m_smtpSettings.Password == null && m_smtpSettings.UserName == null;
            }
        }
        /// <summary>
        /// Pulls in the current values and fetches the stored settings. It returns false if that
        /// request fails, and true if the service holds no SmtpSettings at all.
        /// </summary>
        public bool IsSavedEmailConfig
        {
            get
            {
                LoadCurrentEmailSettings();
                SystemSettings systemSettings = GetSystemSettings();
                if (systemSettings == null)
                    return false;
                var savedEmailConfig = systemSettings.SmtpSettings;

                if (savedEmailConfig == null)
                    return true;
                // An all-null stored configuration counts as saved only when the working one is
                // also new.
                if (savedEmailConfig.From == null && savedEmailConfig.Email == null &&
                    savedEmailConfig.Host == null && savedEmailConfig.Password == null &&
                    savedEmailConfig.UserName == null && !IsNewEmailConfig)
                    return false;
                // String fields are compared with String.Equals, so a null Password, UserName,
                // Host, From, Email or EmailFrom in the saved settings compares without throwing.
                // The earlier all-null check only covers the case where every field is null.
                if (savedEmailConfig.EnableSSL.Equals(m_smtpSettings.EnableSSL) && String.Equals(savedEmailConfig.Password, m_smtpSettings.Password))
                    if (savedEmailConfig.Port.Equals(m_smtpSettings.Port) && String.Equals(savedEmailConfig.UserName, m_smtpSettings.UserName) &&
                        String.Equals(savedEmailConfig.Host, m_smtpSettings.Host) && String.Equals(savedEmailConfig.From, m_smtpSettings.From) &&
                        String.Equals(savedEmailConfig.Email, m_smtpSettings.Email) && String.Equals(savedEmailConfig.EmailFrom, m_smtpSettings.EmailFrom))
                        return m_invalidFieldsCount == 0;

                // Reached when any field differs, including EmailFrom, which IsNewEmailConfig
                // ignores.
                return false;
            }
        }
        public string Password
        {
            get
            {
                return m_smtpSettings.Password;
            }
        }
        public int Port
        {
            get
            {
                return m_smtpSettings.Port;
            }
        }
        public string SmtpServer
        {
            get
            {
                return m_smtpSettings.Host;
            }
        }
        public string UserName
        {
            get
            {
                return m_smtpSettings.UserName;
            }
        }
        public bool UseSSL
        {
            get
            {
                return m_smtpSettings.EnableSSL;
            }
        }

        private bool IsValidEmail(string email)
        {
            try
            {
                new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private bool IsValidEmailAddress()
        {
            if (!String.IsNullOrEmpty(EmailAddress))
            {
                // Test if email is valid
                return IsValidEmail(EmailAddress);
            }
            return false;
        }
        private bool IsValidFromProfileName()
        {
            return !String.IsNullOrEmpty(FromProfileName);
        }
        private bool IsValidPassword()
        {
            return !String.IsNullOrEmpty(Password);
        }
        private bool IsValidPortNumber()
        {
            // Port is an int, so it is formatted back to text to reuse the range check. A default
            // Port of 0 gives "0", which fails.
            return String.IsNullOrEmpty(ValidatePortNumber(Port.ToString()));
        }
        private bool IsValidSmtpServerConfiguration()
        {
            return !String.IsNullOrEmpty(SmtpServer);
        }
        private bool IsValidUserName()
        {
            return !String.IsNullOrEmpty(UserName);
        }

        public void LoadConfigurationSettings()
        {
            SystemSettings systemSettings = GetSystemSettings();
            // On a failed request, the working settings and the event are left untouched.
            if (systemSettings == null)
                return;

            // This replaces the working instance with the service's object. A null SmtpSettings in
            // the reply is replaced with an empty instance.
            m_smtpSettings = systemSettings.SmtpSettings ?? new SmtpSettings();

            if (EmailConfigurationLoaded != null)
                EmailConfigurationLoaded();
        }
        public void SaveSmtpSettings()
        {
            // Validation sets m_isUpdatedSettings to false when any field fails, so nothing is
            // sent in that case.
            ValidateEmailConfiguration();
            if (!m_isUpdatedSettings)
                return;

            SystemSettings systemSettings = GetSystemSettings();
            if (systemSettings == null)
                return;

            // The whole SystemSettings is fetched first, so every part other than SmtpSettings
            // goes back to the service as it was received.
            systemSettings.SmtpSettings = m_smtpSettings;

            ReplyMessage<CommSystemSettingsChangedMessage> reply = Communication.Instance.SendMessage(new CommSystemSettingsChangedMessage(systemSettings), 1000 * 30);
            m_isUpdatedSettings = reply.Success;
        }
        /// <summary>
        /// Returns an empty string on success, or a user-facing error text. Exceptions other than
        /// SmtpException are not caught here and reach the caller.
        /// </summary>
        public string SendTestEmail()
        {
            try
            {
                LoadCurrentEmailSettings();

                // A separate copy is sent, and the message goes to the configured address itself.
                // EmailFrom is not copied into it.
                new SendMailHelper(new SmtpSettings
                {
                    From = FromProfileName,
                    Email = EmailAddress,
                    Host = SmtpServer,
                    Port = Port,
                    EnableSSL = UseSSL,
                    UserName = UserName,
                    Password = Password
                }).SendTestMessage(EmailAddress);
                return String.Empty;
            }
            catch (SmtpException ex)
            {
                var errorDescription = SmtpStatusCodes.StatusCodeToMessage(ex.StatusCode);
                var errorMessage = String.Format("{0}{1}{1}{2}", GuiStrings.ErrorWhileSendingTestEmail, Environment.NewLine, SelsaRen.Audit.Shared.E_mail.SmtpStatusCodes.StatusCodeToMessage(ex.StatusCode));

                Logger.Error((String.Format("{0} SMTP status code ({1}): {2}", GuiStrings.ErrorWhileSendingTestEmail, ex.StatusCode, errorDescription)), new object[0]);
                Logger.Exception(ex);

                // The inner exception's message is appended only when there is exactly one nested
                // level. Deeper chains get the status-code text alone.
                return (ex.InnerException != null && ex.InnerException.InnerException == null
                    ? String.Format("{0}{1}{2}", errorMessage, Environment.NewLine, ex.InnerException.Message)
                    : errorMessage);
            }
        }
        /// <summary>
        /// Like the other Validate methods, this returns an empty string for valid input and an
        /// error text otherwise.
        /// </summary>
        public string ValidateEmail(string emailAddress)
        {
            if (!IsValidEmail(emailAddress))
            {
                return GuiStrings.ValidationError;
            }
            return String.Empty;
        }
        public void ValidateEmailConfiguration()
        {
            // Each of the six checks below adds one failure. For example, an empty password and a
            // port of 0 give m_invalidFieldsCount = 2, and nothing is saved.
            m_isUpdatedSettings = true;
            m_invalidFieldsCount = 0;
            LoadCurrentEmailSettings();

            if (!IsValidFromProfileName())
                m_invalidFieldsCount++;
            if (!IsValidEmailAddress())
                m_invalidFieldsCount++;
            if (!IsValidSmtpServerConfiguration())
                m_invalidFieldsCount++;
            if (!IsValidPortNumber())
                m_invalidFieldsCount++;
            if (!IsValidPassword())
                m_invalidFieldsCount++;
            if (!IsValidUserName())
                m_invalidFieldsCount++;

            m_isUpdatedSettings = m_invalidFieldsCount == 0;
        }
        /// <summary>
        /// Whitespace-only text counts as empty here, whereas the private IsValid checks accept it.
        /// </summary>
        public string ValidateEmptyField(string txtField)
        {
            return !String.IsNullOrWhiteSpace(txtField) ? String.Empty : GuiStrings.PleaseEnter;
        }
        public string ValidatePortNumber(string portNumber)
        {
            int parsedInnerName;
            // "abc" fails to parse, while "70000" parses but falls outside 1 to 65535. Both cases
            // return the same message; "25" returns an empty string.
            if (!Int32.TryParse(portNumber, out parsedInnerName))
                return GuiStrings.PortMustBeANumber;

            return (parsedInnerName >= 1 && parsedInnerName <= 65535) ? String.Empty : GuiStrings.PortMustBeANumber;
        }
        private SystemSettings GetSystemSettings()
        {
            //request settings from Service
            ReplyMessage<CommRequestConfigurationMessage> reply = Communication.Instance.SendMessage(new CommRequestConfigurationMessage(), 1000 * 30);

            // The assignment sets m_isUpdatedSettings to true on failure and false on success, and
            // the method returns null on failure so that callers can stop.
            if ((m_isUpdatedSettings = !reply.Success))
                return null;

            return reply.Message.SystemSettings;
        }
        private void LoadCurrentEmailSettings()
        {
            if (UpdateEmailConfiguration != null)
                UpdateEmailConfiguration(m_smtpSettings);
        }
    }
}
