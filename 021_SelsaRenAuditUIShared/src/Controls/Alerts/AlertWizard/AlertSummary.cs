/*
 * A wizard page that shows a summary of the alert being set up and lets the user name it.
 * InitializeViewModel keeps the view model only when the summary page is shown, and listens for
 * its save event so the typed name is copied onto the saved alert. RefreshSummary fills both
 * fields from the view model, and validation asks it to check the name.
 */
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using DevExpress.Utils;
using System;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    public class AlertSummary : AlertWizardBaseControl
    {
        /// <summary>
        /// Data of the alert
        /// </summary>
        private AlertSetupViewModel m_alertSetupViewModel = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl lcAlertSummary;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSummary;
        private DevExpress.XtraLayout.LayoutControlItem lciAlertName;
        private DevExpress.XtraLayout.LayoutControlItem lciAlertSummary;
        private DevExpress.XtraEditors.TextEdit txtAlertName;
        private Summary txtAlertSummary;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public AlertSummary()
        {
            InitializeComponent();
        }       
        /// <summary>
        /// Takes care of setting data for view model
        /// </summary>
        public override void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
        {
            // When this page is hidden, nothing is stored or subscribed, so the view model field
            // stays null.
            if (!alertSetupViewModel.ShowWizardPage(SetupWizardPage.SummaryPage))
            {
                return;
            }

            this.m_alertSetupViewModel = alertSetupViewModel;
            this.m_alertSetupViewModel.AlertSaved += AlertSetupViewModel_AlertSaved;
        }

        /// <summary>
        /// Update summary fields with new data for the alert
        /// </summary>
        public void RefreshSummary()
        {
            // Relies on a view model stored by InitializeViewModel.
            this.txtAlertSummary.SetDataSource(this.m_alertSetupViewModel.CreateAlertSummary());
            this.txtAlertName.Text = this.m_alertSetupViewModel.AlertName;
        }

        /// <summary>
        /// Validate
        /// </summary>
        protected override void PerformValidating(ref bool isValid)
        {
            string errorMessage = string.Empty;
            try
            {
                // The view model returns an error message, or an empty one when the name is
                // acceptable.
                errorMessage = this.m_alertSetupViewModel.ValidateAlertName(this.txtAlertName.Text);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                errorMessage = "An error occurred during validation proces.";
            }
            finally
            {
                // Empty or whitespace text means valid. Any other text, including the fallback
                // after an exception, fails validation and is shown as a warning.
                isValid = string.IsNullOrWhiteSpace(errorMessage);
                if (!isValid)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage.Warning(this.FindForm(), errorMessage, MessageBoxButtons.OK);
                }
            }
        }

        private void AlertSetupViewModel_AlertSaved(AlertsMonitor alert)
        {
            // The save event may come from another thread. The handler re-runs itself on the UI
            // thread before reading the text box, and Invoke waits, so the name is set before the
            // raiser continues.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<AlertsMonitor>(AlertSetupViewModel_AlertSaved), alert);
                return;
            }
            alert.Name = txtAlertName.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit/EndInit and Suspend/ResumeLayout defer layout until every item is configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.lcAlertSummary = new DevExpress.XtraLayout.LayoutControl();
            this.txtAlertName = new DevExpress.XtraEditors.TextEdit();
            this.lcgSummary = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciAlertName = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.txtAlertSummary = new Summary();
            this.lciAlertSummary = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertSummary)).BeginInit();
            this.lcAlertSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlertName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertSummary)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAlertSummary
            // 
            this.lcAlertSummary.AllowCustomization = false;
            this.lcAlertSummary.Controls.Add(this.txtAlertSummary);
            this.lcAlertSummary.Controls.Add(this.txtAlertName);
            this.lcAlertSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAlertSummary.Location = new System.Drawing.Point(0, 0);
            this.lcAlertSummary.Name = "lcAlertSummary";
            this.lcAlertSummary.Root = this.lcgSummary;
            this.lcAlertSummary.Size = new System.Drawing.Size(655, 266);
            this.lcAlertSummary.TabIndex = 0;
            // 
            // txtAlertName
            // 
            this.txtAlertName.Location = new System.Drawing.Point(62, 244);
            this.txtAlertName.Name = "txtAlertName";
            this.txtAlertName.Size = new System.Drawing.Size(303, 20);
            this.txtAlertName.StyleController = this.lcAlertSummary;
            this.txtAlertName.TabIndex = 5;
            // 
            // lcgSummary
            // 
            this.lcgSummary.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.lcgSummary.GroupBordersVisible = false;
            this.lcgSummary.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAlertName,
            this.lciAlertSummary,
            this.emptySpaceItem1});
            this.lcgSummary.Location = new System.Drawing.Point(0, 0);
            this.lcgSummary.Name = "lcgSummary";
            this.lcgSummary.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgSummary.Size = new System.Drawing.Size(655, 266);
            this.lcgSummary.TextVisible = false;
            // 
            // lciAlertName
            // 
            this.lciAlertName.Control = this.txtAlertName;
            this.lciAlertName.Location = new System.Drawing.Point(0, 242);
            this.lciAlertName.MaxSize = new System.Drawing.Size(367, 24);
            this.lciAlertName.MinSize = new System.Drawing.Size(367, 24);
            this.lciAlertName.Name = "lciAlertName";
            this.lciAlertName.Size = new System.Drawing.Size(367, 24);
            this.lciAlertName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAlertName.Text = "Alert Name:";
            this.lciAlertName.TextSize = new System.Drawing.Size(57, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(367, 242);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(288, 24);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // txtAlertSummary
            // 
            this.txtAlertSummary.FindPanelVisible = false;
            this.txtAlertSummary.Location = new System.Drawing.Point(2, 2);
            this.txtAlertSummary.Name = "txtAlertSummary";
            this.txtAlertSummary.Size = new System.Drawing.Size(651, 220);
            this.txtAlertSummary.TabIndex = 6;
            // 
            // lciAlertSummary
            // 
            this.lciAlertSummary.Control = this.txtAlertSummary;
            this.lciAlertSummary.Location = new System.Drawing.Point(0, 0);
            this.lciAlertSummary.Name = "lciAlertSummary";
            this.lciAlertSummary.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 20);
            this.lciAlertSummary.Size = new System.Drawing.Size(655, 242);
            this.lciAlertSummary.TextSize = new System.Drawing.Size(0, 0);
            this.lciAlertSummary.TextVisible = false;
            // 
            // AlertSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcAlertSummary);
            this.Name = "AlertSummary";
            this.Size = new System.Drawing.Size(655, 266);
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertSummary)).EndInit();
            this.lcAlertSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtAlertName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertSummary)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
