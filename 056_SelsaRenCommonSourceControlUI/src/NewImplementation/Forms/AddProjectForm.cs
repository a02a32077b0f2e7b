/*
 * A dialog collects a project name, a comment and, for drivers that support it, a project type.
 * When Create is clicked, it asks the current driver to add the project under the given parent
 * node and exposes the new node through ProjectNode. If validation fails or the driver throws, the
 * handler shows a message and sets DialogResult to None, so the dialog stays open for another try.
 */
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.Forms
{
    public partial class AddProjectForm : DevExpress.XtraEditors.XtraForm
    {
        private ISourceControlImplementor m_currentDriver;
        private ProjectNode m_projectNode;
        public AddProjectForm(ISourceControlImplementor currentDriver, ProjectNode projectNode)
        {
            InitializeComponent();

            m_currentDriver = currentDriver;
            m_projectNode = projectNode;

            // The designer sets both project-type layout items to Never. For other drivers the
            // combo stays unselected and null is passed as the type.
            if (currentDriver.SupportsProjectType)
            {
                lciProjectType.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                lblProjectType.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                // Select the Scrum project type as a default
                cbProjectType.SelectedIndex = 2;
            }

            btnOK.Click += BtnOKOnClick;
        }
        public string ProjectName
        {
            get { return edtProjectName.Text; }
        }

        public ProjectNode ProjectNode { get; private set; }

        private void BtnOKOnClick(object sender, EventArgs e)
        {
            if(!ValidateForm())
            {
                MetroMessage.Info(this, Properties.GuiStrings.AddNewProjectFormErrorFolderName);
                // btnOK carries DialogResult.OK, which would close the form after this click; None
                // cancels that close.
                DialogResult = DialogResult.None;
                return;
            }

            try
            {
                using (new WaitingOperation(this))
                {
                    // ProjectNode is assigned only if AddProject returns without throwing;
                    // otherwise it keeps its previous value, which is null on the first attempt.
                    ProjectNode = m_currentDriver.AddProject(m_projectNode, ProjectName, edtComment.Text, cbProjectType.SelectedItem?.ToString());
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);
                DialogResult = DialogResult.None;
            }            
        }

        private bool ValidateForm()
        {
            // Only null or empty text is rejected; a whitespace-only name passes.
            if(string.IsNullOrEmpty(ProjectName))
            {
                return false;
            }

            return true;
        }
    }
}
