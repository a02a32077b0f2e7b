/*
 * Shows the scheduled jobs as rows in the grid and runs user actions on the rows whose check boxes
 * are ticked. RefreshData rebuilds the whole data source from the controller's job list, pairing
 * each job with the first alert returned for it, and every action that changes jobs calls it
 * afterwards. The grid's unbound columns are filled in CustomUnboundColumnData: the category is
 * mapped to a label and the status to an icon. For server discovery rows, CustomRowCellEdit puts a
 * button on the Result cell. Clicking it reads DiscoveryServers.xml and raises AddServersSchedule.
 * The tooltip handler builds its text from the hovered row.
 */
namespace SelsaRen.Manage.UI.Controls
{
    using SelsaRen.Common.UI;
    using SelsaRen.Manage.Shared.Discovery;
    using SelsaRen.Manage.UI.Forms;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.ServiceProcess;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Manage.UI.Classes;
    using DevExpress.XtraEditors;
    using SelsaRen.Manage.Shared;
    using SelsaRen.Manage.Shared.Alerts;
    using SelsaRen.Manage.Shared.Filters;
    using SelsaRen.Manage.Shared.Info;
    using SelsaRen.Manage.Shared.Info.Commands;
    using SelsaRen.Manage.Shared.ViewModels;

    public partial class ScheduleListControl : axBaseControl
    {
        #region Private members
        /// <summary>
        /// Wraps gvSchedules. Every public action gets the checked row handles through it, and
        /// RefreshData uses it to cap column widths.
        /// </summary>
        private GridViewHelper m_gridViewHelper;
        #endregion

        public ScheduleListControl()
            : base()
        {
            // Must run first, because SetIcons and the helper use imageCollection and gvSchedules,
            // which are created here.
            InitializeComponent();

            // Replaces the designer's image stream with icons whose order matches the image
            // indexes of the category combo items.
            SetIcons();

            /// initialize gridview helper class member
            m_gridViewHelper = new GridViewHelper(gvSchedules);
            /// setup single row select
            m_gridViewHelper.SetupStandardGrid();
            m_gridViewHelper.SetupMultiSelection();
            /// add gridview bar items to popup
            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu);

            /// subscribe to gridview events
            gvSchedules.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            // These handlers belong to the helper. Together with the popup linked above, they give
            // the grid its header drawing and its right-click menu without any code in this
            // control.
            gvSchedules.MouseDown += m_gridViewHelper.GridView_MouseDown;
            gvSchedules.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;

            // Set after the helper setup, so this value wins even if SetupStandardGrid changed the
            // group panel option.
            gvSchedules.OptionsView.ShowGroupPanel = true;
        }

        #region Properties
        ///setup filters if any
        public FolderDatasource Folders { get; set; }
        /// <summary>
        /// Passed to NewDocumentationForm when a documentation job is edited, just as Folders is
        /// passed to the health check form. Both stay null unless the owner assigns them.
        /// </summary>
        public FolderDatasource ServersSnapshots { get; set; }
        #endregion

        #region Actions

        #region Single command
        /// <summary>
        /// Applies to every checked row, not to the focused row.
        /// </summary>
        public void DisableSchedule()
        {
            ChangeStateSchedule(false);
        }

