/*
 * Stores state for a two-series chart of average and maximum worker time over time, built from
 * TimeConsumptionViewModel rows held in ConsumptionViewModels. AvgWorkerTimeVisible and
 * MaxWorkerTimeVisible start true and notify bindings when set; SetChartVisible picks one of them
 * by comparing the given name with the same AVG_TITLE and MAX_TITLE strings the legend shows.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class TimeConsumptionChartViewModel: ViewModelBase,IChartViewModelBase
    {
        /// <summary>
        /// These strings are legend text and toggle keys at once, so editing one changes both.
        /// </summary>
        private const string AVG_TITLE = "Average worker time";
        private const string MAX_TITLE = "Max worker time";

        private bool m_avgWorkerTimeVisible = true;
        private bool m_maxWorkerTimeVisible = true;

        private ObservableCollection<TimeConsumptionViewModel> m_consumptionViewModels;

        public bool AvgWorkerTimeVisible
        {
            get { return m_avgWorkerTimeVisible; }
            set
            {
                m_avgWorkerTimeVisible = value;
                RaisePropertyChanged("AvgWorkerTimeVisible");
            }
        }

        public ObservableCollection<TimeConsumptionViewModel> ConsumptionViewModels
        {
            get { return m_consumptionViewModels; }
            set
            {
                m_consumptionViewModels = value;
                RaisePropertyChanged("ConsumptionViewModels");
            }
        }

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // A fresh two-item collection per read: AVG_TITLE with FirstBrush, then MAX_TITLE
                // with SecondBrush.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = AVG_TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MAX_TITLE,
                    MarkerFill = MetroChartBrushes.SecondBrush
                });
                return Items;
            }
        }

        public bool MaxWorkerTimeVisible
        {
            get { return m_maxWorkerTimeVisible; }
            set
            {
                m_maxWorkerTimeVisible = value;
                RaisePropertyChanged("MaxWorkerTimeVisible");
            }
        }

        /// <summary>
        /// Exact, case-sensitive match: for example "Max worker time" sets or clears
        /// MaxWorkerTimeVisible, while "max worker time" matches nothing and leaves both flags
        /// alone.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            if(chartName == AVG_TITLE)
            {
                AvgWorkerTimeVisible = visible;
            }
            else if(chartName == MAX_TITLE)
            {
                MaxWorkerTimeVisible = visible;
            }
        }
    }
}
