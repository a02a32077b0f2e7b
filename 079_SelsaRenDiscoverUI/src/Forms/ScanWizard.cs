using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Enums;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// The network scan's options (IP range, ports, methods and instance kinds), with the notification and schedule pages a
    /// scheduled scan adds. As a scan dialog, OK runs the scan and FoundInstances holds what it found.
    /// </summary>
    public class ScanWizard : XtraForm
    {
        protected readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        protected readonly TabPage m_optionsPage = new TabPage("Scan options");
        protected readonly TabPage m_notificationPage = new TabPage("Notification");
        protected readonly TabPage m_schedulePage = new TabPage("Schedule");
        protected readonly Button m_ok = new Button { Text = "Scan", Width = 90 };

        private readonly TextBox m_ipFrom = new TextBox { Width = 140 };
        private readonly TextBox m_ipTo = new TextBox { Width = 140 };
        private readonly NumericUpDown m_portFrom = new NumericUpDown { Minimum = 0, Maximum = 65535, Value = 1433, Width = 80 };
        private readonly NumericUpDown m_portTo = new NumericUpDown { Minimum = 0, Maximum = 65535, Value = 1434, Width = 80 };
        private readonly CheckBox m_ipScan = new CheckBox { Text = "Scan IP range", AutoSize = true };
        private readonly CheckBox m_portScan = new CheckBox { Text = "Scan ports", AutoSize = true };
        private readonly CheckBox m_ssrp = new CheckBox { Text = "SQL Server browser (SSRP)", AutoSize = true, Checked = true };
        private readonly CheckBox m_wmi = new CheckBox { Text = "WMI", AutoSize = true };
        private readonly CheckBox m_scm = new CheckBox { Text = "Service control manager", AutoSize = true };
        private readonly CheckBox m_sql = new CheckBox { Text = "SQL Server", AutoSize = true, Checked = true };
        private readonly CheckBox m_ssas = new CheckBox { Text = "Analysis Services", AutoSize = true };
        private readonly CheckBox m_ssrs = new CheckBox { Text = "Reporting Services", AutoSize = true };
        private readonly CheckBox m_ssis = new CheckBox { Text = "Integration Services", AutoSize = true };

        protected readonly TextBox m_addresses = new TextBox { Width = 300 };
        protected readonly CheckBox m_notifyStarted = new CheckBox { Text = "Scan started", AutoSize = true };
        protected readonly CheckBox m_notifyFinished = new CheckBox { Text = "Scan finished", AutoSize = true };
        protected readonly CheckBox m_notifyNewServer = new CheckBox { Text = "New server found", AutoSize = true };
        protected readonly CheckBox m_notifyFailed = new CheckBox { Text = "Scan failed", AutoSize = true };

        protected readonly TextBox m_description = new TextBox { Width = 300 };
        protected readonly ComboBox m_recurrence = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
        protected readonly DateTimePicker m_start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Width = 160 };

        public ScanWizard()
        {
            Text = "Scan network";
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            m_recurrence.Items.AddRange(new object[] { "One time", "Daily" });
            m_recurrence.SelectedIndex = 0;
            m_start.Value = DateTime.Now.AddHours(1);

            AddRows(m_optionsPage, ("IP range from", m_ipFrom), ("IP range to", m_ipTo), ("", m_ipScan), ("Port from", m_portFrom), ("Port to", m_portTo),
                ("", m_portScan), ("Methods", m_ssrp), ("", m_wmi), ("", m_scm), ("Find", m_sql), ("", m_ssas), ("", m_ssrs), ("", m_ssis));
            AddRows(m_notificationPage, ("E-mail addresses (;)", m_addresses), ("Notify on", m_notifyStarted), ("", m_notifyFinished), ("", m_notifyNewServer), ("", m_notifyFailed));
            AddRows(m_schedulePage, ("Description", m_description), ("Runs", m_recurrence), ("Starting", m_start));
            m_tabs.TabPages.AddRange(new[] { m_optionsPage, m_notificationPage, m_schedulePage });

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            m_ok.Click += async (s, e) =>
            {
                m_ok.Enabled = false;
                try
                {
                    if (await Finish())
                        DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
                }
                finally
                {
                    m_ok.Enabled = true;
                }
            };
            buttons.Controls.AddRange(new Control[] { cancel, m_ok });
            Controls.Add(m_tabs);
            Controls.Add(buttons);
            CancelButton = cancel;
            SetOptions(new DiscoveryOptions { SsrpScanEnabled = true, SQLScanEnabled = true, PortRangeFrom = 1433, PortRangeTo = 1434 });
        }

        public List<ServiceInstance> FoundInstances { get; private set; } = new List<ServiceInstance>();

        public void HideNotificationTab()
        {
            m_tabs.TabPages.Remove(m_notificationPage);
        }

        public void HideScheduleTab()
        {
            m_tabs.TabPages.Remove(m_schedulePage);
        }

        public void SetScanOptionsTab()
        {
            m_tabs.SelectedTab = m_optionsPage;
        }

        /// <summary>
        /// Runs the scan with the options shown; true when it ended.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task<bool> Finish()
        {
            DiscoveryController.Instance.SetDiscoveryScanOptions(GetOptions());
            await DiscoveryController.Instance.Scan();
            FoundInstances = DiscoveryController.Instance.FoundServers.ToList();
            return true;
        }

        protected DiscoveryOptions GetOptions()
        {
            return new DiscoveryOptions
            {
                IpScanEnabled = m_ipScan.Checked,
                IpRangeFrom = m_ipFrom.Text,
                IpRangeTo = m_ipTo.Text,
                PortScanEnabled = m_portScan.Checked,
                PortRangeFrom = (int)m_portFrom.Value,
                PortRangeTo = (int)m_portTo.Value,
                SsrpScanEnabled = m_ssrp.Checked,
                WmiScanEnabled = m_wmi.Checked,
                ScmScanEnabled = m_scm.Checked,
                SQLScanEnabled = m_sql.Checked,
                SSASScanEnabled = m_ssas.Checked,
                SSRSScanEnabled = m_ssrs.Checked,
                SSISScanEnabled = m_ssis.Checked
            };
        }

        protected void SetOptions(DiscoveryOptions options)
        {
            m_ipScan.Checked = options.IpScanEnabled;
            m_ipFrom.Text = options.IpRangeFrom;
            m_ipTo.Text = options.IpRangeTo;
            m_portScan.Checked = options.PortScanEnabled;
            m_portFrom.Value = Math.Max(0, Math.Min(65535, options.PortRangeFrom));
            m_portTo.Value = Math.Max(0, Math.Min(65535, options.PortRangeTo));
            m_ssrp.Checked = options.SsrpScanEnabled;
            m_wmi.Checked = options.WmiScanEnabled;
            m_scm.Checked = options.ScmScanEnabled;
            m_sql.Checked = options.SQLScanEnabled;
            m_ssas.Checked = options.SSASScanEnabled;
            m_ssrs.Checked = options.SSRSScanEnabled;
            m_ssis.Checked = options.SSISScanEnabled;
        }

        private static void AddRows(TabPage page, params (string Caption, Control Editor)[] rows)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoScroll = true };
            for (int i = 0; i < rows.Length; i++)
            {
                table.Controls.Add(new Label { Text = rows[i].Caption, AutoSize = true }, 0, i);
                table.Controls.Add(rows[i].Editor, 1, i);
            }
            page.Controls.Add(table);
        }
    }
}
