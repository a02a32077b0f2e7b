/*
 * A settings panel for outgoing mail: it loads SMTP values from EmailConfigurationViewModel on a
 * worker thread, shows them in text fields, and writes them back into an SmtpSettings object
 * whenever the view model raises UpdateEmailConfiguration. Field checks run inside Paint handlers
 * that are attached or detached as text changes, and any call to Refresh makes the attached
 * handlers run again. A failing check paints a dark red border and shows a warning hint beside the
 * field. Save, SaveUnsavedSettings and the test-mail link all validate through the view model
 * before acting.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Audit.Shared.Email;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
	public partial class EmailConfiguration : BaseControl
    {
        #region Constants
        /// <summary>
        /// Name of a non-public instance field of ToolTipController, read by reflection in
        /// IsToolTipVisible to reach the hint window.
        /// </summary>
        private const string TOOLTIP_WINDOW = "toolWindow";
        #endregion

        #region Emnus
        /// <summary>
        /// Picks how ShowWarningToolTip words its hint text.
        /// </summary>
        public enum ValidationType
        {
            ValidateEmail,
            ValidatePort,
            ValidateEmptyField
        };
        #endregion

        #region Private variables
        /// <summary>
        /// Created once in InitializeInternal; every other method dereferences it without a null
        /// check, except Save.
        /// </summary>
        private EmailConfigurationViewModel m_emailConfigurationViewModel;
        /// <summary>
        /// Set by TextField_TextChanged; when a new configuration has no changes,
        /// SaveUnsavedSettings returns without asking.
        /// </summary>
        private bool m_isChangedConfig;
        /// <summary>
        /// Result of the most recent TextField_Validation run, which covers one field only.
        /// </summary>
        private bool m_isValidField;
        /// <summary>
        /// True while a test mail is being sent; repeat clicks on the link are ignored during that
        /// time.
        /// </summary>
        private bool m_workInProgress;
        #endregion

        #region Constructors

        public EmailConfiguration()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        private bool IsNewEmailConfig
        {
            // True when the layout control holds at least one TextEdit.
            get { return lcSmtpSettings.Controls.OfType<TextEdit>().Count() > 0;}
        }
        private bool IsToolTipVisible
        {
            get
            {
                // The controller exposes no public visibility flag, so the hint window is read
                // from its non-public field; the as-cast gives null if the field holds any other
                // type.
                ToolTipControllerBaseWindow window =
                    typeof(ToolTipController).GetField(TOOLTIP_WINDOW, BindingFlags.NonPublic | BindingFlags.Instance)
                        .GetValue(warningToolTip) as ToolTipControllerBaseWindow;

                return window != null && !window.IsDisposed && window.Visible;
            }
        }

        #endregion
        #region Methods

        //Hide tooltip warning when user close profile configuration
        public void HideWarningToolTip(bool hide)
        {
            System.Collections.Generic.List<TextEdit> textEdits;
            
            // For a new configuration, only fields other than the port that have text or already
            // show the dark red border are affected; otherwise every TextEdit is.
            textEdits = m_emailConfigurationViewModel.IsNewEmailConfig
                ? lcSmtpSettings.Controls.OfType<TextEdit>()
                    .Where(c => c != txtPort).ToList()
                    .FindAll(c => c.Text.Length > 0 || c.Properties.Appearance.BorderColor == Color.DarkRed)
                : lcSmtpSettings.Controls.OfType<TextEdit>().ToList();

            if (textEdits.Count == 0)
            {
                return;
            }

            foreach (TextEdit textEdit in textEdits)
            {
                // Detaching first means the later reattach leaves each field with a single
                // validation handler, not a second copy.
                textEdit.Paint -= TextField_Validation;
            }

            if (hide)
            {
                warningToolTip.HideHint();
            }
            else
            {
                foreach (TextEdit textEdit in textEdits)
                {
                    textEdit.Paint += TextField_Validation;
                }
                // Repainting runs the handlers just attached, so warnings reappear.
                RefreshAllFields();
            }
        }
        
        //Save configuration settings on Form Option close
        public void Save()
        {
            // Invalid input is never saved. Every field is validated before saving.
            if (m_emailConfigurationViewModel == null)
            {
                return;
            }

            // Fills InvalidFieldsCount, which must be zero before anything is written.
            m_emailConfigurationViewModel.ValidateEmailConfiguration();
            if (m_emailConfigurationViewModel.InvalidFieldsCount != 0)
            {
                return;
            }

            try
            {
                m_emailConfigurationViewModel.SaveSmtpSettings();
            }
            catch (Exception ex)
            {
                // A failed save is logged and shown to the user; the exception does not propagate.
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
            finally
            {
                // Repaints in every case, so fields still holding validation handlers are checked
                // again.
                RefreshAllFields();
            }
        }
        
        //Prompt user that some setting is not saved, and for cancel closing Form
        public bool SaveUnsavedSettings()
        {
            try
            {
                // Any hint still on screen is closed before the question box opens.
                if (IsToolTipVisible)
                {
                    HideWarningToolTip(true);
                }

                // No question is asked when a new configuration was never edited, or when an
                // existing one is already saved.
                if ((m_emailConfigurationViewModel.IsNewEmailConfig && !m_isChangedConfig) ||
                    (!m_emailConfigurationViewModel.IsNewEmailConfig && m_emailConfigurationViewModel.IsSavedEmailConfig))
                {
                    return false;
                }
                
                if (MetroMessage.Question(FindForm(),
                    string.Format(GuiStrings.OptionSettingsNotSaved, Environment.NewLine), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    // Answering Yes saves only if the last painted field passed; otherwise true is
                    // returned to the caller. Any answer other than Yes returns false.
                    if (m_isValidField)
                    {
                        Save();
                        return false;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Errors are logged and shown, and the method returns false.
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
                return false;
            }
            finally
            {
                RefreshAllFields();
            }
        }

        /// <summary>
        /// Retrieving all SMTP settings from dialog window and set default values
        /// </summary>
        protected override void InitializeInternal()
        {
            // The view model and its event subscription are made once, so calling this method
            // again does not add a second handler.
            if (m_emailConfigurationViewModel == null)
            {
                m_emailConfigurationViewModel = new EmailConfigurationViewModel();
                m_emailConfigurationViewModel.UpdateEmailConfiguration += EmailConfigurationViewModel_EmailConfigurationUpdated;
            }

            // Loading runs on a pool thread and the task is not awaited; InitializeControls moves
            // itself back to the UI thread.
            Task t = Task.Run((() =>
            {
                m_emailConfigurationViewModel.LoadConfigurationSettings();
                InitializeControls();
            }));
        }

        //Update SMTP settings
        private void EmailConfigurationViewModel_EmailConfigurationUpdated(SmtpSettings emailConfiguration)
        {
            // The view model may raise its event off the UI thread, so control reads are
            // marshalled with Invoke.
            if (InvokeRequired)
            {
                Invoke(new Action<SmtpSettings>(EmailConfigurationViewModel_EmailConfigurationUpdated), emailConfiguration);
                return;
            }
            // The handler fills the SmtpSettings instance it is passed with the current field
            // values.
            emailConfiguration.From = txtProfileName.Text;
            emailConfiguration.Email = txtEmailAddress.Text;
            emailConfiguration.Host = txtSmtpServer.Text;
            // An empty port gives 0. Otherwise the text is parsed; the edit mask [1-9][0-9]*
            // allows only digits with no leading zero, e.g. "587" gives 587.
            emailConfiguration.Port = string.IsNullOrEmpty(txtPort.Text) ? 0 : int.Parse(txtPort.Text);
            emailConfiguration.EnableSSL = chkUseSSL.Checked;
            emailConfiguration.UserName = txtUserName.Text;
            emailConfiguration.Password = txtPassword.Text;
        }

        private void hlcSendTestEmail_Click(object sender, EventArgs e)
        {
            if (m_workInProgress)
            {
                return;
            }
            // Moving focus to the link takes it from the field being edited, which raises that
            // field's LostFocus handler.
            hlcSendTestEmail.Focus();

            m_emailConfigurationViewModel.ValidateEmailConfiguration();

            if (m_emailConfigurationViewModel.InvalidFieldsCount == 0)
            {
                ShowProgress(true);

                // Runs on the UI thread while the wait window shows; a null or empty result means
                // the mail was sent, any other text is the error shown below.
                string sendResult = m_emailConfigurationViewModel.SendTestEmail();

                ShowProgress(false);

                if (string.IsNullOrEmpty(sendResult))
                {
                    MetroMessage.Info(FindForm(),
                        string.Format(GuiStrings.EmailTestConfirmation, m_emailConfigurationViewModel.EmailAddress, m_emailConfigurationViewModel.EmailFrom, Environment.NewLine, Environment.NewLine));
                    return;
                }
                else
                {
                    MetroMessage.Warning(FindForm(), sendResult, MessageBoxButtons.OK);
                }
            }
            else
            {
                // Attaching validation to every field makes the repaint below mark each invalid
                // one.
                foreach (TextEdit textField in lcSmtpSettings.Controls.OfType<TextEdit>())
                {
                        textField.Paint += TextField_Validation;
                }
                // Adds a plural suffix to the message: one invalid field gives an empty suffix,
                // two or more give "s".
                string errorMessage = string.Format(GuiStrings.EmailConfigurationWarning, m_emailConfigurationViewModel.InvalidFieldsCount == 1 ? string.Empty : "s");
                MetroMessage.Warning(FindForm(), errorMessage, MessageBoxButtons.OK);
            }
            RefreshAllFields();
        }

        private void InitializeControls()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(InitializeControls));
                return;
            }

            // Copies the loaded values into the controls; the port number is shown as text.
            txtProfileName.Text = m_emailConfigurationViewModel.FromProfileName;
            txtEmailAddress.Text = m_emailConfigurationViewModel.EmailAddress;
            txtSmtpServer.Text = m_emailConfigurationViewModel.SmtpServer;
            txtPort.Text = m_emailConfigurationViewModel.Port.ToString();
            chkUseSSL.Checked = m_emailConfigurationViewModel.UseSSL;
            txtUserName.Text = m_emailConfigurationViewModel.UserName;
            txtPassword.Text = m_emailConfigurationViewModel.Password;

            // Tags hold the field labels used inside hint text. All are lowercased except the SMTP
            // server label, which keeps its case.
            txtProfileName.Tag = GuiStrings.FromProfileName.ToLower();
            txtEmailAddress.Tag = GuiStrings.EmailAddress.ToLower();
            txtSmtpServer.Tag = GuiStrings.SmtpServer;
            txtUserName.Tag = GuiStrings.UserName.ToLower();
            txtPassword.Tag = GuiStrings.Password.ToLower();
            txtPort.Tag = GuiStrings.Port.ToLower();
        }

        //Refresh text field colors
        private void RefreshAllFields()
        {
            foreach (TextEdit c in lcSmtpSettings.Controls.OfType<TextEdit>())
            {
                // Refresh forces a repaint, which runs any TextField_Validation handler attached
                // to the field.
                c.Refresh();
            }
        }

        private void ShowProgress(bool visible)
        {
            // The flag is set before the wait window opens, so hlcSendTestEmail_Click ignores
            // clicks until ShowProgress(false).
            m_workInProgress = visible;
            if (visible)
            {
                PleaseWait.Show(GuiStrings.Sending, GuiStrings.PleaseWait);
            }
            else
            {
                PleaseWait.Hide();
            }
        }

        private bool ShowWarningToolTip(ValidationType validationType, bool isValid, TextEdit textField, string message)
        {
            // A valid field shows no hint; the return value is isValid unchanged.
            if (isValid)
            {
                return true;
            }
            string cMessage = string.Empty;

            switch (validationType)
            {
                case ValidationType.ValidateEmail:
                    cMessage = string.Format("{0} {1}", message, textField.Tag);
                    break;
                case ValidationType.ValidatePort:
                    cMessage = message;
                    break;
                case ValidationType.ValidateEmptyField:
                    // For empty fields, the article depends on the field. With message M and tag
                    // T, the email field gives "M an T", the profile name gives "M your T",
                    // password, server and port give "M the T", and the rest give "M a T".
                    if (textField == txtEmailAddress)
                    {
                        cMessage = string.Format("{0} an {1}", message, textField.Tag);
                    }
                    else if (textField == txtProfileName)
                    {
                        cMessage = string.Format("{0} your {1}", message, textField.Tag);
                    }
                    else if (textField == txtPassword || textField == txtSmtpServer || textField == txtPort)
                    {
                        cMessage = string.Format("{0} the {1}", message, textField.Tag);
                    }
                    else
                    {
                        cMessage = string.Format("{0} a {1}", message, textField.Tag);
                    }
                    break;
                default:
                    break;
            }
            warningToolTip.ShowHint(cMessage, textField, ToolTipLocation.RightBottom);
            
            return false;
        }

        //Validate fields after user changed text
        private void TextField_TextChanged(object sender, EventArgs e)
        {
            TextEdit textField = sender as TextEdit;

            // For a new configuration, text changes not made by user editing are ignored.
            if (m_emailConfigurationViewModel.IsNewEmailConfig && 
                !textField.IsModified)
            {
                return;
            }

            // When the last check passed and this field is unmodified, or while the field has
            // focus, validation stops and the hint closes. Otherwise the handler is detached and
            // reattached so exactly one copy runs.
            if ((m_isValidField && !textField.IsModified) || textField.ContainsFocus)
            {
                textField.Paint -= TextField_Validation;
                warningToolTip.HideHint();
            }
            else
            {
                textField.Paint -= TextField_Validation;
                textField.Paint += TextField_Validation;
            }
            // Records a change for SaveUnsavedSettings and repaints, so any attached check runs
            // now.
            m_isChangedConfig = true;
            textField.Refresh();
        }
        
        /// <summary>
        /// Validation runs from Paint, so m_isValidField reflects the field painted most recently,
        /// not the whole form. SaveUnsavedSettings relies on that flag.
        /// </summary>
        private void TextField_Validation(object sender, PaintEventArgs e)
        {
            TextEdit textField = sender as TextEdit;
            string msg = string.Empty;

            // Only one hint is ever visible; the previous one closes before this field is checked.
            warningToolTip.HideHint();
            // The empty check comes first; msg is assigned inside the argument, and an empty msg
            // means the check passed. The email format and port checks run only when the field is
            // not empty.
            m_isValidField = ShowWarningToolTip(ValidationType.ValidateEmptyField, string.IsNullOrEmpty(msg = m_emailConfigurationViewModel.ValidateEmptyField(textField.Text)), textField,
                msg);
            
            if (m_isValidField && textField == txtEmailAddress)
            {
                m_isValidField = ShowWarningToolTip(ValidationType.ValidateEmail, string.IsNullOrEmpty(msg = m_emailConfigurationViewModel.ValidateEmail(textField.Text)), textField,
                    msg);
            }
            else if (m_isValidField && textField == txtPort)
            {
                m_isValidField = ShowWarningToolTip(ValidationType.ValidatePort, string.IsNullOrEmpty(msg = m_emailConfigurationViewModel.ValidatePortNumber(textField.Text)), textField,
                    msg);
            }
            
            if (m_isValidField)
            {
                // A valid field detaches its own handler, so it is not checked again until
                // TextField_TextChanged reattaches it.
                textField.Paint -= TextField_Validation;
                WarningBorderColor(textField, false);
            }
            else
            {
                WarningBorderColor(textField, true);
            }
        }

        //If text field is invalid border is red
        private void WarningBorderColor(TextEdit textField, bool visible)
        {
            // An invalid field gets a simple dark red border. HideWarningToolTip looks for that
            // colour to find fields that are still invalid.
            textField.Properties.BorderStyle = visible ? DevExpress.XtraEditors.Controls.BorderStyles.Simple : DevExpress.XtraEditors.Controls.BorderStyles.Default;
            textField.Properties.Appearance.BorderColor = visible ? Color.DarkRed : Color.Transparent;
        }
        #endregion
    }
}