        public void EditSchedule()
        {
            // Returns the row handles of ticked rows. Exactly one is required, which the two
            // checks below enforce.
            int[] selectedRowIDsCheckBox = m_gridViewHelper.GetCheckedRows();

            if (selectedRowIDsCheckBox.Length == 0)
            {
                MetroMessage.Info(this.ParentForm, Properties.Resources.ScheduleMustBeProvided);
                return;
            }

            if (selectedRowIDsCheckBox.Length > 1)
            {
                MetroMessage.Info(this.ParentForm, Properties.Resources.ScheduleOnlyOne);
                return;
            }

            // First() cannot fail here, because the count is exactly one at this point.
            SchedulesDS selectedItem = gvSchedules.GetRow(selectedRowIDsCheckBox.First()) as SchedulesDS;
            if (selectedItem == null) return;
            
            // The row only holds display strings, so the full JobInfo is fetched again by its id
            // before it is handed to an edit form.
            JobInfo job = Classes.Controller.XController.Instance.GetJob(selectedItem.JobId);

            //check type of schedule
            if (job.Command.GetType() == typeof(DiscoveryCommand))
            {
                NewDiscoveryScheduleForm discovery = new NewDiscoveryScheduleForm(job);
                discovery.Text = "Server discovery";
                if (discovery.ShowDialog() == DialogResult.OK)
                {
                    RefreshData();
                }
            }

            if (job.Command.GetType() == typeof(HealthCommand))
            {
                NewHealthCheckFormSchedule health = new NewHealthCheckFormSchedule(Folders, job);
                health.Text = "Health check";
                if (health.ShowDialog() == DialogResult.OK)
                {
                    RefreshData();
                }
            }
            else if (job.Command.GetType() == typeof(SnapshotCommand))
            {
                NewSnapshotForm snapshot = new NewSnapshotForm(job);
                snapshot.Text = "SQL Server snapshot";
                if (snapshot.ShowDialog() == DialogResult.OK)
                {
                    RefreshData();
                }
            }
            else if (job.Command.GetType() == typeof(ComparisonCommand))
            {
                NewCompareForm compare = new NewCompareForm(job);
                compare.Text = "Comparison";
                if (compare.ShowDialog() == DialogResult.OK)
                {
                    RefreshData();
                }
            }
            else if (job.Command.GetType() == typeof(DocumentCommand))
            {
                //set schedule name 
                job.Command.ScheduleName = selectedItem.ScheduleName;

                // Gets the job with the schedule name copied from the grid row just above,
                // together with the snapshot folders.
                NewDocumentationForm docu = new NewDocumentationForm(job, ServersSnapshots);
                docu.Text = "Documentation";
                if (docu.ShowDialog() == DialogResult.OK)
                {
                    RefreshData();
                }
            }
        }

        public void EnableSchedule()
        {
            ChangeStateSchedule(true);
        }

        public void RefreshData()
        {
            // Rebuilds the list from scratch on every call; no row from the previous data source
            // is reused.
            List<JobInfo> jobList = Classes.Controller.XController.Instance.GetJobsByFromSingleCrd();

            List<SchedulesDS> dataSourceSchedule = new List<SchedulesDS>();

            foreach (JobInfo job in jobList)
            {
                string servers = string.Empty;
                AlertFilter alertFilter = new AlertFilter();
                alertFilter.JobInfoId = job.Id;
                // Takes whatever alert GetAlerts returns first for the job. That alert is treated
                // as the last result, and RunSchedules uses the same lookup to detect a finished
                // run.
                Alert alert = Classes.Controller.XController.Instance.GetAlerts(alertFilter).FirstOrDefault();
                SchedulesDS ds = new SchedulesDS();
                // Stays false unless an alert exists and overwrites it below.
                ds.Checker = false;
                ds.JobId = job.Id;
                ds.ScheduleName = job.Command.ScheduleName;
                ds.Description = job.Schedule.Description;

                //# Servers
                if (job.RelatedServers != null && job.RelatedServers.Count > 0)
                {
                    StringBuilder str = new StringBuilder();
                    foreach (SqlServerInfo sv in job.RelatedServers)
                    {
                        if (sv.IsSnapshot)
                        {
                            str.AppendLine(sv.SnapshotName);
                        }
                        else
                        {
                            str.AppendLine(sv.Address.FullAddress);
                        }
                    }
                    servers = str.ToString();
                }
                ds.RelatedServers = servers;

                TimeSpan timeTillStart;
                try
                {
                    // Any exception from GetNextInterval is treated as having no next run, which
                    // leaves the Next run cell blank.
                    timeTillStart = job.Schedule.GetNextInterval();
                }
                catch (Exception)
                {
                    //no scheduled time for the selected schedule (only once)
                    timeTillStart = TimeSpan.Zero;
                }
                // A zero or negative interval gives an empty cell. Otherwise half a second is
                // added before formatting. For example, a computed time of 10:01:29.6 becomes
                // 10:01:30.1, which shows as 10:01:30, because the default format drops fractions.
                ds.NextRun = timeTillStart <= TimeSpan.Zero ? "" : (DateTime.Now + timeTillStart + TimeSpan.FromSeconds(0.5)).ToString();

                // Keeps the raw action text. CustomUnboundColumnData maps it to a display label,
                // while Button_Click and the tooltip compare this raw value.
                ds.Category = job.Command.Action;
                // bool.ToString gives "True" or "False". The Status unbound column compares this
                // text with "True" to choose its icon.
                ds.Status = job.Enabled.ToString();

                // The boolean copy that RunSchedules uses to skip or confirm disabled jobs.
                ds.Enabled = job.Enabled;

                if (alert != null)
                {
                    // Without an alert, Result, LastRun and Message keep whatever SchedulesDS
                    // starts with.
                    ds.Result = alert.Result.ToString();
                    ds.LastRun = alert.Time.ToString();

                    ds.Checker = alert.Checker;
                    ds.Message = alert.Message;
                }

                dataSourceSchedule.Add(ds);
            }

            // The update bracket makes the grid handle the data source swap as one change instead
            // of repainting part way.
            gcSchedules.BeginUpdate();
            gcSchedules.DataSource = dataSourceSchedule;
            gcSchedules.EndUpdate();

            // Best fit runs only when there are rows. CheckColumnWidth(350) then uses the same 350
            // limit that the designer sets as MaxWidth on every column.
            if (gvSchedules.RowCount != 0)
            {
                gvSchedules.BestFitColumns();
                m_gridViewHelper.CheckColumnWidth(350);
            }
        }

       

