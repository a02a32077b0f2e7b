/*
 * Wizard page that edits when an alert starts and how often its conditions are rechecked.
 * InitializeViewModel binds the shared view model, fills the editors from it and subscribes to
 * AlertSaved. PerformValidating checks the repeat length and unit, and restores the stored values
 * when they fail. When the alert is saved, the handler copies the editors' values back into the
 * view model. InitializeViewModel must run first, because every other method reads the view model
 * field.
 */
using System;
using System.Web.UI;
using System.Windows.Forms;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using Control=System.Windows.Forms.Control;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
	public class AlertCheckInterval : AlertWizardBaseControl
	{
        /// <summary>
        /// Stays null unless the view model accepts this page.
        /// </summary>
        private AlertSetupViewModel m_alertSetupViewModel;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraLayout.LayoutControl lcAlertCheckInterval;
		private DevExpress.XtraLayout.LayoutControlGroup lcgAlertCheckInterval;
		private DevExpress.XtraEditors.TextEdit txtRepeatIntervalLength;
		private DevExpress.XtraEditors.ComboBoxEdit cbTimeUnitSource;
		private DevExpress.XtraLayout.LayoutControlItem lciRepeatIntervalLength;
		private DevExpress.XtraLayout.LayoutControlItem lciTimeUnitSource;
		private DevExpress.XtraLayout.SimpleLabelItem txtCheckInterval;
		private DevExpress.XtraEditors.DateEdit dtStartDate;
		private DevExpress.XtraLayout.LayoutControlItem lciStartTime;
		private DevExpress.XtraLayout.LayoutControlItem lciStartDate;
		private DevExpress.XtraEditors.ImageComboBoxEdit cbStartTime;

		public AlertCheckInterval()
		{
			InitializeComponent();
		}

		public override void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
		{
			// When the page is hidden, nothing is bound or subscribed, so this page never writes
			// values on save.
			if(!alertSetupViewModel.ShowWizardPage(SetupWizardPage.CheckIntervalPage))
			{
				return;
			}
            
			m_alertSetupViewModel = alertSetupViewModel;
			m_alertSetupViewModel.AlertSaved += AlertSetupViewModel_AlertSaved;
			
			InitializeControls();
		}

		protected override void InitializeControls()
		{
			dtStartDate.DateTime = m_alertSetupViewModel.StartDate;

			CreatePredefinedStartTime();
			cbStartTime.EditValue = m_alertSetupViewModel.StartTime;
			
			// TimeUnit.None is filtered out so it cannot be chosen as a repeat unit.
			cbTimeUnitSource.Properties.Items.AddRange(m_alertSetupViewModel.TimeUnitSource.FindAll
				(p => p != TimeUnit.None));
			cbTimeUnitSource.SelectedItem = m_alertSetupViewModel.RepeatIntervalUnit;
			txtRepeatIntervalLength.Text = m_alertSetupViewModel.RepeatIntervalLength.ToString();
		}

		protected override void PerformValidating(ref bool isValid)
		{
		    string errorMessage = String.Empty;
		    
		    try
			{
				// The return still runs the finally block, which marks the page invalid because a
				// message was set.
				if(String.IsNullOrWhiteSpace(txtRepeatIntervalLength.Text))
				{
					errorMessage = String.Format("{0} can not be empty.", GuiStrings.RepeatInterval);
				    return;
				}
                
                // Parse can overflow despite the digit mask, for example on "99999999999", and the
                // cast fails with no selected unit; both land in the catch. ValidateTime returns a
                // blank string when the values are acceptable.
                errorMessage = m_alertSetupViewModel.ValidateTime(Int32.Parse(txtRepeatIntervalLength.Text),
                               (TimeUnit) cbTimeUnitSource.SelectedItem);
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
                errorMessage = String.Format("Please enter a valid {0}.", GuiStrings.RepeatInterval.ToLower());   
            }
            finally
            {
                isValid = String.IsNullOrWhiteSpace(errorMessage);

                if(!isValid)
                {
                    MetroMessage.Warning(this.FindForm(), errorMessage, MessageBoxButtons.OK);

                    // Rejected input is discarded and the last stored values are shown again.
                    txtRepeatIntervalLength.Text = m_alertSetupViewModel.RepeatIntervalLength.ToString();
                    cbTimeUnitSource.SelectedItem = m_alertSetupViewModel.RepeatIntervalUnit;
                }
            }
        }

		private void AlertSetupViewModel_AlertSaved(AlertsMonitor alert)
		{
			// Parse and the casts assume the editors still hold values that passed validation.
			m_alertSetupViewModel.StartDate = dtStartDate.DateTime;
			m_alertSetupViewModel.StartTime = (DateTimeOffset)cbStartTime.EditValue;
			m_alertSetupViewModel.RepeatIntervalLength = Int32.Parse(txtRepeatIntervalLength.Text);
			m_alertSetupViewModel.RepeatIntervalUnit = (TimeUnit) cbTimeUnitSource.SelectedItem;
		}

        private void CreatePredefinedStartTime()
        {
            for (int i = 0; i < m_alertSetupViewModel.StartTimeSource.Count; i++)
            {
                var timeOffset = m_alertSetupViewModel.StartTimeSource[i];

                // Each item's value is the offset itself, so setting EditValue to a stored offset
                // selects the matching entry; i is passed as the image index.
                cbStartTime.Properties.Items.Add(timeOffset.ToString(m_alertSetupViewModel.TimeLocalFormat), timeOffset, i);
            }
        }

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The mask "[1-9][0-9]*" restricts the repeat length to digits with a nonzero first digit.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			this.lcAlertCheckInterval = new DevExpress.XtraLayout.LayoutControl();
			this.dtStartDate = new DevExpress.XtraEditors.DateEdit();
			this.txtRepeatIntervalLength = new DevExpress.XtraEditors.TextEdit();
			this.cbTimeUnitSource = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cbStartTime = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.lcgAlertCheckInterval = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciStartTime = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciRepeatIntervalLength = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciTimeUnitSource = new DevExpress.XtraLayout.LayoutControlItem();
			this.txtCheckInterval = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lciStartDate = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.lcAlertCheckInterval)).BeginInit();
			this.lcAlertCheckInterval.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtStartDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtStartDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRepeatIntervalLength.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTimeUnitSource.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbStartTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgAlertCheckInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStartTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRepeatIntervalLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTimeUnitSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCheckInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).BeginInit();
			this.SuspendLayout();
			// 
			// lcAlertCheckInterval
			// 
			this.lcAlertCheckInterval.AllowCustomization = false;
			this.lcAlertCheckInterval.Controls.Add(this.dtStartDate);
			this.lcAlertCheckInterval.Controls.Add(this.txtRepeatIntervalLength);
			this.lcAlertCheckInterval.Controls.Add(this.cbTimeUnitSource);
			this.lcAlertCheckInterval.Controls.Add(this.cbStartTime);
			this.lcAlertCheckInterval.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lcAlertCheckInterval.Location = new System.Drawing.Point(0, 0);
			this.lcAlertCheckInterval.Name = "lcAlertCheckInterval";
			this.lcAlertCheckInterval.Padding = new System.Windows.Forms.Padding(10);
			this.lcAlertCheckInterval.Root = this.lcgAlertCheckInterval;
			this.lcAlertCheckInterval.Size = new System.Drawing.Size(166, 139);
			this.lcAlertCheckInterval.TabIndex = 0;
			this.lcAlertCheckInterval.Text = "layoutControl1";
			// 
			// dtStartDate
			// 
			this.dtStartDate.EditValue = new System.DateTime(2016, 10, 25, 0, 0, 0, 0);
			this.dtStartDate.Location = new System.Drawing.Point(2, 60);
			this.dtStartDate.Name = "dtStartDate";
			this.dtStartDate.Properties.AllowFocused = false;
			this.dtStartDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.dtStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.AlertCreationDate_16, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
			this.dtStartDate.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
			this.dtStartDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtStartDate.Properties.HighlightHolidays = false;
			this.dtStartDate.Properties.ShowMonthHeaders = false;
			this.dtStartDate.Size = new System.Drawing.Size(86, 22);
			this.dtStartDate.StyleController = this.lcAlertCheckInterval;
			this.dtStartDate.TabIndex = 6;
			// 
			// txtRepeatIntervalLength
			// 
			this.txtRepeatIntervalLength.Location = new System.Drawing.Point(2, 116);
			this.txtRepeatIntervalLength.Name = "txtRepeatIntervalLength";
			this.txtRepeatIntervalLength.Properties.AllowFocused = false;
			this.txtRepeatIntervalLength.Properties.Mask.EditMask = "[1-9][0-9]*";
			this.txtRepeatIntervalLength.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.txtRepeatIntervalLength.Properties.Mask.ShowPlaceHolders = false;
			this.txtRepeatIntervalLength.Size = new System.Drawing.Size(51, 20);
			this.txtRepeatIntervalLength.StyleController = this.lcAlertCheckInterval;
			this.txtRepeatIntervalLength.TabIndex = 4;
			// 
			// cbTimeUnitSource
			// 
			this.cbTimeUnitSource.Location = new System.Drawing.Point(57, 116);
			this.cbTimeUnitSource.Name = "cbTimeUnitSource";
			this.cbTimeUnitSource.Properties.AllowFocused = false;
			this.cbTimeUnitSource.Properties.AutoComplete = false;
			this.cbTimeUnitSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTimeUnitSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbTimeUnitSource.Size = new System.Drawing.Size(107, 20);
			this.cbTimeUnitSource.StyleController = this.lcAlertCheckInterval;
			this.cbTimeUnitSource.TabIndex = 5;
			// 
			// cbStartTime
			// 
			this.cbStartTime.Location = new System.Drawing.Point(92, 60);
			this.cbStartTime.MaximumSize = new System.Drawing.Size(0, 22);
			this.cbStartTime.MinimumSize = new System.Drawing.Size(0, 22);
			this.cbStartTime.Name = "cbStartTime";
			this.cbStartTime.Properties.AllowFocused = false;
			this.cbStartTime.Properties.AutoComplete = false;
			this.cbStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbStartTime.Properties.DropDownRows = 15;
			this.cbStartTime.Size = new System.Drawing.Size(72, 20);
			this.cbStartTime.StyleController = this.lcAlertCheckInterval;
			this.cbStartTime.TabIndex = 5;
			// 
			// lcgAlertCheckInterval
			// 
			this.lcgAlertCheckInterval.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.lcgAlertCheckInterval.GroupBordersVisible = false;
			this.lcgAlertCheckInterval.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.lciStartTime,
				this.lciRepeatIntervalLength,
				this.lciTimeUnitSource,
				this.txtCheckInterval,
				this.lciStartDate});
			this.lcgAlertCheckInterval.Location = new System.Drawing.Point(0, 0);
			this.lcgAlertCheckInterval.Name = "Root";
			this.lcgAlertCheckInterval.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcgAlertCheckInterval.Size = new System.Drawing.Size(166, 139);
			this.lcgAlertCheckInterval.TextVisible = false;
			// 
			// lciStartTime
			// 
			this.lciStartTime.Control = this.cbStartTime;
			this.lciStartTime.ControlAlignment = System.Drawing.ContentAlignment.BottomLeft;
			this.lciStartTime.CustomizationFormText = "lciDiskSpaceUnit";
			this.lciStartTime.Location = new System.Drawing.Point(90, 30);
			this.lciStartTime.MaxSize = new System.Drawing.Size(76, 50);
			this.lciStartTime.MinSize = new System.Drawing.Size(76, 50);
			this.lciStartTime.Name = "lciStartTime";
			this.lciStartTime.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 30, 2);
			this.lciStartTime.Size = new System.Drawing.Size(76, 55);
			this.lciStartTime.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciStartTime.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lciStartTime.TextSize = new System.Drawing.Size(0, 0);
			this.lciStartTime.TextToControlDistance = 0;
			// 
			// lciRepeatIntervalLength
			// 
			this.lciRepeatIntervalLength.Control = this.txtRepeatIntervalLength;
			this.lciRepeatIntervalLength.CustomizationFormText = "Trigger alert when central repository database is less than:";
			this.lciRepeatIntervalLength.Location = new System.Drawing.Point(0, 85);
			this.lciRepeatIntervalLength.MaxSize = new System.Drawing.Size(55, 54);
			this.lciRepeatIntervalLength.MinSize = new System.Drawing.Size(55, 54);
			this.lciRepeatIntervalLength.Name = "lciRepeatIntervalLength";
			this.lciRepeatIntervalLength.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 15, 2);
			this.lciRepeatIntervalLength.Size = new System.Drawing.Size(55, 54);
			this.lciRepeatIntervalLength.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciRepeatIntervalLength.Text = "Repeat:";
			this.lciRepeatIntervalLength.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciRepeatIntervalLength.TextSize = new System.Drawing.Size(39, 13);
			// 
			// lciTimeUnitSource
			// 
			this.lciTimeUnitSource.Control = this.cbTimeUnitSource;
			this.lciTimeUnitSource.CustomizationFormText = "lciDiskSpaceUnit";
			this.lciTimeUnitSource.Location = new System.Drawing.Point(55, 85);
			this.lciTimeUnitSource.MaxSize = new System.Drawing.Size(111, 54);
			this.lciTimeUnitSource.MinSize = new System.Drawing.Size(111, 54);
			this.lciTimeUnitSource.Name = "lciTimeUnitSource";
			this.lciTimeUnitSource.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 31, 2);
			this.lciTimeUnitSource.Size = new System.Drawing.Size(111, 54);
			this.lciTimeUnitSource.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciTimeUnitSource.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.lciTimeUnitSource.TextSize = new System.Drawing.Size(0, 0);
			this.lciTimeUnitSource.TextToControlDistance = 0;
			this.lciTimeUnitSource.TextVisible = false;
			// 
			// txtCheckInterval
			// 
			this.txtCheckInterval.AllowHotTrack = false;
			this.txtCheckInterval.Location = new System.Drawing.Point(0, 0);
			this.txtCheckInterval.MaxSize = new System.Drawing.Size(166, 30);
			this.txtCheckInterval.MinSize = new System.Drawing.Size(166, 30);
			this.txtCheckInterval.Name = "txtCheckInterval";
			this.txtCheckInterval.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 10);
			this.txtCheckInterval.Size = new System.Drawing.Size(166, 30);
			this.txtCheckInterval.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.txtCheckInterval.Text = "Time interval for conditions check";
			this.txtCheckInterval.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.txtCheckInterval.TextSize = new System.Drawing.Size(159, 20);
			// 
			// lciStartDate
			// 
			this.lciStartDate.Control = this.dtStartDate;
			this.lciStartDate.Location = new System.Drawing.Point(0, 30);
			this.lciStartDate.MaxSize = new System.Drawing.Size(90, 55);
			this.lciStartDate.MinSize = new System.Drawing.Size(90, 55);
			this.lciStartDate.Name = "lciStartDate";
			this.lciStartDate.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 12, 2);
			this.lciStartDate.Size = new System.Drawing.Size(90, 55);
			this.lciStartDate.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciStartDate.Text = "Start:";
			this.lciStartDate.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lciStartDate.TextLocation = DevExpress.Utils.Locations.Top;
			this.lciStartDate.TextSize = new System.Drawing.Size(39, 13);
			this.lciStartDate.TextToControlDistance = 5;
			// 
			// AlertCheckInterval
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.Controls.Add(this.lcAlertCheckInterval);
			this.Name = "AlertCheckInterval";
			this.Size = new System.Drawing.Size(166, 139);
			((System.ComponentModel.ISupportInitialize)(this.lcAlertCheckInterval)).EndInit();
			this.lcAlertCheckInterval.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dtStartDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtStartDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRepeatIntervalLength.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTimeUnitSource.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbStartTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcgAlertCheckInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStartTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRepeatIntervalLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTimeUnitSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCheckInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
