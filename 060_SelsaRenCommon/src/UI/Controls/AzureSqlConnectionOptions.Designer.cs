namespace SelsaRen.Common.UI.Controls
{
    partial class AzureSqlConnectionOptions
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
            this.lcAzureSqlConnectionOptions = new DevExpress.XtraLayout.LayoutControl();
            this.hlAzureAppRegistration = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.txtApplicationId = new DevExpress.XtraEditors.TextEdit();
            this.txtRedirectURL = new DevExpress.XtraEditors.TextEdit();
            this.lcgAzureSqlConnectionOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciApplicationId = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRedirectURL = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciAzureAppRegistration = new DevExpress.XtraLayout.LayoutControlItem();
            this.gtAzureSettings = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.itcRedirectURL = new SelsaRen.Common.UI.Controls.InfoTipControl();
            this.itcApplicationId = new SelsaRen.Common.UI.Controls.InfoTipControl();
            this.lciApplicationIdInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRedirectURLInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAzureSettings = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcAzureSqlConnectionOptions)).BeginInit();
            this.lcAzureSqlConnectionOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRedirectURL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAzureSqlConnectionOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureAppRegistration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationIdInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURLInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAzureSqlConnectionOptions
            // 
            this.lcAzureSqlConnectionOptions.AllowCustomization = false;
            this.lcAzureSqlConnectionOptions.Controls.Add(this.hlAzureAppRegistration);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.gtAzureSettings);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.itcRedirectURL);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.itcApplicationId);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.txtApplicationId);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.txtRedirectURL);
            this.lcAzureSqlConnectionOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAzureSqlConnectionOptions.Location = new System.Drawing.Point(0, 0);
            this.lcAzureSqlConnectionOptions.Name = "lcAzureSqlConnectionOptions";
            this.lcAzureSqlConnectionOptions.OptionsView.UseParentAutoScaleFactor = true;
            this.lcAzureSqlConnectionOptions.Root = this.lcgAzureSqlConnectionOptions;
            this.lcAzureSqlConnectionOptions.Size = new System.Drawing.Size(224, 120);
            this.lcAzureSqlConnectionOptions.TabIndex = 0;
            this.lcAzureSqlConnectionOptions.Text = "layoutControl1";
            // 
            // hlAzureAppRegistration
            // 
            this.hlAzureAppRegistration.Location = new System.Drawing.Point(2, 37);
            this.hlAzureAppRegistration.Name = "hlAzureAppRegistration";
            this.hlAzureAppRegistration.Size = new System.Drawing.Size(220, 23);
            this.hlAzureAppRegistration.StyleController = this.lcAzureSqlConnectionOptions;
            this.hlAzureAppRegistration.TabIndex = 8;
            this.hlAzureAppRegistration.Text = "<href=https://portal.azure.com/#blade/Microsoft_AAD_IAM/ActiveDirectoryMenuBlade/" +
    "RegisteredApps>Azure application registrations</href>";
            this.hlAzureAppRegistration.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.hlAzureAppRegistration_HyperlinkClick);
            // 
            // txtApplicationId
            // 
            this.txtApplicationId.Location = new System.Drawing.Point(75, 64);
            this.txtApplicationId.Name = "txtApplicationId";
            this.txtApplicationId.Size = new System.Drawing.Size(127, 20);
            this.txtApplicationId.StyleController = this.lcAzureSqlConnectionOptions;
            this.txtApplicationId.TabIndex = 4;
            // 
            // txtRedirectURL
            // 
            this.txtRedirectURL.Location = new System.Drawing.Point(75, 88);
            this.txtRedirectURL.Name = "txtRedirectURL";
            this.txtRedirectURL.Size = new System.Drawing.Size(127, 20);
            this.txtRedirectURL.StyleController = this.lcAzureSqlConnectionOptions;
            this.txtRedirectURL.TabIndex = 4;
            // 
            // lcgAzureSqlConnectionOptions
            // 
            this.lcgAzureSqlConnectionOptions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.lcgAzureSqlConnectionOptions.GroupBordersVisible = false;
            this.lcgAzureSqlConnectionOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciApplicationId,
            this.lciRedirectURL,
            this.lciApplicationIdInfo,
            this.lciRedirectURLInfo,
            this.emptySpaceItem1,
            this.lciAzureSettings,
            this.lciAzureAppRegistration});
            this.lcgAzureSqlConnectionOptions.Name = "Root";
            this.lcgAzureSqlConnectionOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAzureSqlConnectionOptions.Size = new System.Drawing.Size(224, 120);
            this.lcgAzureSqlConnectionOptions.TextVisible = false;
            // 
            // lciApplicationId
            // 
            this.lciApplicationId.Control = this.txtApplicationId;
            this.lciApplicationId.Location = new System.Drawing.Point(0, 62);
            this.lciApplicationId.MaxSize = new System.Drawing.Size(0, 24);
            this.lciApplicationId.MinSize = new System.Drawing.Size(117, 24);
            this.lciApplicationId.Name = "lciApplicationId";
            this.lciApplicationId.Size = new System.Drawing.Size(204, 24);
            this.lciApplicationId.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciApplicationId.Text = "Application ID:";
            this.lciApplicationId.TextSize = new System.Drawing.Size(70, 13);
            // 
            // lciRedirectURL
            // 
            this.lciRedirectURL.Control = this.txtRedirectURL;
            this.lciRedirectURL.CustomizationFormText = "Client id:";
            this.lciRedirectURL.Location = new System.Drawing.Point(0, 86);
            this.lciRedirectURL.Name = "lciRedirectURL";
            this.lciRedirectURL.Size = new System.Drawing.Size(204, 24);
            this.lciRedirectURL.Text = "Redirect URL:";
            this.lciRedirectURL.TextSize = new System.Drawing.Size(70, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 110);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(224, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciAzureAppRegistration
            // 
            this.lciAzureAppRegistration.Control = this.hlAzureAppRegistration;
            this.lciAzureAppRegistration.Location = new System.Drawing.Point(0, 37);
            this.lciAzureAppRegistration.MaxSize = new System.Drawing.Size(0, 25);
            this.lciAzureAppRegistration.MinSize = new System.Drawing.Size(149, 25);
            this.lciAzureAppRegistration.Name = "lciAzureAppRegistration";
            this.lciAzureAppRegistration.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
            this.lciAzureAppRegistration.Size = new System.Drawing.Size(224, 25);
            this.lciAzureAppRegistration.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAzureAppRegistration.TextSize = new System.Drawing.Size(0, 0);
            this.lciAzureAppRegistration.TextVisible = false;
            // 
            // gtAzureSettings
            // 
            this.gtAzureSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAzureSettings.BottomSpacing = true;
            this.gtAzureSettings.Image = null;
            this.gtAzureSettings.Location = new System.Drawing.Point(2, 2);
            this.gtAzureSettings.Name = "gtAzureSettings";
            this.gtAzureSettings.Size = new System.Drawing.Size(220, 33);
            this.gtAzureSettings.TabIndex = 7;
            this.gtAzureSettings.Title = "Azure Active Directory";
            this.gtAzureSettings.TopSpacing = false;
            // 
            // itcRedirectURL
            // 
            this.itcRedirectURL.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.itcRedirectURL.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.itcRedirectURL.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.itcRedirectURL.Appearance.Options.UseBackColor = true;
            this.itcRedirectURL.Appearance.Options.UseBorderColor = true;
            this.itcRedirectURL.Location = new System.Drawing.Point(206, 88);
            this.itcRedirectURL.Name = "itcRedirectURL";
            this.itcRedirectURL.Size = new System.Drawing.Size(16, 20);
            this.itcRedirectURL.TabIndex = 6;
            // 
            // itcApplicationId
            // 
            this.itcApplicationId.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.itcApplicationId.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.itcApplicationId.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.itcApplicationId.Appearance.Options.UseBackColor = true;
            this.itcApplicationId.Appearance.Options.UseBorderColor = true;
            this.itcApplicationId.Location = new System.Drawing.Point(206, 64);
            this.itcApplicationId.Name = "itcApplicationId";
            this.itcApplicationId.Size = new System.Drawing.Size(16, 20);
            this.itcApplicationId.TabIndex = 5;
            // 
            // lciApplicationIdInfo
            // 
            this.lciApplicationIdInfo.Control = this.itcApplicationId;
            this.lciApplicationIdInfo.Location = new System.Drawing.Point(204, 62);
            this.lciApplicationIdInfo.MaxSize = new System.Drawing.Size(20, 0);
            this.lciApplicationIdInfo.MinSize = new System.Drawing.Size(20, 5);
            this.lciApplicationIdInfo.Name = "lciApplicationIdInfo";
            this.lciApplicationIdInfo.Size = new System.Drawing.Size(20, 24);
            this.lciApplicationIdInfo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciApplicationIdInfo.TextSize = new System.Drawing.Size(0, 0);
            this.lciApplicationIdInfo.TextVisible = false;
            // 
            // lciRedirectURLInfo
            // 
            this.lciRedirectURLInfo.Control = this.itcRedirectURL;
            this.lciRedirectURLInfo.Location = new System.Drawing.Point(204, 86);
            this.lciRedirectURLInfo.MaxSize = new System.Drawing.Size(20, 0);
            this.lciRedirectURLInfo.MinSize = new System.Drawing.Size(20, 5);
            this.lciRedirectURLInfo.Name = "lciRedirectURLInfo";
            this.lciRedirectURLInfo.Size = new System.Drawing.Size(20, 24);
            this.lciRedirectURLInfo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRedirectURLInfo.TextSize = new System.Drawing.Size(0, 0);
            this.lciRedirectURLInfo.TextVisible = false;
            // 
            // lciAzureSettings
            // 
            this.lciAzureSettings.Control = this.gtAzureSettings;
            this.lciAzureSettings.Location = new System.Drawing.Point(0, 0);
            this.lciAzureSettings.Name = "lciAzureSettings";
            this.lciAzureSettings.Size = new System.Drawing.Size(224, 37);
            this.lciAzureSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciAzureSettings.TextVisible = false;
            // 
            // AzureSqlConnectionOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lcAzureSqlConnectionOptions);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "AzureSqlConnectionOptions";
            this.Size = new System.Drawing.Size(224, 120);
            ((System.ComponentModel.ISupportInitialize)(this.lcAzureSqlConnectionOptions)).EndInit();
            this.lcAzureSqlConnectionOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRedirectURL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAzureSqlConnectionOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureAppRegistration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationIdInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURLInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureSettings)).EndInit();
            this.ResumeLayout(false);

        }

        DevExpress.XtraLayout.LayoutControl lcAzureSqlConnectionOptions;
        DevExpress.XtraLayout.LayoutControlGroup lcgAzureSqlConnectionOptions;
        private DevExpress.XtraEditors.TextEdit txtApplicationId;
        private DevExpress.XtraLayout.LayoutControlItem lciApplicationId;
        private DevExpress.XtraEditors.TextEdit txtRedirectURL;
        private DevExpress.XtraLayout.LayoutControlItem lciRedirectURL;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private InfoTipControl itcRedirectURL;
        private InfoTipControl itcApplicationId;
        private DevExpress.XtraLayout.LayoutControlItem lciApplicationIdInfo;
        private DevExpress.XtraLayout.LayoutControlItem lciRedirectURLInfo;
        private GroupTitle gtAzureSettings;
        private DevExpress.XtraLayout.LayoutControlItem lciAzureSettings;
        private DevExpress.XtraEditors.HyperlinkLabelControl hlAzureAppRegistration;
        private DevExpress.XtraLayout.LayoutControlItem lciAzureAppRegistration;
        #endregion
    }
}
