/*
 * Builds a scheduled server discovery job from the scan, schedule and notification settings on
 * this dialog and hands it to a task execution dialog or to the controller for scheduling. Which
 * constructor runs sets the mode: a blank new job, editing a given JobInfo, or an audit run driven
 * by external options that reuses the first stored audit job if there is one. m_jobInfo holds that
 * job, and null there means a fresh JobInfo is built on submit; auditServers travels with either
 * job to the scheduler. The OK button, and the new-job path of SchedulerAudit, run ValidateForm
 * first, then SetDiscoveryMethods copies the scan control state into a new DiscoveryCommand. The
 * Summary tab text is rebuilt from the current control values each time that tab is selected, and
 * its memo picks its scroll bars after every text change.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib.Schedule;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using SelsaRen.Manage.Shared.Activities;
using System.Windows.Forms.VisualStyles;
using SelsaRen.Manage.UI.Properties;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using SelsaRen.Common.ProductSpecific;

namespace SelsaRen.Manage.UI.Forms
{
    public class NewDiscoveryScheduleForm : axBaseForm
    {
        List<string> auditArguments = new List<string>();
        /// <summary>
        /// Server names handed to ScheduleJob or TaskExecutionForm with the job; only the audit
        /// setup fills it, so for other modes it stays an empty list.
        /// </summary>
        List<string> auditServers = new List<string>();
        /// <summary>
        /// Set only by the audit constructor; when true, SetDiscoveryMethods forces SQL and SSRP
        /// scanning on and new jobs are flagged IsAudit.
        /// </summary>
        bool isAudit = false;

        /// <summary>
        /// Null while creating a new schedule; otherwise the job being edited or the stored audit
        /// job, which btnOk_Click updates in place instead of building a new one.
        /// </summary>
        JobInfo m_jobInfo;
        /// <summary>
        /// Rebuilt by AddFolders on each call; its items are mirrored one for one into the
        /// cbFolders drop-down.
        /// </summary>
        FolderDatasource m_folders = new FolderDatasource();
        string m_NewFolder = "New folder";
        /// <summary>
        /// Value put into cbFolders whenever the folder check box is ticked.
        /// </summary>
        string m_DefatulString = "General";

        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabSummary;
        private DevExpress.XtraLayout.LayoutControl lcSummary;
        private DevExpress.XtraEditors.MemoEdit meSummary;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSummary;
        private DevExpress.XtraLayout.LayoutControlItem lciSummaryEdit;
        private DevExpress.XtraTab.XtraTabPage tabNotification;
        private DevExpress.XtraLayout.LayoutControl lcNotification;
        private SelsaRen.Manage.UI.Controls.NotificationControl notificationControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem lciNotificationControl;
        private DevExpress.XtraTab.XtraTabPage tabSchedule;
        private DevExpress.XtraLayout.LayoutControlItem lciTabControl;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciOk;
        private DevExpress.XtraTab.XtraTabPage tabScanOptions;
        private DevExpress.XtraLayout.LayoutControl lcDataSources;
        private SelsaRen.Manage.UI.Controls.ScanControl scanControl1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgScanOptions;
        private DevExpress.XtraLayout.LayoutControlItem lciScanControl;
        private DevExpress.XtraEditors.SimpleButton btnAxDefaults;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaults;
        private DevExpress.XtraEditors.SimpleButton btnSaveMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciMyDefaults;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciSaveMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciApexDefaults;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private SelsaRen.Manage.UI.Controls.ScheduleControl scheduleControl;
        private DevExpress.XtraEditors.TextEdit txtScheduleName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem lcScheduleName;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.ComboBoxEdit cbFolders;
        private DevExpress.XtraEditors.CheckEdit ceDefaultFolders;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem loCheckFolder;
        private DevExpress.XtraLayout.LayoutControlItem loFolders;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The tab pages are added in the order Summary, Notification, Scan,
        /// Schedule, so Summary is page index 0, which tabControl_Selecting relies on; the Schedule
        /// page is selected first. This is where the OK, Cancel, tab Selecting, memo TextChanged
        /// and folder CheckedChanged handlers are attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            SelsaRen.Manage.Shared.Info.NotificationInfo notificationInfo1 = new SelsaRen.Manage.Shared.Info.NotificationInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDiscoveryScheduleForm));
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabSchedule = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.scheduleControl = new SelsaRen.Manage.UI.Controls.ScheduleControl();
            this.txtScheduleName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcScheduleName = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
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
            this.tabScanOptions = new DevExpress.XtraTab.XtraTabPage();
            this.lcDataSources = new DevExpress.XtraLayout.LayoutControl();
            this.cbFolders = new DevExpress.XtraEditors.ComboBoxEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.ceDefaultFolders = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnAxDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.scanControl1 = new SelsaRen.Manage.UI.Controls.ScanControl();
            this.lcgScanOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciScanControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSaveMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciApexDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.loCheckFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.loFolders = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciTabControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();

            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtScheduleName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcScheduleName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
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
            this.tabScanOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).BeginInit();
            this.lcDataSources.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefaultFolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgScanOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciScanControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApexDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loCheckFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();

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
            this.lcRoot.Size = new System.Drawing.Size(508, 608);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(339, 577);
            this.btnOk.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 22);
            this.btnOk.StyleController = this.lcRoot;
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(424, 577);
            this.btnCancel.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcRoot;
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(7, 7);
            this.tabControl.Name = "tabControl";
            this.tabControl.RightToLeftLayout = DevExpress.Utils.DefaultBoolean.True;
            this.tabControl.SelectedTabPage = this.tabSchedule;

            this.tabControl.Size = new System.Drawing.Size(494, 553);
            this.tabControl.TabIndex = 5;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabSummary,
            this.tabNotification,
            this.tabScanOptions,
            this.tabSchedule});
            this.tabControl.Selecting += new DevExpress.XtraTab.TabPageCancelEventHandler(this.tabControl_Selecting);
            // 
            // tabSchedule
            // 
            this.tabSchedule.Controls.Add(this.layoutControl1);
            this.tabSchedule.Name = "tabSchedule";
            this.tabSchedule.Size = new System.Drawing.Size(492, 528);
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
            this.layoutControl1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.layoutControl1.Root = this.layoutControlGroup2;
            this.layoutControl1.Size = new System.Drawing.Size(492, 528);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // scheduleControl
            // 
            this.scheduleControl.Location = new System.Drawing.Point(12, 48);
            this.scheduleControl.Name = "scheduleControl";
            this.scheduleControl.Size = new System.Drawing.Size(468, 388);
            this.scheduleControl.TabIndex = 5;
            // 
            // txtScheduleName
            // 
            this.txtScheduleName.Location = new System.Drawing.Point(91, 12);
            this.txtScheduleName.Name = "txtScheduleName";
            this.txtScheduleName.Size = new System.Drawing.Size(389, 20);
            this.txtScheduleName.StyleController = this.layoutControl1;
            this.txtScheduleName.TabIndex = 4;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcScheduleName,
            this.emptySpaceItem2,
            this.emptySpaceItem4,
            this.layoutControlItem2});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(492, 528);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // lcScheduleName
            // 
            this.lcScheduleName.Control = this.txtScheduleName;
            this.lcScheduleName.Location = new System.Drawing.Point(0, 0);
            this.lcScheduleName.Name = "lcScheduleName";
            this.lcScheduleName.Size = new System.Drawing.Size(472, 24);
            this.lcScheduleName.Text = "Schedule name:";
            this.lcScheduleName.TextSize = new System.Drawing.Size(76, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 428);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(472, 80);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(472, 12);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.scheduleControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 36);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(472, 392);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.lcSummary);
            this.tabSummary.Name = "tabSummary";

            this.tabSummary.Size = new System.Drawing.Size(492, 528);
            this.tabSummary.Text = "Summary";
            // 
            // lcSummary
            // 
            this.lcSummary.Controls.Add(this.meSummary);
            this.lcSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcSummary.Location = new System.Drawing.Point(0, 0);
            this.lcSummary.Name = "lcSummary";
            this.lcSummary.OptionsView.RightToLeftMirroringApplied = true;
            this.lcSummary.Root = this.lcgSummary;
            this.lcSummary.Size = new System.Drawing.Size(492, 528);
            this.lcSummary.TabIndex = 0;
            this.lcSummary.Text = "layoutControl1";
            // 
            // meSummary
            // 
            this.meSummary.Location = new System.Drawing.Point(0, 0);
            this.meSummary.Name = "meSummary";
            this.meSummary.Properties.ReadOnly = true;
            this.meSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.meSummary.Size = new System.Drawing.Size(492, 528);
            this.meSummary.StyleController = this.lcSummary;
            this.meSummary.TabIndex = 4;
            this.meSummary.TextChanged += new System.EventHandler(this.meSummary_TextChanged);
            // 
            // lcgSummary
            // 
            this.lcgSummary.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgSummary.GroupBordersVisible = false;
            this.lcgSummary.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSummaryEdit});
            this.lcgSummary.Name = "lcgSummary";
            this.lcgSummary.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgSummary.Size = new System.Drawing.Size(492, 528);
            this.lcgSummary.TextVisible = false;
            // 
            // lciSummaryEdit
            // 
            this.lciSummaryEdit.Control = this.meSummary;
            this.lciSummaryEdit.Location = new System.Drawing.Point(0, 0);
            this.lciSummaryEdit.Name = "lciSummaryEdit";
            this.lciSummaryEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciSummaryEdit.Size = new System.Drawing.Size(492, 528);
            this.lciSummaryEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciSummaryEdit.TextVisible = false;
            // 
            // tabNotification
            // 
            this.tabNotification.Controls.Add(this.lcNotification);
            this.tabNotification.Name = "tabNotification";

            this.tabNotification.Size = new System.Drawing.Size(492, 528);
            this.tabNotification.Text = "Notification";
            // 
            // lcNotification
            // 
            this.lcNotification.Controls.Add(this.notificationControl);
            this.lcNotification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcNotification.Location = new System.Drawing.Point(0, 0);
            this.lcNotification.Name = "lcNotification";
            this.lcNotification.Root = this.layoutControlGroup1;
            this.lcNotification.Size = new System.Drawing.Size(492, 528);
            this.lcNotification.TabIndex = 1;
            this.lcNotification.Text = "layoutControl1";
            // 
            // notificationControl
            // 
            this.notificationControl.Location = new System.Drawing.Point(2, 12);
            this.notificationControl.Margin = new System.Windows.Forms.Padding(5);
            this.notificationControl.Name = "notificationControl";
            notificationInfo1.EventCount = 0;
            notificationInfo1.NotifyOn = ((System.Collections.Generic.List<SelsaRen.Manage.Shared.Enums.NotifyEvents>)(resources.GetObject("notificationInfo1.NotifyOn")));
            this.notificationControl.NotificationInfo = null;
            this.notificationControl.Size = new System.Drawing.Size(488, 504);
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
            this.layoutControlGroup1.Size = new System.Drawing.Size(492, 528);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 10);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciNotificationControl
            // 
            this.lciNotificationControl.Control = this.notificationControl;
            this.lciNotificationControl.Location = new System.Drawing.Point(0, 0);
            this.lciNotificationControl.Name = "lciNotificationControl";
            this.lciNotificationControl.Size = new System.Drawing.Size(492, 508);
            this.lciNotificationControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciNotificationControl.TextVisible = false;
            // 
            // tabScanOptions
            // 
            this.tabScanOptions.Controls.Add(this.lcDataSources);
            this.tabScanOptions.Name = "tabScanOptions";

            this.tabScanOptions.Size = new System.Drawing.Size(492, 528);
            this.tabScanOptions.Text = "Scan";
            // 
            // lcDataSources
            // 
            this.lcDataSources.Controls.Add(this.cbFolders);
            this.lcDataSources.Controls.Add(this.ceDefaultFolders);
            this.lcDataSources.Controls.Add(this.labelControl1);
            this.lcDataSources.Controls.Add(this.btnAxDefaults);
            this.lcDataSources.Controls.Add(this.btnMyDefaults);
            this.lcDataSources.Controls.Add(this.btnSaveMyDefaults);
            this.lcDataSources.Controls.Add(this.scanControl1);
            this.lcDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDataSources.Location = new System.Drawing.Point(0, 0);
            this.lcDataSources.Name = "lcDataSources";
            this.lcDataSources.OptionsView.RightToLeftMirroringApplied = true;
            this.lcDataSources.Root = this.lcgScanOptions;
            this.lcDataSources.Size = new System.Drawing.Size(492, 528);
            this.lcDataSources.TabIndex = 0;
            this.lcDataSources.Text = "layoutControl1";
            // 
            // cbFolders
            // 
            this.cbFolders.Enabled = false;
            this.cbFolders.Location = new System.Drawing.Point(218, 35);
            this.cbFolders.MenuManager = this.barManager1;
            this.cbFolders.Name = "cbFolders";
            this.cbFolders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cbFolders.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbFolders.Size = new System.Drawing.Size(262, 20);
            this.cbFolders.StyleController = this.lcDataSources;
            this.cbFolders.TabIndex = 13;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(508, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 608);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(508, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 608);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(508, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 608);
            // 
            // ceDefaultFolders
            // 
            this.ceDefaultFolders.Location = new System.Drawing.Point(38, 35);
            this.ceDefaultFolders.MenuManager = this.barManager1;
            this.ceDefaultFolders.Name = "ceDefaultFolders";
            this.ceDefaultFolders.Properties.Caption = "Add discovered SQL Servers to:";
            this.ceDefaultFolders.Size = new System.Drawing.Size(176, 20);
            this.ceDefaultFolders.StyleController = this.lcDataSources;
            this.ceDefaultFolders.TabIndex = 12;
            this.ceDefaultFolders.CheckedChanged += new System.EventHandler(this.ceDefaultFolders_CheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelControl1.Size = new System.Drawing.Size(39, 13);
            this.labelControl1.StyleController = this.lcDataSources;
            this.labelControl1.TabIndex = 11;
            this.labelControl1.Text = "Folder:";
            // 
            // btnAxDefaults
            // 
            this.btnAxDefaults.Location = new System.Drawing.Point(12, 496);
            this.btnAxDefaults.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnAxDefaults.Name = "btnAxDefaults";
            this.btnAxDefaults.Size = new System.Drawing.Size(108, 22);
            this.btnAxDefaults.StyleController = this.lcDataSources;
            this.btnAxDefaults.TabIndex = 10;
            this.btnAxDefaults.Text = "SelsaRen defaults";
            // 
            // btnMyDefaults
            // 
            this.btnMyDefaults.Location = new System.Drawing.Point(132, 496);
            this.btnMyDefaults.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnMyDefaults.Name = "btnMyDefaults";
            this.btnMyDefaults.Size = new System.Drawing.Size(112, 22);
            this.btnMyDefaults.StyleController = this.lcDataSources;
            this.btnMyDefaults.TabIndex = 9;
            this.btnMyDefaults.Text = "My defaults";
            // 
            // btnSaveMyDefaults
            // 
            this.btnSaveMyDefaults.Location = new System.Drawing.Point(370, 496);
            this.btnSaveMyDefaults.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnSaveMyDefaults.Name = "btnSaveMyDefaults";
            this.btnSaveMyDefaults.Size = new System.Drawing.Size(110, 22);
            this.btnSaveMyDefaults.StyleController = this.lcDataSources;
            this.btnSaveMyDefaults.TabIndex = 8;
            this.btnSaveMyDefaults.Text = "Save my defaults";
            // 
            // scanControl1
            // 
            this.scanControl1.DomainName = "";
            this.scanControl1.DomainPassword = "";
            this.scanControl1.DomainScanEnabled = true;
            this.scanControl1.DomainUser = "";
            this.scanControl1.IpRangeFrom = "";
            this.scanControl1.IpRangeTo = "";
            this.scanControl1.IpScanEnabled = false;
            this.scanControl1.Location = new System.Drawing.Point(2, 59);
            this.scanControl1.Name = "scanControl1";
            this.scanControl1.OtherScanEnable = false;
            this.scanControl1.PortRangeFrom = 0;
            this.scanControl1.PortRangeTo = 0;
            this.scanControl1.PortScanEnabled = false;
            this.scanControl1.ScmScanEnabled = false;
            this.scanControl1.Size = new System.Drawing.Size(478, 423);
            this.scanControl1.SQLScanEnabled = true;
            this.scanControl1.SSASScanEnabled = false;
            this.scanControl1.SSISScanEnabled = false;
            this.scanControl1.SsrpScanEnabled = false;
            this.scanControl1.SSRSScanEnabled = false;
            this.scanControl1.TabIndex = 4;
            this.scanControl1.WmiScanEnabled = false;
            // 
            // lcgScanOptions
            // 
            this.lcgScanOptions.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgScanOptions.GroupBordersVisible = false;
            this.lcgScanOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciScanControl,
            this.lciMyDefaults,
            this.emptySpaceItem3,
            this.lciSaveMyDefaults,
            this.lciApexDefaults,
            this.layoutControlItem1,
            this.loCheckFolder,
            this.loFolders,
            this.emptySpaceItem5});
            this.lcgScanOptions.Name = "lcgScanOptions";
            this.lcgScanOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgScanOptions.Size = new System.Drawing.Size(492, 528);
            this.lcgScanOptions.TextVisible = false;
            // 
            // lciScanControl
            // 
            this.lciScanControl.BestFitWeight = 0;
            this.lciScanControl.Control = this.scanControl1;
            this.lciScanControl.Location = new System.Drawing.Point(0, 57);
            this.lciScanControl.MinSize = new System.Drawing.Size(1, 1);
            this.lciScanControl.Name = "lciScanControl";
            this.lciScanControl.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 12, 2, 10);
            this.lciScanControl.Size = new System.Drawing.Size(492, 435);
            this.lciScanControl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciScanControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciScanControl.TextVisible = false;
            // 
            // lciMyDefaults
            // 
            this.lciMyDefaults.Control = this.btnMyDefaults;
            this.lciMyDefaults.Location = new System.Drawing.Point(122, 494);
            this.lciMyDefaults.Name = "lciMyDefaults";
            this.lciMyDefaults.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 10);
            this.lciMyDefaults.Size = new System.Drawing.Size(124, 34);
            this.lciMyDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciMyDefaults.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(246, 494);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(122, 34);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSaveMyDefaults
            // 
            this.lciSaveMyDefaults.Control = this.btnSaveMyDefaults;
            this.lciSaveMyDefaults.Location = new System.Drawing.Point(368, 494);
            this.lciSaveMyDefaults.Name = "lciSaveMyDefaults";
            this.lciSaveMyDefaults.Size = new System.Drawing.Size(124, 34);
            this.lciSaveMyDefaults.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 10, 0, 0);
            this.lciSaveMyDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciSaveMyDefaults.TextVisible = false;
            // 
            // lciApexDefaults
            // 
            this.lciApexDefaults.Control = this.btnAxDefaults;
            this.lciApexDefaults.Location = new System.Drawing.Point(0, 494);
            this.lciApexDefaults.Name = "lciApexDefaults";
            this.lciApexDefaults.Size = new System.Drawing.Size(122, 34);
            this.lciApexDefaults.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            this.lciApexDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciApexDefaults.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 10, 10);
            this.layoutControlItem1.Size = new System.Drawing.Size(492, 33);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // loCheckFolder
            // 
            this.loCheckFolder.Control = this.ceDefaultFolders;
            this.loCheckFolder.Location = new System.Drawing.Point(0, 33);
            this.loCheckFolder.Name = "loCheckFolder";
            this.loCheckFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(38, 2, 2, 2);
            this.loCheckFolder.Size = new System.Drawing.Size(216, 24);
            this.loCheckFolder.TextSize = new System.Drawing.Size(0, 0);
            this.loCheckFolder.TextVisible = false;
            // 
            // loFolders
            // 
            this.loFolders.Control = this.cbFolders;
            this.loFolders.Location = new System.Drawing.Point(216, 33);
            this.loFolders.Name = "loFolders";
            this.loFolders.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 12, 2, 2);
            this.loFolders.Size = new System.Drawing.Size(276, 24);
            this.loFolders.TextSize = new System.Drawing.Size(0, 0);
            this.loFolders.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 492);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(492, 2);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciTabControl,
            this.lciCancel,
            this.lciOk,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.Root.Size = new System.Drawing.Size(508, 608);
            this.Root.TextVisible = false;
            // 
            // lciTabControl
            // 
            this.lciTabControl.Control = this.tabControl;
            this.lciTabControl.Location = new System.Drawing.Point(0, 0);
            this.lciTabControl.MinSize = new System.Drawing.Size(1, 1);
            this.lciTabControl.Name = "lciTabControl";
            this.lciTabControl.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 15);
            this.lciTabControl.Size = new System.Drawing.Size(494, 568);
            this.lciTabControl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTabControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciTabControl.TextVisible = false;
            // 
            // lciCancel
            // 
            this.lciCancel.Control = this.btnCancel;
            this.lciCancel.Location = new System.Drawing.Point(409, 568);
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
            this.lciOk.Location = new System.Drawing.Point(330, 568);
            this.lciOk.MaxSize = new System.Drawing.Size(79, 26);
            this.lciOk.MinSize = new System.Drawing.Size(79, 26);
            this.lciOk.Name = "lciOk";
            this.lciOk.Size = new System.Drawing.Size(79, 26);
            this.lciOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciOk.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 568);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(330, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // NewDiscoveryScheduleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(508, 608);
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.ShowIcon = false;

            this.MinimumSize = new System.Drawing.Size(476, 498);
            this.Name = "NewDiscoveryScheduleForm";
            this.Text = "Run server discovery";
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabSchedule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtScheduleName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcScheduleName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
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
            this.tabScanOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).EndInit();
            this.lcDataSources.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbFolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefaultFolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgScanOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciScanControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApexDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loCheckFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// New schedule: the folder list is loaded with nothing selected and the check box
        /// unticked, so results go to no folder unless the user opts in.
        /// </summary>
        public NewDiscoveryScheduleForm()
        {
            InitializeComponent();

            notificationControl.SetupServerDiscoveryDisplay();
            AddFolders();
        }

        /// <summary>
        /// Edit mode: the given job becomes m_jobInfo, so OK overwrites its command, schedule and
        /// notification rather than creating a job.
        /// </summary>
        public NewDiscoveryScheduleForm(JobInfo job)
        {
            //
            // For new schedule form open from schedule editing
            //
            InitializeComponent();

            notificationControl.SetupServerDiscoveryDisplay();
            SetEditControl(job);
        }

        /// <summary>
        /// Audit mode. AddFolders is not called here, and SetAuditControl hides the folder row
        /// instead.
        /// </summary>
        public NewDiscoveryScheduleForm(SelsaRenManageExternalOptions auditExternalOptions)
        {
            InitializeComponent();

            notificationControl.SetupServerDiscoveryDisplay();
            SetAuditControl(auditExternalOptions);
            // Set after SetAuditControl returns; the flag is read only when a command or job is
            // built on submit, so it is already in place by then.
            isAudit = true;
        }

        /// <summary>
        /// Configures the dialog for an audit run. With no stored audit job it starts from the
        /// external options; with one, it loads that job's settings and merges its server list with
        /// the imported one.
        /// </summary>
        public void SetAuditControl(SelsaRenManageExternalOptions auditExternalOptions)
        {
            // The folder choice is hidden in audit mode, so ceDefaultFolders stays unticked and no
            // folder is written to the command.
            loCheckFolder.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            loFolders.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // GetAuditJob returns the first stored job with IsAudit set, or null; the branch below
            // depends on which.
            m_jobInfo = GetAuditJob();
            if (m_jobInfo == null)
            {
                // The field is replaced by the options' list object itself, not by a copy.
                auditServers = auditExternalOptions.ImportedServers;

                // The name takes DateTime.Now formatted by the current culture, so every new audit
                // schedule gets a distinct default name.
                txtScheduleName.Text = "AuditScan" + DateTime.Now;

                //set pre-scheduled settings
                if (auditExternalOptions.Schedule != null)
                {
                    // Applied only when the options carry a schedule; otherwise the schedule
                    // control keeps its initial values.
                    scheduleControl.AxSchedule.SetSchedule(auditExternalOptions.Schedule);
                }

                scanControl1.SetAudtiControls();

                ///Should scan on the domain be enabled?
                if (auditExternalOptions.Scan == SelsaRenManageExternalOptions.ScanType.Domain)
                {
                    // Domain scan is switched on; any other ScanType turns on the IP scan together
                    // with the other scan methods.
                    scanControl1.DomainScanEnabled = true;
                }
                else
                {
                    scanControl1.OtherScanEnable = true;
                    scanControl1.IpScanEnabled = true;
                }

                ///Should we send notification?
                if (auditExternalOptions.AdditionalEmails != null && auditExternalOptions.AdditionalEmails.Count() > 0)
                {
                    // The NotificationInfo is read from the control, given new events and
                    // addresses, then assigned back to the control at the end of this block.
                    NotificationInfo notificationInfo = notificationControl.NotificationInfo;
                    // Notify on success, info and the Dependent2 event; the summary text shows
                    // Dependent2 as "New server(s) found".
                    notificationInfo.NotifyOn = new List<NotifyEvents> { NotifyEvents.Success, NotifyEvents.Info, NotifyEvents.Dependent2 };

                    List<EmailAddress> emailAdressList = new List<EmailAddress>();
                    foreach (var email in auditExternalOptions.AdditionalEmails)
                    {
                        // Checker = true marks the address as selected; the summary tab lists only
                        // addresses with Checker set.
                        EmailAddress emailInfo = new EmailAddress
                        {
                            Email = email,
                            Checker = true
                        };
                        emailAdressList.Add(emailInfo);
                    }

                    notificationInfo.NotifyEmails = emailAdressList;
                    notificationControl.NotificationInfo = notificationInfo;
                }
            }
            else
            {
                // Reuses the stored audit job's command so that its name, scan options and
                // schedule id carry over.
                var discoveryCommand = m_jobInfo.Command as DiscoveryCommand;
                // Merges the imported servers with those already stored for this job id.
                auditServers.AddRange(auditExternalOptions.ImportedServers);
                auditServers.AddRange(discoveryCommand.GetAllAuditServers(m_jobInfo.Id));
                // Distinct keeps the first occurrence of each name in order, comparing exact
                // strings: imported [A, B] plus stored [B, C] gives [A, B, C].
                auditServers = auditServers.Distinct().ToList();

                // The stored schedule name is kept; the schedule itself comes from the external
                // options below.
                txtScheduleName.Text = discoveryCommand.ScheduleName;

                //set pre-scheduled settings
                scheduleControl.AxSchedule.SetSchedule(auditExternalOptions.Schedule);

                // Audit layout of the scan control is applied before the stored options are loaded
                // into it.
                scanControl1.SetAudtiControls();

                ///Set existing discovery options
                SetDiscoveryProperties(discoveryCommand);

                // The job's own notification settings replace the defaults; the external email
                // list is not applied on this path.
                notificationControl.NotificationInfo = m_jobInfo.Notification;
            }
        }


        /// <summary>
        /// Sets form controlls for editing existing job
        /// </summary>
        /// <param name="job"></param>
        public void SetEditControl(JobInfo job)
        {
            // From here on, OK edits this job instead of creating a new one.
            m_jobInfo = job;

            DiscoveryCommand command = m_jobInfo.Command as DiscoveryCommand;
            // The continuation of this awaiter runs on the captured UI context about 500 ms later,
            // after the constructor has returned, so until then the schedule control still shows
            // its initial values.
            Task.Delay(500).GetAwaiter().OnCompleted(() => scheduleControl.AxSchedule.SetSchedule(m_jobInfo.Schedule));

            txtScheduleName.Text = command.ScheduleName;

            ///Set existing discovery options
            SetDiscoveryProperties(command);

            // Notification settings are taken from the job, not from the command.
            notificationControl.NotificationInfo = m_jobInfo.Notification;

            ///Set folder
            if (command.DiscoverySchedulerFolder != string.Empty)
            {
                // The folder is preselected only if it still exists in ManageOptions folders;
                // AddFolders leaves the box unticked otherwise.
                AddFolders(command.DiscoverySchedulerFolder);
            }
            else
            {
                AddFolders();
            }
        }

        /// <summary>
        /// Turns a stored DiscoveryCommand into a QuickScanViewModel and loads it into the scan
        /// control, so editing starts from the saved options.
        /// </summary>
        public void SetDiscoveryProperties(DiscoveryCommand discoveryCommand)
        {
            ///Domain and IP properties
            CredentialsViewModel credentialsViewModel;
            // Credentials are built only for domain scans; for other scans DomainDisplyName stays
            // null.
            if (discoveryCommand.DomainScanEnabled)
            {
                credentialsViewModel = new CredentialsViewModel(discoveryCommand.DisplayName, discoveryCommand.DomainName,
                    discoveryCommand.DomainLogin, discoveryCommand.DomainPassword);
            }
            else
            {
                credentialsViewModel = null;
            }

            ///Quick scan properties
            QuickScanViewModel quickScanViewModel = new QuickScanViewModel()
            {
                IncludeSQLServer = discoveryCommand.SQLScanEnabled,
                IncludeSSAS = discoveryCommand.SSASScanEnabled,
                IncludeSSIS = discoveryCommand.SSISScanEnabled,
                IncludeSSRS = discoveryCommand.SSRSScanEnabled,
                SSRP = discoveryCommand.SsrpScanEnabled,
                IsDomainChecked = discoveryCommand.DomainScanEnabled,
                IPChecked = discoveryCommand.IpScanEnabled,
                FromIP = discoveryCommand.IpRangeFrom,
                ToIP = discoveryCommand.IpRangeTo,
                Port = discoveryCommand.PortScanEnabled,
                PortFrom = discoveryCommand.PortRangeFrom,
                PortTo = discoveryCommand.PortRangeTo,
                WMI = discoveryCommand.WmiScanEnabled,
                SCM = discoveryCommand.ScmScanEnabled,
                DomainDisplyName = credentialsViewModel
            };

            // The scan control takes every scan flag and range from this one model.
            scanControl1.LoadQucikScanViewModel(quickScanViewModel);
        }

        /// <summary>
        /// Setup display for quick action instace explorer
        /// </summary>
        public void SetupQuickActionDisplay()
        {
            // Used when the dialog runs a quick action: only the Summary and Scan tabs stay
            // visible.
            tabSchedule.PageVisible = false;
            tabNotification.PageVisible = false;
        }

        #region Helper functions
        /// <summary>
        /// Check if local computer in on domain
        /// </summary>
        /// <returns></returns>
        bool IsDomain()
        {
            // A DirectoryContext of type Domain with no name targets the current user's domain;
            // GetDomain throws when it cannot be found.
            try
            {
                DirectoryContext objContext = new DirectoryContext(DirectoryContextType.Domain);
                Domain objDomain = Domain.GetDomain(objContext);
                return true;
            }
            catch (Exception)
            {
                // Any failure counts as not being on a domain and shows the message, so callers
                // only need to check the result.
                MetroMessage.Info(this, Shared.Properties.Resources.LocalPcNotPartOfDomain);
                return false;
            }
        }

        /// <summary>
        /// Accepts dotted IPv4 text only: exactly four parts, each parsing as a byte (0 to 255).
        /// </summary>
        bool CheckIpAddress(string ipString)
        {
            if (String.IsNullOrWhiteSpace(ipString))
            {
                return false;
            }

            // "10.0.0" splits into 3 parts and fails here; "10.0.0.1.5" gives 5 parts and fails
            // too.
            string[] splitValues = ipString.Split('.');
            if (splitValues.Length != 4)
            {
                return false;
            }

            return splitValues.All(r => byte.TryParse(r, out _));
        }

        /// <summary>
        /// Validate data entered on the inputs
        /// </summary>
        /// <returns>Return true if validation is passed</returns>
        bool ValidateForm()
        {
            // Checks run in a fixed order and stop at the first failure, so the user sees one
            // message at a time.
            if (ceDefaultFolders.Checked)
            {
                if (string.IsNullOrEmpty(cbFolders.EditValue.ToString()))
                {
                    MetroMessage.Info(this, Shared.Properties.Resources.FolderCantBeEmpty);
                    return false;
                }
            }

            /// Global discovery valid domain
            if (scanControl1.DomainScanEnabled && string.IsNullOrEmpty(scanControl1.DomainName))
            {
                // With domain scan on and no domain name, the local computer must be on a domain.
                // IsDomain shows its own message when it fails.
                if (!IsDomain())
                {
                    return false;
                }
            }
            ///ip valid range
            if (scanControl1.IpScanEnabled)
            {
                if (!CheckIpAddress(scanControl1.IpRangeFrom))
                {
                    MetroMessage.Info(this, Shared.Properties.Resources.InvalidIPFrom);
                    return false;
                }
                if (!CheckIpAddress(scanControl1.IpRangeTo))
                {
                    MetroMessage.Info(this, Shared.Properties.Resources.InvalidIPTo);
                    return false;
                }
            }

            //Global discovery have scan options
            if (!DiscoveryMethods())
            {
                // Only this check asks a question: answering Yes lets validation continue with no
                // scan method selected.
                if (MetroMessage.Question(this, Properties.Resources.AtLeastOneScanOption, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return false;
                }
            }
            //Have scan data sources
            if (!scanControl1.SQLScanEnabled && !scanControl1.SSASScanEnabled && !scanControl1.SSRSScanEnabled && !scanControl1.SSISScanEnabled)
            {
                // At least one server type must be chosen, whatever the scan method.
                MetroMessage.Info(this, Shared.Properties.Resources.CheckServerType);
                return false;
            }

            if (string.IsNullOrEmpty(txtScheduleName.Text))
            {
                MetroMessage.Info(this, Shared.Properties.Resources.ScheduleNameEmpty);
                return false;
            }

            //Notification
            if (!notificationControl.ValidateData())
            {
                return false;
            }

            //schedule validation
            try
            {
                //check schedule
                if (scheduleControl.AxSchedule.GetSchedule().GetNextInterval() <= TimeSpan.Zero)
                {
                    // A next run that is zero or less away from now counts as lying in the past.
                    MetroMessage.Info(this, Shared.Properties.Resources.NextScheduleInPast);
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception from building the schedule or computing its interval is reported
                // as an end time in the past.
                MetroMessage.Info(this,
                    Shared.Properties.Resources.ScheduleEndTimeInPast);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Define if any scan options are enabled
        /// </summary>
        /// <returns>Return false if all scan options are disabled</returns>
        bool DiscoveryMethods()
        {
            // Returns true when any one of six flags is set; SQL counts here as a method too, so a
            // SQL-only selection passes.
            if (scanControl1.DomainScanEnabled)
            {
                return true;
            }
            if (scanControl1.IpScanEnabled)
            {
                return true;
            }
            if (scanControl1.PortScanEnabled)
            {
                return true;
            }
            if (scanControl1.SQLScanEnabled)
            {
                return true;
            }
            if (scanControl1.WmiScanEnabled)
            {
                return true;
            }
            if (scanControl1.ScmScanEnabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the scan control state into the command. A domain scan excludes the IP path, so
        /// only one branch's settings are written.
        /// </summary>
        private void SetDiscoveryMethods(DiscoveryCommand comm)
        {
            if (scanControl1.DomainScanEnabled) //Scan by DOMAIN
            {
                comm.IpScanEnabled = false;
                // Domain scans always include SSRP, whatever the SSRP check box shows; IP and port
                // ranges are not copied on this branch.
                comm.SsrpScanEnabled = true;
                comm.DomainScanEnabled = true;
                comm.DomainName = scanControl1.DomainName;
                comm.DomainLogin = scanControl1.DomainUser;
                comm.DomainPassword = scanControl1.DomainPassword;
            }
            else //Scan by IP and other methods
            {
                comm.IpScanEnabled = true;
                comm.DomainScanEnabled = false;
                comm.IpScanEnabled = scanControl1.IpScanEnabled;
                // Unlike the domain branch, this one copies the IP and port ranges and the method
                // flags from the scan control, but no domain name or credentials.
                comm.IpRangeFrom = scanControl1.IpRangeFrom;
                comm.IpRangeTo = scanControl1.IpRangeTo;
                comm.PortScanEnabled = scanControl1.PortScanEnabled;
                comm.PortRangeFrom = scanControl1.PortRangeFrom;
                comm.PortRangeTo = scanControl1.PortRangeTo;
                comm.ScmScanEnabled = scanControl1.ScmScanEnabled;
                comm.WmiScanEnabled = scanControl1.WmiScanEnabled;
                comm.SsrpScanEnabled = scanControl1.SsrpScanEnabled;
            }
            // Server-type flags are copied on both branches.
            comm.SQLScanEnabled = scanControl1.SQLScanEnabled;
            comm.SSASScanEnabled = scanControl1.SSASScanEnabled;
            comm.SSISScanEnabled = scanControl1.SSISScanEnabled;
            comm.SSRSScanEnabled = scanControl1.SSRSScanEnabled;

            // Audit jobs always scan SQL Server over SSRP, overriding what was just copied.
            if (isAudit)
            {
                comm.SQLScanEnabled = true;
                comm.SsrpScanEnabled = true;
            }
        }
        #endregion
        /// <summary>
        /// Schedules an audit job without showing TaskExecutionForm. A new job is validated and
        /// built here; an existing audit job is rescheduled as stored, with the merged server list
        /// and without validation.
        /// </summary>
        public void SchedulerAudit()
        {
            //Save schedule
            if (m_jobInfo == null)
            {
                if (!ValidateForm())
                {
                    return;
                }

                // No folder fields are set, so the command keeps its defaults for
                // DiscoverySchedulerFolder and SchedulerSaveResults.
                DiscoveryCommand comm = new DiscoveryCommand
                {
                    CommandTargetInfo = XController.Repository.ConnectionInfo.InstanceAddress.SqlAddress,
                    ScheduleName = txtScheduleName.Text,
                };

                SetDiscoveryMethods(comm);

                JobInfo job = new JobInfo
                {
                    Command = comm,
                    InstanceAddress = XController.Repository.ConnectionInfo.InstanceAddress,
                    Schedule = scheduleControl.AxSchedule.GetSchedule(),
                    Notification = notificationControl.NotificationInfo,
                    RelatedServers = new List<SqlServerInfo>(),
                    IsAudit = isAudit
                };
                var result = XController.Instance.ScheduleJob(job, auditServers);
            }
            else
            {
                // The stored job goes out unchanged apart from the server list passed alongside
                // it.
                var execute = XController.Instance.ScheduleJob(m_jobInfo, auditServers);
            }
        }

        /// <summary>
        /// Validates, builds a new DiscoveryCommand from the controls, attaches it to the edited
        /// job or to a new one, runs it through TaskExecutionForm, logs the activity and closes
        /// with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //validation
            if (!ValidateForm())
            {
                return;
            }

            // Without the folder box ticked, the command carries an empty folder name and
            // SchedulerSaveResults = false.
            string folderName = string.Empty;
            bool saveResults = false;
            if (ceDefaultFolders.Checked)
            {
                // ValidateForm has already rejected an empty folder value when the box is ticked.
                folderName = cbFolders.EditValue.ToString();
                saveResults = true;
            }

            // A fresh command is built even when editing; the old command object on m_jobInfo is
            // replaced below.
            DiscoveryCommand comm = new DiscoveryCommand
            {
                CommandTargetInfo = XController.Repository.ConnectionInfo.InstanceAddress.SqlAddress,
                ScheduleName = txtScheduleName.Text,
                DiscoverySchedulerFolder = folderName,
                SchedulerSaveResults = saveResults
            };

            SetDiscoveryMethods(comm);
            // Editing keeps the job's identity, instance address and IsAudit, and replaces its
            // command, schedule, notification and related servers.
            if (m_jobInfo != null)
            {
                m_jobInfo.Command = comm;
                m_jobInfo.Schedule = scheduleControl.AxSchedule.GetSchedule();
                m_jobInfo.Notification = notificationControl.NotificationInfo;
                m_jobInfo.RelatedServers = new List<SqlServerInfo>();

                // The dialog is modal, so logging and closing below wait until it returns.
                TaskExecutionForm form =
                    new TaskExecutionForm(new List<JobInfo> { m_jobInfo }, false)
                    { AuditServers = auditServers };
                form.ShowDialog();
            }
            else
            {
                // A new job is tied to the repository's current instance and takes IsAudit from
                // this dialog's mode.
                JobInfo job = new JobInfo
                {
                    Command = comm,
                    InstanceAddress = XController.Repository.ConnectionInfo.InstanceAddress,
                    Schedule = scheduleControl.AxSchedule.GetSchedule(),
                    Notification = notificationControl.NotificationInfo,
                    RelatedServers = new List<SqlServerInfo>(),
                    IsAudit = isAudit
                };
                TaskExecutionForm form =
                    new TaskExecutionForm(new List<JobInfo> { job }, false)
                    { AuditServers = auditServers };

                form.ShowDialog();
            }
            // Logged as a scheduled run, with the domain flag taken from the final command, so
            // audit overrides are included.
            XController.Repository.LogDiscoveryActivity(comm.DomainScanEnabled, InitializationType.Scheduled);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without touching m_jobInfo or the repository.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs before any tab change; when the Summary tab (page index 0) is about to show, its
        /// text is rebuilt from the current control values, so edits made on other tabs always
        /// appear.
        /// </summary>
        private void tabControl_Selecting(object sender, DevExpress.XtraTab.TabPageCancelEventArgs e)
        {
            if (e.PageIndex == 0)
            {
                StringBuilder sb = new StringBuilder();

                #region Server type
                // The server types come first, one indented line each.
                sb.AppendLine("Search for: ");
                if (scanControl1.SQLScanEnabled)
                {
                    sb.AppendLine("      SQL Server(s)");
                }
                if (scanControl1.SSASScanEnabled)
                {
                    sb.AppendLine("      SSASS");
                }
                if (scanControl1.SSISScanEnabled)
                {
                    sb.AppendLine("      SSIS");
                }
                if (scanControl1.SSRSScanEnabled)
                {
                    sb.AppendLine("      SSRS");
                }
                sb.AppendLine();
                #endregion

                #region Scan options

                //Domain
                if (scanControl1.DomainScanEnabled)
                {
                    // Domain summary shows the DNS server and user; the password is not written.
                    sb.AppendLine("On domain:");
                    sb.AppendLine();
                    sb.AppendLine("      DNS server: " + scanControl1.DomainName);
                    sb.AppendLine("      User: " + scanControl1.DomainUser);
                    sb.AppendLine();
                }
                else
                {
                    //IP
                    if (scanControl1.IpScanEnabled)
                    {
                        // The IP range is shown only when IP scan is on; ports are listed only
                        // inside that block.
                        sb.AppendLine("On IP address:");
                        sb.AppendLine("      From: " + scanControl1.IpRangeFrom);
                        sb.AppendLine("      To:   " + scanControl1.IpRangeTo);

                        if (scanControl1.PortScanEnabled)
                        {
                            sb.AppendLine();
                            sb.AppendLine("      On ports:");
                            sb.AppendLine("            From: " + scanControl1.PortRangeFrom);
                            sb.AppendLine("            To: " + scanControl1.PortRangeTo);
                        }
                        sb.AppendLine();
                    }
                    //Methodes

                    sb.AppendLine("Including:");
                    // The "Including" header is written even when none of WMI, SCM or SSRP is on.
                    if (scanControl1.WmiScanEnabled)
                    {
                        sb.AppendLine("      WMI");
                    }
                    if (scanControl1.ScmScanEnabled)
                    {
                        sb.AppendLine("      SCM");
                    }
                    if (scanControl1.SsrpScanEnabled)
                    {
                        sb.AppendLine("      SSRP");
                    }
                    sb.AppendLine();
                }
                #endregion

                #region Schedule info
                // Builds the schedule from the control just to read its description; nothing is
                // saved.
                ScheduleInfo scheduleInfo = scheduleControl.AxSchedule.GetSchedule();
                sb.AppendLine("Schedule description:");
                sb.AppendLine("      " + scheduleInfo.Description);
                sb.AppendLine();
                #endregion

                #region Notification
                // The notification section appears only with at least one event and at least one
                // ticked address.
                NotificationInfo notificationInfo = notificationControl.NotificationInfo;
                if (notificationInfo.NotifyOn.Count > 0
                    && notificationInfo.NotifyEmails.Any(x => x.Checker))
                {
                    sb.AppendLine("Notification event:");
                    foreach (var item in notificationInfo.NotifyOn)
                    {
                        string caption = item.ToString();
                        // Enum names are printed as they are, except Dependent2, which gets a
                        // readable caption.
                        if (caption.Equals("Dependent2"))
                        {
                            caption = "New server(s) found";
                        }
                        sb.AppendLine("      " + caption);
                    }
                    sb.AppendLine();
                    sb.AppendLine("Send email to:");
                    foreach (var item in notificationInfo.NotifyEmails)
                    {
                        if (item.Checker)
                        {
                            sb.AppendLine("          " + item.Email);
                        }
                    }
                }

                #endregion

                // Setting the value triggers meSummary_TextChanged, which sizes the scroll bars
                // for the new text.
                meSummary.EditValue = sb;
            }
        }

        /// <summary>
        /// Shows a scroll bar only in a direction where the read-only summary text overflows the
        /// memo.
        /// </summary>
        private void meSummary_TextChanged(object sender, EventArgs e)
        {
            // Reset first, so if neither direction overflows the memo ends up with no scroll bars.
            meSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // Posted through BeginInvoke so that measuring runs after the memo has handled the new
            // text and refreshed its view info.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                //find the content of the vertical scroll bar 
                DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo info = (DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo)
                    (meSummary.GetViewInfo());
                DevExpress.Utils.Drawing.GraphicsCache graphics = new
                   DevExpress.Utils.Drawing.GraphicsCache(meSummary.CreateGraphics());

                DevExpress.Utils.Drawing.ObjectInfoArgs args = new DevExpress.Utils.Drawing.ObjectInfoArgs();
                System.Drawing.Graphics graph = meSummary.CreateGraphics();

                // This block decides the horizontal bar: the text is measured without wrapping,
                // using the memo's font and string format.
                float f = graph.MeasureString(meSummary.Text, info.Appearance.Font, 0, info.Appearance.GetStringFormat()).Width;
                // Adds 6 px of slack: text measured at 490 px becomes 496 px before borders are
                // added, already wider than a 492 px memo.
                f += 6;
                args.Bounds = new System.Drawing.Rectangle(0, 0, (int)f, info.ClientRect.Height);
                System.Drawing.Rectangle bounds = info.BorderPainter.CalcBoundsByClientRectangle(args);
                graphics.Dispose();
                // The width including borders is compared with the whole control width.
                bool needHorzScrollBar = bounds.Width > meSummary.Width;

                //find the content of the horizontal scroll bar
                info = (DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo)(meSummary.GetViewInfo());
                graphics = new DevExpress.Utils.Drawing.GraphicsCache(meSummary.CreateGraphics());

                // This block decides the vertical bar: the height the text needs at the current
                // text-box width.
                int height = ((DevExpress.XtraEditors.ViewInfo.IHeightAdaptable)info).CalcHeight(graphics, info.MaskBoxRect.Width);
                args = new DevExpress.Utils.Drawing.ObjectInfoArgs();

                args.Bounds = new System.Drawing.Rectangle(0, 0, info.ClientRect.Width, height);
                bounds = info.BorderPainter.CalcBoundsByClientRectangle(args);
                graphics.Dispose();
                // Compared the same way against the control height after borders are added.
                bool needVertScrollBar = bounds.Height > meSummary.Height;

                //Enable/disable the scrollbars accordingly 
                if (needHorzScrollBar && needVertScrollBar)
                {
                    // Both directions overflow; the branches below handle exactly one, and the
                    // no-overflow case keeps None from the reset.
                    meSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                }
                else
                {
                    if (needHorzScrollBar)
                    {
                        meSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
                    }
                    else if (needVertScrollBar)
                    {
                        meSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                    }
                }
            }));
        }

        /// <summary>
        /// Control for set enable/disable folder selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ceDefaultFolders_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking enables the folder box and preselects the default folder; unticking disables
            // it and clears the selection.
            if (ceDefaultFolders.Checked)
            {
                cbFolders.Enabled = true;
                // When AddFolders ticks the box, this preset runs first and is then overwritten by
                // the requested folder.
                cbFolders.EditValue = m_DefatulString;
            }
            else
            {
                if (!ceDefaultFolders.Checked)
                {
                    // With the box unticked, btnOk_Click never reads cbFolders, so the cleared
                    // selection is not saved.
                    cbFolders.Enabled = false;
                    cbFolders.SelectedIndex = -1;
                }
            }
        }



        #region Folders
        /// <summary>
        /// Reloads the folder list from ManageOptions and optionally preselects folderInput; the
        /// default argument null, or a name not in the options, leaves the box unticked with
        /// nothing selected.
        /// </summary>
        void AddFolders(string folderInput = null)
        {
            // Both lists are cleared so repeated calls do not pile up duplicates.
            m_folders.Clear();
            cbFolders.Properties.Items.Clear();

            var folders = ManageOptions.Instance.Folders;

            string defaultFolder = "General";

            // Folders are shown sorted by their names in default string order.
            foreach (var item in folders.OrderBy(q => q))
            {
                // Each entry is built with "General" passed to the constructor and its Name set to
                // the stored folder name.
                m_folders.Add(new FolderInfo(defaultFolder) { Name = item });
            }

            foreach (var item in m_folders)
            {
                cbFolders.Properties.Items.Add(item);
            }

            // Starts with no selection before any preselect below.
            cbFolders.SelectedIndex = -1;

            if (folderInput != null)
            {
                if (ManageOptions.Instance.Folders.Contains(folderInput))
                {
                    // Ticking fires ceDefaultFolders_CheckedChanged, which enables the box and
                    // sets "General"; the next line then replaces that with the requested folder,
                    // so this order must stay.
                    ceDefaultFolders.Checked = true;
                    cbFolders.EditValue = folderInput;
                }
            }
        }
        #endregion

        /// <summary>
        /// Fetches every job from the repository and returns the first one flagged IsAudit, or null
        /// when there is none.
        /// </summary>
        public JobInfo GetAuditJob()
        {
            return XController.Repository.GetAllJobs().Where(x => x.IsAudit).FirstOrDefault();
        }
    }
}
