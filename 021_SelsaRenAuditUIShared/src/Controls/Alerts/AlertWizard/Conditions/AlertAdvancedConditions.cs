using SelsaRen.Audit.UI.Shared.Controls.Configure;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using System;
using System.Windows.Forms;
using SelsaRen.Audit.Shared.Alerts;
using System.Threading.Tasks;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.Conditions
{
    /// <summary>
    /// User control for advanced conditions alert setup
    /// </summary>
    public partial class AlertAdvancedConditions : AlertWizardBaseControl
    {
        /// <summary>
        /// Assigned only in InitializeViewModel; every handler and validation below reads it, so
        /// none of them may run before that call.
        /// </summary>
        private AlertSetupViewModel m_alertSetupViewModel;

        #region Properties

        /// <summary>
        /// Backed directly by the check box, so it holds no state of its own and reads whatever the
        /// control shows at the moment.
        /// </summary>
        private bool m_isCaseSensitive
        {
            get
            {
                return this.chkIsCaseSensitive.Checked;
            }

            set
            {
                this.chkIsCaseSensitive.Checked = value;
            }

        }

        #endregion
        #region Constructor

        /// <summary>
        /// AlertAdvancedConditions constructor
        /// </summary>
        public AlertAdvancedConditions()
        {
        }

        #endregion

        /// <summary>
        /// Initialize view model
        /// </summary>
        /// <param name="alertSetupViewModel">AlertSetupViewModel instance</param>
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
            /// set the application mode
            this.SetAdvancedFilterMode();
            /// set control values
            this.chkIsCaseSensitive.Checked = this.m_isCaseSensitive;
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
                // The assignment inside the condition keeps the first error; the all-have-values
                // check runs only when at least one condition is set.
                if (string.IsNullOrEmpty(errorMessage = this.m_alertSetupViewModel.ValidateAtLeastOneConditionSet()))
                {
                    /// all conditions where added should have values     
                    errorMessage = this.m_alertSetupViewModel.ValidateAllHaveValues();
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a generic message instead of escaping, so the finally
                // block still sets isValid to false and warns the user.
                SelsaRen.Common.Logging.Logger.Exception(ex);
                errorMessage = "An error occurred during validation proces.";
            }
            finally
            {
                /// show validation message if not valid
                if (!(isValid = String.IsNullOrWhiteSpace(errorMessage)))
                {
                    MetroMessage.Warning(this.FindForm(), errorMessage, MessageBoxButtons.OK);
                }
            }
        }
        /// <summary>
        /// Load advanced filter control
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void advancedFilter_Load(object sender, EventArgs e)
        {
            /// advanced filter controll is loading to slowly to show up in the UI
            /// simulate async load of the control
            Task.Run(() =>
            {
                // Runs on a thread-pool thread, so this call must not touch UI controls; the UI
                // update is marshalled in the next call.
                this.m_alertSetupViewModel.LoadAdvancedFilterSettings();

                this.AlertSetupViewModel_AdvancedFilterSettingsLoaded();
            });

        }

        /// <summary>
        ///  Raise when advanced filter settings are loaded.
        /// </summary>
        private void AlertSetupViewModel_AdvancedFilterSettingsLoaded()
        {
            // Reached from the background task, so it re-enters itself on the UI thread before
            // touching the filter and the check box.
            if (InvokeRequired)
            {
                Invoke(new Action(AlertSetupViewModel_AdvancedFilterSettingsLoaded));
            }
            else
            {
                this.advancedFilter.SetModelView(this.m_alertSetupViewModel.AdvancedFilterModelView, null);
                // Overwrites the value set in InitializeControls once the background load
                // finishes.
                this.m_isCaseSensitive = this.m_alertSetupViewModel.IsAdvancedFilterCaseSensitive;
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
                base.Invoke(new Action<AlertsMonitor>(AlertSetupViewModel_AlertSaved), alert);
            }
            else
            {
                // The case-sensitive flag is read from the check box at save time, so it reflects
                // the user's last choice.
                this.m_alertSetupViewModel.SaveAdvancedFilterSettings(this.m_isCaseSensitive);
            }
        }

        /// <summary>
        /// Raised when the load of current alert settings is requested
        /// </summary>
        private void AlertSetupViewModel_LoadCurrentAlertSettings()
        {
            /// raised when the alert setup is loaded for updating the existing alert 
            if (InvokeRequired)
            {
                base.Invoke(new Action(AlertSetupViewModel_LoadCurrentAlertSettings));
            }
            else
            {
                // This handler saves the current page values to the view model, the same as the
                // save handler, and loads nothing into the page.
                this.m_alertSetupViewModel.SaveAdvancedFilterSettings(this.m_isCaseSensitive);
            }
        }

        /// <summary>
        /// Set the proper advanced filter mode
        /// </summary>
        private void SetAdvancedFilterMode()
        {
            // Basic alerts leave the filter in the mode set in the designer.
            if (this.m_alertSetupViewModel.AdvancedFilterAlertType == AlertType.None)
            {
                return;
            }

            // Realtime event alerts use Filter mode; every other non-basic type uses Alert mode.
            this.advancedFilter.Mode = this.m_alertSetupViewModel.AdvancedFilterAlertType == AlertType.Data
                 ? AdvancedFilterMode.Filter
                 : AdvancedFilterMode.BeforeAfterAlert;
       
        }
    }
}
