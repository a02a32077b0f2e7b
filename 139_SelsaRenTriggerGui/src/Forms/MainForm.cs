using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Trigger.Core;
using SelsaRen.Trigger.Gui.Controls.Options;
using SelsaRen.Trigger.Helpers;
using SelsaRen.Trigger.Properties;
using SelsaRen.Trigger.TriggerReports;
using SharedUI;
using SharedUI.ProjectWizard;

namespace SelsaRen.Trigger.Gui.Forms
{
    /// <summary>
    /// The Trigger main window: the open project in its title, the schema-change options, and one ribbon command per job of
    /// the libraries (project, triggers, audit data, reports)
    /// </summary>
    public class MainForm : RibbonForm
    {
        private TriggerProject m_project;
        private AxSchemaChanges m_schemaChanges;
        private bool m_tablesLoaded;

        public event EventHandler<ProjectStateChangedEventArgs> ProjectStateChanged;

        public MainForm(TriggerProject project)
        {
            m_schemaChanges = new AxSchemaChanges();
            m_schemaChanges.Dock = DockStyle.Fill;
            m_schemaChanges.Options = TriggerOptions.RootOptions;
            Controls.Add(m_schemaChanges);

            Ribbon = new RibbonControl();
            RibbonPage home = new RibbonPage { Text = GuiStrings.RibbonPageHome };
            home.Groups.AddRange(new[]
            {
                AddGroup(GuiStrings.GroupProject,
                    AddCommand(GuiStrings.CommandNewProject, NewProject),
                    AddCommand(GuiStrings.CommandOpenProject, OpenProject),
                    AddCommand(GuiStrings.CommandSaveProject, SaveProject)),
                AddGroup(GuiStrings.GroupTriggers,
                    AddCommand(GuiStrings.CommandGenerateScript, GenerateScript),
                    AddCommand(GuiStrings.CommandInstallArchitecture, InstallArchitecture),
                    AddCommand(GuiStrings.CommandCreateTriggers, CreateTriggers),
                    AddCommand(GuiStrings.CommandAnalyze, Analyze))
            });
            RibbonPage auditData = new RibbonPage { Text = GuiStrings.GroupAuditData };
            auditData.Groups.AddRange(new[]
            {
                AddGroup(GuiStrings.GroupAuditData,
                    AddCommand(GuiStrings.CommandPurge, Purge),
                    AddCommand(GuiStrings.CommandUndo, Undo)),
                AddGroup(GuiStrings.GroupReports,
                    AddCommand(GuiStrings.CommandStandardReport, () => ShowReport(ReportType.Standard)),
                    AddCommand(GuiStrings.CommandAggregateReport, () => ShowReport(ReportType.Aggregate)),
                    AddCommand(GuiStrings.CommandDdlReport, () => ShowReport(ReportType.Ddl)))
            });
            Ribbon.Pages.Add(home);
            Ribbon.Pages.Add(auditData);
            Controls.Add(Ribbon);

            ClientSize = new Size(840, 320);
            StartPosition = FormStartPosition.CenterScreen;
            Project = project;
        }

