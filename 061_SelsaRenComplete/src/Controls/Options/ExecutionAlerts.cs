using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Common.Formatting.Autocomplete;
using Rule = SelsaRen.Common.Formatting.Alerts.Rule;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// The Execution alerts options page: the alert rules with their on/off state, written back to the
    /// autocomplete's alerts manager, and the limit on the alerts' size.
    /// </summary>
    public class ExecutionAlerts : UserControl
    {
        private readonly List<Rule> m_rules = new List<Rule>();
        private readonly DataTable m_table = new DataTable("Alert");
        private readonly DataGridView dataGridAlerts = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        private readonly CheckBox cbUseAlertsMaxSize = new CheckBox { Text = "Limit the alerts' size", AutoSize = true, Dock = DockStyle.Top };
        private readonly NumericUpDown nudAlertsMaxSize = new NumericUpDown { Maximum = int.MaxValue, Dock = DockStyle.Top };

        public ExecutionAlerts()
        {
            m_table.Columns.Add("Alert", typeof(string));
            m_table.Columns.Add("Description", typeof(string));
            m_table.Columns.Add("Enabled", typeof(bool));
            dataGridAlerts.DataSource = m_table;
            Controls.Add(dataGridAlerts);
            Controls.Add(nudAlertsMaxSize);
            Controls.Add(cbUseAlertsMaxSize);
        }

        public Autocomplete AutoComplete { get; set; }

        /// <summary>
        /// On the first start (no alerts folder yet) the folder is made. The default alerts themselves are
        /// in no version of the sources, so none is added.
        /// </summary>
        public void AddDefaultAlertOnFirstInstall()
        {
            string path = AutoComplete.AlertsManager.XmlPath;
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        public void LoadAlerts()
        {
            m_rules.Clear();
            m_table.Rows.Clear();
            foreach (var rule in AutoComplete.AlertsManager.Rules)
                m_rules.Add(new Rule(rule));
            foreach (var rule in m_rules)
                m_table.Rows.Add(rule.Name, rule.Description, rule.Enabled);
        }

        /// <summary>
        /// Unless the alert was made from a selection, the manager is emptied and refilled from the grid,
        /// with each row's on/off state; the manager writes them out when no file path is given.
        /// </summary>
        public void SaveAlerts(bool alertCreatedFromSelection = false, string filePath = null)
        {
            if (!alertCreatedFromSelection)
                AutoComplete.AlertsManager.ClearAlerts();

            foreach (DataRow row in m_table.Rows)
            {
                var alert = row["Alert"] as string;
                var srchRule = m_rules.First(rr => rr.Name.Equals(alert));
                srchRule.Enabled = (bool)row["Enabled"];
                AutoComplete.AlertsManager.AddAlert(new Rule(srchRule), false);
            }

            if (string.IsNullOrEmpty(filePath))
                AutoComplete.AlertsManager.SaveAlerts();
        }

        public void SetOptions(AutocompleteOptions options)
        {
            cbUseAlertsMaxSize.Checked = options.UseAlertsMaxSize;
            nudAlertsMaxSize.Value = options.AlertsMaxSize;
        }

        public void SaveOptions(ref AutocompleteOptions options)
        {
            options.UseAlertsMaxSize = cbUseAlertsMaxSize.Checked;
            options.AlertsMaxSize = (int)nudAlertsMaxSize.Value;
        }
    }
}
