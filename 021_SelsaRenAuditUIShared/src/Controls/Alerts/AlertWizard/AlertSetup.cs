/*
 * Hosts a DevExpress wizard that creates a new alert or edits an existing one, with every page
 * control bound to one shared AlertSetupViewModel. For a new alert, the type-selection page raises
 * two events: selecting a type builds the view model, and validating it wires up the remaining
 * pages through InitializeControls. For an existing alert, the constructor builds the view model
 * and wires the pages at once, then opens on basic settings. Page navigation skips pages according
 * to the view model's ShowWizardPage answers. Finish saves through the view model, and
 * WizardCompleted passes on the alert that the view model's AlertSaved event stored.
 */
using System;
using System.ComponentModel;
using System.Linq;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.Conditions;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraWizard;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    /// <summary>
    /// Setup page for alert
    /// </summary>
    public class AlertSetup : AlertWizardBaseControl
    {
        /// <summary>
        /// Occurs when user is manually canceling wizard
        /// </summary>
        public event Action WizardCanceled;

        /// <summary>
        /// Occurs when wizard is completed
        /// </summary>
        public event Action<AlertsMonitor> WizardCompleted;

        /// <summary>
        /// Saved alert
        /// </summary>
        private AlertsMonitor m_alert;
        /// <summary>
        /// Shared by every page control. It stays null in create mode until a type is selected, so
        /// InitializeControls and the navigation handlers must not run before that.
        /// </summary>
        private AlertSetupViewModel m_alertViewModel;

        /// <summary>
        /// Creates new instance of control
        /// </summary>
        /// <param name="alert">Alert to edit</param>
        public AlertSetup(AlertsMonitor alert)
        {
            InitializeComponent();
            // Subscribes to a static, application-wide event; Dispose removes the handler so the
            // global look-and-feel does not keep this control alive.
            UserLookAndFeel.Default.StyleChanged += SkinChanged;

            // A null alert means create mode: the wizard starts on type selection and waits for
            // its events before building any page.
            if (alert == null)
            {
                alertTypeSelection.AlertTypeSelected += AlertTypeSelectionSetup_AlertTypeSelected;
                alertTypeSelection.AlertTypeValidated += AlertTypeSelection_AlertTypeValidated;
            }
            else
            {
                // Edit mode: the view model is built from the existing alert, so pages can be
                // initialized immediately.
                m_alertViewModel = new AlertSetupViewModel(alert);
                InitializeControls();
            }
        }

        /// <summary>
        /// Initialize controls
        /// </summary>
        protected override void InitializeControls()
        {
            // The handler stores the saved alert in m_alert, which wcAlertSetup_FinishClick hands
            // to WizardCompleted.
            m_alertViewModel.AlertSaved += AlertViewModel_AlertSaving;
            // Overwrites the Text of every wizard page with the alert name, replacing the designer
            // titles.
            SetDescriptionText(m_alertViewModel.AlertName);
            InitializeWizardPages();
            HideButtonsFocus();

            //First page should always be basic settings for existing alert
            wcAlertSetup.SelectedPage = wpAlertBasicSettings;
        }

        /// <summary>
        /// Update available alert type setup controls - when alert type is validated successfully
        /// </summary>
        /// <param name="alertTypeValidated">Alert type validated successfully</param>
        private void AlertTypeSelection_AlertTypeValidated(bool alertTypeValidated)
        {
            // The type-selection events may arrive off the UI thread, so the call is re-posted
            // through Invoke before touching controls.
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(AlertTypeSelection_AlertTypeValidated), alertTypeValidated);
                return;
            }

            //No license for selected alert type, reset wizard to cancel
            if (!alertTypeValidated)
            {
                // This only raises WizardCanceled; it does not return, so InitializeControls below
                // still runs.
                wcAlertSetup_CancelClick(this,new CancelEventArgs(true));
            }

            // Relies on m_alertViewModel having been created by
            // AlertTypeSelectionSetup_AlertTypeSelected, so selection must be raised before
            // validation.
            InitializeControls();
        }

        /// <summary>
        /// Initialize wizard pages with alert type selected
        /// </summary>
        /// <param name="alertType">Alert type to show</param>
        private void AlertTypeSelectionSetup_AlertTypeSelected(AlertType alertType)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<AlertType>(AlertTypeSelectionSetup_AlertTypeSelected), alertType);
                return;
            }

            // Replaces any earlier view model, so picking another type starts from a fresh model.
            m_alertViewModel = new AlertSetupViewModel(alertType);
            alertTypeSelection.InitializeModel(m_alertViewModel);
        }

        /// <summary>
        /// Store alert when alert view model saves alert
        /// </summary>
        /// <param name="alert">Saved alert</param>
        private void AlertViewModel_AlertSaving(AlertsMonitor alert)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<AlertsMonitor>(AlertViewModel_AlertSaving),alert);
                return;
            }

            // Kept for wcAlertSetup_FinishClick, which raises WizardCompleted with this value.
            m_alert = alert;
        }

        /// <summary>
        /// Hide all button focus - only white border should be visible
        /// </summary>
        private void HideButtonsFocus()
        {
            // Controls[0] is wcAlertSetup, the only child added in InitializeComponent; its
            // WizardButton children are the navigation buttons.
            foreach (var button in Controls[0].Controls.OfType<WizardButton>())
                button.AllowFocus = false;
        }

        /// <summary>
        /// Initialize conditions page with alert type selected
        /// </summary>
        private void InitializeConditionsPage()
        {
            // The checks run in order and the first match wins, so at most one conditions control
            // is added. When none matches, the page stays empty and the docking step below depends
            // on IsConditionsPageVisible being false.
            if (m_alertViewModel.ShowWizardPage(SetupWizardPage.SimpleConditionsPage))
            {
                var conditions = new AlertSimpleConditions();
                conditions.InitializeViewModel(m_alertViewModel);
                wpAlertConditions.Controls.Add(conditions);
            }
            else if (m_alertViewModel.ShowWizardPage(SetupWizardPage.CustomSQLScriptConditionsPage))
            {
                var conditions = new AlertCustomSQLScriptConditions();
                conditions.InitializeViewModel(m_alertViewModel);
                wpAlertConditions.Controls.Add(conditions);
            }
            else if (m_alertViewModel.ShowWizardPage(SetupWizardPage.AdvancedConditionsPage))
            {
                var conditions = new AlertAdvancedConditions();
                conditions.InitializeViewModel(m_alertViewModel);
                wpAlertConditions.Controls.Add(conditions);
            }

            //Set user control docked if conditions page visible
            if (m_alertViewModel.IsConditionsPageVisible)
                wpAlertConditions.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Initialize all wizard pages with alert type selected
        /// </summary>
        private void InitializeWizardPages()
        {
            // Every page control receives the same view model instance, so edits on one page are
            // visible to the others and to the summary.
            alertBasicSettings.InitializeViewModel(m_alertViewModel);
            alertServerSelection.InitializeViewModel(m_alertViewModel);
            InitializeConditionsPage();
            alertCheckInterval.InitializeViewModel(m_alertViewModel);
            alertActions.InitializeViewModel(m_alertViewModel);
            alertSummary.InitializeViewModel(m_alertViewModel);
        }

        /// <summary>
        /// Set alert name
        /// </summary>
        /// <param name="description">Description to set</param>
        private void SetDescriptionText(string description)
        {
            // Uses the same Controls[0] assumption as HideButtonsFocus; @description is just a
            // verbatim identifier for the parameter.
            foreach (var page in Controls[0].Controls.OfType<WizardPage>())
                page.Text = @description;
        }

        /// <summary>
        /// Re-applies visual state after a skin change, since the new skin can reset the variable
        /// highlighting and the button visibility.
        /// </summary>
        private void SkinChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object , EventArgs>(SkinChanged), sender, e);
                return;
            }

            //Do not show it on page with no variables
            if (wcAlertSetup.SelectedPage != wpAlertTypeSelection)
                alertBasicSettings.HighlightVariables();

            // The synthesized event args are only used for their buttons; the handler decides by
            // wcAlertSetup.SelectedPage, not by the page passed here.
            wcAlertSetup_CustomizeCommandButtons(sender, new CustomizeCommandButtonsEventArgs(new WizardViewInfo(wcAlertSetup),wpAlertBasicSettings));
        }

        /// <summary>
        /// Also called directly on a failed type validation; the event arguments are ignored.
        /// </summary>
        private void wcAlertSetup_CancelClick(object sender, CancelEventArgs e)
        {
            WizardCanceled?.Invoke();
        }

        /// <summary>
        /// On type selection both buttons are hidden, so progress comes only from the selection
        /// control's events. On basic settings Back is hidden, so the user cannot return to type
        /// selection. Other pages keep the defaults.
        /// </summary>
        private void wcAlertSetup_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            if (wcAlertSetup.SelectedPage == wpAlertTypeSelection)
                e.PrevButton.Visible = e.NextButton.Visible = false;
            else if(wcAlertSetup.SelectedPage == wpAlertBasicSettings)
            {
                e.PrevButton.Visible = false;
                e.NextButton.Visible = true;
            }
        }

        /// <summary>
        /// If SaveAlert throws, the error is logged and shown, WizardCompleted is not raised, and
        /// e.Cancel is left unchanged.
        /// </summary>
        private void wcAlertSetup_FinishClick(object sender, CancelEventArgs e)
        {
            try
            {
                //Save alert
                m_alertViewModel.SaveAlert();
                WizardCompleted?.Invoke(m_alert);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(),ex);
            }
        }

        /// <summary>
        /// Pages are ordered type selection, basic settings, server selection, conditions, check
        /// interval, actions, summary. Setting e.Page redirects the move, so each skip forward has
        /// a matching redirect backward. For example, with advanced conditions, Next on conditions
        /// jumps to actions, and Back on actions returns to conditions, so check interval is
        /// skipped both ways.
        /// </summary>
        private void wcAlertSetup_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Forward example: Next on basic settings, with no server selection page, goes to
            // conditions, or to check interval when the conditions page is hidden. Leaving actions
            // refreshes the summary so it reflects the final settings before it is shown.
            try
            {
                //Check if user is going forward or backward
                switch (e.Direction)
                {
                    //Next page
                    case Direction.Forward:

                        //Basic settings ... should continue with server selection then conditions
                        if (e.PrevPage == wpAlertBasicSettings && !m_alertViewModel.ShowWizardPage(SetupWizardPage.ServerSelectionPage))
                            e.Page = m_alertViewModel.IsConditionsPageVisible ? wpAlertConditions : wpAlertCheckInterval as WizardPage;

                        //Advanced conditions ... check interval is skipped, continue with actions
                        else if (e.PrevPage == wpAlertConditions && m_alertViewModel.ShowWizardPage(SetupWizardPage.AdvancedConditionsPage))
                            e.Page = wpAlertActions;

                        //Alert action page - summary refreshing required
                        else if (e.PrevPage == wpAlertActions)
                            alertSummary.RefreshSummary();
                        break;

                    //Previous page
                    case Direction.Backward:

                        //Local SQL alert conditions ... first page is basic settings then server selection
                        if (e.PrevPage == wpAlertConditions && !m_alertViewModel.ShowWizardPage(SetupWizardPage.ServerSelectionPage))
                            e.Page = wpAlertBasicSettings;

                        //Show basic settings page for system data tampering alert
                        else if (e.PrevPage == wpAlertCheckInterval && m_alertViewModel.IsAlertTypeSystemDataTampering)
                            e.Page = wpAlertBasicSettings;

                        //Show conditions page if check interval is skipped
                        else if (e.PrevPage == wpAlertActions && m_alertViewModel.ShowWizardPage(SetupWizardPage.AdvancedConditionsPage))
                            e.Page = wpAlertConditions;
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged and shown, and the page change still goes ahead with
                // whatever e.Page held at that point.
                Logger.Exception(ex);
                MetroMessage.Exception(FindForm(), ex);
            }
        }

        /// <summary>
        /// Refreshes the actions page's recipient list only while that page is on screen; on other
        /// pages the call does nothing.
        /// </summary>
        public void RefreshEmailRecipientList()
        {
            if (wcAlertSetup.SelectedPage != wpAlertActions)
                return;
            
            alertActions.EmailRecipientsProfilesViewModel_Refreshed();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Removes the static StyleChanged handler added in the constructor.
            if (disposing)
                UserLookAndFeel.Default.StyleChanged -= SkinChanged;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.wcAlertSetup = new DevExpress.XtraWizard.WizardControl();
            this.wpAlertTypeSelection = new DevExpress.XtraWizard.WizardPage();
            this.alertTypeSelection = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.AlertTypeSelection();
            this.wpAlertServerSelection = new DevExpress.XtraWizard.WizardPage();
            this.alertServerSelection = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.AlertServerSelection();
            this.wpAlertConditions = new DevExpress.XtraWizard.WizardPage();
            this.wpAlertBasicSettings = new DevExpress.XtraWizard.WizardPage();
            this.alertBasicSettings = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.AlertBasicSettings();
            this.wpAlertCheckInterval = new DevExpress.XtraWizard.WizardPage();
            this.alertCheckInterval = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.AlertCheckInterval();
            this.wpAlertActions = new DevExpress.XtraWizard.WizardPage();
            this.alertActions = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.AlertActions();
            this.wpAlertSummary = new DevExpress.XtraWizard.WizardPage();
            this.alertSummary = new SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.AlertSummary();
            ((System.ComponentModel.ISupportInitialize)(this.wcAlertSetup)).BeginInit();
            this.wcAlertSetup.SuspendLayout();
            this.wpAlertTypeSelection.SuspendLayout();
            this.wpAlertServerSelection.SuspendLayout();
            this.wpAlertBasicSettings.SuspendLayout();
            this.wpAlertCheckInterval.SuspendLayout();
            this.wpAlertActions.SuspendLayout();
            this.wpAlertSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // wcAlertSetup
            // 
            this.wcAlertSetup.Appearance.ExteriorPageTitle.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.wcAlertSetup.Appearance.ExteriorPageTitle.Options.UseFont = true;
            this.wcAlertSetup.Appearance.PageTitle.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wcAlertSetup.Appearance.PageTitle.Options.UseBackColor = true;
            this.wcAlertSetup.Appearance.PageTitle.Options.UseFont = true;
            this.wcAlertSetup.Appearance.PageTitle.Options.UseTextOptions = true;
            this.wcAlertSetup.Appearance.PageTitle.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.wcAlertSetup.Controls.Add(this.wpAlertTypeSelection);
            this.wcAlertSetup.Controls.Add(this.wpAlertServerSelection);
            this.wcAlertSetup.Controls.Add(this.wpAlertConditions);
            this.wcAlertSetup.Controls.Add(this.wpAlertBasicSettings);
            this.wcAlertSetup.Controls.Add(this.wpAlertCheckInterval);
            this.wcAlertSetup.Controls.Add(this.wpAlertActions);
            this.wcAlertSetup.Controls.Add(this.wpAlertSummary);
            this.wcAlertSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wcAlertSetup.Location = new System.Drawing.Point(0, 0);
            this.wcAlertSetup.Name = "wcAlertSetup";
            this.wcAlertSetup.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wpAlertTypeSelection,
            this.wpAlertBasicSettings,
            this.wpAlertServerSelection,
            this.wpAlertConditions,
            this.wpAlertCheckInterval,
            this.wpAlertActions,
            this.wpAlertSummary});
            this.wcAlertSetup.Size = new System.Drawing.Size(1287, 535);
            this.wcAlertSetup.Text = "";
            this.wcAlertSetup.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wcAlertSetup_SelectedPageChanging);
            this.wcAlertSetup.CancelClick += new System.ComponentModel.CancelEventHandler(this.wcAlertSetup_CancelClick);
            this.wcAlertSetup.FinishClick += new System.ComponentModel.CancelEventHandler(this.wcAlertSetup_FinishClick);
            this.wcAlertSetup.CustomizeCommandButtons += wcAlertSetup_CustomizeCommandButtons;
            // 
            // wpAlertTypeSelection
            // 
            this.wpAlertTypeSelection.Controls.Add(this.alertTypeSelection);
            this.wpAlertTypeSelection.DescriptionText = "";
            this.wpAlertTypeSelection.Name = "wpAlertTypeSelection";
            this.wpAlertTypeSelection.Size = new System.Drawing.Size(1255, 390);
            this.wpAlertTypeSelection.Tag = "";
            this.wpAlertTypeSelection.Text = "Proceed by selecting desired alert type";
            // 
            // alertTypeSelection
            // 
            this.alertTypeSelection.AutoSize = true;
            this.alertTypeSelection.Location = new System.Drawing.Point(0, 0);
            this.alertTypeSelection.Name = "alertTypeSelection";
            this.alertTypeSelection.Size = new System.Drawing.Size(341, 392);
            this.alertTypeSelection.TabIndex = 0;
            // 
            // wpAlertServerSelection
            // 
            this.wpAlertServerSelection.Controls.Add(this.alertServerSelection);
            this.wpAlertServerSelection.DescriptionText = "";
            this.wpAlertServerSelection.Name = "wpAlertServerSelection";
            this.wpAlertServerSelection.Size = new System.Drawing.Size(1255, 390);
            this.wpAlertServerSelection.Text = "";
            // 
            // alertServerSelection
            // 
            this.alertServerSelection.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.alertServerSelection.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.alertServerSelection.Appearance.Options.UseBackColor = true;
            this.alertServerSelection.Appearance.Options.UseForeColor = true;
            this.alertServerSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertServerSelection.Location = new System.Drawing.Point(0, 0);
            this.alertServerSelection.Name = "alertServerSelection";
            this.alertServerSelection.Size = new System.Drawing.Size(1255, 390);
            this.alertServerSelection.TabIndex = 0;
            // 
            // wpAlertConditions
            // 
            this.wpAlertConditions.AccessibleDescription = "";
            this.wpAlertConditions.DescriptionText = "";
            this.wpAlertConditions.Name = "wpAlertConditions";
            this.wpAlertConditions.Size = new System.Drawing.Size(1255, 390);
            this.wpAlertConditions.Text = "";
            // 
            // wpAlertBasicSettings
            // 
            this.wpAlertBasicSettings.Controls.Add(this.alertBasicSettings);
            this.wpAlertBasicSettings.DescriptionText = "";
            this.wpAlertBasicSettings.Name = "wpAlertBasicSettings";
            this.wpAlertBasicSettings.Size = new System.Drawing.Size(1255, 390);
            this.wpAlertBasicSettings.Tag = "";
            this.wpAlertBasicSettings.Text = "";
            // 
            // alertBasicSettings
            // 
            this.alertBasicSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertBasicSettings.Location = new System.Drawing.Point(0, 0);
            this.alertBasicSettings.Name = "alertBasicSettings";
            this.alertBasicSettings.Size = new System.Drawing.Size(1255, 390);
            this.alertBasicSettings.TabIndex = 0;
            // 
            // wpAlertCheckInterval
            // 
            this.wpAlertCheckInterval.Controls.Add(this.alertCheckInterval);
            this.wpAlertCheckInterval.DescriptionText = "";
            this.wpAlertCheckInterval.Name = "wpAlertCheckInterval";
            this.wpAlertCheckInterval.Size = new System.Drawing.Size(1255, 390);
            this.wpAlertCheckInterval.Text = "";
            // 
            // alertCheckInterval
            // 
            this.alertCheckInterval.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.alertCheckInterval.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertCheckInterval.Location = new System.Drawing.Point(0, 0);
            this.alertCheckInterval.Name = "alertCheckInterval";
            this.alertCheckInterval.Size = new System.Drawing.Size(1255, 390);
            this.alertCheckInterval.TabIndex = 0;
            // 
            // wpAlertActions
            // 
            this.wpAlertActions.Controls.Add(this.alertActions);
            this.wpAlertActions.DescriptionText = "";
            this.wpAlertActions.Name = "wpAlertActions";
            this.wpAlertActions.Size = new System.Drawing.Size(1255, 390);
            this.wpAlertActions.Text = "";
            // 
            // alertActions
            // 
            this.alertActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertActions.Location = new System.Drawing.Point(0, 0);
            this.alertActions.Name = "alertActions";
            this.alertActions.Size = new System.Drawing.Size(1255, 390);
            this.alertActions.TabIndex = 0;
            // 
            // wpAlertSummary
            // 
            this.wpAlertSummary.Controls.Add(this.alertSummary);
            this.wpAlertSummary.DescriptionText = "";
            this.wpAlertSummary.Name = "wpAlertSummary";
            this.wpAlertSummary.Size = new System.Drawing.Size(1255, 390);
            this.wpAlertSummary.Text = "Overview of selected alert settings";
            // 
            // alertSummary
            // 
            this.alertSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertSummary.Location = new System.Drawing.Point(0, 0);
            this.alertSummary.Name = "alertSummary";
            this.alertSummary.Size = new System.Drawing.Size(1255, 390);
            this.alertSummary.TabIndex = 0;
            // 
            // AlertSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wcAlertSetup);
            this.Name = "AlertSetup";
            this.Size = new System.Drawing.Size(1287, 535);
            ((System.ComponentModel.ISupportInitialize)(this.wcAlertSetup)).EndInit();
            this.wcAlertSetup.ResumeLayout(false);
            this.wpAlertTypeSelection.ResumeLayout(false);
            this.wpAlertTypeSelection.PerformLayout();
            this.wpAlertServerSelection.ResumeLayout(false);
            this.wpAlertBasicSettings.ResumeLayout(false);
            this.wpAlertCheckInterval.ResumeLayout(false);
            this.wpAlertActions.ResumeLayout(false);
            this.wpAlertSummary.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stays null unless designer components are added; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Added as the only child of this control, which HideButtonsFocus and SetDescriptionText
        /// rely on when they read Controls[0].
        /// </summary>
        private DevExpress.XtraWizard.WizardControl wcAlertSetup;
        private DevExpress.XtraWizard.WizardPage wpAlertTypeSelection;
        private AlertTypeSelection alertTypeSelection;
        private DevExpress.XtraWizard.WizardPage wpAlertServerSelection;
        private AlertServerSelection alertServerSelection;
        private DevExpress.XtraWizard.WizardPage wpAlertConditions;
        private DevExpress.XtraWizard.WizardPage wpAlertBasicSettings;
        private AlertBasicSettings alertBasicSettings;
        private DevExpress.XtraWizard.WizardPage wpAlertCheckInterval;
        private AlertCheckInterval alertCheckInterval;
        private DevExpress.XtraWizard.WizardPage wpAlertActions;
        private AlertActions alertActions;
        private DevExpress.XtraWizard.WizardPage wpAlertSummary;
        private AlertSummary alertSummary;
    }
}
