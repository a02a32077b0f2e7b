/*
 * Holds state for a two-series chart of average and maximum wait time per query, from
 * WaitTypesIntervalViewModel rows stored in WaitTypes. AvgTimeVisible and MaxTimeVisible begin
 * true and notify bindings when set. The legend and SetChartVisible share the two title constants,
 * so a legend title passed back toggles its own series.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class WaitTypesIntervalChartViewModel:ViewModelBase,IChartViewModelBase
    {
        /// <summary>
        /// These are both legend labels and toggle keys; keep them distinct so each maps to one
        /// flag.
        /// </summary>
        private const string AVG_WAIT_TIME_TITLE = "Average wait time";
        private const string MAX_WAIT_TIME_TITLE = "Maximum wait time";

        private bool m_avgTimeVisible = true;
        private bool m_maxTimeVisible = true;
        private ObservableCollection<WaitTypesIntervalViewModel> m_waitTypes;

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
                // A fresh collection per read: average with FirstBrush, maximum with SecondBrush.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = AVG_WAIT_TIME_TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MAX_WAIT_TIME_TITLE,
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

        public ObservableCollection<WaitTypesIntervalViewModel> WaitTypes
        {
            get { return m_waitTypes; }
            set
            {
                m_waitTypes = value;
                RaisePropertyChanged("WaitTypes");
            }
        }

        /// <summary>
        /// Case-sensitive exact match; unknown or null names leave both flags unchanged and raise
        /// no notification.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            if(chartName == AVG_WAIT_TIME_TITLE)
            {
                AvgTimeVisible = visible;
            }
            else if(chartName == MAX_WAIT_TIME_TITLE)
            {
                MaxTimeVisible = visible;
            }
        }
    }
}