        public TriggerProject Project
        {
            get { return m_project; }
            set
            {
                m_project = value;
                m_tablesLoaded = false;
                string name = m_project.FileName;
                name = string.IsNullOrEmpty(name) ? m_project.DefaultProjectName : System.IO.Path.GetFileNameWithoutExtension(name);
                Text = GuiStrings.MainFormTitle + " - " + name;
                if (ProjectStateChanged != null)
                    ProjectStateChanged(this, new ProjectStateChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Opens the project file and loads its tables over its connection
        /// </summary>
        public void OpenProject(string fileName)
        {
            Project = ProjectHelper.OpenProject(fileName);
            LoadTables();
        }

        /// <summary>
        /// Saves the project with the selection of its loaded tables (a project whose tables are not loaded would lose its saved
        /// selection, so they are loaded first)
        /// </summary>
        public void SaveProject(string fileName)
        {
            if (!LoadTables())
                return;
            m_project.Save(fileName);
            Project = m_project;
            m_tablesLoaded = true;
        }

        private BarButtonItem AddCommand(string caption, Action job)
        {
            BarButtonItem item = new BarButtonItem { Caption = caption, Name = caption };
            item.ItemClick += (sender, e) => RunCommand(job);
            Ribbon.Items.Add(item);
            return item;
        }

        private static RibbonPageGroup AddGroup(string text, params BarItem[] items)
        {
            RibbonPageGroup group = new RibbonPageGroup { Text = text };
            group.ItemLinks.AddRange(items);
            return group;
        }

        private void RunCommand(Action job)
        {
            try
            {
                job();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Connects to the project's server and loads its tables through the progress screen, which shows the connection's
        /// error; every job that needs the server runs after it
        /// </summary>
        private bool LoadTables()
        {
            if (!m_tablesLoaded)
                m_tablesLoaded = TriggerProgressInfo.ProcessAuditTables(this, m_project, false);
            return m_tablesLoaded;
        }

        /// <summary>
        /// Shows the connection's and the server's errors of the last DataLayer job in the results window
        /// </summary>
        /// <returns>whether there were any</returns>
        private bool ShowDataLayerErrors()
        {
            List<string> errors = new List<string>();
            if (!string.IsNullOrEmpty(DataLayer.ConnectionHelper.ConnectionErrorMessage))
                errors.Add(DataLayer.ConnectionHelper.ConnectionErrorMessage);
            DataLayer.AddErrors(errors);
            if (errors.Count == 0)
                return false;
            UiUtils.ShowScriptResults(this, errors);
            return true;
        }

        private string AskProjectFile(UiUtils.SaveType saveType)
        {
            string fileName = m_project.FileName;
            if (string.IsNullOrEmpty(fileName))
                fileName = Path.Combine(m_project.ProjectFolder, m_project.DefaultProjectName + "." + m_project.CurrentExt);
            return UiUtils.ShowSaveDialog(ref fileName, saveType, m_project.CurrentExt) ? fileName : null;
        }

        /// <summary>
        /// A new project through the project wizard, whose login step starts from the last used connection
        /// </summary>
        private void NewProject()
        {
            TriggerProject project = new TriggerProject(new CurrentSession(TriggerOptions.RootOptions.LastUsedSession));
            using (ProjectWizardForm wizard = new ProjectWizardForm(new BaseTriggerProjectViewModel(project)))
            {
                if (wizard.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            Project = project;
            LoadTables();
        }

        private void OpenProject()
        {
            string fileName = AskProjectFile(UiUtils.SaveType.Open);
            if (fileName != null)
                OpenProject(fileName);
        }

        private void SaveProject()
        {
            string fileName = m_project.FileName;
            if (string.IsNullOrEmpty(fileName))
                fileName = AskProjectFile(UiUtils.SaveType.Save);
            if (fileName != null)
                SaveProject(fileName);
        }

        private void GenerateScript()
        {
            if (!LoadTables())
                return;
            string script;
            ScriptHelper.ProcessTemplate(out script);
            UiUtils.ShowScriptResults(this, script);
        }

        private void InstallArchitecture()
        {
            if (LoadTables())
                UiUtils.AddScriptsWindowed(new TriggerSQLArch(), this, true, true, true, true, true, true, true, false, false, true);
        }

        private void CreateTriggers()
        {
            if (LoadTables() && TriggerProgressInfo.ProcessTriggerTemplates(this, m_project))
                MetroMessage.Info(this, GuiStrings.TriggersCreated);
        }

        private void Analyze()
        {
            if (LoadTables())
                UiUtils.ShowScriptResults(this, new TriggerSQLArch().RunAnalyze());
        }

        private void Purge()
        {
            if (!LoadTables())
                return;
            if (MetroMessage.Question(this, string.Format(GuiStrings.PurgeQuestion, m_project.Session.DatabaseName), MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            List<string> results = new List<string>();
            ScriptHelper.PurgeAllData(results);
            UiUtils.ShowScriptResults(this, results);
        }

        private void Undo()
        {
            if (!LoadTables())
                return;
            DataTable report = Transactions.UndoReport();
            if (ShowDataLayerErrors())
                return;
            List<string> lines = new List<string>();
            lines.Add(string.Join("\t", report.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in report.Rows)
                lines.Add(string.Join("\t", row.ItemArray));
            UiUtils.ShowScriptResults(this, lines);
            if (MetroMessage.Question(this, GuiStrings.UndoQuestion, MessageBoxButtons.YesNo) == DialogResult.Yes)
                Transactions.CommitUndo(false);
            else
                Transactions.RollbackUndo(false);
            ShowDataLayerErrors();
        }

        private void ShowReport(ReportType reportType)
        {
            if (!LoadTables())
                return;
            ReportViewModel model = new ReportViewModel(m_project, reportType);
            using (MainReportForm form = new MainReportForm())
            {
                form.ControlInitialize(model);
                form.ShowDialog(this);
            }
        }
    }
}
