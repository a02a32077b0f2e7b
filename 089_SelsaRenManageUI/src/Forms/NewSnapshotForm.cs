// Used by the snapshot schedule and new snapshot buttons, the schedule list's edit: picks the
// servers, the snapshot's name template and object types and hands one snapshot job per server to the agent,
// scheduled or, after SetupNoScheduleDisplay, run now.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Controls.Defaults;

namespace SelsaRen.Manage.UI.Forms
{
    public class NewSnapshotForm : XtraForm
    {
        private readonly JobInfo m_job;
        private readonly TextBox m_scheduleName = new TextBox { Dock = DockStyle.Top };
        private readonly CheckedListBox m_servers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly QuickSnapshotDefaultsControl m_snapshotSettings = new QuickSnapshotDefaultsControl { Dock = DockStyle.Fill };
        private readonly ScheduleControl m_schedule = new ScheduleControl { Dock = DockStyle.Top, Height = 160 };
        private bool m_runNow;

        public NewSnapshotForm() : this(null) { }

        public NewSnapshotForm(JobInfo job)
        {
            m_job = job;
            var command = job?.Command as SnapshotCommand;
            foreach (SqlServerInfo server in XController.Repository?.GetAllServers() ?? new List<SqlServerInfo>())
            {
                m_servers.Items.Add(server, command?.SqlServerInfo?.Id != null && command.SqlServerInfo.Id == server.Id);
            }
            DialogLayout.LayOutJobForm(this, "SQL Server snapshot", job, m_scheduleName, m_schedule, m_servers, m_snapshotSettings, "Name template and object types", OkClick);
        }

        /// <summary>
        /// Hides the schedule: the snapshots are taken at once.
        /// </summary>
        public void SetupNoScheduleDisplay()
        {
            m_runNow = true;
            m_schedule.Visible = false;
            if (m_scheduleName.Text.Length == 0)
                m_scheduleName.Text = "Snapshot";
        }

        private void OkClick(object sender, EventArgs e)
        {
            List<SqlServerInfo> servers = m_servers.CheckedItems.Cast<SqlServerInfo>().ToList();
            QuickSnapshotViewModel settings = m_snapshotSettings.GetQuickSnapshotSettings();
            if (m_scheduleName.Text.Trim().Length == 0 || servers.Count == 0 || settings.QuickActionFilterNodes.Count == 0)
            {
                MetroMessage.Info(this, "Give a name and check at least one server and one object type.");
                return;
            }

            var filters = settings.QuickActionFilterNodes.SelectMany(filter => ObjectTypeSnapshot.GetSnapObjectType(filter) ?? Enumerable.Empty<global::SelsaRen.Common.ServerLoader.SnapObjectType>()).Distinct().ToArray();
            var jobs = servers.Select(server => new JobInfo
            {
                Command = new SnapshotCommand
                {
                    ScheduleName = m_scheduleName.Text.Trim(),
                    SqlServerInfo = server,
                    ConnectionStrings = new List<string> { ConnectionHelper.GetSqlConnectionString(server.DiscoveryParams.ServerInstance) },
                    Filters = filters,
                    FilterList = settings.QuickActionFilterNodes,
                    TemplateName = settings.NameTemplate,
                    CommandTargetInfo = server.ToString()
                },
                Schedule = m_runNow ? m_job?.Schedule : m_schedule.AxSchedule.GetSchedule(),
                Notification = m_job?.Notification,
                Id = m_job?.Id ?? 0,
                RelatedServers = new List<SqlServerInfo> { server }
            }).ToList();
            using (var taskExecutionForm = new TaskExecutionForm(jobs, m_runNow))
            {
                taskExecutionForm.ShowDialog(this);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
