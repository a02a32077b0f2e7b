/*
 * Collects a comparison's source and destination (a SQL server or a snapshot) and its object
 * filters, and, when scheduling, a schedule and notification settings. On OK it either wraps them
 * in a ComparisonCommand job and hands it to TaskExecutionForm, or runs the comparison at once and
 * keeps the results. Both constructors build the controls and fill the filter tree and type
 * combos; the job-taking one also stores an existing job, which NewCompareForm_Shown loads back
 * into the controls. SetupQuickActionDisplay clears m_isSchedule, which switches OK to the
 * immediate run and drops the schedule section from the summary. Moving to the Summary tab
 * rebuilds its text, and each text change recomputes the memo's scroll bars.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Manage.Shared.Comparison;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using DevExpress.Utils.Extensions;
using SelsaRen.Manage.Shared.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.UI.Classes.Controller;

namespace SelsaRen.Manage.UI.Forms
{
    public partial class NewCompareForm : axBaseForm
    {
        #region Fields

        /// <summary>
        /// Set only by the immediate-run branch of btnOk_Click; it stays null when a job is
        /// scheduled or the dialog is cancelled.
        /// </summary>
        public List<ComparedObjectViewModel> ComparisonResults;
        /// <summary>
        /// True unless SetupQuickActionDisplay runs. It decides whether OK schedules a job or
        /// compares now, whether ValidateScheduler checks anything, and whether the summary lists
        /// schedule and notification details.
        /// </summary>
        bool m_isSchedule = true;

        /// <summary>
        /// The job being edited, or null for a new comparison. Its Id is reused for the rebuilt job
        /// (0 when null), and NewCompareForm_Shown restores its settings.
        /// </summary>
        JobInfo m_oldScheduleJobInfo;

        #endregion

        #region Constructor

        public NewCompareForm()
        {
            // Must come first, because the calls below use the designer-created controls and rely
            // on the event handlers wired here.
            InitializeComponent();
            InitializeComparisonFilterNodes();
            // Setting both combos to index 0 raises their SelectedIndexChanged handlers, so the
            // name lookups are filled before the form is shown.
            InitializeComboBoxes();

            notificationControl.SetupCompareDisplay();
        }

        public NewCompareForm(JobInfo job)
        {
            // Only stored here; the controls are filled from it later, when the form is shown.
            m_oldScheduleJobInfo = job;

            InitializeComponent();
            InitializeComparisonFilterNodes();
            InitializeComboBoxes();

            notificationControl.SetupCompareDisplay();
        }

        #endregion

        #region Methods

        private void btnSelsaRenDefaults_Click(object sender, EventArgs e)
        {
            filtersControl.CheckDefaultComparisonFilterNodes();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Sets the result explicitly before closing, so callers read Cancel even when the form
            // is closed from code.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnMyDefaults_Click(object sender, EventArgs e)
        {
            filtersControl.CheckMyDefaultComparisonFilterNodes();
        }

        /// <summary>
        /// A missing source or destination stops here in both modes. In schedule mode a failed
        /// notification or scheduler check returns early and leaves the dialog open. Every path
        /// that gets past the checks ends by closing with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //Get the checked comparison filters
            ObjectType[] comparisonFilters = filtersControl.GetComparisonFilters();

            //Get source and destination
            var source = (SqlServerInfo)cbSourceName.GetSelectedDataRow();
            // A cast to SqlServerInfo is used for both server and snapshot entries, since both
            // lookups are bound to List<SqlServerInfo>.
            var destination = (SqlServerInfo)cbDestinationName.GetSelectedDataRow();

            if (source == null || destination == null)
            {
                //Notify the user if they fail to select the source or destination
                MetroMessage.Info(this, Shared.Properties.Resources.SelectSourceAndDestination);
                return;
            }

            // Notification data is checked before the scheduler, so the user sees at most one
            // message per click.
            if (m_isSchedule)
            {
                //Validate the notification info
                if (!notificationControl.ValidateData())
                {
                    return;
                }
                //Validate the scheduler
                if (!ValidateScheduler())
                {
                    return;
                }

                // Keeps the first-column text of each checked node. NewCompareForm_Shown passes
                // this list to CheckComparisonFilterNodes to restore the checks when the job is
                // edited.
                var filterList = filtersControl.treeList.GetAllCheckedNodes().Select(x => x.GetValue(0).ToString()).ToList();

                //Create new comparison command with collected data
                ComparisonCommand comparisonCommand = new ComparisonCommand
                {
                    Filters = comparisonFilters,
                    Source = source,
                    Destination = destination,
                    ScheduleName = txtScheduleName.Text,
                    FilterList = filterList,
                    CommandTargetInfo = source + " and " + destination,
                };

                //Open Task execution form to schedule a new job
                JobInfo newComparisonJob = new JobInfo
                {
                    Command = comparisonCommand,
                    Schedule = scheduleControl.AxSchedule.GetSchedule(),
                    Notification = notificationControl.NotificationInfo,
                    Id = m_oldScheduleJobInfo?.Id ?? 0,
                    RelatedServers = new List<SqlServerInfo> { source, destination }
                };

                // Shown modally. This form then closes with OK whatever the task form did.
                TaskExecutionForm taskExecutionForm = new TaskExecutionForm(new List<JobInfo> { newComparisonJob }, false);
                taskExecutionForm.ShowDialog();
            }
            else
            {
                // The comparison runs synchronously on the UI thread while the wait form is shown.
                // Progress goes to OnCompareProgress, which ignores it.
                PleaseWait.Initialize(this);
                PleaseWait.Show(Shared.Properties.Resources.ComparisonInProgress);
                ComparisonResults =
                    ComparisonUtils.Instance.Compare(source, destination, comparisonFilters, OnCompareProgress);
                PleaseWait.Hide();
                // Recorded as a manual run, using the filter control's CheckedNodes rather than
                // the ObjectType array used for the comparison.
                XController.Repository.LogComparisonActivity(source, destination,
                    filtersControl.CheckedNodes, InitializationType.Manual);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnSaveMyDefaults_Click(object sender, EventArgs e)
        {
            filtersControl.SaveMyDefaultsComparison();
        }

        private void cbDestinationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected text is matched against each enum description. A type matching neither
            // branch leaves the lookup unchanged.
            string selectedServerType = cbDestinationType.SelectedItem.ToString();

            if (selectedServerType == ComparisonServerTypeEnum.SQLServer.GetDescription())
            {
                // Server entries display Address and use Address.FullAddress as the value.
                // NewCompareForm_Shown depends on this when it assigns a server's text as
                // EditValue.
                ConfigureLookUpEdit(cbDestinationName, GetSQLServerList(), "Address", "Address.FullAddress");
            }

            if (selectedServerType == ComparisonServerTypeEnum.Snapshot.GetDescription())
            {
                // Snapshot entries use SnapshotName as both display text and value.
                ConfigureLookUpEdit(cbDestinationName, GetSnapshotList(), "SnapshotName", "SnapshotName");
            }
        }

        private void cbSourceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same flow as the destination handler, applied to the source lookup.
            string selectedServerType = cbSourceType.SelectedItem.ToString();

            if (selectedServerType == ComparisonServerTypeEnum.SQLServer.GetDescription())
            {
                ConfigureLookUpEdit(cbSourceName, GetSQLServerList(), "Address", "Address.FullAddress");
            }

            if (selectedServerType == ComparisonServerTypeEnum.Snapshot.GetDescription())
            {
                ConfigureLookUpEdit(cbSourceName, GetSnapshotList(), "SnapshotName", "SnapshotName");
            }
        }

        /// <summary>
        /// Rebinds a lookup to a new list. The data source is cleared before the new one is
        /// assigned, and the columns are replaced by a single column for the display member. The
        /// popup therefore shows one column with no header, grid lines or footer.
        /// </summary>
        private void ConfigureLookUpEdit(LookUpEdit control, List<SqlServerInfo> datasource, string displayMember, string valueMember)
        {
            control.Properties.ShowHeader = false;
            control.Properties.ShowLines = false;
            control.Properties.ShowFooter = false;

            control.Properties.DataSource = null;
            control.Properties.DataSource = datasource;
            control.Properties.DisplayMember = displayMember;
            control.Properties.ValueMember = valueMember;
            control.Properties.Columns.Clear();
            control.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo(displayMember));
        }

        private List<string> GetCheckedFilters()
        {
            // Any state other than Unchecked counts, so partly checked parent nodes appear in the
            // summary too.
            List<TreeListNode> checkedNodes = filtersControl.treeList.GetNodeList().Where(x => x.CheckState != CheckState.Unchecked).ToList();
            List<string> selectedFilters = new List<string>();
            foreach (TreeListNode node in checkedNodes)
            {
                // Indents by tree depth. For example, a partly checked root "Tables" with a
                // checked child "Users" yields "-Tables" and "    Users"; a third-level node gets
                // seven spaces.
                if (node.Level == 0)
                {
                    selectedFilters.Add("-" + node.GetValue(0));
                }
                else if (node.Level == 1)
                {
                    selectedFilters.Add("    " + node.GetValue(0));
                }
                else
                {
                    selectedFilters.Add("       " + node.GetValue(0));
                }
            }

            return selectedFilters;
        }

        private List<SqlServerInfo> GetSnapshotList()
        {
            return XController.Repository.GetAllSnapshots();
        }

        private List<SqlServerInfo> GetSQLServerList()
        {
            return XController.Repository.GetAllServers();
        }

        private void InitializeComboBoxes()
        {
            // Descriptions are added in the enum's declaration order. NewCompareForm_Shown selects
            // index 1 for snapshots and index 0 otherwise, so those indices follow this order.
            foreach (object obj in Enum.GetValues(typeof(ComparisonServerTypeEnum)))
            {
                string description = obj.CastTo<ComparisonServerTypeEnum>().GetDescription();
                cbSourceType.Properties.Items.Add(description);
                cbDestinationType.Properties.Items.Add(description);
            }

            cbSourceType.SelectedIndex = 0;
            cbDestinationType.SelectedIndex = 0;
        }

        private void InitializeComparisonFilterNodes()
        {
            filtersControl.InitializeComparisonFiltersNodes();
        }

        /// <summary>
        /// Passed to ComparisonUtils.Compare as its progress callback; the progress events are
        /// dropped.
        /// </summary>
        private void OnCompareProgress(ServerComparerEngine sender, ComparisonProgressEvent e)
        {
        }

        private void tabControl_Selecting(object sender, TabPageCancelEventArgs e)
        {
            // Page index 0 is the first page in TabPages, the Summary tab. The summary is rebuilt
            // each time it is selected, so it shows the current selections.
            if (e.PageIndex == 0)
            {
                var destination = "";
                var source = "";
                
                // Labels the source as "(Snapshot) - name" or "(SQL Server) - address". It stays
                // empty when nothing is selected.
                if (cbSourceName.GetSelectedDataRow() != null)
                    source = ((SqlServerInfo)cbSourceName.GetSelectedDataRow()).IsSnapshot ? "(Snapshot) - " + ((SqlServerInfo)cbSourceName.GetSelectedDataRow()).SnapshotName : "(SQL Server) - " + ((SqlServerInfo)cbSourceName.GetSelectedDataRow()).Address.SqlAddress;

                if (cbDestinationName.GetSelectedDataRow() != null)
                    destination = ((SqlServerInfo)cbDestinationName.GetSelectedDataRow()).IsSnapshot ? "(Snapshot) - " + ((SqlServerInfo)cbDestinationName.GetSelectedDataRow()).SnapshotName : "(SQL Server) - " + ((SqlServerInfo)cbDestinationName.GetSelectedDataRow()).Address.SqlAddress;

                var checkedNodes = GetCheckedFilters();

                var summaryBuilder = new StringBuilder();
                summaryBuilder.Append("Selected : ");
                summaryBuilder.AppendLine();
                summaryBuilder.AppendLine();
                summaryBuilder.Append("      Source - " + source);
                summaryBuilder.AppendLine();
                summaryBuilder.AppendLine();
                summaryBuilder.Append("      Destination - " + destination);
                summaryBuilder.AppendLine();
                summaryBuilder.AppendLine();
                summaryBuilder.Append("      Filters - " + checkedNodes.Count);
                summaryBuilder.AppendLine();

                // The counter skips the line break after the last filter, so no blank line follows
                // the list. The schedule section adds its own breaks.
                int count = 0;
                foreach (string s in checkedNodes)
                {
                    summaryBuilder.Append("          " + s);
                    count += 1;
                    if (count < checkedNodes.Count)
                        summaryBuilder.AppendLine();
                }
                
                // Left out in quick-action mode, where the schedule and notification tabs are
                // hidden.
                if (m_isSchedule)
                {
                    var schedule = scheduleControl.AxSchedule.GetSchedule();
                    summaryBuilder.AppendLine();
                    summaryBuilder.AppendLine();
                    summaryBuilder.AppendLine("      Schedule description:");
                    summaryBuilder.AppendLine("          " + schedule.Description);
                    summaryBuilder.AppendLine();
                    var notification = notificationControl.NotificationInfo;

                    // The notification block is written only when there is at least one event and
                    // at least one ticked email address.
                    if (notification.NotifyOn.Count > 0 && notification.NotifyEmails.Any(x => x.Checker))
                    {
                        summaryBuilder.AppendLine("      Notification event:");
                        foreach (NotifyEvents notigy in notification.NotifyOn)
                        {
                            var text = notigy.ToString();
                            // Turns the two placeholder event names into readable text. With
                            // EventCount 5, "Dependent" becomes "Number of differences > 5".
                            if (text.Equals("Dependent"))
                                text = "Number of differences > " + notification.EventCount;
                            if (text.Equals("Dependent2"))
                                text = "Attach report on finish";

                            summaryBuilder.AppendLine("          " + text);
                        }

                        summaryBuilder.AppendLine();
                        summaryBuilder.AppendLine("      Send email to:");

                        foreach (EmailAddress emailAddress in notification.NotifyEmails)
                        {
                            // Only ticked addresses are listed, matching the Checker test above.
                            if (emailAddress.Checker)
                                summaryBuilder.AppendLine("          " + emailAddress.Email);
                        }
                    }
                }

                // The StringBuilder itself is assigned as EditValue. The resulting text change
                // fires meSummary_TextChanged, which resizes the scroll bars.
                meSummary.EditValue = summaryBuilder;
            }
        }

        /// <summary>
        /// Returns true at once when not scheduling. Otherwise it needs a non-empty schedule name
        /// and a next run strictly in the future. Each failure shows its own message and returns
        /// false.
        /// </summary>
        public bool ValidateScheduler()
        {
            //If not schedule, exit
            if (!m_isSchedule)
            {
                return true;
            }

            //Validate that user added the scheduler name
            if (string.IsNullOrEmpty(txtScheduleName.Text))
            {
                MetroMessage.Info(this, Shared.Properties.Resources.ScheduleNameEmpty);
                return false;
            }

            //Validate that start time and end time in schedule is not in the past
            try
            {
                // A zero or negative interval means the next run would not be in the future.
                if (scheduleControl.AxSchedule.GetSchedule().GetNextInterval() <= TimeSpan.Zero)
                {
                    MetroMessage.Info(this, Shared.Properties.Resources.NextScheduleInPast);
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception from building or evaluating the schedule is reported as an end
                // time in the past.
                MetroMessage.Info(this, Shared.Properties.Resources.ScheduleEndTimeInPast);
                return false;
            }

            //If everything is OK return true
            return true;
        }

        /// <summary>
        /// Switches the form to run-now mode. It should be called before the form is shown, since
        /// the constructors have already filled both tabs.
        /// </summary>
        internal void SetupQuickActionDisplay()
        {
            tabSchedule.PageVisible = false;
            tabNotification.PageVisible = false;
            m_isSchedule = false;
            
            // The designer selects tabSchedule, so another page is chosen to avoid leaving the
            // hidden tab selected.
            tabControl.SelectedTabPage = tabDatasources;
        }

        private void NewCompareForm_Shown(object sender, EventArgs e)
        {
            // Runs only for an existing job. Command is cast to ComparisonCommand throughout, so
            // the job must carry one.
            if (m_oldScheduleJobInfo == null)
                return;

            tabControl.SelectedTabPage = tabDatasources;
            scheduleControl.AxSchedule.SetSchedule(m_oldScheduleJobInfo.Schedule);
            txtScheduleName.Text = ((ComparisonCommand) m_oldScheduleJobInfo.Command).ScheduleName;

            //Check filter
            filtersControl.CheckComparisonFilterNodes(((ComparisonCommand) m_oldScheduleJobInfo.Command).FilterList);

            //Get server compare info
            var source = ((ComparisonCommand) m_oldScheduleJobInfo.Command).Source;
            var destination = ((ComparisonCommand) m_oldScheduleJobInfo.Command).Destination;


            // The type index is set before EditValue because a change of index raises
            // SelectedIndexChanged, which loads the matching list. EditValue is then matched
            // against that list's ValueMember.
            if (source.IsSnapshot)
            {
                cbSourceType.SelectedIndex = 1;
                cbSourceName.EditValue = source.SnapshotName;
            }
            else
            {
                cbSourceType.SelectedIndex = 0;
                // For a server, the value member is Address.FullAddress, so source.ToString() has
                // to produce that text for the lookup to select the server.
                cbSourceName.EditValue = source.ToString();
            }

            if (destination.IsSnapshot)
            {
                cbDestinationType.SelectedIndex = 1;
                cbDestinationName.EditValue = destination.SnapshotName;
            }
            else
            {
                cbDestinationType.SelectedIndex = 0;
                cbDestinationName.EditValue = destination.ToString();
            }

            // The delay runs on a thread-pool task that is not awaited, so it does not hold up the
            // lines that follow.
            Task.Run(() =>
            {
                Thread.Sleep(2000);
            });

            // The notification settings are restored last, and the Schedule tab is left selected.
            notificationControl.NotificationInfo = m_oldScheduleJobInfo.Notification;

            tabControl.SelectedTabPage = tabSchedule;
        }

        /// <summary>
        /// Hides the scroll bars first, then uses BeginInvoke to measure the text after the pending
        /// messages are handled. Each bar is shown only if the text overflows the control in that
        /// direction.
        /// </summary>
        private void meSummary_TextChanged(object sender, EventArgs e)
        {
            //Disable scroll bar visibility.
            meSummary.Properties.ScrollBars = ScrollBars.None;

            //Change scroll bar settings when control Load event is finished.
            BeginInvoke(new MethodInvoker(delegate ()
            {
                //Calculate the optimal width of the control
                var currentViewInfo = meSummary.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo;

                DevExpress.Utils.Drawing.GraphicsCache cache = new DevExpress.Utils.Drawing.GraphicsCache(meSummary.CreateGraphics());
                DevExpress.Utils.Drawing.ObjectInfoArgs info = new DevExpress.Utils.Drawing.ObjectInfoArgs();

                Graphics g = meSummary.CreateGraphics();
                // The width is the measured text width plus 6 pixels. The border painter converts
                // it to outer bounds, which are compared with the control's width.
                float requiredWidth = g.MeasureString(meSummary.Text, currentViewInfo.Appearance.Font, 0, currentViewInfo.Appearance.GetStringFormat()).Width + 6;//Get required width
                info.Bounds = new Rectangle(0, 0, (int)requiredWidth, currentViewInfo.ClientRect.Height);
                Rectangle zoneRect = currentViewInfo.BorderPainter.CalcBoundsByClientRectangle(info);

                // The first graphics cache is disposed here, and a new one is created for the
                // height pass.
                cache.Dispose();
                bool horizontalScrollBarVisibility = zoneRect.Width > meSummary.Width;

                //Calculate the optimal height of the control
                currentViewInfo = meSummary.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.MemoEditViewInfo;

                cache = new DevExpress.Utils.Drawing.GraphicsCache(meSummary.CreateGraphics());

                // The height is calculated at the text box's current width, so it includes line
                // wrapping. It is then converted to outer bounds and compared with the control's
                // height.
                int requiredHeight = currentViewInfo.CalcHeight(cache, currentViewInfo.MaskBoxRect.Width); //Get current height

                info = new DevExpress.Utils.Drawing.ObjectInfoArgs();
                info.Bounds = new Rectangle(0, 0, currentViewInfo.ClientRect.Width, requiredHeight);
                zoneRect = currentViewInfo.BorderPainter.CalcBoundsByClientRectangle(info);

                cache.Dispose();
                bool verticalScrollBarVisibility = zoneRect.Height > meSummary.Height;

                //If the control is too small to contain the text both of the scrolls should be visible
                if( horizontalScrollBarVisibility && verticalScrollBarVisibility)
                {
                    // If neither direction overflows, the scroll bars stay at None as set at the
                    // top.
                    meSummary.Properties.ScrollBars = ScrollBars.Both;
                }
                else
                {
                    if (horizontalScrollBarVisibility)
                        meSummary.Properties.ScrollBars = ScrollBars.Horizontal;
                    else
                        if (verticalScrollBarVisibility)
                        meSummary.Properties.ScrollBars = ScrollBars.Vertical;
                }
            }));
        }
        #endregion
    }
}
