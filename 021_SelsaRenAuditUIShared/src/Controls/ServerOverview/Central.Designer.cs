using DevExpress.Utils;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    partial class Central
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
            this.lcServerOverview = new DevExpress.XtraLayout.LayoutControl();
            this.lblCRDSize = new DevExpress.XtraEditors.LabelControl();
            this.lblVersionText = new DevExpress.XtraEditors.LabelControl();
            this.lblAvaiableFreeSpaceText = new DevExpress.XtraEditors.LabelControl();
            this.lblConfigurationText = new DevExpress.XtraEditors.LabelControl();
            this.lblCapacityText = new DevExpress.XtraEditors.LabelControl();
            this.lblTemporaryFolderText = new DevExpress.XtraEditors.LabelControl();
            this.lblVersionStringText = new DevExpress.XtraEditors.LabelControl();
            this.lblActivationText = new DevExpress.XtraEditors.LabelControl();
            this.gtCentralInstanceSQLServer = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtCentralInstanceDisk = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtApplication = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtCentral = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lcgCentralInstance = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciCentralTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceActivation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceTempFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceCapacity = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceConfiguration = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceFreeSpace = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceApplicationVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceApplicationTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceSQLServerTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralInstanceDiskTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCentralRepositorySize = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerOverview)).BeginInit();
            this.lcServerOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCentralInstance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceActivation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceTempFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceCapacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceFreeSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceApplicationVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceApplicationTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceSQLServerTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceDiskTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralRepositorySize)).BeginInit();
            this.SuspendLayout();
            // 
            // lcServerOverview
            // 
            this.lcServerOverview.AllowCustomization = false;
            this.lcServerOverview.Controls.Add(this.lblCRDSize);
            this.lcServerOverview.Controls.Add(this.lblVersionText);
            this.lcServerOverview.Controls.Add(this.lblAvaiableFreeSpaceText);
            this.lcServerOverview.Controls.Add(this.lblConfigurationText);
            this.lcServerOverview.Controls.Add(this.lblCapacityText);
            this.lcServerOverview.Controls.Add(this.lblTemporaryFolderText);
            this.lcServerOverview.Controls.Add(this.lblVersionStringText);
            this.lcServerOverview.Controls.Add(this.lblActivationText);
            this.lcServerOverview.Controls.Add(this.gtCentralInstanceSQLServer);
            this.lcServerOverview.Controls.Add(this.gtCentralInstanceDisk);
            this.lcServerOverview.Controls.Add(this.gtApplication);
            this.lcServerOverview.Controls.Add(this.gtCentral);
            this.lcServerOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcServerOverview.Location = new System.Drawing.Point(0, 0);
            this.lcServerOverview.Name = "lcServerOverview";
            this.lcServerOverview.Root = this.lcgCentralInstance;
            this.lcServerOverview.Size = new System.Drawing.Size(356, 325);
            this.lcServerOverview.TabIndex = 0;
            this.lcServerOverview.Text = "layoutControl1";
            
            // 
            // lblCRDSize
            // 
            this.lblCRDSize.Appearance.BackColor =System.Drawing.Color.Transparent;
            this.lblCRDSize.Appearance.Options.UseBackColor = true;
            this.lblCRDSize.Location = new System.Drawing.Point(145, 300);
            this.lblCRDSize.Name = "lblCRDSize";
            this.lblCRDSize.Size = new System.Drawing.Size(199, 13);
            this.lblCRDSize.StyleController = this.lcServerOverview;
            this.lblCRDSize.TabIndex = 68;
            
            
            // 
            // lblVersionText
            // 
            this.lblVersionText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblVersionText.Location = new System.Drawing.Point(74, 87);
            this.lblVersionText.Name = "lblVersionText";
            this.lblVersionText.Size = new System.Drawing.Size(270, 13);
            this.lblVersionText.StyleController = this.lcServerOverview;
            this.lblVersionText.TabIndex = 46;
            // 
            // lblAvaiableFreeSpaceText
            // 
            this.lblAvaiableFreeSpaceText.Location = new System.Drawing.Point(134, 266);
            this.lblAvaiableFreeSpaceText.Name = "lblAvaiableFreeSpaceText";
            this.lblAvaiableFreeSpaceText.Size = new System.Drawing.Size(210, 13);
            this.lblAvaiableFreeSpaceText.StyleController = this.lcServerOverview;
            this.lblAvaiableFreeSpaceText.TabIndex = 67;
            // 
            // lblConfigurationText
            // 
            this.lblConfigurationText.Location = new System.Drawing.Point(104, 104);
            this.lblConfigurationText.Name = "lblConfigurationText";
            this.lblConfigurationText.Size = new System.Drawing.Size(240, 13);
            this.lblConfigurationText.StyleController = this.lcServerOverview;
            this.lblConfigurationText.TabIndex = 61;
            // 
            // lblCapacityText
            // 
            this.lblCapacityText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCapacityText.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCapacityText.Appearance.Options.UseBackColor = true;
            this.lblCapacityText.Location = new System.Drawing.Point(75, 283);
            this.lblCapacityText.Name = "lblCapacityText";
            this.lblCapacityText.Size = new System.Drawing.Size(269, 13);
            this.lblCapacityText.StyleController = this.lcServerOverview;
            this.lblCapacityText.TabIndex = 53;
            // 
            // lblTemporaryFolderText
            // 
            this.lblTemporaryFolderText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTemporaryFolderText.Location = new System.Drawing.Point(122, 249);
            this.lblTemporaryFolderText.Name = "lblTemporaryFolderText";
            this.lblTemporaryFolderText.Size = new System.Drawing.Size(222, 13);
            this.lblTemporaryFolderText.StyleController = this.lcServerOverview;
            this.lblTemporaryFolderText.TabIndex = 51;
            // 
            // lblVersionStringText
            // 
            this.lblVersionStringText.Location = new System.Drawing.Point(30, 185);
            this.lblVersionStringText.Name = "lblVersionStringText";
            this.lblVersionStringText.Size = new System.Drawing.Size(314, 13);
            this.lblVersionStringText.StyleController = this.lcServerOverview;
            this.lblVersionStringText.TabIndex = 50;
            // 
            // lblActivationText
            // 
            this.lblActivationText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblActivationText.Location = new System.Drawing.Point(143, 121);
            this.lblActivationText.Name = "lblActivationText";
            this.lblActivationText.Size = new System.Drawing.Size(46, 13);
            this.lblActivationText.StyleController = this.lcServerOverview;
            this.lblActivationText.TabIndex = 48;
            this.lblActivationText.Text = "loading...";
            // 
            // gtCentralInstanceSQLServer
            // 
            this.gtCentralInstanceSQLServer.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtCentralInstanceSQLServer.Appearance.Options.UseFont = true;
            this.gtCentralInstanceSQLServer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtCentralInstanceSQLServer.BottomSpacing = false;
            this.gtCentralInstanceSQLServer.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_Information_24;
            this.gtCentralInstanceSQLServer.Location = new System.Drawing.Point(12, 138);
            this.gtCentralInstanceSQLServer.Name = "gtCentralInstanceSQLServer";
            this.gtCentralInstanceSQLServer.Size = new System.Drawing.Size(332, 43);
            this.gtCentralInstanceSQLServer.TabIndex = 7;
            this.gtCentralInstanceSQLServer.Title = "SQL Server";
            this.gtCentralInstanceSQLServer.TopSpacing = true;
            // 
            // gtCentralInstanceDisk
            // 
            this.gtCentralInstanceDisk.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtCentralInstanceDisk.Appearance.Options.UseFont = true;
            this.gtCentralInstanceDisk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtCentralInstanceDisk.BottomSpacing = false;
            this.gtCentralInstanceDisk.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Disk_24;
            this.gtCentralInstanceDisk.Location = new System.Drawing.Point(12, 202);
            this.gtCentralInstanceDisk.Name = "gtCentralInstanceDisk";
            this.gtCentralInstanceDisk.Size = new System.Drawing.Size(332, 43);
            this.gtCentralInstanceDisk.TabIndex = 7;
            this.gtCentralInstanceDisk.Title = "Disk";
            this.gtCentralInstanceDisk.TopSpacing = true;
            // 
            // gtApplication
            // 
            this.gtApplication.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtApplication.Appearance.Options.UseFont = true;
            this.gtApplication.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtApplication.BottomSpacing = false;
            this.gtApplication.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Window_Information_24;
            this.gtApplication.Location = new System.Drawing.Point(12, 49);
            this.gtApplication.Name = "gtApplication";
            this.gtApplication.Size = new System.Drawing.Size(332, 34);
            this.gtApplication.TabIndex = 7;
            this.gtApplication.Title = "Application";
            this.gtApplication.TopSpacing = false;
            // 
            // gtCentral
            // 
            this.gtCentral.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtCentral.Appearance.Options.UseFont = true;
            this.gtCentral.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtCentral.BottomSpacing = true;
            this.gtCentral.Image = null;
            this.gtCentral.Location = new System.Drawing.Point(12, 12);
            this.gtCentral.Name = "gtCentral";
            this.gtCentral.Size = new System.Drawing.Size(332, 33);
            this.gtCentral.TabIndex = 7;
            this.gtCentral.Title = "Central";
            this.gtCentral.TopSpacing = false;
            // 
            // lcgCentralInstance
            // 
            this.lcgCentralInstance.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.lcgCentralInstance.GroupBordersVisible = false;
            this.lcgCentralInstance.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciCentralTitle,
            this.lciCentralInstanceActivation,
            this.lciCentralInstanceVersion,
            this.lciCentralInstanceTempFolder,
            this.lciCentralInstanceCapacity,
            this.lciCentralInstanceConfiguration,
            this.lciCentralInstanceFreeSpace,
            this.lciCentralInstanceApplicationVersion,
            this.lciCentralInstanceApplicationTitle,
            this.lciCentralInstanceSQLServerTitle,
            this.lciCentralInstanceDiskTitle,
            this.lciCentralRepositorySize});
            this.lcgCentralInstance.Location = new System.Drawing.Point(0, 0);
            this.lcgCentralInstance.Name = "lcgCentralInstance";
            this.lcgCentralInstance.Size = new System.Drawing.Size(356, 325);
            this.lcgCentralInstance.TextVisible = false;
            // 
            // lciCentralTitle
            // 
            this.lciCentralTitle.Control = this.gtCentral;
            this.lciCentralTitle.Location = new System.Drawing.Point(0, 0);
            this.lciCentralTitle.MaxSize = new System.Drawing.Size(0, 37);
            this.lciCentralTitle.MinSize = new System.Drawing.Size(53, 37);
            this.lciCentralTitle.Name = "lciCentralTitle";
            this.lciCentralTitle.Size = new System.Drawing.Size(336, 37);
            this.lciCentralTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCentralTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciCentralTitle.TextVisible = false;
            // 
            // lciCentralInstanceActivation
            // 
            this.lciCentralInstanceActivation.Control = this.lblActivationText;
            this.lciCentralInstanceActivation.Location = new System.Drawing.Point(0, 109);
            this.lciCentralInstanceActivation.Name = "lciCentralInstanceActivation";
            this.lciCentralInstanceActivation.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralInstanceActivation.Size = new System.Drawing.Size(336, 17);
            this.lciCentralInstanceActivation.Text = "Activation and licence:";
            this.lciCentralInstanceActivation.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciCentralInstanceActivation.TextSize = new System.Drawing.Size(108, 13);
            this.lciCentralInstanceActivation.TextToControlDistance = 5;
            // 
            // lciCentralInstanceVersion
            // 
            this.lciCentralInstanceVersion.Control = this.lblVersionStringText;
            this.lciCentralInstanceVersion.Location = new System.Drawing.Point(0, 173);
            this.lciCentralInstanceVersion.Name = "lciCentralInstanceVersion";
            this.lciCentralInstanceVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralInstanceVersion.Size = new System.Drawing.Size(336, 17);
            this.lciCentralInstanceVersion.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciCentralInstanceVersion.TextSize = new System.Drawing.Size(0, 0);
            this.lciCentralInstanceVersion.TextToControlDistance = 0;
            this.lciCentralInstanceVersion.TextVisible = false;
            // 
            // lciCentralInstanceTempFolder
            // 
            this.lciCentralInstanceTempFolder.Control = this.lblTemporaryFolderText;
            this.lciCentralInstanceTempFolder.Location = new System.Drawing.Point(0, 237);
            this.lciCentralInstanceTempFolder.Name = "lciCentralInstanceTempFolder";
            this.lciCentralInstanceTempFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralInstanceTempFolder.Size = new System.Drawing.Size(336, 17);
            this.lciCentralInstanceTempFolder.Text = "Temporary folder:";
            this.lciCentralInstanceTempFolder.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciCentralInstanceTempFolder.TextSize = new System.Drawing.Size(87, 13);
            this.lciCentralInstanceTempFolder.TextToControlDistance = 5;
            // 
            // lciCentralInstanceCapacity
            // 
            this.lciCentralInstanceCapacity.Control = this.lblCapacityText;
            this.lciCentralInstanceCapacity.Location = new System.Drawing.Point(0, 271);
            this.lciCentralInstanceCapacity.Name = "lciCentralInstanceCapacity";
            this.lciCentralInstanceCapacity.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralInstanceCapacity.Size = new System.Drawing.Size(336, 17);
            this.lciCentralInstanceCapacity.Text = "Capcity:";
            this.lciCentralInstanceCapacity.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciCentralInstanceCapacity.TextSize = new System.Drawing.Size(40, 13);
            this.lciCentralInstanceCapacity.TextToControlDistance = 5;
            // 
            // lciCentralInstanceConfiguration
            // 
            this.lciCentralInstanceConfiguration.Control = this.lblConfigurationText;
            this.lciCentralInstanceConfiguration.Location = new System.Drawing.Point(0, 92);
            this.lciCentralInstanceConfiguration.Name = "lciCentralInstanceConfiguration";
            this.lciCentralInstanceConfiguration.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralInstanceConfiguration.Size = new System.Drawing.Size(336, 17);
            this.lciCentralInstanceConfiguration.Text = "Configuration:";
            this.lciCentralInstanceConfiguration.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciCentralInstanceConfiguration.TextSize = new System.Drawing.Size(69, 13);
            this.lciCentralInstanceConfiguration.TextToControlDistance = 5;
            // 
            // lciCentralInstanceFreeSpace
            // 
            this.lciCentralInstanceFreeSpace.Control = this.lblAvaiableFreeSpaceText;
            this.lciCentralInstanceFreeSpace.Location = new System.Drawing.Point(0, 254);
            this.lciCentralInstanceFreeSpace.Name = "lciCentralInstanceFreeSpace";
            this.lciCentralInstanceFreeSpace.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralInstanceFreeSpace.Size = new System.Drawing.Size(336, 17);
            this.lciCentralInstanceFreeSpace.Text = "Avaiable free space:";
            this.lciCentralInstanceFreeSpace.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciCentralInstanceFreeSpace.TextSize = new System.Drawing.Size(99, 13);
            this.lciCentralInstanceFreeSpace.TextToControlDistance = 5;
            // 
            // lciCentralInstanceApplicationVersion
            // 
            this.lciCentralInstanceApplicationVersion.Control = this.lblVersionText;
            this.lciCentralInstanceApplicationVersion.Location = new System.Drawing.Point(0, 75);
            this.lciCentralInstanceApplicationVersion.Name = "lciCentralInstanceApplicationVersion";
            this.lciCentralInstanceApplicationVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralInstanceApplicationVersion.Size = new System.Drawing.Size(336, 17);
            this.lciCentralInstanceApplicationVersion.Text = "Version:";
            this.lciCentralInstanceApplicationVersion.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciCentralInstanceApplicationVersion.TextSize = new System.Drawing.Size(39, 13);
            this.lciCentralInstanceApplicationVersion.TextToControlDistance = 5;
            // 
            // lciCentralInstanceApplicationTitle
            // 
            this.lciCentralInstanceApplicationTitle.Control = this.gtApplication;
            this.lciCentralInstanceApplicationTitle.Location = new System.Drawing.Point(0, 37);
            this.lciCentralInstanceApplicationTitle.MaxSize = new System.Drawing.Size(0, 38);
            this.lciCentralInstanceApplicationTitle.MinSize = new System.Drawing.Size(82, 38);
            this.lciCentralInstanceApplicationTitle.Name = "lciCentralInstanceApplicationTitle";
            this.lciCentralInstanceApplicationTitle.Size = new System.Drawing.Size(336, 38);
            this.lciCentralInstanceApplicationTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCentralInstanceApplicationTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciCentralInstanceApplicationTitle.TextVisible = false;
            // 
            // lciCentralInstanceSQLServerTitle
            // 
            this.lciCentralInstanceSQLServerTitle.Control = this.gtCentralInstanceSQLServer;
            this.lciCentralInstanceSQLServerTitle.Location = new System.Drawing.Point(0, 126);
            this.lciCentralInstanceSQLServerTitle.MaxSize = new System.Drawing.Size(0, 47);
            this.lciCentralInstanceSQLServerTitle.MinSize = new System.Drawing.Size(110, 47);
            this.lciCentralInstanceSQLServerTitle.Name = "lciCentralInstanceSQLServerTitle";
            this.lciCentralInstanceSQLServerTitle.Size = new System.Drawing.Size(336, 47);
            this.lciCentralInstanceSQLServerTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCentralInstanceSQLServerTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciCentralInstanceSQLServerTitle.TextVisible = false;
            // 
            // lciCentralInstanceDiskTitle
            // 
            this.lciCentralInstanceDiskTitle.Control = this.gtCentralInstanceDisk;
            this.lciCentralInstanceDiskTitle.Location = new System.Drawing.Point(0, 190);
            this.lciCentralInstanceDiskTitle.MaxSize = new System.Drawing.Size(0, 47);
            this.lciCentralInstanceDiskTitle.MinSize = new System.Drawing.Size(64, 47);
            this.lciCentralInstanceDiskTitle.Name = "lciCentralInstanceDiskTitle";
            this.lciCentralInstanceDiskTitle.Size = new System.Drawing.Size(336, 47);
            this.lciCentralInstanceDiskTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCentralInstanceDiskTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciCentralInstanceDiskTitle.TextVisible = false;
            // 
            // lciCentralRepositorySize
            // 
            this.lciCentralRepositorySize.Control = this.lblCRDSize;
            this.lciCentralRepositorySize.Location = new System.Drawing.Point(0, 288);
            this.lciCentralRepositorySize.Name = "lciCentralRepositorySize";
            this.lciCentralRepositorySize.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciCentralRepositorySize.Size = new System.Drawing.Size(336, 17);
            this.lciCentralRepositorySize.Text = "Central repository size:";
            this.lciCentralRepositorySize.TextSize = new System.Drawing.Size(112, 13);
            // 
            // Central
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcServerOverview);
            this.Name = "Central";
            this.Size = new System.Drawing.Size(356, 325);
            ((System.ComponentModel.ISupportInitialize)(this.lcServerOverview)).EndInit();
            this.lcServerOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgCentralInstance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceActivation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceTempFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceCapacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceConfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceFreeSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceApplicationVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceApplicationTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceSQLServerTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralInstanceDiskTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCentralRepositorySize)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcServerOverview;
        private SelsaRen.Common.UI.Controls.GroupTitle gtCentral;
        private DevExpress.XtraLayout.LayoutControlGroup lcgCentralInstance;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralTitle;
        private DevExpress.XtraEditors.LabelControl lblCapacityText;
        private DevExpress.XtraEditors.LabelControl lblTemporaryFolderText;
        private DevExpress.XtraEditors.LabelControl lblVersionStringText;
        private DevExpress.XtraEditors.LabelControl lblActivationText;
        private DevExpress.XtraEditors.LabelControl lblVersionText;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceActivation;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceVersion;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceTempFolder;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceCapacity;
        private DevExpress.XtraEditors.LabelControl lblConfigurationText;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceConfiguration;
        private DevExpress.XtraEditors.LabelControl lblAvaiableFreeSpaceText;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceFreeSpace;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceApplicationVersion;
        private SelsaRen.Common.UI.Controls.GroupTitle gtApplication;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceApplicationTitle;
        private SelsaRen.Common.UI.Controls.GroupTitle gtCentralInstanceSQLServer;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceSQLServerTitle;
        private SelsaRen.Common.UI.Controls.GroupTitle gtCentralInstanceDisk;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralInstanceDiskTitle;
        private DevExpress.XtraEditors.LabelControl lblCRDSize;
        private DevExpress.XtraLayout.LayoutControlItem lciCentralRepositorySize;
    }
}
