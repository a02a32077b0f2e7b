/*
 * Report data for top-N index listings. The constructor keeps the given index sequence in the
 * private field ind1. The report carries two arrays of TopN_StatisticsEntryModel and two of
 * TopN_Report_Model, plus server, database and table names.
 */
using System.Collections.Generic;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class TopN_ReportModel
    {
        private IEnumerable<IndexViewModel> ind1;

        public TopN_ReportModel(IEnumerable<IndexViewModel> ind1)
        {
            this.ind1 = ind1;
        }

        public TopN_StatisticsEntryModel[] FragmentStatClust { get; set; }
        public TopN_StatisticsEntryModel[] FragmentStatNonClust { get; set; }
        public TopN_Report_Model[] TopNIndexesC { get; set; }
        public TopN_Report_Model[] TopNIndexesN { get; set; }

        public IndexViewModel Index
        {
            get;
            private set;
        }

        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
    }
}
