// Used by the health check schedule and run buttons, the rerun of a server's checks, the schedule
// list's edit: picks the servers and the health check rules and hands the health check job to the agent, scheduled
// or, after SetupQuickActionDisplay, run now.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using Logger = SelsaRen.Common.Logging.Logger;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.RunRules;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Controls;

namespace SelsaRen.Manage.UI.Forms
{
    public class NewHealthCheckFormSchedule : XtraForm
    {
        private readonly JobInfo m_job;
        private readonly TextBox m_scheduleName = new TextBox { Dock = DockStyle.Top };
        private readonly CheckedListBox m_servers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly CheckedListBox m_rules = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Name" };
        private readonly ScheduleControl m_schedule = new ScheduleControl { Dock = DockStyle.Top, Height = 160 };
        private bool m_runNow;

        public NewHealthCheckFormSchedule(FolderDatasource servers) : this(servers, null, null, null) { }

        public NewHealthCheckFormSchedule(FolderDatasource servers, List<SqlServerInfo> checkedServers, HealthCheckViewModel serversRules)
            : this(servers, checkedServers, serversRules, null) { }

        public NewHealthCheckFormSchedule(FolderDatasource servers, JobInfo job)
            : this(servers, (job?.Command as HealthCommand)?.ServerList, null, job) { }

        private NewHealthCheckFormSchedule(FolderDatasource servers, List<SqlServerInfo> checkedServers, HealthCheckViewModel serversRules, JobInfo job)
        {
            m_job = job;
            var checkedIds = new HashSet<int?>((checkedServers ?? new List<SqlServerInfo>()).Select(server => server.Id));
            foreach (SqlServerInfo server in (servers ?? new FolderDatasource()).Where(folder => folder.Servers != null).SelectMany(folder => folder.Servers)
                .Where(server => !server.IsSnapshot).GroupBy(server => server.Id).Select(group => group.First()))
            {
                m_servers.Items.Add(server, checkedIds.Contains(server.Id));
            }

            List<string> checkedRules = (job?.Command as HealthCommand)?.ListRules;
            List<string> ruleNames = serversRules?.ResultSet?.Select(item => item.RuleName).ToList();
            try
            {
                foreach (EnforceRulePrincipal rule in RunRulesUtils.Instance.GetAllHealthCheckRules())
                {
                    bool isChecked = checkedRules != null ? checkedRules.Contains(rule.ID.ToString())
                        : ruleNames == null || ruleNames.Contains(rule.ToString());
                    m_rules.Items.Add(rule, isChecked);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            DialogLayout.LayOutJobForm(this, "Health check", job, m_scheduleName, m_schedule, m_servers, m_rules, "Rules", OkClick);
        }

        /// <summary>
        /// Hides the schedule: the health check runs at once.
        /// </summary>
        public void SetupQuickActionDisplay()
        {
            m_runNow = true;
            m_schedule.Visible = false;
            if (m_scheduleName.Text.Length == 0)
                m_scheduleName.Text = "Health check";
        }

        private void OkClick(object sender, EventArgs e)
        {
            List<SqlServerInfo> servers = m_servers.CheckedItems.Cast<SqlServerInfo>().ToList();
            if (m_scheduleName.Text.Trim().Length == 0 || servers.Count == 0 || m_rules.CheckedItems.Count == 0)
            {
                MetroMessage.Info(this, "Give a name and check at least one server and one rule.");
                return;
            }

            var command = new HealthCommand
            {
                ScheduleName = m_scheduleName.Text.Trim(),
                ServerList = servers,
                ListRules = m_rules.CheckedItems.Cast<EnforceRulePrincipal>().Select(rule => rule.ID.ToString()).ToList(),
                CommandTargetInfo = XController.Repository?.ConnectionInfo?.InstanceAddress?.SqlAddress
            };
            var job = new JobInfo
            {
                Command = command,
                Schedule = m_runNow ? m_job?.Schedule : m_schedule.AxSchedule.GetSchedule(),
                Notification = m_job?.Notification,
                Id = m_job?.Id ?? 0,
                RelatedServers = servers
            };
            using (var taskExecutionForm = new TaskExecutionForm(new List<JobInfo> { job }, m_runNow))
            {
                taskExecutionForm.ShowDialog(this);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
