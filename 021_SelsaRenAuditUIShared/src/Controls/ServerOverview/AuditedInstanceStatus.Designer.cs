using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    partial class AuditedInstanceStatus
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblSQLClusterText = new DevExpress.XtraEditors.LabelControl();
            this.lblAuditedInstanceText = new DevExpress.XtraEditors.LabelControl();
            this.lblCapacityText = new DevExpress.XtraEditors.LabelControl();
            this.lblTemporaryFolderText = new DevExpress.XtraEditors.LabelControl();
            this.lblAvaiableFreeSpaceText = new DevExpress.XtraEditors.LabelControl();
            this.lblSQLVersionText = new DevExpress.XtraEditors.LabelControl();
            this.lblBeforeAfterText = new DevExpress.XtraEditors.LabelControl();
            this.lblVersionText = new DevExpress.XtraEditors.LabelControl();
            this.gtAuditingInstanceDisk = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtAuditingInstanceSQLServer = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtAuditingInstanceApplication = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtAuditedInstance = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lcgAuditingInstance = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciAuditingInstanceTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceBeforeAfter = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciAuditingVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceFreeSpace = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceTempFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceCapacity = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceStatus = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciClusterName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceSQLServerTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceApplicationTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuditingInstanceDiskTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAuditingInstance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceBeforeAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceFreeSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceTempFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceCapacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciClusterName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceSQLServerTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceApplicationTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceDiskTitle)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lblSQLClusterText);
            this.layoutControl1.Controls.Add(this.lblAuditedInstanceText);
            this.layoutControl1.Controls.Add(this.lblCapacityText);
            this.layoutControl1.Controls.Add(this.lblTemporaryFolderText);
            this.layoutControl1.Controls.Add(this.lblAvaiableFreeSpaceText);
            this.layoutControl1.Controls.Add(this.lblSQLVersionText);
            this.layoutControl1.Controls.Add(this.lblBeforeAfterText);
            this.layoutControl1.Controls.Add(this.lblVersionText);
            this.layoutControl1.Controls.Add(this.gtAuditingInstanceDisk);
            this.layoutControl1.Controls.Add(this.gtAuditingInstanceSQLServer);
            this.layoutControl1.Controls.Add(this.gtAuditingInstanceApplication);
            this.layoutControl1.Controls.Add(this.gtAuditedInstance);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(619, 315, 250, 350);
            this.layoutControl1.Root = this.lcgAuditingInstance;
            this.layoutControl1.Size = new System.Drawing.Size(410, 376);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // lblSQLClusterText
            // 
            this.lblSQLClusterText.Location = new System.Drawing.Point(73, 185);
            this.lblSQLClusterText.Name = "lblSQLClusterText";
            this.lblSQLClusterText.Size = new System.Drawing.Size(325, 13);
            this.lblSQLClusterText.StyleController = this.layoutControl1;
            this.lblSQLClusterText.TabIndex = 85;
            // 
            // lblAuditedInstanceText
            // 
            this.lblAuditedInstanceText.Location = new System.Drawing.Point(121, 121);
            this.lblAuditedInstanceText.Name = "lblAuditedInstanceText";
            this.lblAuditedInstanceText.Size = new System.Drawing.Size(277, 13);
            this.lblAuditedInstanceText.StyleController = this.layoutControl1;
            this.lblAuditedInstanceText.TabIndex = 84;
            // 
            // lblCapacityText
            // 
            this.lblCapacityText.Location = new System.Drawing.Point(81, 300);
            this.lblCapacityText.Name = "lblCapacityText";
            this.lblCapacityText.Size = new System.Drawing.Size(317, 13);
            this.lblCapacityText.StyleController = this.layoutControl1;
            this.lblCapacityText.TabIndex = 83;
            // 
            // lblTemporaryFolderText
            // 
            this.lblTemporaryFolderText.Location = new System.Drawing.Point(122, 266);
            this.lblTemporaryFolderText.Name = "lblTemporaryFolderText";
            this.lblTemporaryFolderText.Size = new System.Drawing.Size(276, 13);
            this.lblTemporaryFolderText.StyleController = this.layoutControl1;
            this.lblTemporaryFolderText.TabIndex = 82;
            // 
            // lblAvaiableFreeSpaceText
            // 
            this.lblAvaiableFreeSpaceText.Location = new System.Drawing.Point(134, 283);
            this.lblAvaiableFreeSpaceText.Name = "lblAvaiableFreeSpaceText";
            this.lblAvaiableFreeSpaceText.Size = new System.Drawing.Size(264, 13);
            this.lblAvaiableFreeSpaceText.StyleController = this.layoutControl1;
            this.lblAvaiableFreeSpaceText.TabIndex = 81;
            // 
            // lblSQLVersionText
            // 
            this.lblSQLVersionText.Location = new System.Drawing.Point(30, 202);
            this.lblSQLVersionText.Name = "lblSQLVersionText";
            this.lblSQLVersionText.Size = new System.Drawing.Size(368, 13);
            this.lblSQLVersionText.StyleController = this.layoutControl1;
            this.lblSQLVersionText.TabIndex = 77;
            // 
            // lblBeforeAfterText
            // 
            this.lblBeforeAfterText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBeforeAfterText.Location = new System.Drawing.Point(100, 104);
            this.lblBeforeAfterText.Name = "lblBeforeAfterText";
            this.lblBeforeAfterText.Size = new System.Drawing.Size(298, 13);
            this.lblBeforeAfterText.StyleController = this.layoutControl1;
            this.lblBeforeAfterText.TabIndex = 71;
            // 
            // lblVersionText
            // 
            this.lblVersionText.Location = new System.Drawing.Point(74, 87);
            this.lblVersionText.Name = "lblVersionText";
            this.lblVersionText.Size = new System.Drawing.Size(324, 13);
            this.lblVersionText.StyleController = this.layoutControl1;
            this.lblVersionText.TabIndex = 70;
            // 
            // gtAuditingInstanceDisk
            // 
            this.gtAuditingInstanceDisk.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtAuditingInstanceDisk.Appearance.Options.UseFont = true;
            this.gtAuditingInstanceDisk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAuditingInstanceDisk.BottomSpacing = false;
            this.gtAuditingInstanceDisk.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Disk_24;
            this.gtAuditingInstanceDisk.Location = new System.Drawing.Point(12, 219);
            this.gtAuditingInstanceDisk.Name = "gtAuditingInstanceDisk";
            this.gtAuditingInstanceDisk.Size = new System.Drawing.Size(386, 43);
            this.gtAuditingInstanceDisk.TabIndex = 8;
            this.gtAuditingInstanceDisk.Title = "Disk";
            this.gtAuditingInstanceDisk.TopSpacing = true;
            // 
            // gtAuditingInstanceSQLServer
            // 
            this.gtAuditingInstanceSQLServer.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtAuditingInstanceSQLServer.Appearance.Options.UseFont = true;
            this.gtAuditingInstanceSQLServer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAuditingInstanceSQLServer.BottomSpacing = false;
            this.gtAuditingInstanceSQLServer.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_Information_24;
            this.gtAuditingInstanceSQLServer.Location = new System.Drawing.Point(12, 138);
            this.gtAuditingInstanceSQLServer.Name = "gtAuditingInstanceSQLServer";
            this.gtAuditingInstanceSQLServer.Size = new System.Drawing.Size(386, 43);
            this.gtAuditingInstanceSQLServer.TabIndex = 8;
            this.gtAuditingInstanceSQLServer.Title = "SQL Server";
            this.gtAuditingInstanceSQLServer.TopSpacing = true;
            // 
            // gtAuditingInstanceApplication
            // 
            this.gtAuditingInstanceApplication.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtAuditingInstanceApplication.Appearance.Options.UseFont = true;
            this.gtAuditingInstanceApplication.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAuditingInstanceApplication.BottomSpacing = false;
            this.gtAuditingInstanceApplication.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Window_Information_24;
            this.gtAuditingInstanceApplication.Location = new System.Drawing.Point(12, 49);
            this.gtAuditingInstanceApplication.Name = "gtAuditingInstanceApplication";
            this.gtAuditingInstanceApplication.Size = new System.Drawing.Size(386, 34);
            this.gtAuditingInstanceApplication.TabIndex = 8;
            this.gtAuditingInstanceApplication.Title = "Application";
            this.gtAuditingInstanceApplication.TopSpacing = false;
            // 
            // gtAuditedInstance
            // 
            this.gtAuditedInstance.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gtAuditedInstance.Appearance.Options.UseFont = true;
            this.gtAuditedInstance.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAuditedInstance.BottomSpacing = true;
            this.gtAuditedInstance.Image = null;
            this.gtAuditedInstance.Location = new System.Drawing.Point(12, 12);
            this.gtAuditedInstance.Name = "gtAuditedInstance";
            this.gtAuditedInstance.Size = new System.Drawing.Size(386, 33);
            this.gtAuditedInstance.TabIndex = 8;
            this.gtAuditedInstance.Title = "Audited instance status";
            this.gtAuditedInstance.TopSpacing = false;
            // 
            // lcgAuditingInstance
            // 
            this.lcgAuditingInstance.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAuditingInstance.GroupBordersVisible = false;
            this.lcgAuditingInstance.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAuditingInstanceTitle,
            this.lciAuditingInstanceVersion,
            this.lciAuditingInstanceBeforeAfter,
            this.emptySpaceItem2,
            this.lciAuditingVersion,
            this.lciAuditingInstanceFreeSpace,
            this.lciAuditingInstanceTempFolder,
            this.lciAuditingInstanceCapacity,
            this.lciAuditingInstanceStatus,
            this.lciClusterName,
            this.lciAuditingInstanceSQLServerTitle,
            this.lciAuditingInstanceApplicationTitle,
            this.lciAuditingInstanceDiskTitle});
            this.lcgAuditingInstance.Location = new System.Drawing.Point(0, 0);
            this.lcgAuditingInstance.Name = "lcgAuditingInstance";
            this.lcgAuditingInstance.Size = new System.Drawing.Size(410, 376);
            this.lcgAuditingInstance.TextVisible = false;
            // 
            // lciAuditingInstanceTitle
            // 
            this.lciAuditingInstanceTitle.Control = this.gtAuditedInstance;
            this.lciAuditingInstanceTitle.Location = new System.Drawing.Point(0, 0);
            this.lciAuditingInstanceTitle.MaxSize = new System.Drawing.Size(0, 37);
            this.lciAuditingInstanceTitle.MinSize = new System.Drawing.Size(159, 37);
            this.lciAuditingInstanceTitle.Name = "lciAuditingInstanceTitle";
            this.lciAuditingInstanceTitle.Size = new System.Drawing.Size(390, 37);
            this.lciAuditingInstanceTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAuditingInstanceTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciAuditingInstanceTitle.TextVisible = false;
            // 
            // lciAuditingInstanceVersion
            // 
            this.lciAuditingInstanceVersion.Control = this.lblVersionText;
            this.lciAuditingInstanceVersion.Location = new System.Drawing.Point(0, 75);
            this.lciAuditingInstanceVersion.Name = "lciAuditingInstanceVersion";
            this.lciAuditingInstanceVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciAuditingInstanceVersion.Size = new System.Drawing.Size(390, 17);
            this.lciAuditingInstanceVersion.Text = "Version:";
            this.lciAuditingInstanceVersion.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAuditingInstanceVersion.TextSize = new System.Drawing.Size(39, 13);
            this.lciAuditingInstanceVersion.TextToControlDistance = 5;
            // 
            // lciAuditingInstanceBeforeAfter
            // 
            this.lciAuditingInstanceBeforeAfter.Control = this.lblBeforeAfterText;
            this.lciAuditingInstanceBeforeAfter.Location = new System.Drawing.Point(0, 92);
            this.lciAuditingInstanceBeforeAfter.Name = "lciAuditingInstanceBeforeAfter";
            this.lciAuditingInstanceBeforeAfter.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciAuditingInstanceBeforeAfter.Size = new System.Drawing.Size(390, 17);
            this.lciAuditingInstanceBeforeAfter.Text = "Before-After:";
            this.lciAuditingInstanceBeforeAfter.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAuditingInstanceBeforeAfter.TextSize = new System.Drawing.Size(65, 13);
            this.lciAuditingInstanceBeforeAfter.TextToControlDistance = 5;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 305);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(390, 51);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciAuditingVersion
            // 
            this.lciAuditingVersion.Control = this.lblSQLVersionText;
            this.lciAuditingVersion.Location = new System.Drawing.Point(0, 190);
            this.lciAuditingVersion.Name = "lciAuditingVersion";
            this.lciAuditingVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciAuditingVersion.Size = new System.Drawing.Size(390, 17);
            this.lciAuditingVersion.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAuditingVersion.TextSize = new System.Drawing.Size(0, 0);
            this.lciAuditingVersion.TextToControlDistance = 0;
            this.lciAuditingVersion.TextVisible = false;
            // 
            // lciAuditingInstanceFreeSpace
            // 
            this.lciAuditingInstanceFreeSpace.Control = this.lblAvaiableFreeSpaceText;
            this.lciAuditingInstanceFreeSpace.Location = new System.Drawing.Point(0, 271);
            this.lciAuditingInstanceFreeSpace.Name = "lciAuditingInstanceFreeSpace";
            this.lciAuditingInstanceFreeSpace.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciAuditingInstanceFreeSpace.Size = new System.Drawing.Size(390, 17);
            this.lciAuditingInstanceFreeSpace.Text = "Avaiable free space:";
            this.lciAuditingInstanceFreeSpace.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAuditingInstanceFreeSpace.TextSize = new System.Drawing.Size(99, 13);
            this.lciAuditingInstanceFreeSpace.TextToControlDistance = 5;
            // 
            // lciAuditingInstanceTempFolder
            // 
            this.lciAuditingInstanceTempFolder.Control = this.lblTemporaryFolderText;
            this.lciAuditingInstanceTempFolder.Location = new System.Drawing.Point(0, 254);
            this.lciAuditingInstanceTempFolder.Name = "lciAuditingInstanceTempFolder";
            this.lciAuditingInstanceTempFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciAuditingInstanceTempFolder.Size = new System.Drawing.Size(390, 17);
            this.lciAuditingInstanceTempFolder.Text = "Temporary folder:";
            this.lciAuditingInstanceTempFolder.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAuditingInstanceTempFolder.TextSize = new System.Drawing.Size(87, 13);
            this.lciAuditingInstanceTempFolder.TextToControlDistance = 5;
            // 
            // lciAuditingInstanceCapacity
            // 
            this.lciAuditingInstanceCapacity.Control = this.lblCapacityText;
            this.lciAuditingInstanceCapacity.Location = new System.Drawing.Point(0, 288);
            this.lciAuditingInstanceCapacity.Name = "lciAuditingInstanceCapacity";
            this.lciAuditingInstanceCapacity.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciAuditingInstanceCapacity.Size = new System.Drawing.Size(390, 17);
            this.lciAuditingInstanceCapacity.Text = "Capacity:";
            this.lciAuditingInstanceCapacity.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAuditingInstanceCapacity.TextSize = new System.Drawing.Size(46, 13);
            this.lciAuditingInstanceCapacity.TextToControlDistance = 5;
            // 
            // lciAuditingInstanceStatus
            // 
            this.lciAuditingInstanceStatus.Control = this.lblAuditedInstanceText;
            this.lciAuditingInstanceStatus.Location = new System.Drawing.Point(0, 109);
            this.lciAuditingInstanceStatus.Name = "lciAuditingInstanceStatus";
            this.lciAuditingInstanceStatus.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciAuditingInstanceStatus.Size = new System.Drawing.Size(390, 17);
            this.lciAuditingInstanceStatus.Text = "Auditing instance:";
            this.lciAuditingInstanceStatus.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciAuditingInstanceStatus.TextSize = new System.Drawing.Size(86, 13);
            this.lciAuditingInstanceStatus.TextToControlDistance = 5;
            // 
            // lciClusterName
            // 
            this.lciClusterName.Control = this.lblSQLClusterText;
            this.lciClusterName.Location = new System.Drawing.Point(0, 173);
            this.lciClusterName.Name = "lciClusterName";
            this.lciClusterName.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciClusterName.Size = new System.Drawing.Size(390, 17);
            this.lciClusterName.Text = "Cluster:";
            this.lciClusterName.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciClusterName.TextSize = new System.Drawing.Size(38, 13);
            this.lciClusterName.TextToControlDistance = 5;
            // 
            // lciAuditingInstanceSQLServerTitle
            // 
            this.lciAuditingInstanceSQLServerTitle.Control = this.gtAuditingInstanceSQLServer;
            this.lciAuditingInstanceSQLServerTitle.Location = new System.Drawing.Point(0, 126);
            this.lciAuditingInstanceSQLServerTitle.MaxSize = new System.Drawing.Size(0, 47);
            this.lciAuditingInstanceSQLServerTitle.MinSize = new System.Drawing.Size(110, 47);
            this.lciAuditingInstanceSQLServerTitle.Name = "lciAuditingInstanceSQLServerTitle";
            this.lciAuditingInstanceSQLServerTitle.Size = new System.Drawing.Size(390, 47);
            this.lciAuditingInstanceSQLServerTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAuditingInstanceSQLServerTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciAuditingInstanceSQLServerTitle.TextVisible = false;
            // 
            // lciAuditingInstanceApplicationTitle
            // 
            this.lciAuditingInstanceApplicationTitle.Control = this.gtAuditingInstanceApplication;
            this.lciAuditingInstanceApplicationTitle.Location = new System.Drawing.Point(0, 37);
            this.lciAuditingInstanceApplicationTitle.MaxSize = new System.Drawing.Size(0, 38);
            this.lciAuditingInstanceApplicationTitle.MinSize = new System.Drawing.Size(104, 38);
            this.lciAuditingInstanceApplicationTitle.Name = "lciAuditingInstanceApplicationTitle";
            this.lciAuditingInstanceApplicationTitle.Size = new System.Drawing.Size(390, 38);
            this.lciAuditingInstanceApplicationTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAuditingInstanceApplicationTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciAuditingInstanceApplicationTitle.TextVisible = false;
            // 
            // lciAuditingInstanceDiskTitle
            // 
            this.lciAuditingInstanceDiskTitle.Control = this.gtAuditingInstanceDisk;
            this.lciAuditingInstanceDiskTitle.Location = new System.Drawing.Point(0, 207);
            this.lciAuditingInstanceDiskTitle.MaxSize = new System.Drawing.Size(0, 47);
            this.lciAuditingInstanceDiskTitle.MinSize = new System.Drawing.Size(64, 47);
            this.lciAuditingInstanceDiskTitle.Name = "lciAuditingInstanceDiskTitle";
            this.lciAuditingInstanceDiskTitle.Size = new System.Drawing.Size(390, 47);
            this.lciAuditingInstanceDiskTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAuditingInstanceDiskTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciAuditingInstanceDiskTitle.TextVisible = false;
            // 
            // labelControl9
            // 
            this.labelControl9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl9.Location = new System.Drawing.Point(42, 241);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(39, 13);
            this.labelControl9.TabIndex = 43;
            this.labelControl9.Text = "Capcity:";
            // 
            // labelControl10
            // 
            this.labelControl10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl10.Location = new System.Drawing.Point(42, 207);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(91, 13);
            this.labelControl10.TabIndex = 40;
            this.labelControl10.Text = "Temporary Folder:";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(148, 224);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(0, 13);
            this.labelControl11.TabIndex = 67;
            // 
            // labelControl12
            // 
            this.labelControl12.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl12.Location = new System.Drawing.Point(137, 207);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(0, 13);
            this.labelControl12.TabIndex = 51;
            // 
            // labelControl13
            // 
            this.labelControl13.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl13.Location = new System.Drawing.Point(85, 241);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(0, 13);
            this.labelControl13.TabIndex = 53;
            // 
            // labelControl14
            // 
            this.labelControl14.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl14.Location = new System.Drawing.Point(42, 224);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(102, 13);
            this.labelControl14.TabIndex = 42;
            this.labelControl14.Text = "Avaiable Free Space:";
            // 
            // AuditedInstanceStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "AuditedInstanceStatus";
            this.Size = new System.Drawing.Size(410, 376);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgAuditingInstance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceBeforeAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceFreeSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceTempFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceCapacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciClusterName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceSQLServerTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceApplicationTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuditingInstanceDiskTitle)).EndInit();
            this.ResumeLayout(false);
        } 
        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAuditingInstance;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAuditedInstance;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceTitle;
        private DevExpress.XtraEditors.LabelControl lblBeforeAfterText;
        private DevExpress.XtraEditors.LabelControl lblVersionText;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceVersion;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceBeforeAfter;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl lblSQLVersionText;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingVersion;
        private DevExpress.XtraEditors.LabelControl lblAvaiableFreeSpaceText;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceFreeSpace;
        private DevExpress.XtraEditors.LabelControl lblTemporaryFolderText;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceTempFolder;
        private DevExpress.XtraEditors.LabelControl lblCapacityText;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceCapacity;
        private DevExpress.XtraEditors.LabelControl lblAuditedInstanceText;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceStatus;
        private DevExpress.XtraEditors.LabelControl lblSQLClusterText;
        private DevExpress.XtraLayout.LayoutControlItem lciClusterName;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAuditingInstanceDisk;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAuditingInstanceSQLServer;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAuditingInstanceApplication;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceApplicationTitle;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceSQLServerTitle;
        private DevExpress.XtraLayout.LayoutControlItem lciAuditingInstanceDiskTitle;
    }
}
