/*
 * Runs trigger and audit operations behind a modal ProgressForm and reports whether they
 * completed. Each static Process method builds a fresh instance and sets its step captions,
 * project and task kind. It then passes the instance to ProgressForm and blocks on ShowDialog.
 * StartWork branches on the stored task to the matching TriggerEngine call, passing this instance
 * along. A stop flag, set by CancelWork or StopNeeded, is checked after the dialog closes and
 * forces a false result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SelsaRen.Common.UI;
using SelsaRen.Trigger.Core;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SharedUI.Properties;

namespace SharedUI
{
    public class TriggerProgressInfo : IProgressInfo
    {
        /// <summary>
        /// LoadTables is the first member, so a new instance defaults to it until an entry point
        /// sets m_task.
        /// </summary>
        private enum ProgressType { LoadTables, CreateTriggers, LoadReports, CheckSchemaChanges, DeleteTriggers };
        /// <summary>
        /// Static and shared by all instances: ProcessTriggerDelete stores the triggers here before
        /// showing the dialog, and StartProcessTriggerDelete reads them back, so a later delete
        /// call replaces an earlier one's list.
        /// </summary>
        public static ICollection<SelsaRen.Trigger.Core.Trigger> m_checkedTriggers;
        public SelsaRen.Common.UI.Forms.ProgressForm m_progressForm;
        private ProgressForm m_progressBar;

        private TriggerProject m_project;
        private List<string> m_reprotingSteps;

        /// <summary>
        /// Once true, the entry point reports Cancel whatever result the dialog returned.
        /// </summary>
        private bool m_stopProcess;
        private ProgressType m_task;
        public bool StopNeeded
        {
            get { return m_stopProcess; }
            set { m_stopProcess = value; }
        }

        public IProgressUpdate ProgressUpdate { get; set; }

        public void CancelWork()
        {
            m_stopProcess = true;
        }

        public static bool ProcessAuditTables(Form owner, TriggerProject project, bool IsRefresh)
        {
            TriggerProgressInfo info = new TriggerProgressInfo();
            // Passes the negation of IsRefresh, so a refresh passes false where every other entry
            // point passes true.
            info.m_progressBar = new ProgressForm(info, !IsRefresh);
            info.m_reprotingSteps = new List<string>() { Resources.ProgressBarInitialize, "Loading metadata" };
            info.m_project = project;
            info.m_task = ProgressType.LoadTables;
            Logger.Info("Start Loading Audit tables");
            DialogResult result = info.m_progressBar.ShowDialog(owner);
            // Only OK counts as success, and a stop request turns even an OK into false.
            if (info.m_stopProcess) result = DialogResult.Cancel;
            Logger.Info("End Loading Audit tables");
            return result == DialogResult.OK;
        }

        public static bool ProcessLoadReports(Form owner, TriggerProject project)
        {
            TriggerProgressInfo info = new TriggerProgressInfo();
            info.m_progressBar = new ProgressForm(info, true);
            info.m_reprotingSteps = new List<string>() { Resources.ProgressBarInitialize };
            info.m_project = project;
            info.m_task = ProgressType.LoadReports;
            Logger.Info("Start loading Reports");
            DialogResult result = info.m_progressBar.ShowDialog(owner);
            if (info.m_stopProcess)
            {
                // Only this entry point also resets the static Reporting.IsCanceled flag to false
                // on cancellation.
                Reporting.IsCanceled = false;
                result = DialogResult.Cancel;
            }
            Logger.Info("End loading Reports");
            return result == DialogResult.OK;
        }

        // Process SchemaChanges
        public static bool ProcessSchemaChanges(Form owner, TriggerProject project)
        {
            TriggerProgressInfo info = new TriggerProgressInfo();
            info.m_progressBar = new ProgressForm(info, true);
            info.m_reprotingSteps = new List<string>() { Resources.ProgressBarInitialize, "Checking...." };
            info.m_project = project;
            info.m_task = ProgressType.CheckSchemaChanges;
            Logger.Info("Start Process schema changes");
            DialogResult result = info.m_progressBar.ShowDialog(owner);
            if (info.m_stopProcess) result = DialogResult.Cancel;
            Logger.Info("End Process schema changes");
            return result == DialogResult.OK;
        }

        public static bool ProcessTriggerDelete(Form owner, TriggerProject project, ICollection<Trigger> triggers)
        {
            TriggerProgressInfo info = new TriggerProgressInfo();
            info.m_progressBar = new ProgressForm(info, true);
            info.m_reprotingSteps = new List<string>() { Resources.ProgressBarInitialize, "Deleting triggers...." };
            info.m_project = project;
            info.m_task = ProgressType.DeleteTriggers;
            m_checkedTriggers = triggers;
            Logger.Info("Start Process trigger delete");
            DialogResult result = info.m_progressBar.ShowDialog(owner);
            if (info.m_stopProcess) result = DialogResult.Cancel;
            Logger.Info("End Process trigger delete");
            return result == DialogResult.OK;
        }

        public static bool ProcessTriggerTemplates(Form owner, TriggerProject project)
        {
            TriggerProgressInfo info = new TriggerProgressInfo();
            info.m_progressBar = new ProgressForm(info, true);
            info.m_reprotingSteps = new List<string>() { Resources.ProgressBarInitialize, "Creating triggers...." };
            info.m_project = project;
            info.m_task = ProgressType.CreateTriggers;
            Logger.Info("Start Process trigger templates");
            DialogResult result = info.m_progressBar.ShowDialog(owner);
            if (info.m_stopProcess) result = DialogResult.Cancel;
            Logger.Info("End Process trigger templates");
            return result == DialogResult.OK;
        }

        /// <summary>
        /// Returns the captions set by the entry point that built this instance, for example the
        /// initialize caption followed by "Loading metadata" for the audit table load.
        /// </summary>
        public List<string> InitializeSteps()
        {
            return m_reprotingSteps;
        }

        public void SetMax(int maxValue)
        {
        }

        public void SetMin(int minValue)
        {
        }

        /// <summary>
        /// Returns false only when m_task matches none of the five kinds; otherwise the task runs
        /// inside this call, and any exception it throws passes to the caller.
        /// </summary>
        public bool StartWork()
        {
            if (m_task == ProgressType.CreateTriggers)
                StartProcessTriggerTemplates();
            else if (m_task == ProgressType.LoadTables)
                StartProcessAuditTables();
            else if (m_task == ProgressType.CheckSchemaChanges)
                StartProcessSchemaChanges();
            else if (m_task == ProgressType.LoadReports)
                StartProcessLoadReports();
            else if (m_task == ProgressType.DeleteTriggers)
                StartProcessTriggerDelete();
            else
                return false;
            return true;
        }

        private void StartProcessAuditTables()
        {
            TriggerEngine.GetAuditTables(this, m_project);
        }

        private void StartProcessLoadReports()
        {
        }

        private void StartProcessSchemaChanges()
        {
            TriggerEngine.CheckSchemaChanges(m_project, this);
        }

        private void StartProcessTriggerDelete()
        {
            // A null message means success; any other value is raised as an ApplicationException.
            string errorMessage = TriggerEngine.DeleteTriggers(this, m_checkedTriggers);
            if (errorMessage != null) throw new ApplicationException(errorMessage);
        }
        private void StartProcessTriggerTemplates()
        {
            // Creation receives only this instance, with no project or trigger list; a non-null
            // error string becomes an ApplicationException.
            string error = TriggerEngine.CreateTriggers(this);
            if (error != null)
                throw new ApplicationException(error);
        }
    }
}
