namespace SelsaRen.Common.MsSQL.UI.Controls
{
    public partial class AzureConnectionOptions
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
            this.lcAzureSqlConnectionOptions = new DevExpress.XtraLayout.LayoutControl();
            this.hlAzureAppRegistration = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.gtAzureSettings = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.itcRedirectURL = new SelsaRen.Common.UI.Controls.InfoTipControl();
            this.itcApplicationId = new SelsaRen.Common.UI.Controls.InfoTipControl();
            this.txtApplicationId = new DevExpress.XtraEditors.TextEdit();
            this.lcgAzureSqlConnectionOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciApplicationId = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciApplicationIdInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRedirectURLInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciAzureSettings = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAzureAppRegistration = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRedirectURL = new DevExpress.XtraLayout.LayoutControlItem();
            this.txtRedirectURL = new DevExpress.XtraEditors.TextEdit();
            this.lciUseRedirectUrl = new DevExpress.XtraLayout.LayoutControlItem();
            this.ceUseRedirect = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lcilblApplicationId = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcAzureSqlConnectionOptions)).BeginInit();
            this.lcAzureSqlConnectionOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAzureSqlConnectionOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationIdInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURLInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureAppRegistration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRedirectURL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseRedirectUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUseRedirect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblApplicationId)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAzureSqlConnectionOptions
            // 
            this.lcAzureSqlConnectionOptions.AllowCustomization = false;
            this.lcAzureSqlConnectionOptions.Controls.Add(this.labelControl1);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.ceUseRedirect);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.hlAzureAppRegistration);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.gtAzureSettings);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.itcRedirectURL);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.itcApplicationId);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.txtApplicationId);
            this.lcAzureSqlConnectionOptions.Controls.Add(this.txtRedirectURL);
            this.lcAzureSqlConnectionOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAzureSqlConnectionOptions.Location = new System.Drawing.Point(0, 0);
            this.lcAzureSqlConnectionOptions.Name = "lcAzureSqlConnectionOptions";
            this.lcAzureSqlConnectionOptions.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(302, 0, 650, 400);
            this.lcAzureSqlConnectionOptions.OptionsView.UseParentAutoScaleFactor = true;
            this.lcAzureSqlConnectionOptions.Root = this.lcgAzureSqlConnectionOptions;
            this.lcAzureSqlConnectionOptions.Size = new System.Drawing.Size(255, 124);
            this.lcAzureSqlConnectionOptions.TabIndex = 0;
            this.lcAzureSqlConnectionOptions.Text = "layoutControl1";
            // 
            // hlAzureAppRegistration
            // 
            this.hlAzureAppRegistration.Location = new System.Drawing.Point(2, 38);
            this.hlAzureAppRegistration.Name = "hlAzureAppRegistration";
            this.hlAzureAppRegistration.Size = new System.Drawing.Size(251, 23);
            this.hlAzureAppRegistration.StyleController = this.lcAzureSqlConnectionOptions;
            this.hlAzureAppRegistration.TabIndex = 8;
            this.hlAzureAppRegistration.Text = "<href=https://portal.azure.com/#blade/Microsoft_AAD_IAM/ActiveDirectoryMenuBlade" +
    "/RegisteredApps>Azure application registrations</href>";
            this.hlAzureAppRegistration.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.hlAzureAppRegistration_HyperlinkClick);
            // 
            // gtAzureSettings
            // 
            this.gtAzureSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAzureSettings.BottomSpacing = true;
            this.gtAzureSettings.Image = null;
            this.gtAzureSettings.Location = new System.Drawing.Point(2, 2);
            this.gtAzureSettings.Name = "gtAzureSettings";
            this.gtAzureSettings.Size = new System.Drawing.Size(251, 34);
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
            this.itcRedirectURL.Location = new System.Drawing.Point(237, 89);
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
            this.itcApplicationId.Location = new System.Drawing.Point(237, 65);
            this.itcApplicationId.Name = "itcApplicationId";
            this.itcApplicationId.Size = new System.Drawing.Size(16, 20);
            this.itcApplicationId.TabIndex = 5;
            // 
            // txtApplicationId
            // 
            this.txtApplicationId.Location = new System.Drawing.Point(109, 65);
            this.txtApplicationId.Name = "txtApplicationId";
            this.txtApplicationId.Size = new System.Drawing.Size(124, 20);
            this.txtApplicationId.StyleController = this.lcAzureSqlConnectionOptions;
            this.txtApplicationId.TabIndex = 4;
            // 
            // lcgAzureSqlConnectionOptions
            // 
            this.lcgAzureSqlConnectionOptions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAzureSqlConnectionOptions.GroupBordersVisible = false;
            this.lcgAzureSqlConnectionOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciApplicationId,
            this.lciRedirectURL,
            this.lciApplicationIdInfo,
            this.lciRedirectURLInfo,
            this.emptySpaceItem1,
            this.lciAzureSettings,
            this.lciAzureAppRegistration,
            this.lciUseRedirectUrl,
            this.lcilblApplicationId});
            this.lcgAzureSqlConnectionOptions.Name = "Root";
            this.lcgAzureSqlConnectionOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAzureSqlConnectionOptions.Size = new System.Drawing.Size(255, 124);
            this.lcgAzureSqlConnectionOptions.TextVisible = false;
            // 
            // lciApplicationId
            // 
            this.lciApplicationId.Control = this.txtApplicationId;
            this.lciApplicationId.Location = new System.Drawing.Point(107, 63);
            this.lciApplicationId.MaxSize = new System.Drawing.Size(0, 24);
            this.lciApplicationId.MinSize = new System.Drawing.Size(54, 24);
            this.lciApplicationId.Name = "lciApplicationId";
            this.lciApplicationId.Size = new System.Drawing.Size(128, 24);
            this.lciApplicationId.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciApplicationId.Text = "Application ID:";
            this.lciApplicationId.TextSize = new System.Drawing.Size(0, 0);
            this.lciApplicationId.TextVisible = false;
            // 
            // lciApplicationIdInfo
            // 
            this.lciApplicationIdInfo.Control = this.itcApplicationId;
            this.lciApplicationIdInfo.Location = new System.Drawing.Point(235, 63);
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
            this.lciRedirectURLInfo.Location = new System.Drawing.Point(235, 87);
            this.lciRedirectURLInfo.MaxSize = new System.Drawing.Size(20, 0);
            this.lciRedirectURLInfo.MinSize = new System.Drawing.Size(20, 5);
            this.lciRedirectURLInfo.Name = "lciRedirectURLInfo";
            this.lciRedirectURLInfo.Size = new System.Drawing.Size(20, 24);
            this.lciRedirectURLInfo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRedirectURLInfo.TextSize = new System.Drawing.Size(0, 0);
            this.lciRedirectURLInfo.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 111);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(255, 13);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciAzureSettings
            // 
            this.lciAzureSettings.Control = this.gtAzureSettings;
            this.lciAzureSettings.Location = new System.Drawing.Point(0, 0);
            this.lciAzureSettings.Name = "lciAzureSettings";
            this.lciAzureSettings.Size = new System.Drawing.Size(255, 38);
            this.lciAzureSettings.TextSize = new System.Drawing.Size(0, 0);
            this.lciAzureSettings.TextVisible = false;
            // 
            // lciAzureAppRegistration
            // 
            this.lciAzureAppRegistration.Control = this.hlAzureAppRegistration;
            this.lciAzureAppRegistration.Location = new System.Drawing.Point(0, 38);
            this.lciAzureAppRegistration.MaxSize = new System.Drawing.Size(0, 25);
            this.lciAzureAppRegistration.MinSize = new System.Drawing.Size(149, 25);
            this.lciAzureAppRegistration.Name = "lciAzureAppRegistration";
            this.lciAzureAppRegistration.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
            this.lciAzureAppRegistration.Size = new System.Drawing.Size(255, 25);
            this.lciAzureAppRegistration.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAzureAppRegistration.TextSize = new System.Drawing.Size(0, 0);
            this.lciAzureAppRegistration.TextVisible = false;
            // 
            // lciRedirectURL
            // 
            this.lciRedirectURL.Control = this.txtRedirectURL;
            this.lciRedirectURL.CustomizationFormText = "Client id:";
            this.lciRedirectURL.Location = new System.Drawing.Point(107, 87);
            this.lciRedirectURL.MaxSize = new System.Drawing.Size(0, 24);
            this.lciRedirectURL.MinSize = new System.Drawing.Size(54, 24);
            this.lciRedirectURL.Name = "lciRedirectURL";
            this.lciRedirectURL.Size = new System.Drawing.Size(128, 24);
            this.lciRedirectURL.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRedirectURL.Text = "Redirect URL:";
            this.lciRedirectURL.TextSize = new System.Drawing.Size(0, 0);
            this.lciRedirectURL.TextVisible = false;
            // 
            // txtRedirectURL
            // 
            this.txtRedirectURL.Location = new System.Drawing.Point(109, 89);
            this.txtRedirectURL.Name = "txtRedirectURL";
            this.txtRedirectURL.Size = new System.Drawing.Size(124, 20);
            this.txtRedirectURL.StyleController = this.lcAzureSqlConnectionOptions;
            this.txtRedirectURL.TabIndex = 4;
            // 
            // lciUseRedirectUrl
            // 
            this.lciUseRedirectUrl.Control = this.ceUseRedirect;
            this.lciUseRedirectUrl.Location = new System.Drawing.Point(0, 87);
            this.lciUseRedirectUrl.MaxSize = new System.Drawing.Size(107, 24);
            this.lciUseRedirectUrl.MinSize = new System.Drawing.Size(107, 24);
            this.lciUseRedirectUrl.Name = "lciUseRedirectUrl";
            this.lciUseRedirectUrl.Size = new System.Drawing.Size(107, 24);
            this.lciUseRedirectUrl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUseRedirectUrl.TextSize = new System.Drawing.Size(0, 0);
            this.lciUseRedirectUrl.TextVisible = false;
            // 
            // ceUseRedirect
            // 
            this.ceUseRedirect.Location = new System.Drawing.Point(2, 89);
            this.ceUseRedirect.Name = "ceUseRedirect";
            this.ceUseRedirect.Properties.Caption = "Use redirect URL:";
            this.ceUseRedirect.Size = new System.Drawing.Size(103, 20);
            this.ceUseRedirect.StyleController = this.lcAzureSqlConnectionOptions;
            this.ceUseRedirect.TabIndex = 9;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Location = new System.Drawing.Point(2, 67);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(103, 18);
            this.labelControl1.StyleController = this.lcAzureSqlConnectionOptions;
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "Application ID:";
            // 
            // lcilblApplicationId
            // 
            this.lcilblApplicationId.Control = this.labelControl1;
            this.lcilblApplicationId.Location = new System.Drawing.Point(0, 63);
            this.lcilblApplicationId.MaxSize = new System.Drawing.Size(107, 0);
            this.lcilblApplicationId.MinSize = new System.Drawing.Size(107, 19);
            this.lcilblApplicationId.Name = "lcilblApplicationId";
            this.lcilblApplicationId.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
            this.lcilblApplicationId.Size = new System.Drawing.Size(107, 24);
            this.lcilblApplicationId.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcilblApplicationId.TextSize = new System.Drawing.Size(0, 0);
            this.lcilblApplicationId.TextVisible = false;
            // 
            // AzureConnectionOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lcAzureSqlConnectionOptions);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "AzureConnectionOptions";
            this.Size = new System.Drawing.Size(255, 124);
            ((System.ComponentModel.ISupportInitialize)(this.lcAzureSqlConnectionOptions)).EndInit();
            this.lcAzureSqlConnectionOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAzureSqlConnectionOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationIdInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURLInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAzureAppRegistration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRedirectURL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRedirectURL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseRedirectUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUseRedirect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcilblApplicationId)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcAzureSqlConnectionOptions;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAzureSqlConnectionOptions;
        private DevExpress.XtraEditors.TextEdit txtApplicationId;
        private DevExpress.XtraLayout.LayoutControlItem lciApplicationId;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private SelsaRen.Common.UI.Controls.InfoTipControl itcRedirectURL;
        private SelsaRen.Common.UI.Controls.InfoTipControl itcApplicationId;
        private DevExpress.XtraLayout.LayoutControlItem lciApplicationIdInfo;
        private DevExpress.XtraLayout.LayoutControlItem lciRedirectURLInfo;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAzureSettings;
        private DevExpress.XtraLayout.LayoutControlItem lciAzureSettings;
        private DevExpress.XtraEditors.HyperlinkLabelControl hlAzureAppRegistration;
        private DevExpress.XtraLayout.LayoutControlItem lciAzureAppRegistration;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit ceUseRedirect;
        private DevExpress.XtraEditors.TextEdit txtRedirectURL;
        private DevExpress.XtraLayout.LayoutControlItem lciRedirectURL;
        private DevExpress.XtraLayout.LayoutControlItem lciUseRedirectUrl;
        private DevExpress.XtraLayout.LayoutControlItem lcilblApplicationId;
    }
}
