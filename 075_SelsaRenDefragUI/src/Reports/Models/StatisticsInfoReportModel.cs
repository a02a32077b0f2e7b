/*
 * Statistics report data. The constructor stores the given index sequence in a private field, and
 * every other member is a settable property for the caller to fill. These include time series for
 * page density, fragments, size and fragmentation, a list of size ratio entries, name/result grid
 * rows, three-slice pie data and a StatisticsInfoModel summary. Index has a private setter and is
 * not assigned in this class.
 */
using System.Collections.Generic;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class StatisticsInfoReportModel
    {
        public StatisticsInfoReportModel(IEnumerable<IndexViewModel> index) 
        {
            m_index = index;
        }

        private IEnumerable<IndexViewModel> m_index;

        public string Name { get; set; }
        public string Path { get; set; }

        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
        public string IndexName { get; set; }

        public int IndexCount { get; set; }

        public IndexViewModel Index
        {
            get;
            private set;
        }

        public string ReportType { get; set; }

        public StatisticsEntryModel[] PageDensityStatistics { get; set; }
        public StatisticsEntryModel[] FragmentsStatistics { get; set; }
        public StatisticsEntryModel[] SizeStatistics { get; set; }
        public StatisticsEntryModel[] FragmentationStatistics { get; set; }
        public List<SizeRatioEntryModel> SizeRatioStatistics { get; set; }

        public List<GridDataModel> GridData { get; set; }

        public PieDataModel PieData { get; set; }
        public StatisticsInfoModel StatisticsInfo { get; set; }
    }
}
