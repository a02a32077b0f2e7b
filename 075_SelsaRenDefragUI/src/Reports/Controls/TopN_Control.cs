using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    /// <summary>
    /// Displays the most fragmented clustered and nonclustered indexes: their fragmentation as bars, and a table of
    /// each set with type, fill factor, size and pages.
    /// </summary>
    public class TopN_Control : XtraUserControl, ISupportsModel<TopN_ReportModel>
    {
        private readonly ChartControl m_chtClustered;
        private readonly ChartControl m_chtNonClustered;
        private readonly GridControl m_grdClustered;
        private readonly GridControl m_grdNonClustered;
        private TopN_ReportModel m_model;

        public TopN_Control()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            m_chtClustered = CreateChart("Clustered indexes fragmentation (%)");
            m_chtNonClustered = CreateChart("Nonclustered indexes fragmentation (%)");
            m_grdClustered = CreateGrid();
            m_grdNonClustered = CreateGrid();
            layout.Controls.Add(m_chtClustered, 0, 0);
            layout.Controls.Add(m_chtNonClustered, 1, 0);
            layout.Controls.Add(m_grdClustered, 0, 1);
            layout.Controls.Add(m_grdNonClustered, 1, 1);
            Controls.Add(layout);
            Size = new Size(700, 548);
        }

        public TopN_ReportModel Model
        {
            get => m_model;
            set
            {
                if ((m_model = value) == null)
                    return;
                m_chtClustered.Series[0].DataSource = m_model.FragmentStatClust;
                m_chtNonClustered.Series[0].DataSource = m_model.FragmentStatNonClust;
                m_grdClustered.DataSource = m_model.TopNIndexesC;
                m_grdNonClustered.DataSource = m_model.TopNIndexesN;
                m_chtClustered.RefreshData();
                m_chtNonClustered.RefreshData();
            }
        }

        private static ChartControl CreateChart(string title)
        {
            var chart = new ChartControl { Dock = DockStyle.Fill };
            chart.Titles.Add(new ChartTitle { Text = title });
            var series = new Series("Fragmentation", ViewType.Bar) { ArgumentDataMember = "IndexName" };
            series.ValueDataMembers.Add("IndexFragmentation");
            chart.Series.Add(series);
            return chart;
        }

        private static GridControl CreateGrid()
        {
            var grid = new GridControl { Dock = DockStyle.Fill };
            var view = new GridView();
            grid.MainView = view;
            view.OptionsBehavior.Editable = false;
            view.Columns.AddVisible("IndexName", "Index");
            view.Columns.AddVisible("IndexType", "Type");
            view.Columns.AddVisible("IndexFragmentation", "Fragmentation");
            view.Columns.AddVisible("IndexFillFactor", "Fill factor");
            view.Columns.AddVisible("IndexSize", "Size");
            view.Columns.AddVisible("IndexPages", "Pages");
            return grid;
        }
    }
}
