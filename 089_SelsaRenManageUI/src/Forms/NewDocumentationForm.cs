/*
 * Runs a dialog for creating or editing a scheduled server documentation job. The user picks
 * servers, documentation filters, output settings, a schedule and notifications across tabs, and
 * Ok turns these into one JobInfo that runs through TaskExecutionForm. The create constructor
 * starts from empty controls. The edit constructor and the Shown handler both copy an existing
 * job's DocumentCommand values back into the controls, and the server check marks are applied a
 * second after showing. Selecting the Summary tab rebuilds a read-only recap from the same
 * controls, and a text-change handler then sizes its scroll bars.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace SelsaRen.Manage.UI.Forms
{
    /// <summary>
    /// Hosts the tab pages as designer-created child controls. The handlers read state straight
    /// from those controls rather than from a separate model, so the values sent on Ok are whatever
    /// the tabs hold at that moment.
    /// </summary>
    public class NewDocumentationForm : axBaseForm
    {
        /// <summary>
        /// Job being edited, or null when the create constructor is used. Its Id is reused on Ok so
        /// the job built there carries the same Id, and the Shown handler only refills controls
        /// when this is set.
        /// </summary>
        JobInfo m_oldScheduleJobInfo = null;
        /// <summary>
        /// Initialised to true and not reassigned in this class, so the summary always includes the
        /// schedule description and the notification section.
        /// </summary>
        bool m_isSchedule = true;
        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private IContainer components = null;
        /// <summary>
        /// Command of the job being edited, assigned only by the edit constructor; the Shown
        /// handler reads its Servers for the delayed check-mark pass.
        /// </summary>
        SelsaRen.Manage.Shared.Info.Commands.DocumentCommand DocCommand;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabDatasources;
        private DevExpress.XtraLayout.LayoutControl lcDataSources;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDataSources;
        private DevExpress.XtraTab.XtraTabPage tabSummary;
        private DevExpress.XtraLayout.LayoutControl lcSummary;
        private DevExpress.XtraEditors.MemoEdit meSummary;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSummary;
        private DevExpress.XtraLayout.LayoutControlItem lciSummaryEdit;
        private DevExpress.XtraTab.XtraTabPage tabNotification;
        private SelsaRen.Manage.UI.Controls.NotificationControl notificationControl;
        private DevExpress.XtraTab.XtraTabPage tabOutput;
        private DevExpress.XtraTab.XtraTabPage tabFilters;
        private DevExpress.XtraLayout.LayoutControl lcFilters;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaults;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaults;
        private DevExpress.XtraEditors.SimpleButton btnSaveMyDefaults;
        private SelsaRen.Manage.UI.Controls.DocumentationFiltersControl serverPropertiesControl1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgFilters;
        private DevExpress.XtraLayout.LayoutControlItem lciServerProperties;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem lciSaveMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciSelsaRenDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciMyDefaults;
        private DevExpress.XtraTab.XtraTabPage tabSchedule;
        private DevExpress.XtraLayout.LayoutControlItem lciTabControl;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private SelsaRen.Manage.UI.Controls.ServerExplorerControl serverExplorerControl;
        DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnOk;
        private SelsaRen.Manage.UI.Controls.DocumentationOutputControl documentationOutputControl1;
        private SelsaRen.Manage.UI.Controls.ScheduleControl scheduleControl;
        private DevExpress.XtraEditors.TextEdit txtScheduleName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem lcScheduleName;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

        /// <summary>
        /// Create mode. InitializeComponent must run first because every control used below is
        /// built there. The server tree gets check boxes, is bound to the given folder data source
        /// and is fully expanded.
        /// </summary>
        public NewDocumentationForm(FolderDatasource servers)
        {
            InitializeComponent();
            notificationControl.SetupDocumentationDisplay();
            serverExplorerControl.EnableCheckboxDisplay(true);
            documentationOutputControl1.LoadDocumentationOutputSettings();
            documentationOutputControl1.ShowFileFormatField(true);
            AddServers(servers);
        }



        /// <summary>
        /// Edit mode. Performs the same setup as the create constructor, then copies the job's
        /// name, schedule, filters and output settings into the controls. It keeps the job and its
        /// DocumentCommand in fields for the Shown handler and for Ok.
        /// </summary>
        public NewDocumentationForm(JobInfo job , FolderDatasource servers)
        {
            InitializeComponent();
            m_oldScheduleJobInfo = job;
            notificationControl.SetupDocumentationDisplay();
            serverExplorerControl.EnableCheckboxDisplay(true);
            documentationOutputControl1.LoadDocumentationOutputSettings();
            documentationOutputControl1.ShowFileFormatField(true);
            AddServers(servers);
           
            this.Text = "Edit server documentation schedule";
            txtScheduleName.Text = job.Command.ScheduleName;
            scheduleControl.AxSchedule.SetSchedule(job.Schedule);
            // The members read below exist only on DocumentCommand, so the job's Command is used
            // as that type.
            SelsaRen.Manage.Shared.Info.Commands.DocumentCommand docCommand = job.Command as SelsaRen.Manage.Shared.Info.Commands.DocumentCommand;
            DocCommand = docCommand;
            
            serverPropertiesControl1.LoadDocumentationFiltersSettings(docCommand.DocumentationFilters);
            // Output settings are copied by index, matching the indexes btnOk_Click reads back
            // into the new command.
            documentationOutputControl1.OutputFolder = docCommand.OutputFolder;
            documentationOutputControl1.FileName = docCommand.FileName;
            documentationOutputControl1.FileFomatIndex = docCommand.FileFormatIndex;
            documentationOutputControl1.CustomTextIndex = docCommand.CustomTextIndex;
            documentationOutputControl1.SizeIndex = docCommand.SizeIndex;
            documentationOutputControl1.OrientationIndex = docCommand.OrientationIndex;
        }

        /// <summary>
        /// Hides the Schedule and Notification tab pages; the controls on them still exist and are
        /// still read by ValidateForm and btnOk_Click.
        /// </summary>
        internal void SetupQuickActionDisplay()
        {
            tabSchedule.PageVisible = false;
            tabNotification.PageVisible = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

            // Setting DialogResult on a modal form closes it, so no explicit Close is needed.
            DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // ValidateForm shows its own message, so a failed check just leaves the dialog open.
            if (!ValidateForm())
                return;
            // Collects the Tag text of each checked filter node. Nodes without a Tag are skipped,
            // so this list can be shorter than the checked-node count.
            List<string> filters = new List<string>();
            foreach (var node in serverPropertiesControl1.treeList.GetAllCheckedNodes())
            {
                if (node.Tag != null)
                {
                    filters.Add(node.Tag.ToString());
                }
            }

            try
            {
                // The wait indicator is hidden before the modal execution dialog opens, and again
                // on the catch path.
                Common.UI.PleaseWait.Hide();

                    // Every setting comes from the current control values, not from DocCommand, so
                    // changes made on any tab after loading are what go into the command.
                    // CommandTargetInfo is the SQL address of the repository connection.
                    SelsaRen.Manage.Shared.Info.Commands.DocumentCommand documentCommand = new SelsaRen.Manage.Shared.Info.Commands.DocumentCommand()
                    {
                        DocumentationFilters = serverPropertiesControl1.GetCheckedFilters(),
                        Filters = filters,
                        Servers = serverExplorerControl.GetCheckedServers(),
                        OutputFolder = documentationOutputControl1.OutputFolder,
                        FileName = documentationOutputControl1.FileName,
                        TextHeader = documentationOutputControl1.TextHeader,
                        TextFooter = documentationOutputControl1.TexFooter,
                        FileFormatIndex = documentationOutputControl1.FileFomatIndex,
                        ScheduleName = txtScheduleName.Text,
                        CustomTextIndex = documentationOutputControl1.CustomTextIndex,
                        SizeIndex = documentationOutputControl1.SizeIndex,
                        OrientationIndex = documentationOutputControl1.OrientationIndex,
                        CommandTargetInfo = XController.Repository.ConnectionInfo.InstanceAddress.SqlAddress
                    };

                    // Id falls back to 0 when there is no old job, as in create mode. The
                    // checked-server list is fetched a second time for RelatedServers.
                    JobInfo newJob = new JobInfo()
                    {
                        Command = documentCommand,
                        Schedule = scheduleControl.AxSchedule.GetSchedule(),
                        Notification = notificationControl.NotificationInfo,
                        Id = m_oldScheduleJobInfo?.Id ?? 0,
                        RelatedServers = serverExplorerControl.GetCheckedServers()
                    };

                    // The job goes to TaskExecutionForm as a one-item list and that form is shown
                    // modally, so this handler continues only after it closes.
                    var taskExecutionForm = new TaskExecutionForm(new List<JobInfo>()
                    { newJob
                    }, false);

                    taskExecutionForm.ShowDialog();
                

            }
            catch (Exception ex)
            {

                // Any exception while building or running the job is shown to the user and logged.
                // The early return keeps this dialog open with its values intact.
                Common.UI.PleaseWait.Hide();
                MetroMessage.Info(this, ex.Message);
                Common.Logging.Logger.Exception(ex);
                return;


            }
            // Reached only when no exception was thrown; OK is set before Close so the caller sees
            // a confirmed result.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Binds the tree to the folder data source and expands every node so all servers are
        /// visible for checking.
        /// </summary>
        private void AddServers(FolderDatasource servers)
        {
            serverExplorerControl.TreeList.DataSource = servers;
            serverExplorerControl.TreeList.ExpandAll();
        }

        /// <summary>
        /// Checks in a fixed order and stops at the first failure, showing one message for it. The
        /// checks are: a non-empty schedule name, a schedule whose next interval is positive, at
        /// least one checked server, an empty error string from the output control, and then the
        /// notification control's own check. True means every check passed.
        /// </summary>
        private bool ValidateForm()
        {

            if (string.IsNullOrEmpty(txtScheduleName.Text))
            {
                MetroMessage.Info(this, Shared.Properties.Resources.ScheduleNameEmpty);
                return false;
            }
            else
            {
                try
                {
                    // A next interval of zero or less is rejected. Any exception from computing it
                    // is also rejected and reported as an end time in the past.
                    if (scheduleControl.AxSchedule.GetSchedule().GetNextInterval() <= TimeSpan.Zero)
                    {
                        MetroMessage.Info(this, Shared.Properties.Resources.NextScheduleInPast);
                        return false;
                    }
                }
                catch (Exception)
                {
                    MetroMessage.Info(this, Shared.Properties.Resources.ScheduleEndTimeInPast);
                    return false;
                }
                int checkedInstanceCount = serverExplorerControl.GetCheckedServers().ToList().Count;
                if (checkedInstanceCount == 0)
                {
                    Common.UI.PleaseWait.Hide();
                    MetroMessage.Info(this, Shared.Properties.Resources.ServerNotChecked);
                    return false;
                }
                // The output control returns an error message, or an empty or null string when its
                // fields are valid; the message itself is shown.
                string outPut = documentationOutputControl1.ValidateData();
                if (!string.IsNullOrEmpty(outPut))
                {
                    Common.UI.PleaseWait.Hide();
                    MetroMessage.Info(this, outPut);
                    return false;
                }
                // The notification control returns false on failure, and no message is shown here.
                if (!notificationControl.ValidateData())
                    return false;
                Common.UI.PleaseWait.Hide();
                return true;


            }

        }

        /// <summary>
        /// Asks the filter control to load its built-in default documentation filters.
        /// </summary>
        private void btnSelsaRenDefaults_Click(object sender, EventArgs e)
        {
            serverPropertiesControl1.LoadSelsaRenDefaultDocumentationFilters();
        }

        /// <summary>
        /// Asks the filter control to load the user's default filters; btnSaveMyDefaults_Click is
        /// the matching save.
        /// </summary>
        private void btnMyDefaults_Click(object sender, EventArgs e)
        {
            serverPropertiesControl1.LoadMyDefaultDocumentationFiltersSettings();
        }

        /// <summary>
        /// Page index 0 is the Summary tab, the first page added in InitializeComponent, so the
        /// recap is rebuilt each time that tab is selected. Reordering the tab pages would change
        /// which tab triggers it. The event is never cancelled.
        /// </summary>
        private void tabControl_Selecting(object sender, DevExpress.XtraTab.TabPageCancelEventArgs e)
        {
            if (e.PageIndex == 0)
            {
                List<SqlServerInfo> m_SqlServers = new List<SqlServerInfo>();
                // Uses the indented display names from GetCheckedFilters, not the Tag values sent
                // on Ok.
                List<string> filters = GetCheckedFilters();
                m_SqlServers = serverExplorerControl.GetCheckedServers();


                StringBuilder sb = new StringBuilder();
                sb.Append("Selected : ");
                sb.AppendLine();
                sb.AppendLine();
                sb.Append("      Data sources - " + m_SqlServers.Count);
                sb.AppendLine();
                foreach (SqlServerInfo server in m_SqlServers)
                {
                    // Snapshot sources are listed by snapshot name, and other servers by their
                    // ToString text.
                    if (server.IsSnapshot)
                    {
                        sb.Append("          " + server.SnapshotName.ToString());
                        sb.AppendLine();
                    }
                    else
                    {
                        sb.Append("          " + server.ToString());
                        sb.AppendLine();
                    }

                }
                sb.AppendLine();
                sb.Append("      Filters - " + filters.Count);
                sb.AppendLine();
                // The counter adds a line break only between filters. With filters A and B, the
                // text is two indented lines, and the two AppendLine calls after the loop end the
                // last line and leave one blank line.
                int count = 0;
                foreach (string filter in filters)
                {
                    sb.Append("          " + filter);
                    count++;
                    if (count < filters.Count)
                    {
                        sb.AppendLine();
                    }
                }
                sb.AppendLine();
                sb.AppendLine();
             

                    sb.AppendLine("      Documentation name (template) - " + documentationOutputControl1.FileName);
                    if (m_isSchedule)
                    {
                        var schedule = scheduleControl.AxSchedule.GetSchedule();
                        sb.AppendLine();
                        sb.AppendLine("      Schedule description:");
                        sb.AppendLine("          " + schedule.Description);
                        sb.AppendLine();

                        var notification = notificationControl.NotificationInfo;
                        // The notification block appears only when at least one event is selected
                        // and at least one email entry is checked.
                        if (notification.NotifyOn.Count > 0 &&
                            notification.NotifyEmails.Any(x => x.Checker))
                        {
                            sb.AppendLine("      Notification event:");
                            foreach (var o in notification.NotifyOn)
                            {
                                string v = o.ToString();
                                // Two enum names are replaced with readable text, and the first
                                // includes the event count: an EventCount of 5 gives "Number of
                                // differences > 5". Other events print their enum name.
                                if (v.Equals("Dependent"))
                                {
                                    v = "Number of differences > " +
                                        notification.EventCount;
                                }
                                if (v.Equals("Dependent2"))
                                {
                                    v = "Attach report on finish";
                                }

                                sb.AppendLine("          " + v);
                            }
                            sb.AppendLine();
                            sb.AppendLine("      Send email to:");

                            // Unchecked email entries are skipped.
                            foreach (var email in notification.NotifyEmails)
                            {
                                if (email.Checker)
                                {
                                    sb.AppendLine("          " + email.Email);
                                }
                            }

                        }
                    }

             

                // Changing the editor's value triggers meSummary_TextChanged, where the scroll
                // bars are recalculated.
                meSummary.EditValue = sb;
            }
        }

        /// <summary>
        /// Delegates to the filter control's SaveMyDefaults; btnMyDefaults_Click is the matching
        /// load.
        /// </summary>
        private void btnSaveMyDefaults_Click(object sender, EventArgs e)
        {
            serverPropertiesControl1.SaveMyDefaults();
        }

    

        /// <summary>
        /// Does its work only in edit mode and returns at once in create mode. It reapplies the
        /// job's schedule, name, output settings, filters and notification after the form is
        /// visible, and schedules the server check marks.
        /// </summary>
        private void NewDocumentationForm_Shown(object sender, EventArgs e)
        {
            if (m_oldScheduleJobInfo == null)
            {
                return;
            }
            else
            {
                scheduleControl.AxSchedule.SetSchedule(m_oldScheduleJobInfo.Schedule);
                txtScheduleName.Text = ((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).ScheduleName;
                documentationOutputControl1.OutputFolder = ((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).OutputFolder;
                documentationOutputControl1.FileName = ((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).FileName;
                documentationOutputControl1.FileFomatIndex = ((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).FileFormatIndex;
                documentationOutputControl1.OrientationIndex = ((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).OrientationIndex;
                documentationOutputControl1.SizeIndex = ((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).SizeIndex;
                documentationOutputControl1.CustomTextIndex = ((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).CustomTextIndex;
                serverPropertiesControl1.LoadDocumentationFiltersSettings(((SelsaRen.Manage.Shared.Info.Commands.DocumentCommand)m_oldScheduleJobInfo.Command).DocumentationFilters);
                // Runs on the UI thread one second after the form is shown, then checks the
                // edited job's servers in the explorer tree. DocCommand is set only by the edit
                // constructor, and this branch is reached only when that constructor supplied a
                // job.
                Task.Delay(1000).ContinueWith(t => serverExplorerControl.CheckServers(DocCommand.Servers), TaskScheduler.FromCurrentSynchronizationContext());
                // Notification settings are applied only here, not in the edit constructor.
                notificationControl.NotificationInfo = m_oldScheduleJobInfo.Notification;

            }


        }

        /// <summary>
        /// Disposes the designer container, which owns popupMenu, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds display lines for every node that is checked or partly checked, using the first
        /// column's value and indenting by tree level. Level 0 gets a leading "-", level 1 gets
        /// four spaces and deeper levels get seven spaces. For example, a partly checked root A
        /// with a checked child B yields "-A" and "    B".
        /// </summary>
        private List<string> GetCheckedFilters()
        {
            List<TreeListNode> nodes = serverPropertiesControl1.treeList.GetNodeList().Where(x => x.CheckState != CheckState.Unchecked).ToList();
            List<string> filters = new List<string>();
            foreach (TreeListNode node in nodes)
            {

                if (node.Level == 0)
                {
                    filters.Add("-" + node.GetValue(0).ToString());
                }
                else if (node.Level == 1)
                {
                    filters.Add("    " + node.GetValue(0).ToString());
                }
                else
                {
                    filters.Add("       " + node.GetValue(0).ToString());
                }
            }
            return filters;
        }

        private void meSummary_TextChanged(object sender, EventArgs e)
        {
            // Scroll bars are cleared first so that a shorter text drops any bar shown before; if
            // neither check below finds overflow, the value stays None.
            meSummary.Properties.ScrollBars = ScrollBars.None;
            // Measurement is posted with BeginInvoke so it runs after the editor has processed the
            // new text and updated its view info.
            BeginInvoke((MethodInvoker)delegate
            {
                var MaskBox = ((MemoEditViewInfo)this.meSummary.GetViewInfo());
                GraphicsCache gc = new GraphicsCache(this.meSummary.CreateGraphics());
                ObjectInfoArgs info = new ObjectInfoArgs();
                Graphics g = this.meSummary.CreateGraphics();
                // The whole text is measured without wrapping and 6 pixels are added; the border
                // is then added and the result compared with the editor's width. For example, 470
                // pixels of text become 476 before the border, which exceeds a 476-pixel-wide
                // editor once the border adds any width.
                float widthText = g.MeasureString(this.meSummary.Text, MaskBox.Appearance.Font, 0, MaskBox.Appearance.GetStringFormat()).Width + 6;
                info.Bounds = new Rectangle(0, 0, (int)widthText, MaskBox.ClientRect.Height);
                Rectangle rect = MaskBox.BorderPainter.CalcBoundsByClientRectangle(info);
                gc.Dispose();
                var horizontalScrollVisible = rect.Width > this.meSummary.Width;
                int height;
                MaskBox = ((MemoEditViewInfo)this.meSummary.GetViewInfo());
                gc = new GraphicsCache(this.meSummary.CreateGraphics());
                // Height is computed for the current text-area width, then expanded by the border
                // and compared with the editor's height to decide on a vertical bar.
                height = ((IHeightAdaptable)MaskBox).CalcHeight(gc, MaskBox.MaskBoxRect.Width);
                info = new ObjectInfoArgs();
                info.Bounds = new Rectangle(0, 0, MaskBox.ClientRect.Width, height);
                rect = MaskBox.BorderPainter.CalcBoundsByClientRectangle(info);
                gc.Dispose();
                var verticalScrollVisible = rect.Height > this.meSummary.Height;

                if (horizontalScrollVisible && verticalScrollVisible)
                {
                    meSummary.Properties.ScrollBars = ScrollBars.Both;
                }
                else if (horizontalScrollVisible)
                {
                    meSummary.Properties.ScrollBars = ScrollBars.Horizontal;
                }
                else if (verticalScrollVisible)
                {
                    meSummary.Properties.ScrollBars = ScrollBars.Vertical;
                }
            });

        }
        
        
        #region Component Designer generated code
       
        /// <summary>
        /// Designer layout that builds all controls and wires the Ok, Cancel, filter-default, tab
        /// Selecting, summary TextChanged and Shown handlers. Tab pages are added with Summary
        /// first, which is the index 0 that tabControl_Selecting tests, while the form opens on the
        /// Schedule tab. The summary editor is read-only and starts without scroll bars.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            SelsaRen.Manage.Shared.Info.NotificationInfo notificationInfo2 = new SelsaRen.Manage.Shared.Info.NotificationInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDocumentationForm));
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
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabSummary = new DevExpress.XtraTab.XtraTabPage();
            this.lcSummary = new DevExpress.XtraLayout.LayoutControl();
            this.meSummary = new DevExpress.XtraEditors.MemoEdit();
            this.lcgSummary = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSummaryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabNotification = new DevExpress.XtraTab.XtraTabPage();
            this.notificationControl = new SelsaRen.Manage.UI.Controls.NotificationControl();
            this.tabOutput = new DevExpress.XtraTab.XtraTabPage();
            this.documentationOutputControl1 = new SelsaRen.Manage.UI.Controls.DocumentationOutputControl();
            this.tabFilters = new DevExpress.XtraTab.XtraTabPage();
            this.lcFilters = new DevExpress.XtraLayout.LayoutControl();
            this.btnMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelsaRenDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.serverPropertiesControl1 = new SelsaRen.Manage.UI.Controls.DocumentationFiltersControl();
            this.lcgFilters = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciServerProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSaveMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSelsaRenDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMyDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabDatasources = new DevExpress.XtraTab.XtraTabPage();
            this.lcDataSources = new DevExpress.XtraLayout.LayoutControl();
            this.serverExplorerControl = new SelsaRen.Manage.UI.Controls.ServerExplorerControl();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.lcgDataSources = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciTabControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciBtnCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciBtnOk = new DevExpress.XtraLayout.LayoutControlItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.tabSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcSummary)).BeginInit();
            this.lcSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.meSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSummaryEdit)).BeginInit();
            this.tabNotification.SuspendLayout();
            this.tabOutput.SuspendLayout();
            this.tabFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcFilters)).BeginInit();
            this.lcFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelsaRenDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).BeginInit();
            this.tabDatasources.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).BeginInit();
            this.lcDataSources.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnOk)).BeginInit();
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
            this.lcRoot.Size = new System.Drawing.Size(500, 562);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(331, 531);
            this.btnOk.MinimumSize = new System.Drawing.Size(75, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 22);
            this.btnOk.StyleController = this.lcRoot;
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(416, 531);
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
            this.tabControl.Location = new System.Drawing.Point(9, 9);
            this.tabControl.Name = "tabControl";
            this.tabControl.RightToLeftLayout = DevExpress.Utils.DefaultBoolean.False;
            this.tabControl.SelectedTabPage = this.tabSchedule;
            this.tabControl.Size = new System.Drawing.Size(482, 500);
            this.tabControl.TabIndex = 6;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabSummary,
            this.tabNotification,
            this.tabOutput,
            this.tabFilters,
            this.tabDatasources,
            this.tabSchedule});
            this.tabControl.Selecting += new DevExpress.XtraTab.TabPageCancelEventHandler(this.tabControl_Selecting);
            // 
            // tabSchedule
            // 
            this.tabSchedule.Controls.Add(this.layoutControl1);
            this.tabSchedule.Name = "tabSchedule";
            this.tabSchedule.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.tabSchedule.Size = new System.Drawing.Size(480, 475);
            this.tabSchedule.Text = "Schedule";
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.scheduleControl);
            this.layoutControl1.Controls.Add(this.txtScheduleName);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 10);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup2;
            this.layoutControl1.Size = new System.Drawing.Size(480, 465);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // scheduleControl
            // 
            this.scheduleControl.Location = new System.Drawing.Point(12, 47);
            this.scheduleControl.Name = "scheduleControl";
            this.scheduleControl.Size = new System.Drawing.Size(456, 384);
            this.scheduleControl.TabIndex = 5;
            // 
            // txtScheduleName
            // 
            this.txtScheduleName.Location = new System.Drawing.Point(91, 12);
            this.txtScheduleName.Name = "txtScheduleName";
            this.txtScheduleName.Size = new System.Drawing.Size(377, 20);
            this.txtScheduleName.StyleController = this.layoutControl1;
            this.txtScheduleName.TabIndex = 4;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcScheduleName,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.layoutControlItem2});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(480, 465);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // lcScheduleName
            // 
            this.lcScheduleName.Control = this.txtScheduleName;
            this.lcScheduleName.Location = new System.Drawing.Point(0, 0);
            this.lcScheduleName.Name = "lcScheduleName";
            this.lcScheduleName.Size = new System.Drawing.Size(460, 24);
            this.lcScheduleName.Text = "Schedule name:";
            this.lcScheduleName.TextSize = new System.Drawing.Size(76, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 423);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(460, 22);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem4";
            this.emptySpaceItem3.Size = new System.Drawing.Size(460, 11);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.scheduleControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 35);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(460, 388);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.lcSummary);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Size = new System.Drawing.Size(480, 475);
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
            this.lcSummary.Size = new System.Drawing.Size(480, 475);
            this.lcSummary.TabIndex = 0;
            this.lcSummary.Text = "layoutControl1";
            // 
            // meSummary
            // 
            this.meSummary.Location = new System.Drawing.Point(2, 2);
            this.meSummary.Name = "meSummary";
            this.meSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.meSummary.Size = new System.Drawing.Size(476, 471);
            this.meSummary.StyleController = this.lcSummary;
            this.meSummary.TabIndex = 4;
            this.meSummary.ReadOnly = true;
            this.meSummary.TextChanged += new System.EventHandler(this.meSummary_TextChanged);
            // 
            // lcgSummary
            // 
            this.lcgSummary.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.lcgSummary.GroupBordersVisible = false;
            this.lcgSummary.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSummaryEdit});
            this.lcgSummary.Name = "lcgSummary";
            this.lcgSummary.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgSummary.Size = new System.Drawing.Size(480, 475);
            this.lcgSummary.TextVisible = false;
            // 
            // lciSummaryEdit
            // 
            this.lciSummaryEdit.Control = this.meSummary;
            this.lciSummaryEdit.Location = new System.Drawing.Point(0, 0);
            this.lciSummaryEdit.Name = "lciSummaryEdit";
            this.lciSummaryEdit.Size = new System.Drawing.Size(480, 475);
            this.lciSummaryEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciSummaryEdit.TextVisible = false;
            // 
            // tabNotification
            // 
            this.tabNotification.Controls.Add(this.notificationControl);
            this.tabNotification.Name = "tabNotification";
            this.tabNotification.Size = new System.Drawing.Size(480, 475);
            this.tabNotification.Text = "Notification";
            // 
            // notificationControl
            // 
            this.notificationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notificationControl.Location = new System.Drawing.Point(0, 0);
            this.notificationControl.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.notificationControl.Name = "notificationControl";
            notificationInfo2.EventCount = 0;
            notificationInfo2.NotifyOn = ((System.Collections.Generic.List<SelsaRen.Manage.Shared.Enums.NotifyEvents>)(resources.GetObject("notificationInfo2.NotifyOn")));
            this.notificationControl.NotificationInfo = null;
            this.notificationControl.Size = new System.Drawing.Size(480, 475);
            this.notificationControl.TabIndex = 0;
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.documentationOutputControl1);
            this.tabOutput.Name = "tabOutput";
            this.tabOutput.Size = new System.Drawing.Size(480, 475);
            this.tabOutput.Text = "Output";
            // 
            // documentationOutputControl1
            // 
            this.documentationOutputControl1.CustomTextIndex = -1;
            this.documentationOutputControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentationOutputControl1.FileFomatIndex = 0;
            this.documentationOutputControl1.FileName = "";
            this.documentationOutputControl1.Location = new System.Drawing.Point(0, 0);
            this.documentationOutputControl1.Margin = new System.Windows.Forms.Padding(8);
            this.documentationOutputControl1.Name = "documentationOutputControl1";
            this.documentationOutputControl1.OrientationIndex = -1;
            this.documentationOutputControl1.OutputFolder = "";
            this.documentationOutputControl1.Size = new System.Drawing.Size(480, 475);
            this.documentationOutputControl1.SizeIndex = -1;
            this.documentationOutputControl1.TabIndex = 0;
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.lcFilters);
            this.tabFilters.Name = "tabFilters";
            this.tabFilters.Size = new System.Drawing.Size(480, 475);
            this.tabFilters.Text = "Filters";
            // 
            // lcFilters
            // 
            this.lcFilters.Controls.Add(this.btnMyDefaults);
            this.lcFilters.Controls.Add(this.btnSelsaRenDefaults);
            this.lcFilters.Controls.Add(this.btnSaveMyDefaults);
            this.lcFilters.Controls.Add(this.serverPropertiesControl1);
            this.lcFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcFilters.Location = new System.Drawing.Point(0, 0);
            this.lcFilters.Name = "lcFilters";
            this.lcFilters.OptionsView.RightToLeftMirroringApplied = true;
            this.lcFilters.Root = this.lcgFilters;
            this.lcFilters.Size = new System.Drawing.Size(480, 475);
            this.lcFilters.TabIndex = 0;
            this.lcFilters.Text = "layoutControl1";
            // 
            // btnMyDefaults
            // 
            this.btnMyDefaults.Location = new System.Drawing.Point(106, 451);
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
            this.btnSelsaRenDefaults.Location = new System.Drawing.Point(2, 451);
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
            this.btnSaveMyDefaults.Location = new System.Drawing.Point(388, 451);
            this.btnSaveMyDefaults.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnSaveMyDefaults.Name = "btnSaveMyDefaults";
            this.btnSaveMyDefaults.Size = new System.Drawing.Size(90, 22);
            this.btnSaveMyDefaults.StyleController = this.lcFilters;
            this.btnSaveMyDefaults.TabIndex = 4;
            this.btnSaveMyDefaults.Text = "Save my defaults";
            this.btnSaveMyDefaults.Click += new System.EventHandler(this.btnSaveMyDefaults_Click);
            // 
            // serverPropertiesControl1
            // 
            this.serverPropertiesControl1.Location = new System.Drawing.Point(0, 0);
            this.serverPropertiesControl1.Name = "serverPropertiesControl1";
            this.serverPropertiesControl1.Size = new System.Drawing.Size(480, 449);
            this.serverPropertiesControl1.TabIndex = 2;
            // 
            // lcgFilters
            // 
            this.lcgFilters.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.lcgFilters.GroupBordersVisible = false;
            this.lcgFilters.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciServerProperties,
            this.emptySpaceItem4,
            this.lciSaveMyDefaults,
            this.lciSelsaRenDefaults,
            this.lciMyDefaults});
            this.lcgFilters.Name = "lcgFilters";
            this.lcgFilters.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgFilters.Size = new System.Drawing.Size(480, 475);
            this.lcgFilters.TextVisible = false;
            // 
            // lciServerProperties
            // 
            this.lciServerProperties.Control = this.serverPropertiesControl1;
            this.lciServerProperties.Location = new System.Drawing.Point(0, 0);
            this.lciServerProperties.Name = "lciServerProperties";
            this.lciServerProperties.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciServerProperties.Size = new System.Drawing.Size(480, 449);
            this.lciServerProperties.TextSize = new System.Drawing.Size(0, 0);
            this.lciServerProperties.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(183, 449);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(203, 26);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSaveMyDefaults
            // 
            this.lciSaveMyDefaults.Control = this.btnSaveMyDefaults;
            this.lciSaveMyDefaults.Location = new System.Drawing.Point(386, 449);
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
            this.lciSelsaRenDefaults.Location = new System.Drawing.Point(0, 449);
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
            this.lciMyDefaults.Location = new System.Drawing.Point(104, 449);
            this.lciMyDefaults.MaxSize = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.MinSize = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.Name = "lciMyDefaults";
            this.lciMyDefaults.Size = new System.Drawing.Size(79, 26);
            this.lciMyDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciMyDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciMyDefaults.TextVisible = false;
            // 
            // tabDatasources
            // 
            this.tabDatasources.Controls.Add(this.lcDataSources);
            this.tabDatasources.Name = "tabDatasources";
            this.tabDatasources.Size = new System.Drawing.Size(480, 475);
            this.tabDatasources.Text = "Data sources";
            // 
            // lcDataSources
            // 
            this.lcDataSources.Controls.Add(this.serverExplorerControl);
            this.lcDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDataSources.Location = new System.Drawing.Point(0, 0);
            this.lcDataSources.Name = "lcDataSources";
            this.lcDataSources.OptionsView.RightToLeftMirroringApplied = true;
            this.lcDataSources.Root = this.lcgDataSources;
            this.lcDataSources.Size = new System.Drawing.Size(480, 475);
            this.lcDataSources.TabIndex = 0;
            this.lcDataSources.Text = "layoutControl1";
            // 
            // serverExplorerControl
            // 
            this.serverExplorerControl.Location = new System.Drawing.Point(2, 2);
            this.serverExplorerControl.Name = "serverExplorerControl";
            this.serverExplorerControl.PopupMenu = this.popupMenu;
            this.serverExplorerControl.Size = new System.Drawing.Size(476, 471);
            this.serverExplorerControl.TabIndex = 4;
            // 
            // popupMenu
            // 
            this.popupMenu.Name = "popupMenu";
            // 
            // lcgDataSources
            // 
            this.lcgDataSources.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.lcgDataSources.GroupBordersVisible = false;
            this.lcgDataSources.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.lcgDataSources.Name = "Root";
            this.lcgDataSources.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDataSources.Size = new System.Drawing.Size(480, 475);
            this.lcgDataSources.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.serverExplorerControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(480, 475);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciTabControl,
            this.lciBtnCancel,
            this.emptySpaceItem1,
            this.lciBtnOk});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.Root.Size = new System.Drawing.Size(500, 562);
            this.Root.TextVisible = false;
            // 
            // lciTabControl
            // 
            this.lciTabControl.Control = this.tabControl;
            this.lciTabControl.Location = new System.Drawing.Point(0, 0);
            this.lciTabControl.Name = "lciTabControl";
            this.lciTabControl.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 20);
            this.lciTabControl.Size = new System.Drawing.Size(486, 522);
            this.lciTabControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciTabControl.TextVisible = false;
            // 
            // lciBtnCancel
            // 
            this.lciBtnCancel.Control = this.btnCancel;
            this.lciBtnCancel.Location = new System.Drawing.Point(407, 522);
            this.lciBtnCancel.MaxSize = new System.Drawing.Size(79, 26);
            this.lciBtnCancel.MinSize = new System.Drawing.Size(79, 26);
            this.lciBtnCancel.Name = "lciBtnCancel";
            this.lciBtnCancel.Size = new System.Drawing.Size(79, 26);
            this.lciBtnCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBtnCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 522);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(322, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciBtnOk
            // 
            this.lciBtnOk.Control = this.btnOk;
            this.lciBtnOk.Location = new System.Drawing.Point(322, 522);
            this.lciBtnOk.MaxSize = new System.Drawing.Size(85, 26);
            this.lciBtnOk.MinSize = new System.Drawing.Size(85, 26);
            this.lciBtnOk.Name = "lciBtnOk";
            this.lciBtnOk.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.lciBtnOk.Size = new System.Drawing.Size(85, 26);
            this.lciBtnOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBtnOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnOk.TextVisible = false;
            // 
            // NewDocumentationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(500, 562);
            this.Controls.Add(this.lcRoot);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(400, 498);
            this.Name = "NewDocumentationForm";
            this.Text = "Create server documentation schedule";
            this.Shown += new System.EventHandler(this.NewDocumentationForm_Shown);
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
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.tabSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcSummary)).EndInit();
            this.lcSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.meSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSummaryEdit)).EndInit();
            this.tabNotification.ResumeLayout(false);
            this.tabOutput.ResumeLayout(false);
            this.tabFilters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcFilters)).EndInit();
            this.lcFilters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSaveMyDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelsaRenDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMyDefaults)).EndInit();
            this.tabDatasources.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).EndInit();
            this.lcDataSources.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnOk)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
