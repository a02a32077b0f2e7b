using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using System;
using System.Windows.Forms;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Alerts.Monitors;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.Conditions
{
    /// <summary>
    /// User control for custom SQL script alert setup
    /// </summary>
    public partial class AlertCustomSQLScriptConditions : AlertWizardBaseControl
    {
        /// <summary>
        /// Assigned only in InitializeViewModel; the handlers and validation below dereference it
        /// without a null check.
        /// </summary>
        private AlertSetupViewModel m_alertSetupViewModel;

        /// <summary>
        /// AlertCustomSQLScriptConditions constructor
        /// </summary>
        public AlertCustomSQLScriptConditions()
        {
           
        }

        /// <summary>
        /// Initialize view model
        /// </summary>
        /// <param name="alertSetupViewModel">AlertSetupViewModel</param>
        public override void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
        {
            /// must be called first, so the component would exist prior to crating models
            InitializeComponent();

            this.m_alertSetupViewModel = alertSetupViewModel;
            this.m_alertSetupViewModel.AlertSaved += AlertSetupViewModel_AlertSaved;
            this.m_alertSetupViewModel.LoadCurrentAlertSettings += AlertSetupViewModel_LoadCurrentAlertSettings;

            this.InitializeControls();
        }

        /// <summary>
        /// Initialize controls
        /// </summary>
        protected override void InitializeControls()
        {
            // The conditions are created before the script and limit are read, so the text boxes
            // show the values this call sets up.
            this.m_alertSetupViewModel.CreateCustomSQLScriptConditions();
            this.sqlEditorSQLScript.Text = this.m_alertSetupViewModel.CustomSQLScript;
            this.txtTriggerLimit.Text = this.m_alertSetupViewModel.CustomSQLTriggerLimit.ToString();
        }

        /// <summary>
        /// Control validation
        /// </summary>
        /// <param name="isValid">True/false value for the validation.</param>
        protected override void PerformValidating(ref bool isValid)
        {
            string errorMessage = string.Empty;

            try
            {
                // Whitespace-only text counts as empty. The mask on the text box permits digits
                // only.
                if (String.IsNullOrWhiteSpace(this.txtTriggerLimit.Text))
                {
                    errorMessage = string.Format("{0} can not be empty.", GuiStrings.TriggerLimit);
                }
                else
                {
                    /// trigger limit should be integer
                    int triggerLimit = 0;
                    // The result of this parse is ignored, so a value that is not an integer
                    // passes this branch without an error.
                    int.TryParse(this.txtTriggerLimit.Text, out triggerLimit);
                }
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                // The placeholder is filled in by the string.Format in the finally block.
                errorMessage = "Please enter a valid {0}.";
            }
            finally
            {
                /// show validation message if not valid
                if (!(isValid = String.IsNullOrWhiteSpace(errorMessage)))
                {
                    // The message goes through string.Format, so an error text must not hold stray
                    // braces.
                    MetroMessage.Warning(this.FindForm(), string.Format(errorMessage, GuiStrings.TriggerLimit.ToLower()), MessageBoxButtons.OK);
                    // On failure the box is reset to the view model's stored limit, so the user's
                    // invalid entry is discarded.
                    this.txtTriggerLimit.Text = this.m_alertSetupViewModel.CustomSQLTriggerLimit.ToString();
                }
            }
        }

        /// <summary>
        /// Raise when the alert is saved
        /// </summary>
        /// <param name="alert">AlertsMonitor instance</param>
        private void AlertSetupViewModel_AlertSaved(AlertsMonitor alert)
        {
            if (InvokeRequired)
            {
                // The alert is passed as the argument array to Invoke so the same handler runs
                // again on the UI thread.
                base.Invoke(new Action<AlertsMonitor>(AlertSetupViewModel_AlertSaved), new object[]{alert});
            }
            else
            {
                (alert as CustomSqlAlertMonitor).CustomSql = this.sqlEditorSQLScript.Text;
                (alert as CustomSqlAlertMonitor).TriggerLimit = long.Parse(this.txtTriggerLimit.Text);
            }
        }

        /// <summary>
        /// Raised when the load of current alert settings is requested
        /// </summary>
        private void AlertSetupViewModel_LoadCurrentAlertSettings()
        {
            if (InvokeRequired)
            {
                base.Invoke(new Action(AlertSetupViewModel_LoadCurrentAlertSettings));
            }
            else
            {
                this.m_alertSetupViewModel.CustomSQLScript = this.sqlEditorSQLScript.Text;
                // long.Parse throws on empty or too long text, so the box must hold valid digits
                // when this runs.
                this.m_alertSetupViewModel.CustomSQLTriggerLimit = long.Parse(this.txtTriggerLimit.Text);
            }
        }
    }
}
