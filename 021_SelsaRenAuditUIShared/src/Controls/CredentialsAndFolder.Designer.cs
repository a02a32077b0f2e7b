namespace SelsaRen.Audit.UI.Shared.Controls
{
    partial class CredentialsAndFolder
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.intTimeout = new DevExpress.XtraEditors.SpinEdit();
            this.gtAdvanced = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtTempFiles = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtCredentials = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.txtUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.txtTempFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.lcgCredentialsAndFolder = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciUserName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPassword = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCredentials = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTempFiles = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTempFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciTimeout = new DevExpress.XtraLayout.LayoutControlItem();
            this.seconds = new DevExpress.XtraLayout.EmptySpaceItem();
            this.ttController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.intTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTempFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCredentialsAndFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCredentials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTempFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTempFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seconds)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.intTimeout);
            this.lcMain.Controls.Add(this.gtAdvanced);
            this.lcMain.Controls.Add(this.gtTempFiles);
            this.lcMain.Controls.Add(this.gtCredentials);
            this.lcMain.Controls.Add(this.txtUsername);
            this.lcMain.Controls.Add(this.txtPassword);
            this.lcMain.Controls.Add(this.txtTempFolder);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(46, 147, 450, 400);
            this.lcMain.Root = this.lcgCredentialsAndFolder;
            this.lcMain.Size = new System.Drawing.Size(306, 352);
            this.lcMain.TabIndex = 0;
            // 
            // intTimeout
            // 
            this.intTimeout.EditValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.intTimeout.Location = new System.Drawing.Point(67, 208);
            this.intTimeout.Name = "intTimeout";
            this.intTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.intTimeout.Properties.IsFloatValue = false;
            this.intTimeout.Properties.Mask.EditMask = "f0";
            this.intTimeout.Properties.MaxValue = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.intTimeout.Size = new System.Drawing.Size(69, 20);
            this.intTimeout.StyleController = this.lcMain;
            this.intTimeout.TabIndex = 15;
            this.intTimeout.EditValueChanged += new System.EventHandler(this.intTimeout_EditValueChanged);
            // 
            // gtAdvanced
            // 
            this.gtAdvanced.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAdvanced.BottomSpacing = false;
            this.gtAdvanced.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Tools_24;
            this.gtAdvanced.Location = new System.Drawing.Point(2, 161);
            this.gtAdvanced.Margin = new System.Windows.Forms.Padding(6);
            this.gtAdvanced.Name = "gtAdvanced";
            this.gtAdvanced.Size = new System.Drawing.Size(302, 43);
            this.gtAdvanced.TabIndex = 14;
            this.gtAdvanced.Title = "Advanced";
            this.gtAdvanced.TopSpacing = true;
            // 
            // gtTempFiles
            // 
            this.gtTempFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtTempFiles.BottomSpacing = false;
            this.gtTempFiles.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Folder_Open_24;
            this.gtTempFiles.Location = new System.Drawing.Point(2, 88);
            this.gtTempFiles.Margin = new System.Windows.Forms.Padding(6);
            this.gtTempFiles.Name = "gtTempFiles";
            this.gtTempFiles.Size = new System.Drawing.Size(188, 43);
            this.gtTempFiles.TabIndex = 10;
            this.gtTempFiles.Title = "Temporary files location";
            this.gtTempFiles.TopSpacing = true;
            // 
            // gtCredentials
            // 
            this.gtCredentials.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtCredentials.BottomSpacing = false;
            this.gtCredentials.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Login_Lock_24;
            this.gtCredentials.Location = new System.Drawing.Point(2, 2);
            this.gtCredentials.Margin = new System.Windows.Forms.Padding(6);
            this.gtCredentials.Name = "gtCredentials";
            this.gtCredentials.Size = new System.Drawing.Size(103, 34);
            this.gtCredentials.TabIndex = 8;
            this.gtCredentials.Title = "Credentials";
            this.gtCredentials.TopSpacing = false;
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(67, 40);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(237, 20);
            this.txtUsername.StyleController = this.lcMain;
            this.txtUsername.TabIndex = 5;
            this.txtUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtUsername_KeyUp);
            // 
            // txtPassword
            // 
            this.txtPassword.EditValue = "";
            this.txtPassword.Location = new System.Drawing.Point(67, 64);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(237, 20);
            this.txtPassword.StyleController = this.lcMain;
            this.txtPassword.TabIndex = 6;
            this.txtPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyUp);
            // 
            // txtTempFolder
            // 
            this.txtTempFolder.Location = new System.Drawing.Point(67, 135);
            this.txtTempFolder.Name = "txtTempFolder";
            this.txtTempFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::SelsaRen.Audit.UI.Shared.Properties.Resources.Folder_Favorites_16, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", 0, null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::SelsaRen.Audit.UI.Shared.Properties.Resources.Folder_Open_16, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", 1, null, true)});
            this.txtTempFolder.Size = new System.Drawing.Size(237, 22);
            this.txtTempFolder.StyleController = this.lcMain;
            this.txtTempFolder.TabIndex = 13;
            this.txtTempFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtTempFolder_ButtonClick);
            this.txtTempFolder.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtTempFolder_KeyUp);
            // 
            // lcgCredentialsAndFolder
            // 
            this.lcgCredentialsAndFolder.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.lcgCredentialsAndFolder.GroupBordersVisible = false;
            this.lcgCredentialsAndFolder.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciUserName,
            this.lciPassword,
            this.lciCredentials,
            this.lciTempFiles,
            this.lciTempFolder,
            this.layoutControlItem1,
            this.emptySpaceItem1,
            this.lciTimeout,
            this.seconds});
            this.lcgCredentialsAndFolder.Location = new System.Drawing.Point(0, 0);
            this.lcgCredentialsAndFolder.Name = "Root";
            this.lcgCredentialsAndFolder.ShowInCustomizationForm = false;
            this.lcgCredentialsAndFolder.Size = new System.Drawing.Size(306, 352);
            this.lcgCredentialsAndFolder.TextVisible = false;
            // 
            // lciUserName
            // 
            this.lciUserName.Control = this.txtUsername;
            this.lciUserName.CustomizationFormText = "Username:";
            this.lciUserName.Location = new System.Drawing.Point(0, 38);
            this.lciUserName.Name = "lciUserName";
            this.lciUserName.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            this.lciUserName.Size = new System.Drawing.Size(306, 24);
            this.lciUserName.Text = "Username:";
            this.lciUserName.TextSize = new System.Drawing.Size(52, 13);
            // 
            // lciPassword
            // 
            this.lciPassword.Control = this.txtPassword;
            this.lciPassword.CustomizationFormText = "Password:";
            this.lciPassword.Location = new System.Drawing.Point(0, 62);
            this.lciPassword.Name = "lciPassword";
            this.lciPassword.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            this.lciPassword.Size = new System.Drawing.Size(306, 24);
            this.lciPassword.Text = "Password:";
            this.lciPassword.TextSize = new System.Drawing.Size(52, 13);
            // 
            // lciCredentials
            // 
            this.lciCredentials.Control = this.gtCredentials;
            this.lciCredentials.FillControlToClientArea = false;
            this.lciCredentials.Location = new System.Drawing.Point(0, 0);
            this.lciCredentials.MaxSize = new System.Drawing.Size(107, 38);
            this.lciCredentials.MinSize = new System.Drawing.Size(107, 38);
            this.lciCredentials.Name = "lciCredentials";
            this.lciCredentials.Size = new System.Drawing.Size(306, 38);
            this.lciCredentials.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCredentials.TextSize = new System.Drawing.Size(0, 0);
            this.lciCredentials.TextVisible = false;
            this.lciCredentials.TrimClientAreaToControl = false;
            // 
            // lciTempFiles
            // 
            this.lciTempFiles.Control = this.gtTempFiles;
            this.lciTempFiles.Location = new System.Drawing.Point(0, 86);
            this.lciTempFiles.MaxSize = new System.Drawing.Size(192, 47);
            this.lciTempFiles.MinSize = new System.Drawing.Size(192, 47);
            this.lciTempFiles.Name = "lciTempFiles";
            this.lciTempFiles.Size = new System.Drawing.Size(306, 47);
            this.lciTempFiles.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTempFiles.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciTempFiles.TextSize = new System.Drawing.Size(0, 0);
            this.lciTempFiles.TextVisible = false;
            // 
            // lciTempFolder
            // 
            this.lciTempFolder.Control = this.txtTempFolder;
            this.lciTempFolder.Location = new System.Drawing.Point(0, 133);
            this.lciTempFolder.Name = "lciTempFolder";
            this.lciTempFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            this.lciTempFolder.Size = new System.Drawing.Size(306, 26);
            this.lciTempFolder.Text = "Folder:";
            this.lciTempFolder.TextSize = new System.Drawing.Size(52, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gtAdvanced;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 159);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(306, 47);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 230);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(306, 122);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciTimeout
            // 
            this.lciTimeout.Control = this.intTimeout;
            this.lciTimeout.Location = new System.Drawing.Point(0, 206);
            this.lciTimeout.MaxSize = new System.Drawing.Size(138, 24);
            this.lciTimeout.MinSize = new System.Drawing.Size(138, 24);
            this.lciTimeout.Name = "lciTimeout";
            this.lciTimeout.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            this.lciTimeout.Size = new System.Drawing.Size(138, 24);
            this.lciTimeout.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTimeout.Text = "Timeout:";
            this.lciTimeout.TextSize = new System.Drawing.Size(52, 13);
            // 
            // seconds
            // 
            this.seconds.AllowHotTrack = false;
            this.seconds.Location = new System.Drawing.Point(138, 206);
            this.seconds.Name = "seconds";
            this.seconds.Size = new System.Drawing.Size(168, 24);
            this.seconds.TextSize = new System.Drawing.Size(52, 0);
            this.seconds.TextVisible = true;
            // 
            // CredentialsAndFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Name = "CredentialsAndFolder";
            this.Size = new System.Drawing.Size(306, 352);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.intTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTempFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCredentialsAndFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCredentials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTempFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTempFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seconds)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraEditors.TextEdit txtUsername;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private SelsaRen.Common.UI.Controls.GroupTitle gtCredentials;
        private SelsaRen.Common.UI.Controls.GroupTitle gtTempFiles;
        private DevExpress.Utils.ToolTipController ttController;
        private DevExpress.XtraEditors.ButtonEdit txtTempFolder;
        private DevExpress.XtraLayout.LayoutControlGroup lcgCredentialsAndFolder;
        private DevExpress.XtraLayout.LayoutControlItem lciUserName;
        private DevExpress.XtraLayout.LayoutControlItem lciPassword;
        private DevExpress.XtraLayout.LayoutControlItem lciCredentials;
        private DevExpress.XtraLayout.LayoutControlItem lciTempFiles;
        private DevExpress.XtraLayout.LayoutControlItem lciTempFolder;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAdvanced;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SpinEdit intTimeout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciTimeout;
        private DevExpress.XtraLayout.EmptySpaceItem seconds;
    }
}
