using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Trigger.Core;
using SelsaRen.Trigger.Gui.Controls.Options;
using SelsaRen.Trigger.Properties;

namespace SelsaRen.Trigger.Gui.Forms
{
    /// <summary>
    /// The Trigger main window: the open project in its title and the schema-change options
    /// </summary>
    public class MainForm : RibbonForm
    {
        private TriggerProject m_project;
        private AxSchemaChanges m_schemaChanges;

        public event EventHandler<ProjectStateChangedEventArgs> ProjectStateChanged;

        public MainForm(TriggerProject project)
        {
            m_schemaChanges = new AxSchemaChanges();
            m_schemaChanges.Dock = DockStyle.Fill;
            m_schemaChanges.Options = TriggerOptions.RootOptions;
            Controls.Add(m_schemaChanges);
            ClientSize = new Size(720, 240);
            StartPosition = FormStartPosition.CenterScreen;
            Project = project;
        }

        public TriggerProject Project
        {
            get { return m_project; }
            set
            {
                m_project = value;
                string name = m_project.FileName;
                name = string.IsNullOrEmpty(name) ? m_project.DefaultProjectName : System.IO.Path.GetFileNameWithoutExtension(name);
                Text = GuiStrings.MainFormTitle + " - " + name;
                if (ProjectStateChanged != null)
                    ProjectStateChanged(this, new ProjectStateChangedEventArgs(name));
            }
        }
    }
}
