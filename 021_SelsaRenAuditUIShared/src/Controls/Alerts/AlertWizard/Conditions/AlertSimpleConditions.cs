/*
 * A wizard page that edits one alert threshold: a positive whole number, a unit, and, for
 * non-connectivity alerts, a stop checkbox. InitializeViewModel builds the controls, subscribes to
 * two view-model events and fills the editors from the view model. When either event fires, its
 * handler switches to the UI thread and copies the editor values out, either into the monitor
 * being saved or back into the view model. PerformValidating rejects empty or non-numeric text
 * before those values are parsed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Alerts.Monitors;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.Conditions
{
    public class AlertSimpleConditions : AlertWizardBaseControl
    {
        /// <summary>
        /// Shared wizard state, assigned only in InitializeViewModel; every other member reads it,
        /// so none works before that call.
        /// </summary>
        private AlertSetupViewModel m_alertSetupViewModel;

        private IContainer components;
        private LayoutControl lcAlertSimpleConditions;
        private LayoutControlGroup lcgAlertSimpleConditions;
        private TextEdit txtConditionValue;
        private ComboBoxEdit cbConditionUnit;
        private LayoutControlItem lciValue;
        private LayoutControlItem lciUnit;
        private SimpleLabelItem txtConditionsCaption;
        private CheckEdit chkIsStoppedAuditingProcess;
        private LayoutControlItem lciStopAuditingProcess;

        /// <summary>
        /// Controls are not created here; they come from InitializeComponent inside
        /// InitializeViewModel.
        /// </summary>
        public AlertSimpleConditions()
        {
        }

        public override void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
        {
            // Runs before subscribing and filling so the editors exist when InitializeControls or
            // either event handler touches them.
            InitializeComponent();
            m_alertSetupViewModel = alertSetupViewModel;
            m_alertSetupViewModel.AlertSaved += AlertSetupViewModel_AlertSaved;
            m_alertSetupViewModel.LoadCurrentAlertSettings += AlertSetupViewModel_LoadCurrentAlertSettings;
            InitializeControls();
        }

        private void AlertSetupViewModel_AlertSaved(AlertsMonitor alert)
        {
            // The view model may raise this event off the UI thread; Invoke blocks the caller
            // until the alert has been filled in.
            if (InvokeRequired)
            {
                Invoke(new Action<AlertsMonitor>(AlertSetupViewModel_AlertSaved), alert);
                return;
            }

            // Alert types not listed here leave the monitor unchanged; long.Parse relies on the
            // text having passed validation.
            switch (alert.AlertType)
            {
                case AlertType.SystemAuditingDiskSpace:
                case AlertType.SystemCentralDiskSpace:
                    (alert as DiskSpaceMonitor).MinimumSpace = long.Parse(txtConditionValue.Text);
                    (alert as DiskSpaceMonitor).Unit = (DiskSpaceUnit)cbConditionUnit.SelectedItem;
                    (alert as DiskSpaceMonitor).ShouldStopAuditingOnLowSpace = chkIsStoppedAuditingProcess.Checked;
                    break;
                // For file-size alerts the checkbox sets StopPackageLoadingOnTrigger rather than
                // stopping auditing.
                case AlertType.SystemCrdFileSize:
                    (alert as CrdSizeMonitor).MaximumCrdSize = long.Parse(txtConditionValue.Text);
                    (alert as CrdSizeMonitor).Unit = (DiskSpaceUnit)cbConditionUnit.SelectedItem;
                    (alert as CrdSizeMonitor).StopPackageLoadingOnTrigger = chkIsStoppedAuditingProcess.Checked;
                    break;
                // Connectivity monitors take no checkbox value because that item is hidden for
                // them.
                case AlertType.SystemConnectivityCentral:
                    (alert as ConnectivityMonitorCentral).TolerancePeriod = long.Parse(txtConditionValue.Text);
                    (alert as ConnectivityMonitorCentral).ToleranceUnit = (TimeUnit)cbConditionUnit.SelectedItem;
                    break;
                case AlertType.SystemConnectivitySql:
                    (alert as SqlConnectivityMonitor).TolerancePeriod = long.Parse(txtConditionValue.Text);
                    (alert as SqlConnectivityMonitor).ToleranceUnit = (TimeUnit)cbConditionUnit.SelectedItem;
                    break;
            }
        }

        private void AlertSetupViewModel_LoadCurrentAlertSettings()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(AlertSetupViewModel_LoadCurrentAlertSettings));
                return;
            }

            // Connectivity alerts store a tolerance period and time unit; all others store size,
            // disk unit and stop flag.
            if (m_alertSetupViewModel.IsAlertTypeConnectivity)
            {
                m_alertSetupViewModel.TolerancePeriod = long.Parse(txtConditionValue.Text);
                m_alertSetupViewModel.ToleranceUnit = (TimeUnit)cbConditionUnit.SelectedItem;
                return;
            }

            m_alertSetupViewModel.Size = long.Parse(txtConditionValue.Text);
            m_alertSetupViewModel.Unit = (DiskSpaceUnit)cbConditionUnit.SelectedItem;
            m_alertSetupViewModel.StopAuditing = chkIsStoppedAuditingProcess.Checked;
        }

        protected override void InitializeControls()
        {
            // When the view model declines simple conditions, the editors stay empty and the
            // caption keeps its designer default.
            if (!m_alertSetupViewModel.CreateSimpleConditions()) return;

            txtConditionsCaption.Text = m_alertSetupViewModel.ConditionsCaption;
            // The connectivity path has already filled the unit list and value, so the disk-space
            // setup below is skipped.
            if (InitializeConnectivityConditions(m_alertSetupViewModel.IsAlertTypeConnectivity)) return;

            // AddRange appends, so the list holds only disk units because nothing was added
            // before.
            cbConditionUnit.Properties.Items.AddRange(m_alertSetupViewModel.DiskSpaceUnitSource);
            cbConditionUnit.SelectedItem = m_alertSetupViewModel.Unit;

            txtConditionValue.Text = m_alertSetupViewModel.Size.ToString();
            chkIsStoppedAuditingProcess.Text = m_alertSetupViewModel.AuditingStoppedCaption;
            chkIsStoppedAuditingProcess.Checked = m_alertSetupViewModel.StopAuditing;
        }

        protected override void PerformValidating(ref bool isValid)
        {
            // Empty means valid; the finally block derives isValid solely from this string.
            var validationMessage = string.Empty;

            try
            {
                if (string.IsNullOrWhiteSpace(txtConditionValue.Text))
                {
                    // This message already contains the field name, unlike the later template that
                    // is completed in finally.
                    validationMessage = string.Format("{0} can not be empty.",
                        m_alertSetupViewModel.IsAlertTypeConnectivity ?
                        GuiStrings.TolerancePeriod : GuiStrings.Size);

                    // Returning still runs the finally block, which shows the warning and sets
                    // isValid.
                    return;
                }

                int validNumberValue;
                
                // Parsing as int rejects values beyond int range, such as "3000000000", even
                // though the stored fields are long.
                if (!int.TryParse(txtConditionValue.Text, out validNumberValue))
                {
                    // The {0} placeholder is filled in finally with the lower-cased field name.
                    validationMessage = "Please enter a valid {0}.";
                }
            }
            catch(Exception exc)
            {
                Logger.Exception(exc);
                validationMessage = "Please enter a valid {0}.";
            }
            finally
            {
                isValid = string.IsNullOrWhiteSpace(validationMessage);
                if (!isValid)
                {
                    MetroMessage.Warning(FindForm(), string.Format(validationMessage,
                        m_alertSetupViewModel.IsAlertTypeConnectivity ?
                        GuiStrings.TolerancePeriod.ToLower() : GuiStrings.Size.ToLower()), MessageBoxButtons.OK);

                    // After a failed check the text is reset to the last value held by the view
                    // model, so a later parse sees a number.
                    txtConditionValue.Text = m_alertSetupViewModel.IsAlertTypeConnectivity ?
                        m_alertSetupViewModel.TolerancePeriod.ToString() : m_alertSetupViewModel.Size.ToString();
                }
            }
        }

        /// <summary>
        /// Initializes connectivity conditions
        /// </summary>
        /// <param name="isConnectivity"></param>
        /// <returns></returns>
        private bool InitializeConnectivityConditions(bool isConnectivity)
        {
            // The stop checkbox applies only to disk-space and file-size alerts.
            lciStopAuditingProcess.Visibility = isConnectivity ? LayoutVisibility.Never : LayoutVisibility.Always;

            if (isConnectivity)
            {
                // Only units shorter than a week are offered; Week, Month, Year and Decade are
                // filtered out of the view model's list.
                cbConditionUnit.Properties.Items.AddRange(m_alertSetupViewModel.TimeUnitSource.FindAll(p => p != TimeUnit.Week && p != TimeUnit.Month && 
                                                                               p != TimeUnit.Year && p != TimeUnit.Decade));
                cbConditionUnit.SelectedItem = m_alertSetupViewModel.ToleranceUnit;
                txtConditionValue.Text = m_alertSetupViewModel.TolerancePeriod.ToString();
            }

            return isConnectivity;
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
        /// The RegEx mask "[1-9][0-9]*" limits typing to positive integers without a leading zero,
        /// so "0" or "-5" cannot be entered.
        /// </summary>
        private void InitializeComponent()
        {
            this.lcAlertSimpleConditions = new LayoutControl();
            this.txtConditionValue = new TextEdit();
            this.cbConditionUnit = new ComboBoxEdit();
            this.chkIsStoppedAuditingProcess = new CheckEdit();
            this.lcgAlertSimpleConditions = new LayoutControlGroup();
            this.lciValue = new LayoutControlItem();
            this.lciUnit = new LayoutControlItem();
            this.txtConditionsCaption = new SimpleLabelItem();
            this.lciStopAuditingProcess = new LayoutControlItem();
            ((ISupportInitialize)(this.lcAlertSimpleConditions)).BeginInit();
            this.lcAlertSimpleConditions.SuspendLayout();
            ((ISupportInitialize)(this.txtConditionValue.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbConditionUnit.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkIsStoppedAuditingProcess.Properties)).BeginInit();
            ((ISupportInitialize)(this.lcgAlertSimpleConditions)).BeginInit();
            ((ISupportInitialize)(this.lciValue)).BeginInit();
            ((ISupportInitialize)(this.lciUnit)).BeginInit();
            ((ISupportInitialize)(this.txtConditionsCaption)).BeginInit();
            ((ISupportInitialize)(this.lciStopAuditingProcess)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAlertSimpleConditions
            // 
            this.lcAlertSimpleConditions.AllowCustomization = false;
            this.lcAlertSimpleConditions.Controls.Add(this.txtConditionValue);
            this.lcAlertSimpleConditions.Controls.Add(this.cbConditionUnit);
            this.lcAlertSimpleConditions.Controls.Add(this.chkIsStoppedAuditingProcess);
            this.lcAlertSimpleConditions.Dock = DockStyle.Fill;
            this.lcAlertSimpleConditions.Location = new Point(0, 0);
            this.lcAlertSimpleConditions.Name = "lcAlertSimpleConditions";
            this.lcAlertSimpleConditions.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(46, 121, 250, 350);
            this.lcAlertSimpleConditions.Root = this.lcgAlertSimpleConditions;
            this.lcAlertSimpleConditions.Size = new Size(451, 141);
            this.lcAlertSimpleConditions.TabIndex = 0;
            // 
            // txtConditionValue
            // 
            this.txtConditionValue.Location = new Point(2, 27);
            this.txtConditionValue.Name = "txtConditionValue";
            this.txtConditionValue.Properties.AllowFocused = false;
            this.txtConditionValue.Properties.Mask.EditMask = "[1-9][0-9]*";
            this.txtConditionValue.Properties.Mask.IgnoreMaskBlank = false;
            this.txtConditionValue.Properties.Mask.MaskType = MaskType.RegEx;
            this.txtConditionValue.Properties.Mask.ShowPlaceHolders = false;
            this.txtConditionValue.Size = new Size(50, 20);
            this.txtConditionValue.StyleController = this.lcAlertSimpleConditions;
            this.txtConditionValue.TabIndex = 4;
            // 
            // cbConditionUnit
            // 
            this.cbConditionUnit.Location = new Point(56, 27);
            this.cbConditionUnit.Name = "cbConditionUnit";
            this.cbConditionUnit.Properties.AllowFocused = false;
            this.cbConditionUnit.Properties.AutoComplete = false;
            this.cbConditionUnit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cbConditionUnit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbConditionUnit.Size = new Size(100, 20);
            this.cbConditionUnit.StyleController = this.lcAlertSimpleConditions;
            this.cbConditionUnit.TabIndex = 5;
            // 
            // chkIsStoppedAuditingProcess
            // 
            this.chkIsStoppedAuditingProcess.Location = new Point(2, 85);
            this.chkIsStoppedAuditingProcess.Name = "chkIsStoppedAuditingProcess";
            this.chkIsStoppedAuditingProcess.Properties.AllowFocused = false;
            this.chkIsStoppedAuditingProcess.Properties.Caption = "";
            this.chkIsStoppedAuditingProcess.Size = new Size(427, 19);
            this.chkIsStoppedAuditingProcess.StyleController = this.lcAlertSimpleConditions;
            this.chkIsStoppedAuditingProcess.TabIndex = 6;
            // 
            // lcgAlertSimpleConditions
            // 
            this.lcgAlertSimpleConditions.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.lcgAlertSimpleConditions.GroupBordersVisible = false;
            this.lcgAlertSimpleConditions.Items.AddRange(new BaseLayoutItem[] {
            this.lciValue,
            this.lciUnit,
            this.txtConditionsCaption,
            this.lciStopAuditingProcess});
            this.lcgAlertSimpleConditions.Location = new Point(0, 0);
            this.lcgAlertSimpleConditions.Name = "Root";
            this.lcgAlertSimpleConditions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertSimpleConditions.Size = new Size(451, 141);
            this.lcgAlertSimpleConditions.TextVisible = false;
            // 
            // lciValue
            // 
            this.lciValue.Control = this.txtConditionValue;
            this.lciValue.CustomizationFormText = "Trigger alert when central repository database is less than:";
            this.lciValue.Location = new Point(0, 25);
            this.lciValue.MaxSize = new Size(54, 24);
            this.lciValue.MinSize = new Size(54, 24);
            this.lciValue.Name = "lciValue";
            this.lciValue.Size = new Size(54, 24);
            this.lciValue.SizeConstraintsType = SizeConstraintsType.Custom;
            this.lciValue.Text = "Trigger alert when central repository database is less than:";
            this.lciValue.TextAlignMode = TextAlignModeItem.CustomSize;
            this.lciValue.TextLocation = Locations.Right;
            this.lciValue.TextSize = new Size(0, 0);
            this.lciValue.TextToControlDistance = 0;
            this.lciValue.TextVisible = false;
            // 
            // lciUnit
            // 
            this.lciUnit.Control = this.cbConditionUnit;
            this.lciUnit.CustomizationFormText = "lciDiskSpaceUnit";
            this.lciUnit.Location = new Point(54, 25);
            this.lciUnit.MaxSize = new Size(104, 24);
            this.lciUnit.MinSize = new Size(104, 24);
            this.lciUnit.Name = "lciUnit";
            this.lciUnit.Size = new Size(397, 24);
            this.lciUnit.SizeConstraintsType = SizeConstraintsType.Custom;
            this.lciUnit.TextAlignMode = TextAlignModeItem.CustomSize;
            this.lciUnit.TextSize = new Size(0, 0);
            this.lciUnit.TextToControlDistance = 0;
            this.lciUnit.TextVisible = false;
            // 
            // txtConditionsCaption
            // 
            this.txtConditionsCaption.AllowHotTrack = false;
            this.txtConditionsCaption.CustomizationFormText = "Trigger alert when disk space is less than:";
            this.txtConditionsCaption.Location = new Point(0, 0);
            this.txtConditionsCaption.MaxSize = new Size(431, 25);
            this.txtConditionsCaption.MinSize = new Size(431, 25);
            this.txtConditionsCaption.Name = "txtConditionsCaption";
            this.txtConditionsCaption.Size = new Size(451, 25);
            this.txtConditionsCaption.SizeConstraintsType = SizeConstraintsType.Custom;
            this.txtConditionsCaption.Text = " ";
            this.txtConditionsCaption.TextSize = new Size(107, 13);
            // 
            // lciStopAuditingProcess
            // 
            this.lciStopAuditingProcess.Control = this.chkIsStoppedAuditingProcess;
            this.lciStopAuditingProcess.CustomizationFormText = "Stop auditing process:";
            this.lciStopAuditingProcess.Location = new Point(0, 49);
            this.lciStopAuditingProcess.MaxSize = new Size(431, 72);
            this.lciStopAuditingProcess.MinSize = new Size(431, 72);
            this.lciStopAuditingProcess.Name = "lciStopAuditingProcess";
            this.lciStopAuditingProcess.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 20, 2);
            this.lciStopAuditingProcess.Size = new Size(451, 92);
            this.lciStopAuditingProcess.SizeConstraintsType = SizeConstraintsType.Custom;
            this.lciStopAuditingProcess.Text = "Stop auditing process:";
            this.lciStopAuditingProcess.TextLocation = Locations.Right;
            this.lciStopAuditingProcess.TextSize = new Size(107, 13);
            // 
            // AlertSimpleConditions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lcAlertSimpleConditions);
            this.Name = "AlertSimpleConditions";
            this.Size = new Size(451, 141);
            ((ISupportInitialize)(this.lcAlertSimpleConditions)).EndInit();
            this.lcAlertSimpleConditions.ResumeLayout(false);
            ((ISupportInitialize)(this.txtConditionValue.Properties)).EndInit();
            ((ISupportInitialize)(this.cbConditionUnit.Properties)).EndInit();
            ((ISupportInitialize)(this.chkIsStoppedAuditingProcess.Properties)).EndInit();
            ((ISupportInitialize)(this.lcgAlertSimpleConditions)).EndInit();
            ((ISupportInitialize)(this.lciValue)).EndInit();
            ((ISupportInitialize)(this.lciUnit)).EndInit();
            ((ISupportInitialize)(this.txtConditionsCaption)).EndInit();
            ((ISupportInitialize)(this.lciStopAuditingProcess)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
