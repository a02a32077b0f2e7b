// Used by 089's comparison, discovery schedule and documentation dialogs: hands the jobs to the
// agent (XController: scheduled, or run now when asked) and lists each job's outcome; the audit servers go with a
// scheduled discovery.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Classes.Controller;

namespace SelsaRen.Manage.UI.Forms
{
    public class TaskExecutionForm : XtraForm
    {
        private readonly List<JobInfo> m_jobs;
        private readonly bool m_runNow;
        private readonly ListBox m_results = new ListBox { Dock = DockStyle.Fill };

        public TaskExecutionForm(List<JobInfo> jobs, bool runNow)
        {
            m_jobs = jobs;
            m_runNow = runNow;
            Text = "Task execution";
            Width = 480;
            Height = 260;
            StartPosition = FormStartPosition.CenterParent;
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_results);
            Controls.Add(close);
            AcceptButton = close;
        }

        public List<string> AuditServers { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            foreach (JobInfo job in m_jobs)
            {
                try
                {
                    if (m_runNow)
                    {
                        XController.Instance.RunJobNow(job);
                        m_results.Items.Add(job.Command?.ScheduleName + ": started");
                    }
                    else
                    {
                        OperationStatus status = XController.Instance.ScheduleJob(job, AuditServers);
                        m_results.Items.Add(job.Command?.ScheduleName + ": " + (status == null ? "not scheduled" : status.Result + " " + status.Message));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    m_results.Items.Add(job.Command?.ScheduleName + ": " + ex.Message);
                }
            }
        }
    }
}
