using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// The report window's content: one checked list per filter of the report, the rows the filters let through, and the exports
    /// </summary>
    public class MainReportControl : UserControl
    {
        private ReportViewModel m_model;
        private bool m_filling;
        private readonly FlowLayoutPanel m_filters = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 150, AutoScroll = true };
        private readonly ToolStrip m_toolbar = new ToolStrip { Dock = DockStyle.Top };
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Label m_lblRows = new Label { Dock = DockStyle.Bottom, Height = 18 };

        public MainReportControl()
        {
            AddButton("Apply filter", () => { if (m_model.ProcessApplyFilter(this)) ShowRows(); });
            AddButton("Reset filters", () => { m_model.ResetFilters(); FillFilters(); });
            AddButton("CSV", () => m_model.OutputToCsv());
            AddButton("Excel", () => m_model.OutputToExcel());
            AddButton("PDF", () => m_model.OutputToPdf());
            AddButton("Word", () => m_model.OutputToWord());
            AddButton("Text", () => m_model.OutputToTxt());

            Controls.Add(m_grid);
            Controls.Add(m_filters);
            Controls.Add(m_toolbar);
            Controls.Add(m_lblRows);
        }

        public void ControlInitialize(ReportViewModel model)
        {
            m_model = model;
            FillFilters();
            ShowRows();
        }

        private void AddButton(string text, Action action)
        {
            var button = new ToolStripButton(text);
            button.Click += (sender, e) => { if (m_model != null) action(); };
            m_toolbar.Items.Add(button);
        }

        private void FillFilters()
        {
            m_filling = true;
            try
            {
                m_filters.Controls.Clear();
                if (m_model.ReportManagerFilter == null)
                    return;
                foreach (ReportFilter filter in m_model.ReportManagerFilter.Filters)
                {
                    var list = new CheckedListBox { Width = 160, Height = 110, CheckOnClick = true, Tag = filter };
                    foreach (ReportFilterItem item in filter.FilterSource)
                        list.Items.Add(item.Item, item.Checked);
                    list.ItemCheck += FilterItemCheck;
                    var group = new GroupBox { Text = filter.Name, Width = 170, Height = 135 };
                    list.Location = new Point(5, 18);
                    group.Controls.Add(list);
                    m_filters.Controls.Add(group);
                }
            }
            finally
            {
                m_filling = false;
            }
        }

        private void FilterItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_filling)
                return;
            var filter = (ReportFilter)((CheckedListBox)sender).Tag;
            filter.FilterSource[e.Index].Checked = e.NewValue == CheckState.Checked;
            BeginInvoke((Action)(() =>
            {
                if (m_model.ProcessUpdateFilter(this, filter))
                    FillFilters();
            }));
        }

        private void ShowRows()
        {
            m_grid.DataSource = m_model.FilteredData;
            m_lblRows.Text = m_model.FilteredData == null ? string.Empty : "Rows: " + m_model.RowCount;
        }
    }
}
