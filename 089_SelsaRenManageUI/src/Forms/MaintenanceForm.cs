// Used by the inventory's maintenance button: sets a server's maintenance window (on or off, the
// jobs it stops, from and to) and saves the server in the central repository.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Classes.Controller;

namespace SelsaRen.Manage.UI.Forms
{
    public class MaintenanceForm : XtraForm
    {
        private readonly SqlServerInfo m_server;
        private readonly CheckBox m_active = new CheckBox { Text = "Under maintenance", AutoSize = true };
        private readonly CheckBox m_healthCheck = new CheckBox { Text = "Health check", AutoSize = true };
        private readonly CheckBox m_comparison = new CheckBox { Text = "Comparison", AutoSize = true };
        private readonly CheckBox m_snapshot = new CheckBox { Text = "Snapshot", AutoSize = true };
        private readonly CheckBox m_documentation = new CheckBox { Text = "Documentation", AutoSize = true };
        private readonly DateTimePicker m_from = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Width = 200 };
        private readonly DateTimePicker m_to = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Width = 200 };

        public MaintenanceForm(SqlServerInfo server)
        {
            m_server = server;
            Text = "Maintenance of " + server;
            Width = 400;
            Height = 320;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaintenanceInfo info = server.MaintenanceInfo ?? new MaintenanceInfo { DateFrom = DateTime.Now, DateTo = DateTime.Now.AddHours(1) };
            m_active.Checked = info.Active;
            m_healthCheck.Checked = info.MaintenanceType.HasFlag(MaintenanceType.Healthcheck);
            m_comparison.Checked = info.MaintenanceType.HasFlag(MaintenanceType.Comparison);
            m_snapshot.Checked = info.MaintenanceType.HasFlag(MaintenanceType.Snapshot);
            m_documentation.Checked = info.MaintenanceType.HasFlag(MaintenanceType.Documentation);
            m_from.Value = info.DateFrom < m_from.MinDate ? DateTime.Now : info.DateFrom;
            m_to.Value = info.DateTo < m_to.MinDate ? DateTime.Now : info.DateTo;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.Controls.Add(m_active, 1, 0);
            table.Controls.Add(new Label { Text = "Jobs stopped", AutoSize = true }, 0, 1);
            table.Controls.Add(m_healthCheck, 1, 1);
            table.Controls.Add(m_comparison, 1, 2);
            table.Controls.Add(m_snapshot, 1, 3);
            table.Controls.Add(m_documentation, 1, 4);
            table.Controls.Add(new Label { Text = "From", AutoSize = true }, 0, 5);
            table.Controls.Add(m_from, 1, 5);
            table.Controls.Add(new Label { Text = "To", AutoSize = true }, 0, 6);
            table.Controls.Add(m_to, 1, 6);
            Controls.Add(table);
            AcceptButton = DialogLayout.AddButtons(this, "OK", OkClick);
        }

        private void OkClick(object sender, EventArgs e)
        {
            if (m_active.Checked && m_to.Value <= m_from.Value)
            {
                MetroMessage.Info(this, "The maintenance must end after it starts.");
                return;
            }
            MaintenanceType type = MaintenanceType.None;
            if (m_healthCheck.Checked) type |= MaintenanceType.Healthcheck;
            if (m_comparison.Checked) type |= MaintenanceType.Comparison;
            if (m_snapshot.Checked) type |= MaintenanceType.Snapshot;
            if (m_documentation.Checked) type |= MaintenanceType.Documentation;
            m_server.MaintenanceInfo = new MaintenanceInfo { Active = m_active.Checked, MaintenanceType = type, DateFrom = m_from.Value, DateTo = m_to.Value };
            XController.Repository.AddOrUpdateInstance(m_server);
            DialogResult = DialogResult.OK;
        }
    }
}
