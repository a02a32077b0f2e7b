/*
 * Stores state for a chart pairing total wait time with its moving average over time, using
 * WaitTimeIntervalViewModel rows. WaitTimeVisible and MovingAverageVisible start true and raise
 * PropertyChanged on assignment, so bound series can be hidden. SetChartVisible chooses between
 * them by matching the legend titles defined here.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class WaitTimeIntervalChartViewModel: ViewModelBase,IChartViewModelBase
    {
        /// <summary>
        /// These strings serve as both legend labels and the keys SetChartVisible compares.
        /// </summary>
        private const string MOVING_AVERAGE_TITLE = "Moving average";
        private const string TOTAL_WAIT_TIME_TITLE = "Total wait time";

        private bool m_movingAverageVisible = true;
        private bool m_waitTimeVisible = true;
        private ObservableCollection<WaitTimeIntervalViewModel> m_waitTimeIntervals;

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // Total wait time is listed first with FirstBrush and the moving average second
                // with SecondBrush; each read makes a new collection.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = TOTAL_WAIT_TIME_TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MOVING_AVERAGE_TITLE,
                    MarkerFill = MetroChartBrushes.SecondBrush
                });
                return Items;
            }
        }

        public bool MovingAverageVisible
        {
            get { return m_movingAverageVisible; }
            set
            {
                m_movingAverageVisible = value;
                RaisePropertyChanged("MovingAverageVisible");
            }
        }

        public ObservableCollection<WaitTimeIntervalViewModel> WaitTimeIntervals
        {
            get { return m_waitTimeIntervals; }
            set
            {
                m_waitTimeIntervals = value;
                RaisePropertyChanged("WaitTimeIntervals");
            }
        }

        public bool WaitTimeVisible
        {
            get { return m_waitTimeVisible; }
            set
            {
                m_waitTimeVisible = value;
                RaisePropertyChanged("WaitTimeVisible");
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison: "Total wait time" toggles WaitTimeVisible, "Moving
        /// average" toggles MovingAverageVisible, and anything else, including null, changes
        /// nothing.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            if(chartName == TOTAL_WAIT_TIME_TITLE)
            {
                WaitTimeVisible = visible;
            }
            else if(chartName == MOVING_AVERAGE_TITLE)
            {
                MovingAverageVisible = visible;
            }
        }
    }
}
