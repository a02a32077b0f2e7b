using System;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Controls.PolicyTabs;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Creates or edits a policy: its name and description, thresholds, schedule and targets. The policy is read and
    /// saved through one repository context that lives as long as the form, so targets added or removed on the tabs are
    /// stored with it on OK.
    /// </summary>
    public class PolicyForm : XtraForm
    {
        private readonly IDataContext m_db;
        private readonly TextEdit m_name;
        private readonly TextEdit m_description;
        private readonly CheckEdit m_enabled;
        private readonly ISupportsViewModel<PolicyViewModel>[] m_tabs;
        private readonly bool m_isNew;

        /// <summary>A new policy with the tabs' defaults (both defragmentation methods on, as the thresholds tab's designer has them).</summary>
        public PolicyForm()
            : this(new PolicyViewModel(new Policy { Schedule = new PolicySchedule(), NeedRebuild = true, NeedReorganize = true }), true, null, true)
        {
        }

        /// <summary>A new policy from a template.</summary>
        public PolicyForm(PolicyTemplate template)
            : this(new PolicyViewModel(template, new Policy { Schedule = new PolicySchedule() }), true, null, false)
        {
        }

        /// <summary>The stored policy of this id.</summary>
        public PolicyForm(int policyId)
            : this(null, false, policyId, false)
        {
        }

        private PolicyForm(PolicyViewModel viewModel, bool isNew, int? policyId, bool useDefaults)
        {
            m_db = Program.Services.DataContextFactory.Create();
            m_isNew = isNew;
            if (policyId.HasValue)
            {
                var policy = m_db.Policies
                    .Include(p => p.Schedule)
                    .Include(p => p.Targets)
                    .Include(p => p.Notifications)
                    .Single(p => p.Id == policyId.Value);
                if (policy.Schedule == null)
                    policy.Schedule = new PolicySchedule();
                viewModel = new PolicyViewModel(policy);
            }
            PolicyViewModel = viewModel;

            Text = "New policy";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(720, 560);

            var general = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(8) };
            general.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            general.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_name = new TextEdit { Dock = DockStyle.Fill, Text = viewModel.Name ?? string.Empty };
            m_description = new TextEdit { Dock = DockStyle.Fill, Text = viewModel.Description ?? string.Empty };
            m_enabled = new CheckEdit { Text = "Enabled", Checked = isNew || viewModel.Enabled, AutoSize = true };
            general.Controls.Add(new LabelControl { Text = "Name", AutoSize = true }, 0, 0);
            general.Controls.Add(m_name, 1, 0);
            general.Controls.Add(new LabelControl { Text = "Description", AutoSize = true }, 0, 1);
            general.Controls.Add(m_description, 1, 1);
            general.Controls.Add(m_enabled, 1, 2);

            var thresholds = new ThresholdControl { Dock = DockStyle.Fill };
            var schedule = new ScheduleTab { Dock = DockStyle.Fill };
            var targets = new PolicyTargetsForm { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill, Visible = true };
            m_tabs = new ISupportsViewModel<PolicyViewModel>[] { thresholds, schedule, targets };

            var tabControl = new TabControl { Dock = DockStyle.Fill };
            tabControl.TabPages.Add(Page("General", general));
            tabControl.TabPages.Add(Page("Thresholds", thresholds));
            tabControl.TabPages.Add(Page("Schedule", schedule));
            tabControl.TabPages.Add(Page("Targets", targets));

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new SimpleButton { Text = "OK" };
            ok.Click += btnOk_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(tabControl);
            Controls.Add(buttons);
            CancelButton = cancel;

            foreach (var tab in m_tabs)
            {
                tab.SetViewModel(viewModel);
                if (useDefaults)
                    tab.SetDefaults();
            }
        }

        /// <summary>The policy as saved on OK.</summary>
        public PolicyViewModel PolicyViewModel { get; private set; }

        private static TabPage Page(string text, Control content)
        {
            var page = new TabPage(text);
            page.Controls.Add(content);
            return page;
        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_name.Text))
            {
                MessageBox.Show(this, "The policy needs a name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                PolicyViewModel.Name = m_name.Text;
                PolicyViewModel.Description = m_description.Text;
                PolicyViewModel.Enabled = m_enabled.Checked;
                foreach (var tab in m_tabs)
                    await tab.CommitChangesAsync(m_db, CancellationToken.None);
                if (m_isNew)
                    m_db.Policies.Add(PolicyViewModel.Policy);
                await m_db.SaveChangesAsync();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_db.Dispose();
            base.Dispose(disposing);
        }
    }
}