        public void RemoveSchedules()
        {
            int[] selectedRowIDsCheckBox = m_gridViewHelper.GetCheckedRows();

            if (selectedRowIDsCheckBox.Length == 0)
            {
                Common.UI.Forms.MetroMessage.Info(this.ParentForm, Properties.Resources.ScheduleMustBeProvided);
                return;
            }

            // Only an explicit No cancels. Any other dialog result goes on to delete.
            DialogResult question = MetroMessage.Question(this.ParentForm, Properties.Resources.DeleteSchedulesQuestion, MessageBoxButtons.YesNo);

            if (question == DialogResult.No)
            {
                return;
            }

            // Each row has its own try block, so an exception for one job is swallowed and the
            // loop moves on to the next checked row.
            foreach (var scheduleId in selectedRowIDsCheckBox)
            {
                try
                {
                    SchedulesDS value = gvSchedules.GetRow(scheduleId) as SchedulesDS;
                    if (value == null) return;
                    JobInfo job = Classes.Controller.XController.Instance.GetJob(value.JobId);

                    // The job is removed from the controller before its DiscoveryServers.xml
                    // entry. If RemoveJob throws, the XML entry is kept.
                    Classes.Controller.XController.Instance.RemoveJob(job);
                    RemoveFromXML(value.JobId);
                }
                catch { }
            }
            // A single refresh after all deletions. Row handles are not re-read inside the loop,
            // so they refer to the grid as it was before any removal.
            RefreshData();
        }

