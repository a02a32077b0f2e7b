namespace SelsaRen.Audit.UI.Shared.Controls.ServerOverview
{
    partial class Global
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
            this.GlobalOverview = new DevExpress.XtraLayout.LayoutControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblOperationOverview = new DevExpress.XtraEditors.LabelControl();
            this.lblLastOperationText = new DevExpress.XtraEditors.LabelControl();
            this.lblLastOperationRecText = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalOperationsText = new DevExpress.XtraEditors.LabelControl();
            this.lblUnresponsiveText = new DevExpress.XtraEditors.LabelControl();
            this.lblStoppedText = new DevExpress.XtraEditors.LabelControl();
            this.lblAuditingInstancesText = new DevExpress.XtraEditors.LabelControl();
            this.lblRunningText = new DevExpress.XtraEditors.LabelControl();
            this.lblCentralInstanceText = new DevExpress.XtraEditors.LabelControl();
            this.lblLastOperationTxt = new DevExpress.XtraEditors.LabelControl();
            this.gtGlobal = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lcgGlobal = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciGlobalCentralInstance = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalRunning = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalAuditingInstances = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalStopped = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalUnresponsive = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalTotalOperation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalLastOperationRecieved = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalLastOperation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalLastOperationTextLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGlobalOpeartionOverview = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciStatus = new DevExpress.XtraLayout.LayoutControlItem();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.groupTitle1 = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalOverview)).BeginInit();
            this.GlobalOverview.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGlobal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalCentralInstance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalRunning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalAuditingInstances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalStopped)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalUnresponsive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalTotalOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalLastOperationRecieved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalLastOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalLastOperationTextLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalOpeartionOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // GlobalOverview
            // 
            this.GlobalOverview.AllowCustomization = false;
            this.GlobalOverview.Controls.Add(this.xtraScrollableControl1);
            this.GlobalOverview.Controls.Add(this.lblOperationOverview);
            this.GlobalOverview.Controls.Add(this.lblLastOperationText);
            this.GlobalOverview.Controls.Add(this.lblLastOperationRecText);
            this.GlobalOverview.Controls.Add(this.lblTotalOperationsText);
            this.GlobalOverview.Controls.Add(this.lblUnresponsiveText);
            this.GlobalOverview.Controls.Add(this.lblStoppedText);
            this.GlobalOverview.Controls.Add(this.lblAuditingInstancesText);
            this.GlobalOverview.Controls.Add(this.lblRunningText);
            this.GlobalOverview.Controls.Add(this.lblCentralInstanceText);
            this.GlobalOverview.Controls.Add(this.lblLastOperationTxt);
            this.GlobalOverview.Controls.Add(this.gtGlobal);
            this.GlobalOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GlobalOverview.Location = new System.Drawing.Point(0, 0);
            this.GlobalOverview.Name = "GlobalOverview";
            this.GlobalOverview.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(459, 220, 568, 350);
            this.GlobalOverview.Root = this.lcgGlobal;
            this.GlobalOverview.Size = new System.Drawing.Size(417, 376);
            this.GlobalOverview.TabIndex = 0;
            this.GlobalOverview.Text = "layoutControl1";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.lblStatus);
            this.xtraScrollableControl1.Location = new System.Drawing.Point(47, 48);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(358, 56);
            this.xtraScrollableControl1.TabIndex = 48;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.MinimumSize = new System.Drawing.Size(338, 53);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(358, 53);
            this.lblStatus.TabIndex = 0;
            // 
            // lblOperationOverview
            // 
            this.lblOperationOverview.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperationOverview.Appearance.Options.UseFont = true;
            this.lblOperationOverview.Appearance.Options.UseTextOptions = true;
            this.lblOperationOverview.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOperationOverview.Location = new System.Drawing.Point(141, 270);
            this.lblOperationOverview.Name = "lblOperationOverview";
            this.lblOperationOverview.Size = new System.Drawing.Size(264, 24);
            this.lblOperationOverview.StyleController = this.GlobalOverview;
            this.lblOperationOverview.TabIndex = 46;
            // 
            // lblLastOperationText
            // 
            this.lblLastOperationText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLastOperationText.Location = new System.Drawing.Point(119, 334);
            this.lblLastOperationText.Name = "lblLastOperationText";
            this.lblLastOperationText.Size = new System.Drawing.Size(286, 13);
            this.lblLastOperationText.StyleController = this.GlobalOverview;
            this.lblLastOperationText.TabIndex = 34;
            // 
            // lblLastOperationRecText
            // 
            this.lblLastOperationRecText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLastOperationRecText.Location = new System.Drawing.Point(163, 317);
            this.lblLastOperationRecText.Name = "lblLastOperationRecText";
            this.lblLastOperationRecText.Size = new System.Drawing.Size(242, 13);
            this.lblLastOperationRecText.StyleController = this.GlobalOverview;
            this.lblLastOperationRecText.TabIndex = 33;
            // 
            // lblTotalOperationsText
            // 
            this.lblTotalOperationsText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTotalOperationsText.Location = new System.Drawing.Point(128, 300);
            this.lblTotalOperationsText.Name = "lblTotalOperationsText";
            this.lblTotalOperationsText.Size = new System.Drawing.Size(277, 13);
            this.lblTotalOperationsText.StyleController = this.GlobalOverview;
            this.lblTotalOperationsText.TabIndex = 32;
            // 
            // lblUnresponsiveText
            // 
            this.lblUnresponsiveText.Appearance.Options.UseTextOptions = true;
            this.lblUnresponsiveText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUnresponsiveText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUnresponsiveText.Location = new System.Drawing.Point(115, 238);
            this.lblUnresponsiveText.Name = "lblUnresponsiveText";
            this.lblUnresponsiveText.Size = new System.Drawing.Size(290, 24);
            this.lblUnresponsiveText.StyleController = this.GlobalOverview;
            this.lblUnresponsiveText.TabIndex = 31;
            // 
            // lblStoppedText
            // 
            this.lblStoppedText.Appearance.Options.UseTextOptions = true;
            this.lblStoppedText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblStoppedText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStoppedText.Location = new System.Drawing.Point(90, 206);
            this.lblStoppedText.Name = "lblStoppedText";
            this.lblStoppedText.Size = new System.Drawing.Size(315, 24);
            this.lblStoppedText.StyleController = this.GlobalOverview;
            this.lblStoppedText.TabIndex = 30;
            // 
            // lblAuditingInstancesText
            // 
            this.lblAuditingInstancesText.Appearance.Options.UseTextOptions = true;
            this.lblAuditingInstancesText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAuditingInstancesText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAuditingInstancesText.Location = new System.Drawing.Point(137, 142);
            this.lblAuditingInstancesText.Name = "lblAuditingInstancesText";
            this.lblAuditingInstancesText.Size = new System.Drawing.Size(268, 24);
            this.lblAuditingInstancesText.StyleController = this.GlobalOverview;
            this.lblAuditingInstancesText.TabIndex = 29;
            // 
            // lblRunningText
            // 
            this.lblRunningText.Appearance.Options.UseTextOptions = true;
            this.lblRunningText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRunningText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRunningText.Location = new System.Drawing.Point(89, 174);
            this.lblRunningText.Name = "lblRunningText";
            this.lblRunningText.Size = new System.Drawing.Size(316, 24);
            this.lblRunningText.StyleController = this.GlobalOverview;
            this.lblRunningText.TabIndex = 28;
            // 
            // lblCentralInstanceText
            // 
            this.lblCentralInstanceText.Appearance.Options.UseTextOptions = true;
            this.lblCentralInstanceText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCentralInstanceText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCentralInstanceText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCentralInstanceText.Location = new System.Drawing.Point(128, 110);
            this.lblCentralInstanceText.Name = "lblCentralInstanceText";
            this.lblCentralInstanceText.Size = new System.Drawing.Size(277, 24);
            this.lblCentralInstanceText.StyleController = this.GlobalOverview;
            this.lblCentralInstanceText.TabIndex = 27;
            // 
            // lblLastOperationTxt
            // 
            this.lblLastOperationTxt.Appearance.Options.UseTextOptions = true;
            this.lblLastOperationTxt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLastOperationTxt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLastOperationTxt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLastOperationTxt.Location = new System.Drawing.Point(142, 351);
            this.lblLastOperationTxt.Name = "lblLastOperationTxt";
            this.lblLastOperationTxt.Size = new System.Drawing.Size(263, 13);
            this.lblLastOperationTxt.StyleController = this.GlobalOverview;
            this.lblLastOperationTxt.TabIndex = 18;
            // 
            // gtGlobal
            // 
            this.gtGlobal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtGlobal.BottomSpacing = false;
            this.gtGlobal.Image = null;
            this.gtGlobal.Location = new System.Drawing.Point(12, 12);
            this.gtGlobal.Name = "gtGlobal";
            this.gtGlobal.Size = new System.Drawing.Size(393, 32);
            this.gtGlobal.TabIndex = 9;
            this.gtGlobal.Title = "Global";
            this.gtGlobal.TopSpacing = false;
            // 
            // lcgGlobal
            // 
            this.lcgGlobal.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgGlobal.GroupBordersVisible = false;
            this.lcgGlobal.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciGlobalCentralInstance,
            this.lciGlobalRunning,
            this.lciGlobalAuditingInstances,
            this.lciGlobalStopped,
            this.lciGlobalUnresponsive,
            this.lciGlobalTotalOperation,
            this.lciGlobalLastOperationRecieved,
            this.lciGlobalLastOperation,
            this.lciGlobalLastOperationTextLabel,
            this.lciGlobalTitle,
            this.lciGlobalOpeartionOverview,
            this.lciStatus});
            this.lcgGlobal.Location = new System.Drawing.Point(0, 0);
            this.lcgGlobal.Name = "Root";
            this.lcgGlobal.Size = new System.Drawing.Size(417, 376);
            this.lcgGlobal.TextVisible = false;
            // 
            // lciGlobalCentralInstance
            // 
            this.lciGlobalCentralInstance.Control = this.lblCentralInstanceText;
            this.lciGlobalCentralInstance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_central_24;
            this.lciGlobalCentralInstance.Location = new System.Drawing.Point(0, 96);
            this.lciGlobalCentralInstance.Name = "lciGlobalCentralInstance";
            this.lciGlobalCentralInstance.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.lciGlobalCentralInstance.Size = new System.Drawing.Size(397, 32);
            this.lciGlobalCentralInstance.Text = "Central instance:";
            this.lciGlobalCentralInstance.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalCentralInstance.TextSize = new System.Drawing.Size(111, 24);
            this.lciGlobalCentralInstance.TextToControlDistance = 5;
            // 
            // lciGlobalRunning
            // 
            this.lciGlobalRunning.Control = this.lblRunningText;
            this.lciGlobalRunning.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_Tick_24;
            this.lciGlobalRunning.Location = new System.Drawing.Point(0, 160);
            this.lciGlobalRunning.Name = "lciGlobalRunning";
            this.lciGlobalRunning.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.lciGlobalRunning.Size = new System.Drawing.Size(397, 32);
            this.lciGlobalRunning.Text = "Running:";
            this.lciGlobalRunning.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalRunning.TextSize = new System.Drawing.Size(72, 24);
            this.lciGlobalRunning.TextToControlDistance = 5;
            // 
            // lciGlobalAuditingInstances
            // 
            this.lciGlobalAuditingInstances.Control = this.lblAuditingInstancesText;
            this.lciGlobalAuditingInstances.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_Search_24;
            this.lciGlobalAuditingInstances.Location = new System.Drawing.Point(0, 128);
            this.lciGlobalAuditingInstances.Name = "lciGlobalAuditingInstances";
            this.lciGlobalAuditingInstances.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.lciGlobalAuditingInstances.Size = new System.Drawing.Size(397, 32);
            this.lciGlobalAuditingInstances.Text = "Auditing instances:";
            this.lciGlobalAuditingInstances.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalAuditingInstances.TextSize = new System.Drawing.Size(120, 24);
            this.lciGlobalAuditingInstances.TextToControlDistance = 5;
            // 
            // lciGlobalStopped
            // 
            this.lciGlobalStopped.Control = this.lblStoppedText;
            this.lciGlobalStopped.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_Error_24;
            this.lciGlobalStopped.Location = new System.Drawing.Point(0, 192);
            this.lciGlobalStopped.Name = "lciGlobalStopped";
            this.lciGlobalStopped.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.lciGlobalStopped.Size = new System.Drawing.Size(397, 32);
            this.lciGlobalStopped.Text = "Stopped:";
            this.lciGlobalStopped.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalStopped.TextSize = new System.Drawing.Size(73, 24);
            this.lciGlobalStopped.TextToControlDistance = 5;
            // 
            // lciGlobalUnresponsive
            // 
            this.lciGlobalUnresponsive.Control = this.lblUnresponsiveText;
            this.lciGlobalUnresponsive.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_Warning_24;
            this.lciGlobalUnresponsive.Location = new System.Drawing.Point(0, 224);
            this.lciGlobalUnresponsive.Name = "lciGlobalUnresponsive";
            this.lciGlobalUnresponsive.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.lciGlobalUnresponsive.Size = new System.Drawing.Size(397, 32);
            this.lciGlobalUnresponsive.Text = "Unresponsive:";
            this.lciGlobalUnresponsive.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalUnresponsive.TextSize = new System.Drawing.Size(98, 24);
            this.lciGlobalUnresponsive.TextToControlDistance = 5;
            // 
            // lciGlobalTotalOperation
            // 
            this.lciGlobalTotalOperation.Control = this.lblTotalOperationsText;
            this.lciGlobalTotalOperation.Location = new System.Drawing.Point(0, 288);
            this.lciGlobalTotalOperation.Name = "lciGlobalTotalOperation";
            this.lciGlobalTotalOperation.Padding = new DevExpress.XtraLayout.Utils.Padding(31, 2, 2, 2);
            this.lciGlobalTotalOperation.Size = new System.Drawing.Size(397, 17);
            this.lciGlobalTotalOperation.Text = "Total operations:";
            this.lciGlobalTotalOperation.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalTotalOperation.TextSize = new System.Drawing.Size(82, 13);
            this.lciGlobalTotalOperation.TextToControlDistance = 5;
            // 
            // lciGlobalLastOperationRecieved
            // 
            this.lciGlobalLastOperationRecieved.Control = this.lblLastOperationRecText;
            this.lciGlobalLastOperationRecieved.Location = new System.Drawing.Point(0, 305);
            this.lciGlobalLastOperationRecieved.Name = "lciGlobalLastOperationRecieved";
            this.lciGlobalLastOperationRecieved.Padding = new DevExpress.XtraLayout.Utils.Padding(31, 2, 2, 2);
            this.lciGlobalLastOperationRecieved.Size = new System.Drawing.Size(397, 17);
            this.lciGlobalLastOperationRecieved.Text = "Last operation recieved:";
            this.lciGlobalLastOperationRecieved.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalLastOperationRecieved.TextSize = new System.Drawing.Size(117, 13);
            this.lciGlobalLastOperationRecieved.TextToControlDistance = 5;
            // 
            // lciGlobalLastOperation
            // 
            this.lciGlobalLastOperation.Control = this.lblLastOperationText;
            this.lciGlobalLastOperation.Location = new System.Drawing.Point(0, 322);
            this.lciGlobalLastOperation.Name = "lciGlobalLastOperation";
            this.lciGlobalLastOperation.Padding = new DevExpress.XtraLayout.Utils.Padding(31, 2, 2, 2);
            this.lciGlobalLastOperation.Size = new System.Drawing.Size(397, 17);
            this.lciGlobalLastOperation.Text = "Last operation:";
            this.lciGlobalLastOperation.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalLastOperation.TextSize = new System.Drawing.Size(73, 13);
            this.lciGlobalLastOperation.TextToControlDistance = 5;
            // 
            // lciGlobalLastOperationTextLabel
            // 
            this.lciGlobalLastOperationTextLabel.Control = this.lblLastOperationTxt;
            this.lciGlobalLastOperationTextLabel.Location = new System.Drawing.Point(0, 339);
            this.lciGlobalLastOperationTextLabel.Name = "lciGlobalLastOperationTextLabel";
            this.lciGlobalLastOperationTextLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(31, 2, 2, 2);
            this.lciGlobalLastOperationTextLabel.Size = new System.Drawing.Size(397, 17);
            this.lciGlobalLastOperationTextLabel.Text = "Last operation text:";
            this.lciGlobalLastOperationTextLabel.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalLastOperationTextLabel.TextSize = new System.Drawing.Size(96, 13);
            this.lciGlobalLastOperationTextLabel.TextToControlDistance = 5;
            // 
            // lciGlobalTitle
            // 
            this.lciGlobalTitle.Control = this.gtGlobal;
            this.lciGlobalTitle.Location = new System.Drawing.Point(0, 0);
            this.lciGlobalTitle.MaxSize = new System.Drawing.Size(0, 36);
            this.lciGlobalTitle.MinSize = new System.Drawing.Size(46, 36);
            this.lciGlobalTitle.Name = "lciGlobalTitle";
            this.lciGlobalTitle.Size = new System.Drawing.Size(397, 36);
            this.lciGlobalTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciGlobalTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciGlobalTitle.TextVisible = false;
            // 
            // lciGlobalOpeartionOverview
            // 
            this.lciGlobalOpeartionOverview.Control = this.lblOperationOverview;
            this.lciGlobalOpeartionOverview.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_Details_Thick_24;
            this.lciGlobalOpeartionOverview.Location = new System.Drawing.Point(0, 256);
            this.lciGlobalOpeartionOverview.Name = "lciGlobalOpeartionOverview";
            this.lciGlobalOpeartionOverview.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.lciGlobalOpeartionOverview.Size = new System.Drawing.Size(397, 32);
            this.lciGlobalOpeartionOverview.Text = "Operation overview";
            this.lciGlobalOpeartionOverview.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciGlobalOpeartionOverview.TextSize = new System.Drawing.Size(124, 24);
            this.lciGlobalOpeartionOverview.TextToControlDistance = 5;
            // 
            // lciStatus
            // 
            this.lciStatus.Control = this.xtraScrollableControl1;
            this.lciStatus.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Tick_24;
            this.lciStatus.Location = new System.Drawing.Point(0, 36);
            this.lciStatus.MaxSize = new System.Drawing.Size(397, 60);
            this.lciStatus.MinSize = new System.Drawing.Size(397, 60);
            this.lciStatus.Name = "lciStatus";
            this.lciStatus.Size = new System.Drawing.Size(397, 60);
            this.lciStatus.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciStatus.Text = " ";
            this.lciStatus.TextSize = new System.Drawing.Size(32, 24);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(156, 84);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0, 13);
            this.labelControl1.TabIndex = 27;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl2.Location = new System.Drawing.Point(12, 262);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(140, 17);
            this.labelControl2.TabIndex = 13;
            this.labelControl2.Text = "Unresponsive:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(156, 322);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(0, 13);
            this.labelControl3.TabIndex = 25;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl4.Location = new System.Drawing.Point(12, 84);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(140, 66);
            this.labelControl4.TabIndex = 9;
            this.labelControl4.Text = "Central instance:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(156, 262);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(0, 13);
            this.labelControl5.TabIndex = 22;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl6.Location = new System.Drawing.Point(12, 171);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(140, 70);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "Running:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(156, 305);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(0, 13);
            this.labelControl7.TabIndex = 24;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(156, 339);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(0, 13);
            this.labelControl8.TabIndex = 26;
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl9.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl9.Location = new System.Drawing.Point(12, 283);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(140, 18);
            this.labelControl9.TabIndex = 14;
            this.labelControl9.Text = "Total operations:";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(156, 154);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(0, 13);
            this.labelControl10.TabIndex = 19;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(156, 245);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(0, 13);
            this.labelControl11.TabIndex = 21;
            // 
            // groupTitle1
            // 
            this.groupTitle1.AutoSize = true;
            this.groupTitle1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupTitle1.BottomSpacing = false;
            this.groupTitle1.Image = null;
            this.groupTitle1.Location = new System.Drawing.Point(12, 12);
            this.groupTitle1.Name = "groupTitle1";
            this.groupTitle1.Size = new System.Drawing.Size(380, 34);
            this.groupTitle1.TabIndex = 8;
            this.groupTitle1.Title = "Global";
            this.groupTitle1.TopSpacing = false;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(156, 283);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(0, 13);
            this.labelControl12.TabIndex = 23;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(156, 171);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(0, 13);
            this.labelControl13.TabIndex = 20;
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl14.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl14.Location = new System.Drawing.Point(12, 322);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(140, 13);
            this.labelControl14.TabIndex = 16;
            this.labelControl14.Text = "Last operation:";
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl15.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl15.Location = new System.Drawing.Point(12, 245);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(140, 13);
            this.labelControl15.TabIndex = 12;
            this.labelControl15.Text = "Stopped:";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl16.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl16.Location = new System.Drawing.Point(12, 305);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(140, 13);
            this.labelControl16.TabIndex = 15;
            this.labelControl16.Text = "Last operation recieved:";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl17.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl17.Location = new System.Drawing.Point(12, 339);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(140, 26);
            this.labelControl17.TabIndex = 17;
            this.labelControl17.Text = "Last operation text:";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl18.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl18.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl18.Location = new System.Drawing.Point(12, 154);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(140, 13);
            this.labelControl18.TabIndex = 10;
            this.labelControl18.Text = "Auditing instances:";
            // 
            // Global
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GlobalOverview);
            this.Name = "Global";
            this.Size = new System.Drawing.Size(417, 376);
            ((System.ComponentModel.ISupportInitialize)(this.GlobalOverview)).EndInit();
            this.GlobalOverview.ResumeLayout(false);
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgGlobal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalCentralInstance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalRunning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalAuditingInstances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalStopped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalUnresponsive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalTotalOperation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalLastOperationRecieved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalLastOperation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalLastOperationTextLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGlobalOpeartionOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl GlobalOverview;
        private DevExpress.XtraLayout.LayoutControlGroup lcgGlobal;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private SelsaRen.Common.UI.Controls.GroupTitle groupTitle1;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private SelsaRen.Common.UI.Controls.GroupTitle gtGlobal;
        private DevExpress.XtraEditors.LabelControl lblLastOperationTxt;
        private DevExpress.XtraEditors.LabelControl lblLastOperationText;
        private DevExpress.XtraEditors.LabelControl lblLastOperationRecText;
        private DevExpress.XtraEditors.LabelControl lblTotalOperationsText;
        private DevExpress.XtraEditors.LabelControl lblUnresponsiveText;
        private DevExpress.XtraEditors.LabelControl lblStoppedText;
        private DevExpress.XtraEditors.LabelControl lblAuditingInstancesText;
        private DevExpress.XtraEditors.LabelControl lblRunningText;
        private DevExpress.XtraEditors.LabelControl lblCentralInstanceText;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalCentralInstance;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalRunning;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalAuditingInstances;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalStopped;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalUnresponsive;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalTotalOperation;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalLastOperationRecieved;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalLastOperation;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalLastOperationTextLabel;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalTitle;
        private DevExpress.XtraEditors.LabelControl lblOperationOverview;
        private DevExpress.XtraLayout.LayoutControlItem lciGlobalOpeartionOverview;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraEditors.LabelControl lblStatus;
        private DevExpress.XtraLayout.LayoutControlItem lciStatus;
    }
}
