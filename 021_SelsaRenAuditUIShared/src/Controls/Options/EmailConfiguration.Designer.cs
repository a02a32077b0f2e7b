#pragma warning disable
namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    partial class EmailConfiguration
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailConfiguration));
            this.lcSmtpSettings = new DevExpress.XtraLayout.LayoutControl();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.warningToolTip = new DevExpress.Utils.ToolTipController(this.components);
            this.icWarning = new DevExpress.Utils.ImageCollection(this.components);
            this.txtUserName = new DevExpress.XtraEditors.TextEdit();
            this.gtLogon = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.chkUseSSL = new DevExpress.XtraEditors.CheckEdit();
            this.txtPort = new DevExpress.XtraEditors.TextEdit();
            this.txtSmtpServer = new DevExpress.XtraEditors.TextEdit();
            this.gtServer = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.txtEmailAddress = new DevExpress.XtraEditors.TextEdit();
            this.txtProfileName = new DevExpress.XtraEditors.TextEdit();
            this.gtUser = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.hlcSendTestEmail = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.lcgSmtpSettings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciUser = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProfileName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEmailAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSmtpServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPort = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUseSSL = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLogon = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUserName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPassword = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgTestConfiguration = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSendTestEmail = new DevExpress.XtraLayout.LayoutControlItem();
            this.txtFieldValidate = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.lcSmtpSettings)).BeginInit();
            this.lcSmtpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSSL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSmtpSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSmtpServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseSSL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLogon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgTestConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendTestEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldValidate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lcSmtpSettings
            // 
            this.lcSmtpSettings.AllowCustomization = false;
            this.lcSmtpSettings.Controls.Add(this.txtPassword);
            this.lcSmtpSettings.Controls.Add(this.txtUserName);
            this.lcSmtpSettings.Controls.Add(this.gtLogon);
            this.lcSmtpSettings.Controls.Add(this.chkUseSSL);
            this.lcSmtpSettings.Controls.Add(this.txtPort);
            this.lcSmtpSettings.Controls.Add(this.txtSmtpServer);
            this.lcSmtpSettings.Controls.Add(this.gtServer);
            this.lcSmtpSettings.Controls.Add(this.txtEmailAddress);
            this.lcSmtpSettings.Controls.Add(this.txtProfileName);
            this.lcSmtpSettings.Controls.Add(this.gtUser);
            this.lcSmtpSettings.Controls.Add(this.hlcSendTestEmail);
            this.lcSmtpSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcSmtpSettings.Location = new System.Drawing.Point(0, 0);
            this.lcSmtpSettings.Name = "lcSmtpSettings";
            this.lcSmtpSettings.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(401, 175, 250, 350);
            this.lcSmtpSettings.Root = this.lcgSmtpSettings;
            this.lcSmtpSettings.Size = new System.Drawing.Size(376, 463);
            this.lcSmtpSettings.TabIndex = 0;
            this.lcSmtpSettings.TabStop = false;
            this.lcSmtpSettings.Text = "layoutControl1";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(129, 376);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.UseSystemPasswordChar = true;
            this.txtPassword.Size = new System.Drawing.Size(224, 20);
            this.txtPassword.StyleController = this.lcSmtpSettings;
            this.txtPassword.TabIndex = 9;
            this.txtPassword.Tag = "";
            this.txtPassword.ToolTipController = this.warningToolTip;
            this.txtPassword.TextChanged += new System.EventHandler(this.TextField_TextChanged);
            this.txtPassword.LostFocus += new System.EventHandler(this.TextField_TextChanged);
            // 
            // warningToolTip
            // 
            this.warningToolTip.IconSize = DevExpress.Utils.ToolTipIconSize.Small;
            this.warningToolTip.ImageIndex = 0;
            this.warningToolTip.ImageList = this.icWarning;
            this.warningToolTip.KeepWhileHovered = true;
            this.warningToolTip.Rounded = true;
            this.warningToolTip.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // icWarning
            // 
            this.icWarning.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icWarning.ImageStream")));
            this.icWarning.InsertImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Warning_16, "Warning_16", typeof(global::SelsaRen.Audit.UI.Shared.Properties.Resources), 0);
            this.icWarning.Images.SetKeyName(0, "Warning_16");
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(129, 344);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(224, 20);
            this.txtUserName.StyleController = this.lcSmtpSettings;
            this.txtUserName.TabIndex = 8;
            this.txtUserName.Tag = "";
            this.txtUserName.ToolTipController = this.warningToolTip;
            this.txtUserName.TextChanged += new System.EventHandler(this.TextField_TextChanged);
            this.txtUserName.LostFocus += new System.EventHandler(this.TextField_TextChanged);
            // 
            // gtLogon
            // 
            this.gtLogon.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtLogon.BottomSpacing = true;
            this.gtLogon.Image = null;
            this.gtLogon.Location = new System.Drawing.Point(22, 291);
            this.gtLogon.Name = "gtLogon";
            this.gtLogon.Size = new System.Drawing.Size(331, 49);
            this.gtLogon.TabIndex = 7;
            this.gtLogon.TabStop = false;
            this.gtLogon.Title = "Logon";
            this.gtLogon.TopSpacing = true;
            // 
            // chkUseSSL
            // 
            this.chkUseSSL.Location = new System.Drawing.Point(128, 250);
            this.chkUseSSL.Name = "chkUseSSL";
            this.chkUseSSL.Properties.AllowFocused = false;
            this.chkUseSSL.Properties.Caption = "";
            this.chkUseSSL.Properties.FullFocusRect = true;
            this.chkUseSSL.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkUseSSL.Size = new System.Drawing.Size(19, 19);
            this.chkUseSSL.StyleController = this.lcSmtpSettings;
            this.chkUseSSL.TabIndex = 6;
            // 
            // txtPort
            // 
            this.txtPort.CausesValidation = false;
            this.txtPort.Location = new System.Drawing.Point(130, 218);
            this.txtPort.Name = "txtPort";
            this.txtPort.Properties.Mask.AutoComplete = DevExpress.XtraEditors.Mask.AutoCompleteType.None;
            this.txtPort.Properties.Mask.EditMask = "[1-9][0-9]*";
            this.txtPort.Properties.Mask.IgnoreMaskBlank = false;
            this.txtPort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtPort.Properties.Mask.ShowPlaceHolders = false;
            this.txtPort.Size = new System.Drawing.Size(75, 20);
            this.txtPort.StyleController = this.lcSmtpSettings;
            this.txtPort.TabIndex = 5;
            this.txtPort.TextChanged += new System.EventHandler(this.TextField_TextChanged);
            this.txtPort.LostFocus += new System.EventHandler(this.TextField_TextChanged);
            // 
            // txtSmtpServer
            // 
            this.txtSmtpServer.Location = new System.Drawing.Point(130, 186);
            this.txtSmtpServer.Name = "txtSmtpServer";
            this.txtSmtpServer.Size = new System.Drawing.Size(223, 20);
            this.txtSmtpServer.StyleController = this.lcSmtpSettings;
            this.txtSmtpServer.TabIndex = 4;
            this.txtSmtpServer.Tag = "";
            this.txtSmtpServer.TextChanged += new System.EventHandler(this.TextField_TextChanged);
            this.txtSmtpServer.LostFocus += new System.EventHandler(this.TextField_TextChanged);
            // 
            // gtServer
            // 
            this.gtServer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtServer.BottomSpacing = true;
            this.gtServer.Image = null;
            this.gtServer.Location = new System.Drawing.Point(22, 131);
            this.gtServer.Name = "gtServer";
            this.gtServer.Size = new System.Drawing.Size(331, 51);
            this.gtServer.TabIndex = 3;
            this.gtServer.TabStop = false;
            this.gtServer.Title = "Server";
            this.gtServer.TopSpacing = true;
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.Location = new System.Drawing.Point(131, 81);
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.Size = new System.Drawing.Size(222, 20);
            this.txtEmailAddress.StyleController = this.lcSmtpSettings;
            this.txtEmailAddress.TabIndex = 2;
            this.txtEmailAddress.Tag = "";
            this.txtEmailAddress.TextChanged += new System.EventHandler(this.TextField_TextChanged);
            this.txtEmailAddress.LostFocus += new System.EventHandler(this.TextField_TextChanged);
            // 
            // txtProfileName
            // 
            this.txtProfileName.EditValue = "";
            this.txtProfileName.Location = new System.Drawing.Point(131, 49);
            this.txtProfileName.Name = "txtProfileName";
            this.txtProfileName.Size = new System.Drawing.Size(222, 20);
            this.txtProfileName.StyleController = this.lcSmtpSettings;
            this.txtProfileName.TabIndex = 1;
            this.txtProfileName.ToolTipController = this.warningToolTip;
            this.txtProfileName.TextChanged += new System.EventHandler(this.TextField_TextChanged);
            this.txtProfileName.LostFocus += new System.EventHandler(this.TextField_TextChanged);
            // 
            // gtUser
            // 
            this.gtUser.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtUser.BottomSpacing = true;
            this.gtUser.Image = null;
            this.gtUser.Location = new System.Drawing.Point(22, 12);
            this.gtUser.Name = "gtUser";
            this.gtUser.Size = new System.Drawing.Size(331, 33);
            this.gtUser.TabIndex = 0;
            this.gtUser.TabStop = false;
            this.gtUser.Title = "User";
            this.gtUser.TopSpacing = false;
            // 
            // hlcSendTestEmail
            // 
            this.hlcSendTestEmail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hlcSendTestEmail.Location = new System.Drawing.Point(22, 438);
            this.hlcSendTestEmail.Name = "hlcSendTestEmail";
            this.hlcSendTestEmail.Padding = new System.Windows.Forms.Padding(184, 0, 0, 0);
            this.hlcSendTestEmail.Size = new System.Drawing.Size(332, 20);
            this.hlcSendTestEmail.StyleController = this.lcSmtpSettings;
            this.hlcSendTestEmail.TabIndex = 10;
            this.hlcSendTestEmail.Text = "Click here to send a test e-mail";
            this.hlcSendTestEmail.Click += new System.EventHandler(this.hlcSendTestEmail_Click);
            // 
            // lcgSmtpSettings
            // 
            this.lcgSmtpSettings.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgSmtpSettings.GroupBordersVisible = false;
            this.lcgSmtpSettings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciUser,
            this.lciProfileName,
            this.lciEmailAddress,
            this.lciServer,
            this.lciSmtpServer,
            this.lciPort,
            this.lciUseSSL,
            this.lciLogon,
            this.lciUserName,
            this.lciPassword,
            this.lcgTestConfiguration,
            this.lciSendTestEmail});
            this.lcgSmtpSettings.Location = new System.Drawing.Point(0, 0);
            this.lcgSmtpSettings.Name = "Root";
            this.lcgSmtpSettings.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 0, 10, 0);
            this.lcgSmtpSettings.Size = new System.Drawing.Size(376, 463);
            this.lcgSmtpSettings.TextVisible = false;
            // 
            // lciUser
            // 
            this.lciUser.Control = this.gtUser;
            this.lciUser.Location = new System.Drawing.Point(0, 0);
            this.lciUser.MaxSize = new System.Drawing.Size(335, 37);
            this.lciUser.MinSize = new System.Drawing.Size(335, 37);
            this.lciUser.Name = "lciUser";
            this.lciUser.Size = new System.Drawing.Size(356, 37);
            this.lciUser.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUser.TextSize = new System.Drawing.Size(0, 0);
            this.lciUser.TextVisible = false;
            // 
            // lciProfileName
            // 
            this.lciProfileName.Control = this.txtProfileName;
            this.lciProfileName.Location = new System.Drawing.Point(0, 37);
            this.lciProfileName.MaxSize = new System.Drawing.Size(335, 32);
            this.lciProfileName.MinSize = new System.Drawing.Size(335, 32);
            this.lciProfileName.Name = "lciProfileName";
            this.lciProfileName.Padding = new DevExpress.XtraLayout.Utils.Padding(40, 2, 2, 10);
            this.lciProfileName.Size = new System.Drawing.Size(356, 32);
            this.lciProfileName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProfileName.Text = "Your Name:";
            this.lciProfileName.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciProfileName.TextSize = new System.Drawing.Size(56, 13);
            this.lciProfileName.TextToControlDistance = 15;
            // 
            // lciEmailAddress
            // 
            this.lciEmailAddress.Control = this.txtEmailAddress;
            this.lciEmailAddress.CustomizationFormText = "Email address";
            this.lciEmailAddress.Location = new System.Drawing.Point(0, 69);
            this.lciEmailAddress.MaxSize = new System.Drawing.Size(335, 32);
            this.lciEmailAddress.MinSize = new System.Drawing.Size(335, 32);
            this.lciEmailAddress.Name = "lciEmailAddress";
            this.lciEmailAddress.OptionsToolTip.IconImmediateToolTip = true;
            this.lciEmailAddress.OptionsToolTip.IconToolTipIconType = DevExpress.Utils.ToolTipIconType.Question;
            this.lciEmailAddress.OptionsToolTip.ImmediateToolTip = true;
            this.lciEmailAddress.OptionsToolTip.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Question;
            this.lciEmailAddress.Padding = new DevExpress.XtraLayout.Utils.Padding(27, 2, 2, 10);
            this.lciEmailAddress.Size = new System.Drawing.Size(356, 32);
            this.lciEmailAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEmailAddress.Text = "Email Address:";
            this.lciEmailAddress.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciEmailAddress.TextSize = new System.Drawing.Size(70, 13);
            this.lciEmailAddress.TextToControlDistance = 14;
            // 
            // lciServer
            // 
            this.lciServer.Control = this.gtServer;
            this.lciServer.Location = new System.Drawing.Point(0, 101);
            this.lciServer.MaxSize = new System.Drawing.Size(335, 73);
            this.lciServer.MinSize = new System.Drawing.Size(335, 73);
            this.lciServer.Name = "lciServer";
            this.lciServer.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 20, 2);
            this.lciServer.Size = new System.Drawing.Size(356, 73);
            this.lciServer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciServer.TextSize = new System.Drawing.Size(0, 0);
            this.lciServer.TextVisible = false;
            // 
            // lciSmtpServer
            // 
            this.lciSmtpServer.Control = this.txtSmtpServer;
            this.lciSmtpServer.CustomizationFormText = "SMTP server";
            this.lciSmtpServer.Location = new System.Drawing.Point(0, 174);
            this.lciSmtpServer.MaxSize = new System.Drawing.Size(335, 32);
            this.lciSmtpServer.MinSize = new System.Drawing.Size(335, 32);
            this.lciSmtpServer.Name = "lciSmtpServer";
            this.lciSmtpServer.Padding = new DevExpress.XtraLayout.Utils.Padding(30, 2, 2, 10);
            this.lciSmtpServer.Size = new System.Drawing.Size(356, 32);
            this.lciSmtpServer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSmtpServer.Text = "SMTP Server:";
            this.lciSmtpServer.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciSmtpServer.TextSize = new System.Drawing.Size(65, 13);
            this.lciSmtpServer.TextToControlDistance = 15;
            // 
            // lciPort
            // 
            this.lciPort.Control = this.txtPort;
            this.lciPort.Location = new System.Drawing.Point(0, 206);
            this.lciPort.MaxSize = new System.Drawing.Size(335, 32);
            this.lciPort.MinSize = new System.Drawing.Size(335, 32);
            this.lciPort.Name = "lciPort";
            this.lciPort.Padding = new DevExpress.XtraLayout.Utils.Padding(71, 150, 2, 10);
            this.lciPort.Size = new System.Drawing.Size(356, 32);
            this.lciPort.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPort.Text = "Port:";
            this.lciPort.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciPort.TextSize = new System.Drawing.Size(24, 13);
            this.lciPort.TextToControlDistance = 15;
            // 
            // lciUseSSL
            // 
            this.lciUseSSL.Control = this.chkUseSSL;
            this.lciUseSSL.Location = new System.Drawing.Point(0, 238);
            this.lciUseSSL.MaxSize = new System.Drawing.Size(335, 23);
            this.lciUseSSL.MinSize = new System.Drawing.Size(335, 23);
            this.lciUseSSL.Name = "lciUseSSL";
            this.lciUseSSL.Padding = new DevExpress.XtraLayout.Utils.Padding(60, 208, 2, 2);
            this.lciUseSSL.Size = new System.Drawing.Size(356, 23);
            this.lciUseSSL.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUseSSL.Text = "Use SSL";
            this.lciUseSSL.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciUseSSL.TextSize = new System.Drawing.Size(38, 13);
            this.lciUseSSL.TextToControlDistance = 10;
            // 
            // lciLogon
            // 
            this.lciLogon.Control = this.gtLogon;
            this.lciLogon.Location = new System.Drawing.Point(0, 261);
            this.lciLogon.MaxSize = new System.Drawing.Size(335, 71);
            this.lciLogon.MinSize = new System.Drawing.Size(335, 71);
            this.lciLogon.Name = "lciLogon";
            this.lciLogon.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 20, 2);
            this.lciLogon.Size = new System.Drawing.Size(356, 71);
            this.lciLogon.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciLogon.Text = "Logon";
            this.lciLogon.TextSize = new System.Drawing.Size(0, 0);
            this.lciLogon.TextVisible = false;
            // 
            // lciUserName
            // 
            this.lciUserName.Control = this.txtUserName;
            this.lciUserName.Location = new System.Drawing.Point(0, 332);
            this.lciUserName.MaxSize = new System.Drawing.Size(335, 32);
            this.lciUserName.MinSize = new System.Drawing.Size(335, 32);
            this.lciUserName.Name = "lciUserName";
            this.lciUserName.Padding = new DevExpress.XtraLayout.Utils.Padding(35, 2, 2, 10);
            this.lciUserName.Size = new System.Drawing.Size(356, 32);
            this.lciUserName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUserName.Text = "User Name: ";
            this.lciUserName.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciUserName.TextSize = new System.Drawing.Size(59, 13);
            this.lciUserName.TextToControlDistance = 15;
            // 
            // lciPassword
            // 
            this.lciPassword.Control = this.txtPassword;
            this.lciPassword.Location = new System.Drawing.Point(0, 364);
            this.lciPassword.MaxSize = new System.Drawing.Size(335, 62);
            this.lciPassword.MinSize = new System.Drawing.Size(335, 62);
            this.lciPassword.Name = "lciPassword";
            this.lciPassword.Padding = new DevExpress.XtraLayout.Utils.Padding(44, 2, 2, 40);
            this.lciPassword.Size = new System.Drawing.Size(356, 62);
            this.lciPassword.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPassword.Text = "Password:";
            this.lciPassword.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciPassword.TextSize = new System.Drawing.Size(50, 13);
            this.lciPassword.TextToControlDistance = 15;
            // 
            // lcgTestConfiguration
            // 
            this.lcgTestConfiguration.GroupBordersVisible = false;
            this.lcgTestConfiguration.Location = new System.Drawing.Point(0, 450);
            this.lcgTestConfiguration.Name = "lcgTestConfiguration";
            this.lcgTestConfiguration.Size = new System.Drawing.Size(356, 3);
            // 
            // lciSendTestEmail
            // 
            this.lciSendTestEmail.Control = this.hlcSendTestEmail;
            this.lciSendTestEmail.CustomizationFormText = "lciSendTestEmail";
            this.lciSendTestEmail.Location = new System.Drawing.Point(0, 426);
            this.lciSendTestEmail.MaxSize = new System.Drawing.Size(336, 24);
            this.lciSendTestEmail.MinSize = new System.Drawing.Size(336, 24);
            this.lciSendTestEmail.Name = "lciSendTestEmail";
            this.lciSendTestEmail.Size = new System.Drawing.Size(356, 24);
            this.lciSendTestEmail.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSendTestEmail.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciSendTestEmail.TextSize = new System.Drawing.Size(0, 0);
            this.lciSendTestEmail.TextToControlDistance = 0;
            this.lciSendTestEmail.TextVisible = false;
            // 
            // txtFieldValidate
            // 
            this.txtFieldValidate.Location = new System.Drawing.Point(0, 0);
            this.txtFieldValidate.Name = "txtFieldValidate";
            this.txtFieldValidate.Size = new System.Drawing.Size(100, 20);
            this.txtFieldValidate.TabIndex = 0;
            // 
            // EmailConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcSmtpSettings);
            this.Name = "EmailConfiguration";
            this.Size = new System.Drawing.Size(376, 463);
            ((System.ComponentModel.ISupportInitialize)(this.lcSmtpSettings)).EndInit();
            this.lcSmtpSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSSL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSmtpSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmailAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSmtpServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUseSSL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLogon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgTestConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendTestEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldValidate.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit chkUseSSL;
        private SelsaRen.Common.UI.Controls.GroupTitle gtLogon;
        private SelsaRen.Common.UI.Controls.GroupTitle gtServer;
        private SelsaRen.Common.UI.Controls.GroupTitle gtUser;
        private DevExpress.XtraEditors.HyperlinkLabelControl hlcSendTestEmail;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSmtpSettings;
        private DevExpress.XtraLayout.LayoutControlGroup lcgTestConfiguration;
        private DevExpress.XtraLayout.LayoutControlItem lciEmailAddress;
        private DevExpress.XtraLayout.LayoutControlItem lciLogon;
        private DevExpress.XtraLayout.LayoutControlItem lciPassword;
        private DevExpress.XtraLayout.LayoutControlItem lciPort;
        private DevExpress.XtraLayout.LayoutControlItem lciProfileName;
        private DevExpress.XtraLayout.LayoutControlItem lciServer;
        private DevExpress.XtraLayout.LayoutControlItem lciSmtpServer;
        private DevExpress.XtraLayout.LayoutControlItem lciUser;
        private DevExpress.XtraLayout.LayoutControlItem lciUserName;
        private DevExpress.XtraLayout.LayoutControlItem lciUseSSL;
        private DevExpress.XtraLayout.LayoutControl lcSmtpSettings;
        private DevExpress.XtraEditors.TextEdit txtEmailAddress;
        private DevExpress.XtraEditors.TextEdit txtFieldValidate;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.TextEdit txtPort;
        private DevExpress.XtraEditors.TextEdit txtProfileName;
        private DevExpress.XtraEditors.TextEdit txtSmtpServer;
        private DevExpress.XtraEditors.TextEdit txtUserName;
        private DevExpress.Utils.ToolTipController warningToolTip;
        private DevExpress.Utils.ImageCollection icWarning;
        private DevExpress.XtraLayout.LayoutControlItem lciSendTestEmail;
    }
}
#pragma warning restore