        public void RunSchedules()
        {
            int[] selectedRowIDsCheckBox = m_gridViewHelper.GetCheckedRows();

            if (selectedRowIDsCheckBox.Length == 0)
            {
                MetroMessage.Info(this.ParentForm, Properties.Resources.ScheduleMustBeProvided);
                return;
            }

            // Returns the checked rows as SchedulesDS objects, so the Enabled checks below need no
            // further lookup.
            var selectedSchedules = m_gridViewHelper.GetCheckedRowsObjects<SchedulesDS>();

            // The checked list is not empty here, so All is true only when every checked schedule
            // is disabled.
            if (selectedSchedules.All(i => !i.Enabled))
            {
                MetroMessage.Info(Parent, Properties.Resources.DisabledScheduleCannotRun);
                return;
            }

            // With a mix of enabled and disabled jobs, the user is asked before anything runs.
            // Disabled jobs are still started if the user agrees.
            if (selectedSchedules.Any(i => !i.Enabled))
            {
                if (MetroMessage.Question(Parent, Properties.Resources.SomeSchedulesDisabledQuestion, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }
            // The wait dialog stays up for the whole batch. The polling below blocks the calling
            // thread with Thread.Sleep, one schedule after another.
            PleaseWait.Initialize(null);
            PleaseWait.Show(Shared.Properties.Resources.PleaseWait, Shared.Properties.Resources.ScheduleRunning);

            foreach (var schedule in selectedSchedules)
            {
                int loopCounter = 0;
                try
                {
                    if (schedule == null) return;

                    // Clears the in-memory row's result only; the grid gets fresh values from
                    // RefreshData at the end.
                    schedule.Result = null;

                    JobInfo job = Classes.Controller.XController.Instance.GetJob(schedule.JobId);

                    Classes.Controller.XController.Instance.RunJobNow(job);

                    // Taken after RunJobNow returns. Only an alert stamped later than this instant
                    // counts as the result of this run.
                    DateTime dtStart = DateTime.Now;
                    bool loop = true;
                    // Polls every 3 seconds. The loop ends when the job's first alert is newer
                    // than dtStart, or after the 11th poll, which is about
                    // 33 seconds.
                    while (loop)
                    {
                        Thread.Sleep(3000);
                        loopCounter++;
                        AlertFilter alertFilter = new AlertFilter();
                        alertFilter.JobInfoId = schedule.JobId;
                        Alert alert = Classes.Controller.XController.Instance.GetAlerts(alertFilter).FirstOrDefault();
                        if ((alert != null && alert.Time > dtStart) || loopCounter > 10)
                        {
                            loop = false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Hides the wait dialog and goes on with the next schedule. The final Hide
                    // below runs again after the refresh.
                    PleaseWait.Hide();
                }
            }

            // A further fixed 3 second pause after the last schedule, before the grid is rebuilt.
            Thread.Sleep(3000);

            RefreshData();
            PleaseWait.Hide();
        }

        public void ShowDetails()
        {
            var selectedRowIDsCheckBox = m_gridViewHelper.GetCheckedRows();

            // More than one ticked row is rejected before the empty case. Either way, exactly one
            // row must be ticked.
            if (selectedRowIDsCheckBox.Length > 1)
            {
                MetroMessage.Info(this.ParentForm, Properties.Resources.ScheduleOnlyOne);
                return;
            }

            if (selectedRowIDsCheckBox.Length == 0)
            {
                MetroMessage.Info(this.ParentForm, Properties.Resources.ScheduleMustBeProvided);
                return;
            }

            // Nothing is shown if the row is not a SchedulesDS.
            if (gvSchedules.GetRow(selectedRowIDsCheckBox.First()) is SchedulesDS value)
            {
                JobInfo job = Classes.Controller.XController.Instance.GetJob(value.JobId);
                // The details form shows the property set that JobInfo.ExtractProperties builds
                // from the freshly fetched job, and opens modally.
                JobDetailsForm details = new JobDetailsForm(JobInfo.ExtractProperties(job));

                details.ShowDialog();
            }
        }
        #endregion
        #endregion
        #region Component events

        /// <summary>
        /// Click handler for the button editor that CustomRowCellEdit attaches to discovery Result
        /// cells. It takes the focused row, not the sender, as the clicked schedule.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            if (gvSchedules.GetFocusedRow() is SchedulesDS sc)
            {
                // Compares the raw category. This matches the unbound value checked in
                // CustomRowCellEdit, because a value with none of the mapped prefixes passes
                // through unchanged.
                if (sc.Category == "Server discovery")
                {
                    int jobId = sc.JobId;
                    string folder = string.Empty;
                    // Returns an empty list, and leaves folder empty, when the file or the job's
                    // entry is missing.
                    List<ServerInstance> servers = GetResultsFromXML(jobId, ref folder);
                    // The null-conditional call raises nothing when no one has subscribed.
                    AddServersSchedule?.Invoke(this, servers, folder);
                }
            }
        }

        /// <summary>
        /// Shared by EnableSchedule and DisableSchedule. Each checked job is fetched, gets the new
        /// Enabled value, is passed back through ScheduleJob, and then the grid is rebuilt once.
        /// </summary>
        private void ChangeStateSchedule(bool state)
        {
            int[] selectedRowIDsCheckBox = m_gridViewHelper.GetCheckedRows();

            if (selectedRowIDsCheckBox.Length == 0)
            {
                MetroMessage.Info(this.ParentForm, Properties.Resources.ScheduleMustBeProvided);
                return;
            }

            foreach (var scheduleId in selectedRowIDsCheckBox)
            {
                SchedulesDS value = gvSchedules.GetRow(scheduleId) as SchedulesDS;
                if (value == null) return;

                JobInfo job = Classes.Controller.XController.Instance.GetJob(value.JobId);
                job.Enabled = state;

                Classes.Controller.XController.Instance.ScheduleJob(job);
            }

            RefreshData();
        }

        /// <summary>
        /// Gets from xml found servers and snapshot folder
        /// </summary>
        /// <param name="ID">JobID</param>
        private List<ServerInstance> GetResultsFromXML(int ID, ref string folder)
        {
            List<ServerInstance> servers = new List<ServerInstance>();
            // Reads the file under the shared common data folder. RemoveFromXML builds its own
            // path under LocalApplicationData instead.
            string path = Path.Combine(Shared.Classes.Utils.CommonDataFolder, "DiscoveryServers.xml");
            if (File.Exists(path))
            {
                List<XMLDiscovery> xml = new List<XMLDiscovery>();

                XmlSerializer deserializer = new XmlSerializer(typeof(List<XMLDiscovery>));
                StreamReader reader = new StreamReader(path);
                // The whole file is deserialized on every click; the reader is closed right after.
                xml = (List<XMLDiscovery>)deserializer.Deserialize(reader);
                reader.Close();

                // A deferred query: each FirstOrDefault below enumerates it again and gets the
                // same first entry with a matching JobId.
                var getCertainSchedule =  from i in xml
                    where i.JobId == ID
                    select i;
                if (getCertainSchedule.FirstOrDefault() != null)
                {
                    servers = getCertainSchedule.FirstOrDefault().NewFoundServers;
                    folder = getCertainSchedule.FirstOrDefault().Folder;
                }
            }
            return servers;
        }

        /// <summary>
        /// Called for each cell as the grid paints it. Only Result cells of rows whose unbound
        /// category is "Server discovery" get a new button editor; all other cells keep their
        /// default editor.
        /// </summary>
        private void gvSchedules_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.Column.FieldName == "Result")
            {
                object obj = view.GetRowCellValue(e.RowHandle, "CategoryUnbound");
                if (obj != null && obj.ToString().Equals("Server discovery"))
                {
                    // A new editor is built on every call. Its first default button is turned into
                    // a search glyph whose caption is the row's Result text, or empty when that
                    // text is null.
                    RepositoryItemButtonEdit edit = new RepositoryItemButtonEdit();
                    edit.Click += Button_Click;
                    edit.Buttons[0].Kind = ButtonPredefines.Glyph;
                    edit.Buttons[0].Image = Icons.Search.Small();
                    edit.Buttons[0].Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                    edit.Buttons[0].Caption = view.GetRowCellValue(e.RowHandle, "Result")?.ToString() ?? string.Empty;
                    // Makes the column show the button at all times, not only while a cell is
                    // being edited.
                    gvSchedules.Columns["Result"].ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;

                    e.RepositoryItem = edit;
                }
            }
        }
        /// <summary>
        /// Used for set icons for statuses and grouping category
        /// </summary>
        private void gvSchedules_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // The Category value starts as the raw action and is replaced when a known prefix
            // matches. For example, "Healthcheck ..." becomes "Health check" and "Comparison ..."
            // becomes "Comparison", which picks image 2. "Scan" matches none of the five combo
            // items.
            SchedulesDS value = e.Row as SchedulesDS;
            if (e.Column.Name == "Category")
            {
                e.Value = value.Category;
                if (value.Category.StartsWith("Snapshot"))
                {
                    e.Value = "Snapshot";
                }
                if (value.Category.StartsWith("Comparison"))
                {
                    e.Value = "Comparison";
                }
                if (value.Category.StartsWith("Documentation"))
                {
                    e.Value = "Documentation";
                }
                if (value.Category.StartsWith("Healthcheck"))
                {
                    e.Value = "Health check";
                }
                if (value.Category.StartsWith("Scan"))
                {
                    e.Value = "Scan";
                }
            }
            // Status becomes the enabled or disabled icon depending on the "True" text. A
            // "Skipped" result overrides either icon.
            if (e.Column.Name == "Status")
            {
                if (value.Status == "True")
                {
                    e.Value = Icons.Enabled.Small();
                }
                else
                {
                    e.Value = Icons.Disabled.Small();
                }
                if (value.Result == "Skipped")
                {
                    e.Value = Icons.Skip.Small();
                }
            }
        }

