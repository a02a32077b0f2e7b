namespace SelsaRen.Manage.UI.Forms
{
    partial class NewCompareForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabSchedule = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.scheduleControl = new SelsaRen.Manage.UI.Controls.ScheduleControl();
            this.txtScheduleName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcScheduleName = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabSummary = new DevExpress.XtraTab.XtraTabPage();
            this.lcSummary = new DevExpress.XtraLayout.LayoutControl();
            this.meSummary = new DevExpress.XtraEditors.MemoEdit();
            this.lcgSummary = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSummaryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabNotification = new DevExpress.XtraTab.XtraTabPage();
            this.lcNotification = new DevExpress.XtraLayout.LayoutControl();
            this.notificationControl = new SelsaRen.Manage.UI.Controls.NotificationControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciNotificationControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabFilters = new DevExpress.XtraTab.XtraTabPage();
            this.lcFilters = new DevExpress.XtraLayout.LayoutControl();
            this.filtersControl = new SelsaRen.Manage.UI.Controls.treeListControl();
            this.btnMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelsaRenDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.lcgFilters = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSaveMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSelsaRenDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabDatasources = new DevExpress.XtraTab.XtraTabPage();
            this.lcDataSources = new DevExpress.XtraLayout.LayoutControl();
            this.gtDestination = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtSource = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.cbDestinationType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbSourceType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbSourceName = new DevExpress.XtraEditors.LookUpEdit();
            this.cbDestinationName = new DevExpress.XtraEditors.LookUpEdit();
            this.lcgDataSources = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSourceServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSourceName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDestination = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDestinationServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDestinationName = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciTabControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(SelsaRen.Discover.UI.WaitForm3), true, true);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtScheduleName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcScheduleName)).BeginInit();
            this.tabSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcSummary)).BeginInit();
            this.lcSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.meSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSummaryEdit)).BeginInit();
            this.tabNotification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcNotification)).BeginInit();
            this.lcNotification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNotificationControl)).BeginInit();
            this.tabFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcFilters)).BeginInit();
            this.lcFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelsaRenDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.tabDatasources.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).BeginInit();
            this.lcDataSources.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSourceType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSourceName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.btnOk);
            this.lcRoot.Controls.Add(this.btnCancel);
            this.lcRoot.Controls.Add(this.tabControl);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(504, 540);
            this.lcRoot.TabIndex = 1;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(335, 509);
            this.btnOk.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 22);
            this.btnOk.StyleController = this.lcRoot;
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(420, 509);
            this.btnCancel.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcRoot;
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(9, 9);
            this.tabControl.Name = "tabControl";
            this.tabControl.RightToLeftLayout = DevExpress.Utils.DefaultBoolean.True;
            this.tabControl.SelectedTabPage = this.tabSchedule;
            this.tabControl.Size = new System.Drawing.Size(486, 478);
            this.tabControl.TabIndex = 4;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabSummary,
            this.tabNotification,
            this.tabFilters,
            this.tabDatasources,
            this.tabSchedule});
            this.tabControl.Selecting += new DevExpress.XtraTab.TabPageCancelEventHandler(this.tabControl_Selecting);
            // 
            // tabSchedule
            // 
            this.tabSchedule.Controls.Add(this.layoutControl1);
            this.tabSchedule.Name = "tabSchedule";
            this.tabSchedule.Size = new System.Drawing.Size(484, 453);
            this.tabSchedule.Text = "Schedule";
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.scheduleControl);
            this.layoutControl1.Controls.Add(this.txtScheduleName);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup2;
            this.layoutControl1.Size = new System.Drawing.Size(484, 453);
            this.layoutControl1.TabIndex = 5;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // scheduleControl
            // 
            this.scheduleControl.Location = new System.Drawing.Point(2, 34);
            this.scheduleControl.Name = "scheduleControl";
            this.scheduleControl.Size = new System.Drawing.Size(480, 417);
            this.scheduleControl.TabIndex = 0;
            // 
            // txtScheduleName
            // 
            this.txtScheduleName.Location = new System.Drawing.Point(81, 2);
            this.txtScheduleName.Name = "txtScheduleName";
            this.txtScheduleName.Size = new System.Drawing.Size(401, 20);
            this.txtScheduleName.StyleController = this.layoutControl1;
            this.txtScheduleName.TabIndex = 4;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.lcScheduleName});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(484, 453);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.scheduleControl;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 32);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(484, 421);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // lcScheduleName
            // 
            this.lcScheduleName.Control = this.txtScheduleName;
            this.lcScheduleName.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lcScheduleName.CustomizationFormText = "Schedule name:";
            this.lcScheduleName.Location = new System.Drawing.Point(0, 0);
            this.lcScheduleName.Name = "lcScheduleName";
            this.lcScheduleName.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
            this.lcScheduleName.Size = new System.Drawing.Size(484, 32);
            this.lcScheduleName.Text = "Schedule name:";
            this.lcScheduleName.TextSize = new System.Drawing.Size(76, 13);
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.lcSummary);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Size = new System.Drawing.Size(484, 453);
            this.tabSummary.Text = "Summary";
            // 
            // lcSummary
            // 
            this.lcSummary.AllowCustomization = false;
            this.lcSummary.Controls.Add(this.meSummary);
            this.lcSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcSummary.Location = new System.Drawing.Point(0, 0);
            this.lcSummary.Name = "lcSummary";
            this.lcSummary.OptionsView.RightToLeftMirroringApplied = true;
            this.lcSummary.Root = this.lcgSummary;
            this.lcSummary.Size = new System.Drawing.Size(484, 453);
            this.lcSummary.TabIndex = 0;
            this.lcSummary.Text = "layoutControl1";
            // 
            // meSummary
            // 
            this.meSummary.Location = new System.Drawing.Point(2, 2);
            this.meSummary.Name = "meSummary";
            this.meSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.meSummary.Size = new System.Drawing.Size(480, 449);
            this.meSummary.StyleController = this.lcSummary;
            this.meSummary.TabIndex = 4;
            this.meSummary.TextChanged += new System.EventHandler(this.meSummary_TextChanged);
            this.meSummary.ReadOnly = true;
            // 
            // lcgSummary
            // 
            this.lcgSummary.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgSummary.GroupBordersVisible = false;
            this.lcgSummary.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSummaryEdit});
            this.lcgSummary.Name = "lcgSummary";
            this.lcgSummary.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgSummary.Size = new System.Drawing.Size(484, 453);
            this.lcgSummary.TextVisible = false;
            // 
            // lciSummaryEdit
            // 
            this.lciSummaryEdit.Control = this.meSummary;
            this.lciSummaryEdit.Location = new System.Drawing.Point(0, 0);
            this.lciSummaryEdit.Name = "lciSummaryEdit";
            this.lciSummaryEdit.Size = new System.Drawing.Size(484, 453);
            this.lciSummaryEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciSummaryEdit.TextVisible = false;
            // 
            // tabNotification
            // 
            this.tabNotification.Controls.Add(this.lcNotification);
            this.tabNotification.Name = "tabNotification";
            this.tabNotification.Size = new System.Drawing.Size(484, 453);
            this.tabNotification.Text = "Notification";
            // 
            // lcNotification
            // 
            this.lcNotification.AllowCustomization = false;
            this.lcNotification.Controls.Add(this.notificationControl);
            this.lcNotification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcNotification.Location = new System.Drawing.Point(0, 0);
            this.lcNotification.Name = "lcNotification";
            this.lcNotification.Root = this.layoutControlGroup1;
            this.lcNotification.Size = new System.Drawing.Size(484, 453);
            this.lcNotification.TabIndex = 1;
            this.lcNotification.Text = "layoutControl1";
            // 
            // notificationControl
            // 
            this.notificationControl.Location = new System.Drawing.Point(2, 2);
            this.notificationControl.Margin = new System.Windows.Forms.Padding(5);
            this.notificationControl.Name = "notificationControl";
            this.notificationControl.NotificationInfo = null;
            this.notificationControl.Size = new System.Drawing.Size(480, 449);
            this.notificationControl.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciNotificationControl});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(484, 453);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciNotificationControl
            // 
            this.lciNotificationControl.Control = this.notificationControl;
            this.lciNotificationControl.Location = new System.Drawing.Point(0, 0);
            this.lciNotificationControl.Name = "lciNotificationControl";
            this.lciNotificationControl.Size = new System.Drawing.Size(484, 453);
            this.lciNotificationControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciNotificationControl.TextVisible = false;
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.lcFilters);
            this.tabFilters.Name = "tabFilters";
            this.tabFilters.Size = new System.Drawing.Size(484, 453);
            this.tabFilters.Text = "Filters";
            // 
            // lcFilters
            // 
            this.lcFilters.AllowCustomization = false;
            this.lcFilters.Controls.Add(this.filtersControl);
            this.lcFilters.Controls.Add(this.btnMyDefaults);
            this.lcFilters.Controls.Add(this.btnSelsaRenDefaults);
            this.lcFilters.Controls.Add(this.btnSaveMyDefaults);
            this.lcFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcFilters.Location = new System.Drawing.Point(0, 0);
            this.lcFilters.Name = "lcFilters";
            this.lcFilters.OptionsView.RightToLeftMirroringApplied = true;
            this.lcFilters.Root = this.lcgFilters;
            this.lcFilters.Size = new System.Drawing.Size(484, 453);
            this.lcFilters.TabIndex = 0;
            this.lcFilters.Text = "layoutControl1";
            // 
            // filtersControl
            // 
            this.filtersControl.Location = new System.Drawing.Point(2, 2);
            this.filtersControl.Name = "filtersControl";
            this.filtersControl.Size = new System.Drawing.Size(480, 423);
            this.filtersControl.TabIndex = 7;
            // 
            // btnMyDefaults
            // 
            this.btnMyDefaults.Location = new System.Drawing.Point(106, 429);
            this.btnMyDefaults.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnMyDefaults.Name = "btnMyDefaults";
            this.btnMyDefaults.Size = new System.Drawing.Size(75, 22);
            this.btnMyDefaults.StyleController = this.lcFilters;
            this.btnMyDefaults.TabIndex = 6;
            this.btnMyDefaults.Text = "My defaults";
            this.btnMyDefaults.Click += new System.EventHandler(this.btnMyDefaults_Click);
            // 
            // btnSelsaRenDefaults
            // 
            this.btnSelsaRenDefaults.Location = new System.Drawing.Point(2, 429);
            this.btnSelsaRenDefaults.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnSelsaRenDefaults.Name = "btnSelsaRenDefaults";
            this.btnSelsaRenDefaults.Size = new System.Drawing.Size(94, 22);
            this.btnSelsaRenDefaults.StyleController = this.lcFilters;
            this.btnSelsaRenDefaults.TabIndex = 5;
            this.btnSelsaRenDefaults.Text = "SelsaRen defaults";
            this.btnSelsaRenDefaults.Click += new System.EventHandler(this.btnSelsaRenDefaults_Click);
            // 
            // btnSaveMyDefaults
            // 
            this.btnSaveMyDefaults.Location = new System.Drawing.Point(392, 429);
            this.btnSaveMyDefaults.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnSaveMyDefaults.Name = "btnSaveMyDefaults";
            this.btnSaveMyDefaults.Size = new System.Drawing.Size(90, 22);
            this.btnSaveMyDefaults.StyleController = this.lcFilters;
            this.btnSaveMyDefaults.TabIndex = 4;
            this.btnSaveMyDefaults.Text = "Save my defaults";
            this.btnSaveMyDefaults.Click += new System.EventHandler(this.btnSaveMyDefaults_Click);
            // 
            // lcgFilters
            // 
            this.lcgFilters.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgFilters.GroupBordersVisible = false;
            this.lcgFilters.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem4,
            this.lciSaveMyDefaults,
            this.lciSelsaRenDefaults,
            this.lciMyDefaults,
            this.layoutControlItem2});
            this.lcgFilters.Name = "lcgFilters";
            this.lcgFilters.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgFilters.Size = new System.Drawing.Size(484, 453);
            this.lcgFilters.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(183, 427);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(207, 26);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSaveMyDefaults
            // 
            this.lciSaveMyDefaults.Control = this.btnSaveMyDefaults;
            this.lciSaveMyDefaults.Location = new System.Drawing.Point(390, 427);
            this.lciSaveMyDefaults.MaxSize = new System.Drawing.Size(94, 26);
            this.lciSaveMyDefaults.MinSize = new System.Drawing.Size(94, 26);
            this.lciSaveMyDefaults.Name = "lciSaveMyDefaults";
            this.lciSaveMyDefaults.Size = new System.Drawing.Size(94, 26);
            this.lciSaveMyDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSaveMyDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciSaveMyDefaults.TextVisible = false;
            // 
            // lciSelsaRenDefaults
            // 
            this.lciSelsaRenDefaults.Control = this.btnSelsaRenDefaults;
            this.lciSelsaRenDefaults.Location = new System.Drawing.Point(0, 427);
            this.lciSelsaRenDefaults.MaxSize = new System.Drawing.Size(104, 26);
            this.lciSelsaRenDefaults.MinSize = new System.Drawing.Size(104, 26);
            this.lciSelsaRenDefaults.Name = "lciSelsaRenDefaults";
            this.lciSelsaRenDefaults.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.lciSelsaRenDefaults.Size = new System.Drawing.Size(104, 26);
            this.lciSelsaRenDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSelsaRenDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciSelsaRenDefaults.TextVisible = false;
            // 
            // lciMyDefaults
            // 
            this.lciMyDefaults.Control = this.btnMyDefaults;
            this.lciMyDefaults.Location = new System.Drawing.Point(104, 427);
            this.lciMyDefaults.MaxSize = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.MinSize = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.Name = "lciMyDefaults";
            this.lciMyDefaults.Size = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciMyDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciMyDefaults.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.filtersControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(484, 427);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // tabDatasources
            // 
            this.tabDatasources.Controls.Add(this.lcDataSources);
            this.tabDatasources.Name = "tabDatasources";
            this.tabDatasources.Size = new System.Drawing.Size(484, 453);
            this.tabDatasources.Text = "Data sources";
            // 
            // lcDataSources
            // 
            this.lcDataSources.AllowCustomization = false;
            this.lcDataSources.Controls.Add(this.gtDestination);
            this.lcDataSources.Controls.Add(this.gtSource);
            this.lcDataSources.Controls.Add(this.cbDestinationType);
            this.lcDataSources.Controls.Add(this.cbSourceType);
            this.lcDataSources.Controls.Add(this.cbSourceName);
            this.lcDataSources.Controls.Add(this.cbDestinationName);
            this.lcDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDataSources.Location = new System.Drawing.Point(0, 0);
            this.lcDataSources.Name = "lcDataSources";
            this.lcDataSources.OptionsView.RightToLeftMirroringApplied = true;
            this.lcDataSources.Root = this.lcgDataSources;
            this.lcDataSources.Size = new System.Drawing.Size(484, 453);
            this.lcDataSources.TabIndex = 0;
            this.lcDataSources.Text = "layoutControl1";
            // 
            // gtDestination
            // 
            this.gtDestination.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtDestination.BottomSpacing = true;
            this.gtDestination.Image = null;
            this.gtDestination.Location = new System.Drawing.Point(2, 94);
            this.gtDestination.Name = "gtDestination";
            this.gtDestination.Size = new System.Drawing.Size(346, 53);
            this.gtDestination.TabIndex = 6;
            this.gtDestination.Title = "Destination";
            this.gtDestination.TopSpacing = true;
            // 
            // gtSource
            // 
            this.gtSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtSource.BottomSpacing = true;
            this.gtSource.Image = null;
            this.gtSource.Location = new System.Drawing.Point(2, 2);
            this.gtSource.Name = "gtSource";
            this.gtSource.Size = new System.Drawing.Size(346, 40);
            this.gtSource.TabIndex = 4;
            this.gtSource.Title = "Source";
            this.gtSource.TopSpacing = false;
            // 
            // cbDestinationType
            // 
            this.cbDestinationType.Location = new System.Drawing.Point(56, 151);
            this.cbDestinationType.Name = "cbDestinationType";
            this.cbDestinationType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDestinationType.Properties.DropDownRows = 2;
            this.cbDestinationType.Size = new System.Drawing.Size(292, 20);
            this.cbDestinationType.StyleController = this.lcDataSources;
            this.cbDestinationType.TabIndex = 5;
            this.cbDestinationType.SelectedIndexChanged += new System.EventHandler(this.cbDestinationType_SelectedIndexChanged);
            // 
            // cbSourceType
            // 
            this.cbSourceType.Location = new System.Drawing.Point(56, 46);
            this.cbSourceType.Name = "cbSourceType";
            this.cbSourceType.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cbSourceType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSourceType.Properties.DropDownRows = 2;
            this.cbSourceType.Size = new System.Drawing.Size(292, 20);
            this.cbSourceType.StyleController = this.lcDataSources;
            this.cbSourceType.TabIndex = 5;
            this.cbSourceType.SelectedIndexChanged += new System.EventHandler(this.cbSourceType_SelectedIndexChanged);
            // 
            // cbSourceName
            // 
            this.cbSourceName.Location = new System.Drawing.Point(56, 70);
            this.cbSourceName.Name = "cbSourceName";
            this.cbSourceName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSourceName.Properties.NullText = "";
            this.cbSourceName.Properties.PopupSizeable = false;
            this.cbSourceName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cbSourceName.Size = new System.Drawing.Size(292, 20);
            this.cbSourceName.StyleController = this.lcDataSources;
            this.cbSourceName.TabIndex = 5;
            // 
            // cbDestinationName
            // 
            this.cbDestinationName.Location = new System.Drawing.Point(56, 175);
            this.cbDestinationName.Name = "cbDestinationName";
            this.cbDestinationName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDestinationName.Properties.NullText = "";
            this.cbDestinationName.Properties.PopupSizeable = false;
            this.cbDestinationName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cbDestinationName.Size = new System.Drawing.Size(292, 20);
            this.cbDestinationName.StyleController = this.lcDataSources;
            this.cbDestinationName.TabIndex = 5;
            // 
            // lcgDataSources
            // 
            this.lcgDataSources.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgDataSources.GroupBordersVisible = false;
            this.lcgDataSources.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.lciSourceServer,
            this.emptySpaceItem2,
            this.lciSourceName,
            this.lciDestination,
            this.lciDestinationServer,
            this.lciDestinationName,
            this.emptySpaceItem3});
            this.lcgDataSources.Name = "Root";
            this.lcgDataSources.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDataSources.Size = new System.Drawing.Size(484, 453);
            this.lcgDataSources.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gtSource;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(350, 44);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // lciSourceServer
            // 
            this.lciSourceServer.Control = this.cbSourceType;
            this.lciSourceServer.Location = new System.Drawing.Point(0, 44);
            this.lciSourceServer.Name = "lciSourceServer";
            this.lciSourceServer.Size = new System.Drawing.Size(350, 24);
            this.lciSourceServer.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciSourceServer.Text = "Type:";
            this.lciSourceServer.TextSize = new System.Drawing.Size(31, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 197);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(350, 256);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem2.ShowInCustomizationForm = false;
            // 
            // lciSourceName
            // 
            this.lciSourceName.Control = this.cbSourceName;
            this.lciSourceName.CustomizationFormText = "Server:";
            this.lciSourceName.Location = new System.Drawing.Point(0, 68);
            this.lciSourceName.Name = "lciSourceName";
            this.lciSourceName.Size = new System.Drawing.Size(350, 24);
            this.lciSourceName.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciSourceName.Text = "Name:";
            this.lciSourceName.TextSize = new System.Drawing.Size(31, 13);
            // 
            // lciDestination
            // 
            this.lciDestination.Control = this.gtDestination;
            this.lciDestination.Location = new System.Drawing.Point(0, 92);
            this.lciDestination.Name = "lciDestination";
            this.lciDestination.Size = new System.Drawing.Size(350, 57);
            this.lciDestination.TextSize = new System.Drawing.Size(0, 0);
            this.lciDestination.TextVisible = false;
            // 
            // lciDestinationServer
            // 
            this.lciDestinationServer.Control = this.cbDestinationType;
            this.lciDestinationServer.CustomizationFormText = "Server:";
            this.lciDestinationServer.Location = new System.Drawing.Point(0, 149);
            this.lciDestinationServer.Name = "lciDestinationServer";
            this.lciDestinationServer.Size = new System.Drawing.Size(350, 24);
            this.lciDestinationServer.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciDestinationServer.Text = "Type:";
            this.lciDestinationServer.TextSize = new System.Drawing.Size(31, 13);
            // 
            // lciDestinationName
            // 
            this.lciDestinationName.Control = this.cbDestinationName;
            this.lciDestinationName.CustomizationFormText = "Server:";
            this.lciDestinationName.Location = new System.Drawing.Point(0, 173);
            this.lciDestinationName.Name = "lciDestinationName";
            this.lciDestinationName.Size = new System.Drawing.Size(350, 24);
            this.lciDestinationName.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciDestinationName.Text = "Name:";
            this.lciDestinationName.TextSize = new System.Drawing.Size(31, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(350, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(134, 453);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem3.ShowInCustomizationForm = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciTabControl,
            this.emptySpaceItem1,
            this.lciCancel,
            this.lciOk});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.Root.Size = new System.Drawing.Size(504, 540);
            this.Root.TextVisible = false;
            // 
            // lciTabControl
            // 
            this.lciTabControl.Control = this.tabControl;
            this.lciTabControl.Location = new System.Drawing.Point(0, 0);
            this.lciTabControl.Name = "lciTabControl";
            this.lciTabControl.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 20);
            this.lciTabControl.Size = new System.Drawing.Size(490, 500);
            this.lciTabControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciTabControl.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 500);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(326, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCancel
            // 
            this.lciCancel.Control = this.btnCancel;
            this.lciCancel.Location = new System.Drawing.Point(405, 500);
            this.lciCancel.MaxSize = new System.Drawing.Size(85, 26);
            this.lciCancel.MinSize = new System.Drawing.Size(85, 26);
            this.lciCancel.Name = "lciCancel";
            this.lciCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 2, 2, 2);
            this.lciCancel.Size = new System.Drawing.Size(85, 26);
            this.lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciCancel.TextVisible = false;
            // 
            // lciOk
            // 
            this.lciOk.Control = this.btnOk;
            this.lciOk.Location = new System.Drawing.Point(326, 500);
            this.lciOk.MaxSize = new System.Drawing.Size(79, 26);
            this.lciOk.MinSize = new System.Drawing.Size(79, 26);
            this.lciOk.Name = "lciOk";
            this.lciOk.Size = new System.Drawing.Size(79, 26);
            this.lciOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciOk.TextVisible = false;
            // 
            // popupMenu
            // 
            this.popupMenu.Name = "popupMenu";
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // NewCompareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(504, 540);
            this.Controls.Add(this.lcRoot);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(476, 548);
            this.Name = "NewCompareForm";
            this.Text = "Compare";
            this.Shown += new System.EventHandler(this.NewCompareForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabSchedule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtScheduleName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcScheduleName)).EndInit();
            this.tabSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcSummary)).EndInit();
            this.lcSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.meSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSummaryEdit)).EndInit();
            this.tabNotification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcNotification)).EndInit();
            this.lcNotification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNotificationControl)).EndInit();
            this.tabFilters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcFilters)).EndInit();
            this.lcFilters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelsaRenDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.tabDatasources.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).EndInit();
            this.lcDataSources.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSourceType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSourceName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabDatasources;
        private DevExpress.XtraTab.XtraTabPage tabFilters;
        private DevExpress.XtraTab.XtraTabPage tabSummary;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem lciTabControl;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciOk;
        private DevExpress.XtraLayout.LayoutControl lcDataSources;
        private SelsaRen.Common.UI.Controls.GroupTitle gtSource;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDataSources;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciSourceServer;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciSourceName;
        private SelsaRen.Common.UI.Controls.GroupTitle gtDestination;
        private DevExpress.XtraLayout.LayoutControlItem lciDestination;
        private DevExpress.XtraEditors.ComboBoxEdit cbDestinationType;
        private DevExpress.XtraLayout.LayoutControlItem lciDestinationServer;
        private DevExpress.XtraLayout.LayoutControlItem lciDestinationName;
        private DevExpress.XtraLayout.LayoutControl lcFilters;
        private DevExpress.XtraLayout.LayoutControlGroup lcgFilters;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaults;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaults;
        private DevExpress.XtraEditors.SimpleButton btnSaveMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciSaveMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciSelsaRenDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciMyDefaults;
        private DevExpress.XtraLayout.LayoutControl lcSummary;
        private DevExpress.XtraEditors.MemoEdit meSummary;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSummary;
        private DevExpress.XtraLayout.LayoutControlItem lciSummaryEdit;
        private DevExpress.XtraTab.XtraTabPage tabNotification;
        private DevExpress.XtraTab.XtraTabPage tabSchedule;
        private Controls.ScheduleControl scheduleControl;
        private Controls.NotificationControl notificationControl;
        private DevExpress.XtraLayout.LayoutControl lcNotification;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem lciNotificationControl;
        private DevExpress.XtraEditors.ComboBoxEdit cbSourceType;
        private DevExpress.XtraEditors.LookUpEdit cbSourceName;
        private DevExpress.XtraEditors.LookUpEdit cbDestinationName;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private Controls.treeListControl filtersControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.TextEdit txtScheduleName;
        private DevExpress.XtraLayout.LayoutControlItem lcScheduleName;
    }
}
