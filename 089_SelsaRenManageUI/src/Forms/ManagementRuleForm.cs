// Used by the health tab's manage rules button: lists the health check rules and opens the rule
// editor (CreateNewRuleForm) to add a rule or to edit or clone the selected one.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Logging;
using Logger = SelsaRen.Common.Logging.Logger;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Manage.Shared.RunRules;
using SelsaRen.Manage.UI.Classes.Enums;

namespace SelsaRen.Manage.UI.Forms
{
    public class ManagementRuleForm : XtraForm
    {
        private readonly ListBox m_rules = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public ManagementRuleForm()
        {
            Text = "Health check rules";
            Width = 480;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            var clone = new Button { Text = "Clone" };
            var edit = new Button { Text = "Edit" };
            var add = new Button { Text = "New" };
            add.Click += (s, e) => OpenEditor(new CreateNewRuleForm());
            edit.Click += (s, e) => { if (m_rules.SelectedItem is EnforceRulePrincipal rule) OpenEditor(new CreateNewRuleForm(rule, AddEditDeleteCloneEnums.Edit)); };
            clone.Click += (s, e) => { if (m_rules.SelectedItem is EnforceRulePrincipal rule) OpenEditor(new CreateNewRuleForm(rule, AddEditDeleteCloneEnums.Clone)); };
            buttons.Controls.AddRange(new Control[] { close, clone, edit, add });
            Controls.Add(m_rules);
            Controls.Add(buttons);
            CancelButton = close;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadRules();
        }

        private void OpenEditor(CreateNewRuleForm editor)
        {
            using (editor)
            {
                if (editor.ShowDialog(this) == DialogResult.OK)
                    LoadRules();
            }
        }

        private void LoadRules()
        {
            m_rules.Items.Clear();
            try
            {
                foreach (EnforceRulePrincipal rule in RunRulesUtils.Instance.GetAllHealthCheckRules())
                {
                    m_rules.Items.Add(rule);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessage.Info(this, ex.Message);
            }
        }
    }
}