        /// <summary>
        /// Loads the whole list, removes the first entry with this JobId, and rewrites the file
        /// even when nothing matched. File.Create truncates the old content before serializing.
        /// </summary>
        private void RemoveFromXML(int ID)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen", "SelsaRen Manage", "DiscoveryServers.xml");
            if (File.Exists(path))
            {
                List<XMLDiscovery> xml = new List<XMLDiscovery>();

                XmlSerializer deserializer = new XmlSerializer(typeof(List<XMLDiscovery>));
                StreamReader reader = new StreamReader(path);
                xml = (List<XMLDiscovery>)deserializer.Deserialize(reader);
                reader.Close();

                var getCertainSchedule = from i in xml
                                         where i.JobId == ID
                                         select i;
                if (getCertainSchedule.FirstOrDefault() != null)
                {
                    xml.Remove(getCertainSchedule.FirstOrDefault());
                }


                XmlSerializer writer = new XmlSerializer(typeof(List<XMLDiscovery>));
                FileStream file = File.Create(path);

                writer.Serialize(file, xml);
                file.Close();
            }
        }

        /// <summary>
        /// The image size comes from the small check-square icon. The five images are added in
        /// order 0 to 4: discovery, health check, comparison, documentation, snapshot. This matches
        /// the indexes in cbCategoryImage.
        /// </summary>
        private void SetIcons()
        {
            imageCollection.Clear();
            imageCollection.ImageSize = new Size(Icons.CheckSquareFill.Small().Width, Icons.CheckSquareFill.Small().Height);

            imageCollection.AddImage(Icons.ServerDiscovery_16x16.Small());
            imageCollection.AddImage(Icons.HealthCheck_16x16.Small());
            imageCollection.AddImage(Icons.Comparison_16x16.Small());
            imageCollection.AddImage(Icons.Document.Small());
            imageCollection.AddImage(Icons.Snapshots_16x16.Small());
        }

        /// <summary>
        /// Supplies tooltips only for data cells of this grid. The tooltip key combines the hit
        /// type and the row handle, so the tooltip changes from row to row but not from column to
        /// column.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            
            if (e.SelectedControl != gcSchedules)
                return;

            DevExpress.Utils.ToolTipControlInfo info = null;

            //Get the view at the current cursor position
            DevExpress.XtraGrid.Views.Grid.GridView view = gcSchedules.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null)
                return;

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
            if (hi.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
            {
                object o = hi.HitTest.ToString() + hi.RowHandle.ToString();
               
                //Get the schedule at the cursor position
                if (view.GetRow(hi.RowHandle) is SchedulesDS ds)
                {
                    string text;
                    // Discovery rows show the description, a fixed resource text and the alert
                    // message. Other rows add the related server lines and then the message after
                    // a newline.
                    if (ds.Category.Equals("Server discovery"))
                    {
                        text = ds.Description + Shared.Properties.Resources.ScheduleCreatedForDiscovery + ds.Message;
                    }
                    else
                    {
                        text = ds.Description + Shared.Properties.Resources.RelatedServers + ds.RelatedServers + "\n" + ds.Message;
                    }

                    info = new DevExpress.Utils.ToolTipControlInfo(o, text);
                }
            }

            // When the cursor is not over a row cell, e.Info is left untouched.
            if (info != null)
                e.Info = info;
        }

        #endregion

        #region Events
        /// <summary>
        /// Raised only by Button_Click, with the servers and folder read from DiscoveryServers.xml.
        /// The folder passed is never null, even though the delegate defaults it to null.
        /// </summary>
        public event CustomServerSchedule AddServersSchedule;
        public delegate void CustomServerSchedule(object sender, List<ServerInstance> serverList, string folder = null);
        #endregion
    }
}
