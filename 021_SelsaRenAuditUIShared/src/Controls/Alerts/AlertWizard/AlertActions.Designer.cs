namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    partial class AlertActions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            this.infoToolTip = new DevExpress.Utils.ToolTipController(this.components);
            this.lcAlertActions = new DevExpress.XtraLayout.LayoutControl();
            this.lstEmailRecipientsProfiles = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.btnEmailRecipientList = new global::SelsaRen.Audit.UI.Shared.Classes.MetroButton();
            this.gtProfiles = new global::SelsaRen.Common.UI.Controls.GroupTitle();
            this.hlcEmailAccount = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.chkSendByEmail = new DevExpress.XtraEditors.CheckEdit();
            this.chkWriteToEventLog = new DevExpress.XtraEditors.CheckEdit();
            this.lcgAlertActions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSendByEmail = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciWriteToEventLog = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgEmailOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciEmailAccount = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProfiles = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEmailRecipientList = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciEmailRecipientsProfiles = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertActions)).BeginInit();
            this.lcAlertActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstEmailRecipientsProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendByEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWriteToEventLog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendByEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWriteToEventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmailOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailRecipientList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailRecipientsProfiles)).BeginInit();
            this.SuspendLayout();
            // 
            // infoToolTip
            // 
            this.infoToolTip.IconSize = DevExpress.Utils.ToolTipIconSize.Small;
            this.infoToolTip.ImageIndex = 0;
            this.infoToolTip.Rounded = true;
            this.infoToolTip.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // lcAlertActions
            // 
            this.lcAlertActions.AllowCustomization = false;
            this.lcAlertActions.Controls.Add(this.lstEmailRecipientsProfiles);
            this.lcAlertActions.Controls.Add(this.btnEmailRecipientList);
            this.lcAlertActions.Controls.Add(this.gtProfiles);
            this.lcAlertActions.Controls.Add(this.hlcEmailAccount);
            this.lcAlertActions.Controls.Add(this.chkSendByEmail);
            this.lcAlertActions.Controls.Add(this.chkWriteToEventLog);
            this.lcAlertActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAlertActions.Location = new System.Drawing.Point(0, 0);
            this.lcAlertActions.Name = "lcAlertActions";
            this.lcAlertActions.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(77, 377, 762, 578);
            this.lcAlertActions.Root = this.lcgAlertActions;
            this.lcAlertActions.Size = new System.Drawing.Size(520, 391);
            this.lcAlertActions.TabIndex = 0;
            this.lcAlertActions.Text = "layoutControl1";
            // 
            // lstEmailRecipientsProfiles
            // 
            this.lstEmailRecipientsProfiles.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Profile_16;
            this.lstEmailRecipientsProfiles.Appearance.Options.UseImage = true;
            this.lstEmailRecipientsProfiles.CheckOnClick = true;
            this.lstEmailRecipientsProfiles.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstEmailRecipientsProfiles.IncrementalSearch = true;
            this.lstEmailRecipientsProfiles.ItemAutoHeight = true;
            this.lstEmailRecipientsProfiles.ItemHeight = 30;
            this.lstEmailRecipientsProfiles.Location = new System.Drawing.Point(41, 148);
            this.lstEmailRecipientsProfiles.Name = "lstEmailRecipientsProfiles";
            this.lstEmailRecipientsProfiles.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstEmailRecipientsProfiles.ShowFocusRect = false;
            this.lstEmailRecipientsProfiles.Size = new System.Drawing.Size(477, 235);
            this.lstEmailRecipientsProfiles.StyleController = this.lcAlertActions;
            this.lstEmailRecipientsProfiles.TabIndex = 12;
            this.lstEmailRecipientsProfiles.ToolTipController = this.infoToolTip;
            this.lstEmailRecipientsProfiles.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.lstEmailRecipientsProfiles_ItemCheck);
            this.lstEmailRecipientsProfiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstEmailRecipientsProfiles_MouseMove);
            // 
            // btnEmailRecipientList
            // 
            this.btnEmailRecipientList.AllowFocus = false;
            this.btnEmailRecipientList.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.btnEmailRecipientList.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Profile_Edit_16;
            this.btnEmailRecipientList.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnEmailRecipientList.Location = new System.Drawing.Point(5, 148);
            this.btnEmailRecipientList.Name = "btnEmailRecipientList";
            this.btnEmailRecipientList.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnEmailRecipientList.Size = new System.Drawing.Size(24, 22);
            this.btnEmailRecipientList.TabIndex = 11;
            this.btnEmailRecipientList.Click += new System.EventHandler(this.btnEmailRecipientList_Click);
            // 
            // gtProfiles
            // 
            this.gtProfiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtProfiles.BottomSpacing = true;
            this.gtProfiles.Image = null;
            this.gtProfiles.Location = new System.Drawing.Point(2, 111);
            this.gtProfiles.Name = "gtProfiles";
            this.gtProfiles.Size = new System.Drawing.Size(286, 33);
            this.gtProfiles.TabIndex = 10;
            this.gtProfiles.Title = "Select recipient profiles to send via e-mail";
            this.gtProfiles.TopSpacing = false;
            // 
            // hlcEmailAccount
            // 
            this.hlcEmailAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hlcEmailAccount.Location = new System.Drawing.Point(66, 62);
            this.hlcEmailAccount.Name = "hlcEmailAccount";
            this.hlcEmailAccount.Size = new System.Drawing.Size(452, 13);
            this.hlcEmailAccount.StyleController = this.lcAlertActions;
            this.hlcEmailAccount.TabIndex = 6;
            this.hlcEmailAccount.Text = "Click here to configure an account for sending e-mail";
            this.hlcEmailAccount.Click += new System.EventHandler(this.hlcEmailAccount_Click);
            // 
            // chkSendByEmail
            // 
            this.chkSendByEmail.Location = new System.Drawing.Point(2, 32);
            this.chkSendByEmail.Name = "chkSendByEmail";
            this.chkSendByEmail.Properties.AllowFocused = false;
            this.chkSendByEmail.Properties.Caption = "Send this report via e-mail";
            this.chkSendByEmail.Size = new System.Drawing.Size(268, 19);
            this.chkSendByEmail.StyleController = this.lcAlertActions;
            this.chkSendByEmail.TabIndex = 5;
            this.chkSendByEmail.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.chkSendByEmail_EditValueChanging);
            // 
            // chkWriteToEventLog
            // 
            this.chkWriteToEventLog.Location = new System.Drawing.Point(2, 2);
            this.chkWriteToEventLog.Name = "chkWriteToEventLog";
            this.chkWriteToEventLog.Properties.AllowFocused = false;
            this.chkWriteToEventLog.Properties.Caption = "Write this alert to Windows Event Log";
            this.chkWriteToEventLog.Size = new System.Drawing.Size(268, 19);
            this.chkWriteToEventLog.StyleController = this.lcAlertActions;
            this.chkWriteToEventLog.TabIndex = 4;
            // 
            // lcgAlertActions
            // 
            this.lcgAlertActions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAlertActions.GroupBordersVisible = false;
            this.lcgAlertActions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSendByEmail,
            this.lciWriteToEventLog,
            this.lcgEmailOptions});
            this.lcgAlertActions.Location = new System.Drawing.Point(0, 0);
            this.lcgAlertActions.Name = "Root";
            this.lcgAlertActions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertActions.Size = new System.Drawing.Size(520, 391);
            this.lcgAlertActions.TextVisible = false;
            // 
            // lciSendByEmail
            // 
            this.lciSendByEmail.Control = this.chkWriteToEventLog;
            this.lciSendByEmail.Location = new System.Drawing.Point(0, 0);
            this.lciSendByEmail.MaxSize = new System.Drawing.Size(272, 30);
            this.lciSendByEmail.MinSize = new System.Drawing.Size(272, 30);
            this.lciSendByEmail.Name = "lciSendByEmail";
            this.lciSendByEmail.Size = new System.Drawing.Size(520, 30);
            this.lciSendByEmail.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSendByEmail.TextSize = new System.Drawing.Size(0, 0);
            this.lciSendByEmail.TextVisible = false;
            // 
            // lciWriteToEventLog
            // 
            this.lciWriteToEventLog.Control = this.chkSendByEmail;
            this.lciWriteToEventLog.Location = new System.Drawing.Point(0, 30);
            this.lciWriteToEventLog.MaxSize = new System.Drawing.Size(272, 30);
            this.lciWriteToEventLog.MinSize = new System.Drawing.Size(272, 30);
            this.lciWriteToEventLog.Name = "lciWriteToEventLog";
            this.lciWriteToEventLog.Size = new System.Drawing.Size(520, 30);
            this.lciWriteToEventLog.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciWriteToEventLog.TextSize = new System.Drawing.Size(0, 0);
            this.lciWriteToEventLog.TextVisible = false;
            // 
            // lcgEmailOptions
            // 
            this.lcgEmailOptions.GroupBordersVisible = false;
            this.lcgEmailOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciEmailAccount,
            this.lciProfiles,
            this.lciEmailRecipientList,
            this.emptySpaceItem3,
            this.emptySpaceItem1,
            this.lciEmailRecipientsProfiles});
            this.lcgEmailOptions.Location = new System.Drawing.Point(0, 60);
            this.lcgEmailOptions.Name = "lcgEmailOptions";
            this.lcgEmailOptions.Size = new System.Drawing.Size(520, 331);
            this.lcgEmailOptions.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciEmailAccount
            // 
            this.lciEmailAccount.Control = this.hlcEmailAccount;
            this.lciEmailAccount.Location = new System.Drawing.Point(0, 0);
            this.lciEmailAccount.MaxSize = new System.Drawing.Size(520, 25);
            this.lciEmailAccount.MinSize = new System.Drawing.Size(520, 25);
            this.lciEmailAccount.Name = "lciEmailAccount";
            this.lciEmailAccount.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 10);
            this.lciEmailAccount.Size = new System.Drawing.Size(520, 25);
            this.lciEmailAccount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEmailAccount.Text = "Account:";
            this.lciEmailAccount.TextSize = new System.Drawing.Size(43, 13);
            // 
            // lciProfiles
            // 
            this.lciProfiles.Control = this.gtProfiles;
            this.lciProfiles.Location = new System.Drawing.Point(0, 49);
            this.lciProfiles.MaxSize = new System.Drawing.Size(290, 37);
            this.lciProfiles.MinSize = new System.Drawing.Size(290, 37);
            this.lciProfiles.Name = "lciProfiles";
            this.lciProfiles.Size = new System.Drawing.Size(520, 37);
            this.lciProfiles.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProfiles.TextSize = new System.Drawing.Size(0, 0);
            this.lciProfiles.TextVisible = false;
            // 
            // lciEmailRecipientList
            // 
            this.lciEmailRecipientList.Control = this.btnEmailRecipientList;
            this.lciEmailRecipientList.Location = new System.Drawing.Point(0, 86);
            this.lciEmailRecipientList.MaxSize = new System.Drawing.Size(31, 35);
            this.lciEmailRecipientList.MinSize = new System.Drawing.Size(31, 35);
            this.lciEmailRecipientList.Name = "lciEmailRecipientList";
            this.lciEmailRecipientList.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 11);
            this.lciEmailRecipientList.Size = new System.Drawing.Size(31, 35);
            this.lciEmailRecipientList.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEmailRecipientList.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmailRecipientList.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 121);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(31, 210);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(31, 210);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(31, 210);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 25);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(290, 24);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(290, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(520, 24);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciEmailRecipientsProfiles
            // 
            this.lciEmailRecipientsProfiles.Control = this.lstEmailRecipientsProfiles;
            this.lciEmailRecipientsProfiles.Location = new System.Drawing.Point(31, 86);
            this.lciEmailRecipientsProfiles.Name = "lciEmailRecipientsProfiles";
            this.lciEmailRecipientsProfiles.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 8);
            this.lciEmailRecipientsProfiles.Size = new System.Drawing.Size(489, 245);
            this.lciEmailRecipientsProfiles.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmailRecipientsProfiles.TextVisible = false;
            // 
            // AlertActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcAlertActions);
            this.Name = "AlertActions";
            this.Size = new System.Drawing.Size(520, 391);
            toolTipTitleItem1.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Profile_16;
            toolTipTitleItem1.Appearance.Options.UseImage = true;
            toolTipTitleItem1.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Profile_16;
            superToolTip1.Items.Add(toolTipTitleItem1);
            this.infoToolTip.SetSuperTip(this, superToolTip1);
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertActions)).EndInit();
            this.lcAlertActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstEmailRecipientsProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendByEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWriteToEventLog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendByEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWriteToEventLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmailOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailRecipientList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailRecipientsProfiles)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcAlertActions;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAlertActions;
        private DevExpress.XtraEditors.CheckEdit chkSendByEmail;
        private DevExpress.XtraEditors.CheckEdit chkWriteToEventLog;
        private DevExpress.XtraLayout.LayoutControlItem lciSendByEmail;
        private DevExpress.XtraLayout.LayoutControlItem lciWriteToEventLog;
        private DevExpress.XtraEditors.HyperlinkLabelControl hlcEmailAccount;
        private DevExpress.XtraLayout.LayoutControlItem lciEmailAccount;
        private global::SelsaRen.Common.UI.Controls.GroupTitle gtProfiles;
        private global::SelsaRen.Audit.UI.Shared.Classes.MetroButton btnEmailRecipientList;
        private DevExpress.XtraLayout.LayoutControlItem lciEmailRecipientList;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciProfiles;
        private DevExpress.XtraLayout.LayoutControlGroup lcgEmailOptions;
        private DevExpress.XtraEditors.CheckedListBoxControl lstEmailRecipientsProfiles;
        private DevExpress.XtraLayout.LayoutControlItem lciEmailRecipientsProfiles;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.Utils.ToolTipController infoToolTip;
    }
}
