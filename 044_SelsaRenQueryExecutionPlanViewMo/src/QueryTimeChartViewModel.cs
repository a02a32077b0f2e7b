/*
 * Holds state for a two-series chart of average and maximum elapsed time over time, fed by
 * QueryTimeViewModel rows. Each series has a visibility flag whose setter notifies bindings;
 * LegendChartItems lists both titles, and SetChartVisible maps a title back to its flag using the
 * same constants.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class QueryTimeChartViewModel: ViewModelBase,IChartViewModelBase
    {
        /// <summary>
        /// Shared by the legend and SetChartVisible, so the two stay in step only through these
        /// constants.
        /// </summary>
        private const string AVG_TIME_TITLE = "Average elapsed time";
        private const string MAX_TIME_TITLE = "Max elapsed time";

        private bool m_avgTimeVisible = true;
        private bool m_maxTimeVisible = true;

        private ObservableCollection<QueryTimeViewModel> m_queryTimeViewModels;

        public bool AvgTimeVisible
        {
            get { return m_avgTimeVisible; }
            set
            {
                m_avgTimeVisible = value;
                RaisePropertyChanged("AvgTimeVisible");
            }
        }

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // Average gets FirstBrush and maximum gets SecondBrush; a new collection is built
                // on every read.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = AVG_TIME_TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MAX_TIME_TITLE,
                    MarkerFill = MetroChartBrushes.SecondBrush
                });
                return Items;
            }
        }

        public bool MaxTimeVisible
        {
            get { return m_maxTimeVisible; }
            set
            {
                m_maxTimeVisible = value;
                RaisePropertyChanged("MaxTimeVisible");
            }
        }

        public ObservableCollection<QueryTimeViewModel> QueryTimeViewModels
        {
            get { return m_queryTimeViewModels; }
            set
            {
                m_queryTimeViewModels = value;
                RaisePropertyChanged("QueryTimeViewModels");
            }
        }

        /// <summary>
        /// Checks the max title first, but the two titles differ, so the order has no effect;
        /// unmatched or null names leave both flags untouched and raise no notification.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            if(chartName == MAX_TIME_TITLE)
            {
                MaxTimeVisible = visible;
            }
            else if(chartName == AVG_TIME_TITLE)
            {
                AvgTimeVisible = visible;
            }
        }
    }
}
