using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    /// <summary>
    /// Displays the statistics of a server: its CPU and memory usage over time, its indexes counted in the four
    /// fragmentation groups over time, and their space usage over time.
    /// </summary>
    public class ServerStatisticsControl : XtraUserControl, ISupportsModel<ServerReportModel>
    {
        private readonly ChartControl m_chtCpu;
        private readonly ChartControl m_chtMemory;
        private readonly ChartControl m_chtFragmentation;
        private readonly ChartControl m_chtSpaceUsage;
        private ServerReportModel m_model;

        public ServerStatisticsControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            m_chtCpu = StatisticsCharts.CreateTimeChart("CPU usage (%)", "CPU usage");
            m_chtMemory = StatisticsCharts.CreateTimeChart("Memory usage", "Memory usage");
            m_chtFragmentation = StatisticsCharts.CreateTimeChart("Indexes by fragmentation (count)",
                "First group", "Second group", "Third group", "Fourth group");
            m_chtSpaceUsage = StatisticsCharts.CreateTimeChart("Space usage", "Space usage");
            layout.Controls.Add(m_chtCpu, 0, 0);
            layout.Controls.Add(m_chtMemory, 1, 0);
            layout.Controls.Add(m_chtFragmentation, 0, 1);
            layout.Controls.Add(m_chtSpaceUsage, 1, 1);
            Controls.Add(layout);
            Size = new Size(700, 548);
        }

        public ServerReportModel Model
        {
            get => m_model;
            set
            {
                if ((m_model = value) == null)
                    return;
                m_chtCpu.Series[0].DataSource = m_model.CpuStatistics;
                m_chtMemory.Titles[0].Text = string.Format("Memory usage ({0})", m_model.MemoryUsageUnit);
                m_chtMemory.Series[0].DataSource = m_model.MemoryUsageStatistics;
                m_chtFragmentation.Series[0].DataSource = m_model.FirstFragmentationGroupStatistics;
                m_chtFragmentation.Series[1].DataSource = m_model.SecondFragmentationGroupStatistics;
                m_chtFragmentation.Series[2].DataSource = m_model.ThirdFragmentationGroupStatistics;
                m_chtFragmentation.Series[3].DataSource = m_model.FourthFragmentationGroupStatistics;
                m_chtSpaceUsage.Titles[0].Text = string.Format("Space usage ({0})", m_model.SpaceUsageUnit);
                m_chtSpaceUsage.Series[0].DataSource = m_model.SpaceUsageStatistics;
                foreach (var chart in new[] { m_chtCpu, m_chtMemory, m_chtFragmentation, m_chtSpaceUsage })
                    chart.RefreshData();
            }
        }
    }
}
