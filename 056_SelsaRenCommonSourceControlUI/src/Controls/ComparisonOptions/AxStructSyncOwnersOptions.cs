/*
 * Edits the owners part of the structure synchronization options with a check box, a top radio
 * group that chooses exclude or include, and a nested radio group that chooses when to exclude.
 * LoadOptions copies the held options object into the editors, and SaveOptions folds the editors
 * back into one IncludingOwners value. SetDefault resets only the editors. Each load, reset and
 * user change calls ComparisonOptionsControl.CompareOptionsChangedCallbackStatic so the host sees
 * the edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;


namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// UI control for Structure synchronization Owners options
    /// </summary>
    [ToolboxBitmap((typeof(SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.AxStructSyncOwnersOptions))), DefaultProperty("Text")]
    public class AxStructSyncOwnersOptions : axOption
    {
        /// <summary>
        /// Options object given to the constructor; LoadOptions reads it and only SaveOptions
        /// writes it, so between those calls the pending state lives in the editors.
        /// </summary>
        private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder.OptionsStructureSynchronizationOwners m_sso;

        private System.ComponentModel.IContainer components;
        private CheckEdit chkManageOwners;
        private axInfoTip axInfoTip1;
        private RadioGroup radioGroup1;
        private RadioGroup radioGroup2;

        /// <summary>
        /// Creates the control for the given owners options
        /// </summary>
        /// <param name="sso">structure synchronization owners options</param>
        public AxStructSyncOwnersOptions(OptionsStructureSynchronizationOwners sso)
        {
            InitializeComponent();
            m_sso = sso;
            // The ampersand marks the access key in the check box caption, so it is removed for
            // the tip header, where it would otherwise show as text.
            axInfoTip1.HeaderText = ControlStrings.ManageOwners.Replace("&", "");
            axInfoTip1.Description = ControlStrings.ManageOwnersDesc;
        }

        /// <summary>
        /// Set UI
        /// </summary>
        protected override void ApplyUILanguage()
        {
            // Captions are set by item index, so these indexes must match the item order in
            // InitializeComponent: radioGroup1 has 0 exclude and 1 include; radioGroup2 has 0
            // always, 1 connected user and 2 database owner.
            chkManageOwners.Text = ComparisonOptionsControl.GetOptionName(ControlStrings.ManageOwners);
            radioGroup1.Properties.Items[0].Description = ComparisonOptionsControl.GetOptionName(ControlStrings.ExcludeOwners);
            radioGroup1.Properties.Items[1].Description = ComparisonOptionsControl.GetOptionName(ControlStrings.IncludeOwners);
            
            radioGroup2.Properties.Items[0].Description = ComparisonOptionsControl.GetOptionName(ControlStrings.ExcludeAlways);
            radioGroup2.Properties.Items[1].Description = ComparisonOptionsControl.GetOptionName(ControlStrings.ExcludeOnlyIfDifferentFromConnected);
            radioGroup2.Properties.Items[2].Description = ComparisonOptionsControl.GetOptionName(ControlStrings.ExcludeOnlyIfDifferentFromDbo);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Replaces the designer captions with the localized texts each time the control loads.
            ApplyUILanguage();
        }

        /// <summary>
        /// Load options
        /// </summary>
        /// <param name="dontChangeDirty"></param>
        public override void LoadOptions(bool dontChangeDirty)
        {
            if (DesignMode)
                return;
                      
            chkManageOwners.Checked = m_sso.ManageOwners;

            // Detached while the stored options are applied, so that loading does not run the
            // click handlers, which tick the check box and force exclude; they are reattached
            // below.
            radioGroup1.Click -= RadioGroup1Click;
            radioGroup2.Click -= RadioGroup2Click;

            // Any stored type other than none selects Exclude owners; none selects Include owners.
            if (m_sso.OwnersIncludingType != IncludingOwners.Include)
                radioGroup1.SelectedIndex = 0;
            else
                radioGroup1.SelectedIndex = 1;

            // Only the two conditional types pick a nested index. ExcludeAlways and Include both
            // fall to index 0, so a stored Include shows Always in the nested group with the top
            // group on include.
            switch (m_sso.OwnersIncludingType)
            {
                case IncludingOwners.ExcludeIfDifferentFromConnected:
                    radioGroup2.SelectedIndex = 1;
                    break;
                case IncludingOwners.ExcludeIfDifferentFromDbo:
                    radioGroup2.SelectedIndex = 2;
                    break;
                default:
                    radioGroup2.SelectedIndex = 0;
                    break;
            }

            radioGroup1.Click += RadioGroup1Click;
            radioGroup2.Click += RadioGroup2Click;

            ComparisonOptionsControl.CompareOptionsChangedCallbackStatic();
        }
        /// <summary>
        /// Set default
        /// </summary>
        public override void SetDefault()
        {
            // Only the editors change here; m_sso keeps its values until SaveOptions. If saved,
            // this state gives ManageOwners false and ExcludeAlways.
            chkManageOwners.Checked = false;
            radioGroup1.SelectedIndex = 0;
            radioGroup2.SelectedIndex = 0;

            ComparisonOptionsControl.CompareOptionsChangedCallbackStatic();
        }
        /// <summary>
        /// Save options
        /// </summary>
        public override void SaveOptions()
        {
            if (DesignMode)
                return;


            m_sso.ManageOwners = chkManageOwners.Checked;

            // Starts as Include and changes only when the top group is on exclude. For example,
            // top 0 and nested 2 give ExcludeIfDifferentFromDbo. If the nested group has no
            // selected index, the value stays Include.
            IncludingOwners io = IncludingOwners.Include;
            if (radioGroup1.SelectedIndex == 0)
            {
                if (radioGroup2.SelectedIndex == 0)
                    io = IncludingOwners.ExcludeAlways;
                else if (radioGroup2.SelectedIndex == 1)
                    io = IncludingOwners.ExcludeIfDifferentFromConnected;
                else if (radioGroup2.SelectedIndex == 2)
                    io = IncludingOwners.ExcludeIfDifferentFromDbo;
            }            

            m_sso.OwnersIncludingType = io;

        }

        private void ChkManageOwnersCheckedChanged(object sender, System.EventArgs e)
        {
            ComparisonOptionsControl.CompareOptionsChangedCallbackStatic();
        }

        private void RadioGroup1Click(object sender, EventArgs e)
        {
            // Choosing exclude or include implies managing owners, so the check box is ticked.
            chkManageOwners.Checked = true;

            ComparisonOptionsControl.CompareOptionsChangedCallbackStatic();
        }

        private void RadioGroup2Click(object sender, EventArgs e)
        {
            chkManageOwners.Checked = true;
            // The nested choices apply only under exclude, so the top group is moved to exclude as
            // well.
            radioGroup1.SelectedIndex = 0;

            ComparisonOptionsControl.CompareOptionsChangedCallbackStatic();
        }

        private void AxInfoTip1Click(object sender, EventArgs e)
        {
            this.Focus();
            // The tip is anchored to the check box and shows the description together with a SQL
            // example.
            InfoTip f = new InfoTip(chkManageOwners, ControlStrings.ManageOwnersDesc, SqlExamples.ManageOwners);
            f.Show();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// radioGroup2 is added to Controls before radioGroup1, so it lies in front of the larger
        /// radioGroup1, whose bounds it overlaps.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkManageOwners = new CheckEdit();
            this.axInfoTip1 = new axInfoTip();
            this.radioGroup1 = new RadioGroup();
            this.radioGroup2 = new RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkManageOwners
            // 
            this.chkManageOwners.AutoSize = true;
            this.chkManageOwners.Location = new System.Drawing.Point(1, 2);
            this.chkManageOwners.Name = "chkManageOwners";
            this.chkManageOwners.Size = new System.Drawing.Size(102, 17);
            this.chkManageOwners.TabIndex = 0;
            this.chkManageOwners.Text = "&Manage owners";
            this.chkManageOwners.CheckedChanged += new System.EventHandler(this.ChkManageOwnersCheckedChanged);
            // 
            // axInfoTip1
            // 
            this.axInfoTip1.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTip1.ControlSize = axInfoTip.TipSize.Small;
            this.axInfoTip1.Description = "";
            this.axInfoTip1.HeaderText = "";
            this.axInfoTip1.Location = new System.Drawing.Point(99, 4);
            this.axInfoTip1.Name = "axInfoTip1";
            this.axInfoTip1.Size = new System.Drawing.Size(16, 16);
            this.axInfoTip1.TabIndex = 1;
            this.axInfoTip1.Click += new System.EventHandler(this.AxInfoTip1Click);
            // 
            // radioGroup1
            // 
            this.radioGroup1.Location = new System.Drawing.Point(11, -9);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.AllowMouseWheel = false;
            this.radioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup1.Properties.BorderStyle = BorderStyles.NoBorder;
            this.radioGroup1.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(null, "&Exclude owners", true, "rbtExclude"),
                new RadioGroupItem(null, "&Include Owners", true, "rbtInclude")});
            this.radioGroup1.Size = new System.Drawing.Size(282, 148);
            this.radioGroup1.TabIndex = 2;
            this.radioGroup1.Click += new System.EventHandler(this.RadioGroup1Click);
            // 
            // radioGroup2
            // 
            this.radioGroup2.Location = new System.Drawing.Point(29, 35);
            this.radioGroup2.Name = "radioGroup2";
            this.radioGroup2.Properties.AllowMouseWheel = false;
            this.radioGroup2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroup2.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup2.Properties.BorderStyle = BorderStyles.NoBorder;
            this.radioGroup2.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(null, "Al&ways", true, "rbtExcludeAlways"),
                new RadioGroupItem(null, "&Only if different from the &connected user", true, "rbtExcludeIfDifferentFromConnected"),
                new RadioGroupItem(null, "Only i&f different from the database &owner", true, "rbtExcludeIfDifferentFromDbo")});
            this.radioGroup2.Size = new System.Drawing.Size(237, 59);
            this.radioGroup2.TabIndex = 3;
            this.radioGroup2.Click += new System.EventHandler(this.RadioGroup2Click);
            // 
            // AxStructSyncOwnersOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axInfoTip1);
            this.Controls.Add(this.chkManageOwners);
            this.Controls.Add(this.radioGroup2);
            this.Controls.Add(this.radioGroup1);
            this.Name = "AxStructSyncOwnersOptions";
            this.Size = new System.Drawing.Size(421, 116);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
