/*
 * Holds state for a two-series chart of total and maximum wait time, one point per TotalWaitTasks
 * entry, each identified by Name. TotalTasksVisible and MaxTaskVisible begin true and raise
 * PropertyChanged when assigned, and SetChartVisible maps a legend title to one of them. The item
 * collection is swapped whole through the TotalWaitTasks property.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class TotalTasksChartViewModel: ViewModelBase,IChartViewModelBase
    {
        /// <summary>
        /// These title constants double as legend text and as the keys matched in SetChartVisible.
        /// </summary>
        private const string MAX_WAIT_TASK_TITLE = "Maximum wait time";
        private const string TOTAL_WAIT_TASKS_TITLE = "Total wait time";

        private bool m_maxTaskVisible = true;
        private bool m_totalTasksVisible = true;

        private ObservableCollection<TotalWaitTasks> m_totalWaitTasks;

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // Total comes first with FirstBrush and maximum second with SecondBrush; each read
                // builds a new collection.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = TOTAL_WAIT_TASKS_TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                Items.Add(new LegendItem()
                {
                    Title = MAX_WAIT_TASK_TITLE,
                    MarkerFill = MetroChartBrushes.SecondBrush
                });
                return Items;
            }
        }

        public bool MaxTaskVisible
        {
            get { return m_maxTaskVisible; }
            set
            {
                m_maxTaskVisible = value;
                RaisePropertyChanged("MaxTaskVisible");
            }
        }

        public bool TotalTasksVisible
        {
            get { return m_totalTasksVisible; }
            set
            {
                m_totalTasksVisible = value;
                RaisePropertyChanged("TotalTasksVisible");
            }
        }

        public ObservableCollection<TotalWaitTasks> TotalWaitTasks
        {
            get { return m_totalWaitTasks; }
            set
            {
                m_totalWaitTasks = value;
                RaisePropertyChanged("TotalWaitTasks");
            }
        }

        /// <summary>
        /// Case-sensitive equality: the total title sets TotalTasksVisible, the maximum title sets
        /// MaxTaskVisible, and any other name, null included, does nothing.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            if(chartName == TOTAL_WAIT_TASKS_TITLE)
            {
                TotalTasksVisible = visible;
            }
            else if(chartName == MAX_WAIT_TASK_TITLE)
            {
                MaxTaskVisible = visible;
            }
        }
    }
}
