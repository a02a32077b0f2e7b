/*
 * Backs a two-series chart of average and maximum rows per query. The legend and SetChartVisible
 * share the AVG_ROWS_TITLE and MAX_ROWS_TITLE constants, so a title taken from a legend item
 * toggles the matching flag, whose setter raises PropertyChanged for bound series. Item rows live
 * in QueryExecutionRowsModels, which is replaced as a whole.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QeuryExecutionRowsChartViewModel: ViewModelBase,IChartViewModelBase
    {
        /// <summary>
        /// These exact strings are both legend text and the keys SetChartVisible matches, so
        /// changing one changes both.
        /// </summary>
        private const string AVG_ROWS_TITLE = "Average rows";
        private const string MAX_ROWS_TITLE = "Maximum rows";

        private bool m_avgRowsVisible = true;
        private bool m_maxRowsVisible = true;

        private ObservableCollection<QueryExecutionRowsViewModel> m_queryExecutionRowsModels;

        public bool AvgRowsVisible
        {
            get { return m_avgRowsVisible; }
            set
            {
                m_avgRowsVisible = value;
                RaisePropertyChanged("AvgRowsVisible");
            }
        }

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // Built fresh on each read; the order of the adds sets the brushes, with the first
                // entry getting FirstBrush and the second SecondBrush.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = AVG_ROWS_TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MAX_ROWS_TITLE,
                    MarkerFill = MetroChartBrushes.SecondBrush
                });
                return Items;
            }
        }

        public bool MaxRowsVisible
        {
            get { return m_maxRowsVisible; }
            set
            {
                m_maxRowsVisible = value;
                RaisePropertyChanged("MaxRowsVisible");
            }
        }

        public ObservableCollection<QueryExecutionRowsViewModel> QueryExecutionRowsModels
        {
            get { return m_queryExecutionRowsModels; }
            set
            {
                m_queryExecutionRowsModels = value;
                RaisePropertyChanged("QueryExecutionRowsModels");
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; a name matching neither title, or null, changes
        /// nothing and raises no notification.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            if(chartName == AVG_ROWS_TITLE)
            {
                AvgRowsVisible = visible;
            }
            else if(chartName == MAX_ROWS_TITLE)
            {
                MaxRowsVisible = visible;
            }
        }
    }
}
