/*
 * Keeps the state of a four-series chart of average and maximum logical reads and writes over
 * time, fed by ReadsWritesViewModel rows. Each series has its own visibility flag, all starting
 * true, whose setter raises PropertyChanged so a bound series can hide or reappear. The legend and
 * SetChartVisible both use the four title constants, so passing a legend item's title back toggles
 * exactly that series.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class ReadsWritesChartViewModel: ViewModelBase,IChartViewModelBase
    {
        /// <summary>
        /// Each title is both the legend text and a key SetChartVisible matches; all four must stay
        /// distinct or the first matching branch wins.
        /// </summary>
        private const string AVG_LOGICAL_READS_TITLE = "Average logical reads";
        private const string AVG_LOGICAL_WRITES_TITLE = "Average logical writes";
        private const string MAX_LOGICAL_READS_TITLE = "Max logical reads";
        private const string MAX_LOGICAL_WRITES_TITLE = "Max logical writes";

        /// <summary>
        /// One flag per series, paired by name with the title constants.
        /// </summary>
        private bool m_avgLogicalReadsVisible = true;
        private bool m_avgLogicalWritesVisible = true;
        private bool m_maxLogicalReadsVisible = true;
        private bool m_maxLogicalWritesVisible = true;

        /// <summary>
        /// Replaced whole through ReadsWritesViewModels, which notifies; edits inside the
        /// collection rely on ObservableCollection's own change events.
        /// </summary>
        private ObservableCollection<ReadsWritesViewModel> m_readsWritesViewModels;

        public bool AvgLogicalReadsVisible
        {
            get { return m_avgLogicalReadsVisible; }
            set
            {
                m_avgLogicalReadsVisible = value;
                RaisePropertyChanged("AvgLogicalReadsVisible");
            }
        }

        public bool AvgLogicalWritesVisible
        {
            get { return m_avgLogicalWritesVisible; }
            set
            {
                m_avgLogicalWritesVisible = value;
                RaisePropertyChanged("AvgLogicalWritesVisible");
            }
        }

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // Legend order lists reads before writes; brushes go by position, First through
                // Fours, so reordering these adds changes which brush each title gets.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = AVG_LOGICAL_READS_TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MAX_LOGICAL_READS_TITLE,
                    MarkerFill = MetroChartBrushes.SecondBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = AVG_LOGICAL_WRITES_TITLE,
                    MarkerFill = MetroChartBrushes.ThirdBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MAX_LOGICAL_WRITES_TITLE,
                    MarkerFill = MetroChartBrushes.FoursBrush
                });
                return Items;
            }
        }

        public bool MaxLogicalReadsVisible
        {
            get { return m_maxLogicalReadsVisible; }
            set
            {
                m_maxLogicalReadsVisible = value;
                RaisePropertyChanged("MaxLogicalReadsVisible");
            }
        }

        public bool MaxLogicalWritesVisible
        {
            get { return m_maxLogicalWritesVisible; }
            set
            {
                m_maxLogicalWritesVisible = value;
                RaisePropertyChanged("MaxLogicalWritesVisible");
            }
        }

        public ObservableCollection<ReadsWritesViewModel> ReadsWritesViewModels
        {
            get { return m_readsWritesViewModels; }
            set
            {
                m_readsWritesViewModels = value;
                RaisePropertyChanged("ReadsWritesViewModels");
            }
        }

        /// <summary>
        /// Compares chartName with the four titles using case-sensitive equality; since they are
        /// distinct, the test order does not matter. A name matching none, such as null or "max
        /// logical reads" in lower case, sets no flag and raises no notification.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            if (chartName == MAX_LOGICAL_READS_TITLE)
            {
                MaxLogicalReadsVisible = visible;
            }
            else if (chartName==AVG_LOGICAL_WRITES_TITLE)
            {
                AvgLogicalWritesVisible = visible;
            }
            else if (chartName==MAX_LOGICAL_WRITES_TITLE)
            {
                MaxLogicalWritesVisible = visible;
            }
            else if (chartName==AVG_LOGICAL_READS_TITLE)
            {
                AvgLogicalReadsVisible = visible;
            }
        }
    }
}
