using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    /// <summary>
    /// Displays the statistics of the root, a database or a table: its indexes counted in the four fragmentation
    /// groups over time, and their space usage over time.
    /// </summary>
    public class IndexContainerStatisticsControl : XtraUserControl, ISupportsModel<IndexContainerReportModel>
    {
        private readonly ChartControl m_chtFragmentation;
        private readonly ChartControl m_chtSpaceUsage;
        private IndexContainerReportModel m_model;

        public IndexContainerStatisticsControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            m_chtFragmentation = StatisticsCharts.CreateTimeChart("Indexes by fragmentation (count)",
                "First group", "Second group", "Third group", "Fourth group");
            m_chtSpaceUsage = StatisticsCharts.CreateTimeChart("Space usage", "Space usage");
            layout.Controls.Add(m_chtFragmentation, 0, 0);
            layout.Controls.Add(m_chtSpaceUsage, 0, 1);
            Controls.Add(layout);
            Size = new Size(520, 548);
        }

        public IndexContainerReportModel Model
        {
            get => m_model;
            set
            {
                if ((m_model = value) == null)
                    return;
                m_chtFragmentation.Series[0].DataSource = m_model.FirstFragmentationGroupStatistics;
                m_chtFragmentation.Series[1].DataSource = m_model.SecondFragmentationGroupStatistics;
                m_chtFragmentation.Series[2].DataSource = m_model.ThirdFragmentationGroupStatistics;
                m_chtFragmentation.Series[3].DataSource = m_model.FourthFragmentationGroupStatistics;
                m_chtSpaceUsage.Titles[0].Text = string.Format("Space usage ({0})", m_model.SpaceUsageUnit);
                m_chtSpaceUsage.Series[0].DataSource = m_model.SpaceUsageStatistics;
                m_chtFragmentation.RefreshData();
                m_chtSpaceUsage.RefreshData();
            }
        }
    }
}
