using SelsaRen.Comply.Shared.Email;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.SmtpSettingsEditor
{
    /// <summary>
    /// Class that represents SMTP settings view model
    /// </summary>
    public class SmtpSettingsViewModel : AlertEditorBaseViewModel
    {
        #region Constructor

        public SmtpSettingsViewModel(SmtpSettings settings)
        {
            // A null argument gets a fresh default settings object, so the property wrappers never
            // dereference null.
            SmtpSettings = settings ?? new SmtpSettings();
        }
        #endregion

        #region Properties

        #region Bound to Gui

        public string Email
        {
            // Every bound property reads and writes straight through to SmtpSettings; replacing
            // that object later raises no change notice for these properties.
            get { return SmtpSettings.Email; }
            set
            {
                SmtpSettings.Email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public string EmailFrom
        {
            get { return SmtpSettings.EmailFrom; }
            set
            {
                SmtpSettings.EmailFrom = value;
                OnPropertyChanged(nameof(EmailFrom));
            }
        }

        public bool EnableSSL
        {
            get { return SmtpSettings.EnableSSL; }
            set
            {
                SmtpSettings.EnableSSL = value;
                OnPropertyChanged(nameof(EnableSSL));
            }
        }

        public string From
        {
            get { return SmtpSettings.From; }
            set
            {
                SmtpSettings.From = value;
                OnPropertyChanged(nameof(From));
            }
        }

        public string Host
        {
            get { return SmtpSettings.Host; }
            set
            {
                SmtpSettings.Host = value;
                OnPropertyChanged(nameof(Host));
            }
        }

        /// <summary>
        /// Gets the value indicating whether current view model is valid
        /// </summary>
        /// <returns>True if the view model is valid, otherwise false</returns>
        public override bool IsValid
        {
            get
            {
                // Both checks run on every read, so each call refreshes the error list from the
                // current values; the result reflects only errors at the time of the read.
                ValidateEmailFrom();
                // The server check is reached even when the sender check fails, so errors for both
                // fields show at once.
                ValidateSmtpServerIsConfigured();

                // HasErrors covers every error recorded on this view model, including any added
                // outside these two checks.
                return !HasErrors;
            }
        }

        public int Port
        {
            get { return SmtpSettings.Port; }
            set
            {
                SmtpSettings.Port = value;
                OnPropertyChanged(nameof(Port));
            }
        }

        #endregion

        #region Not bound to Gui

        /// <summary>
        /// Gets the instance of <see cref="SmtpSettings"/> class
        /// </summary>
        public SmtpSettings SmtpSettings { get; set; }

        #endregion

        #region Bound to Gui

        public string UserName
        {
            get { return SmtpSettings.UserName; }
            set
            {
                SmtpSettings.UserName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        #endregion

        #endregion
        #region Methods

        /// <summary>
        /// Verifies that the passed in e-mail is a valid e-mail
        /// </summary>
        /// <param name="email">E-mail to validate</param>
        /// <returns>A value indicating whether e-mail is valid or not</returns>
        private bool IsValidEmail(string email)
        {
            try
            {
                // The MailAddress constructor throws on a badly formed address; only whether it
                // throws is used, and the object is discarded.
                System.Net.Mail.MailAddress address = new System.Net.Mail.MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the sender's e-mail property
        /// </summary>
        private bool ValidateEmailFrom()
        {
            // These texts also serve as keys, so RemoveError must pass exactly the same string
            // used by AddError.
            const string emptyEmailKey = "Please enter the sender's e-mail";
            const string wrongEmailKey = "Please enter a valid sender's e-mail";

            //If its empty add an error and return false
            if (StringHelper.IsNullOrWhiteSpace(Email))
            {
                AddError(
                    _<SmtpSettingsViewModel>.GetName(p => p.Email),
                    emptyEmailKey);

                // Returning here skips the format check, so an empty address never shows the
                // invalid-address message as well.
                return false;
            }
            //Otherwise remove the error
            else
            {
                RemoveError(
                    _<SmtpSettingsViewModel>.GetName(p => p.Email),
                    emptyEmailKey);
            }

            //If its not a valid e-mail, add an error and return false
            if (!IsValidEmail(Email))
            {
                AddError(
                    _<SmtpSettingsViewModel>.GetName(p => p.Email),
                    wrongEmailKey);

                return false;
            }
            //Otherwise remove the error
            else
            {
                RemoveError(
                    _<SmtpSettingsViewModel>.GetName(p => p.Email),
                    wrongEmailKey);
            }

            //Return true
            return true;
        }


        /// <summary>
        /// Validates the smtp server name
        /// </summary>
        private bool ValidateSmtpServerIsConfigured()
        {
            // Clearing a non-empty Host removes the message, so the check can flip back and forth
            // as the user types.
            const string serverMissingErrorKey = "Please enter the SMTP server through which the mail will be sent";

            // if its empty add an error and return false
            if (StringHelper.IsNullOrWhiteSpace(Host))
            {
                AddError(_<SmtpSettingsViewModel>.GetName(p => p.Host), serverMissingErrorKey);
                return false;
            }
            // otherwise remove the error
            else
            {
                RemoveError(_<SmtpSettingsViewModel>.GetName(p => p.Host), serverMissingErrorKey);
                return true;
            }
        }

        #endregion
    }
}
