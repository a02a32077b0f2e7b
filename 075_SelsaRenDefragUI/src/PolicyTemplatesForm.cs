using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Lists the policy templates (the built-in ones and those saved from policies) and removes the chosen one from
    /// the templates file.
    /// </summary>
    public class PolicyTemplatesForm : XtraForm
    {
        private readonly PolicyTemplateFactory m_factory = new PolicyTemplateFactory();
        private readonly GridControl m_grid;
        private readonly GridView m_view;
        private List<PolicyTemplate> m_templates;

        public PolicyTemplatesForm()
        {
            Text = "Policy templates";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 360);

            m_grid = new GridControl { Dock = DockStyle.Fill };
            m_view = new GridView();
            m_grid.MainView = m_view;
            m_view.OptionsBehavior.Editable = false;
            m_view.Columns.AddVisible("Name", "Name");
            m_view.Columns.AddVisible("Description", "Description");

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var close = new SimpleButton { Text = "Close", DialogResult = DialogResult.OK };
            var remove = new SimpleButton { Text = "Remove" };
            remove.Click += btnRemove_Click;
            buttons.Controls.Add(close);
            buttons.Controls.Add(remove);
            Controls.Add(m_grid);
            Controls.Add(buttons);
            CancelButton = close;

            LoadTemplates();
        }

        private void LoadTemplates()
        {
            m_templates = m_factory.Templates;
            m_grid.DataSource = m_templates;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (!(m_view.GetFocusedRow() is PolicyTemplate template))
                return;
            if (MessageBox.Show(this, string.Format("Remove the template \"{0}\"?", template.Name), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                m_factory.Remove(template);
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            LoadTemplates();
        }
    }
}
