using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SharedUI.ProjectWizard
{
    /// <summary>
    /// The project wizard: one step per page past None on the project's view model, shown under its header text and
    /// description. Next completes the step shown (a step that does not complete says why and stays shown); the last step's
    /// Finish keeps the login step's server among the recent ones and closes the wizard with OK.
    /// </summary>
    public class ProjectWizardForm : Form
    {
        private readonly List<AxProjectWizardBase> m_steps = new List<AxProjectWizardBase>();
        private readonly Label m_lblHeader = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label m_lblDescription = new Label { Dock = DockStyle.Top, Height = 56 };
        private readonly Panel m_pnlStep = new Panel { Dock = DockStyle.Fill };
        private readonly Button m_btnPrevious = new Button { Text = "< Back" };
        private readonly Button m_btnNext = new Button();
        private readonly Button m_btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private int m_current;

        public ProjectWizardForm(BaseTriggerProjectViewModel model)
        {
            foreach (ProjectWizardPage id in Enum.GetValues(typeof(ProjectWizardPage)))
            {
                if (id == ProjectWizardPage.None)
                    continue;
                AxProjectWizardBase step = CreateStep(id);
                step.ControlInitialize(model, id);
                step.Dock = DockStyle.Fill;
                step.Visible = false;
                m_pnlStep.Controls.Add(step);
                m_steps.Add(step);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { m_btnCancel, m_btnNext, m_btnPrevious });
            m_btnPrevious.Click += (sender, e) => ShowStep(m_current - 1);
            m_btnNext.Click += (sender, e) => Next();

            Controls.Add(m_pnlStep);
            Controls.Add(m_lblDescription);
            Controls.Add(m_lblHeader);
            Controls.Add(buttons);
            AcceptButton = m_btnNext;
            CancelButton = m_btnCancel;
            Text = "Project wizard";
            ClientSize = new Size(600, 320);
            StartPosition = FormStartPosition.CenterParent;
            ShowStep(0);
        }

        private static AxProjectWizardBase CreateStep(ProjectWizardPage id)
        {
            if (id == ProjectWizardPage.LoginPage)
                return new AxProjectWizardLogin();
            throw new ArgumentOutOfRangeException("id");
        }

        private void ShowStep(int index)
        {
            m_steps[m_current].Visible = false;
            m_current = index;
            AxProjectWizardBase step = m_steps[index];
            m_lblHeader.Text = step.HeaderText;
            m_lblDescription.Text = step.HeaderDescription;
            step.LoadStep();
            step.Visible = true;
            m_btnPrevious.Enabled = index > 0;
            m_btnNext.Text = index == m_steps.Count - 1 ? "Finish" : "Next >";
        }

        private void Next()
        {
            if (!m_steps[m_current].CompleteStep())
                return;
            if (m_current < m_steps.Count - 1)
            {
                ShowStep(m_current + 1);
                return;
            }
            foreach (AxProjectWizardLogin login in m_steps.OfType<AxProjectWizardLogin>())
                login.SaveOptions();
            DialogResult = DialogResult.OK;
        }
    }
}
