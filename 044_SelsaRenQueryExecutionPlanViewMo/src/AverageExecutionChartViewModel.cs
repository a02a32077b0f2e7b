/*
 * Holds the state for a single-series chart of per-query execution counts: a bindable collection
 * of AverageExecutionViewModel items, one visibility flag and a one-entry legend. Both property
 * setters notify through MvvmLight's RaisePropertyChanged, so bound views refresh, and
 * SetChartVisible lets a caller toggle the series.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class AverageExecutionChartViewModel: ViewModelBase,IChartViewModelBase
    {
        private const string TITLE = "Executions count";

        /// <summary>
        /// Starts true, so the series shows until SetChartVisible hides it.
        /// </summary>
        private bool m_executionVisible = true;
        private ObservableCollection<AverageExecutionViewModel> m_averageExecutionViewModels;

        public ObservableCollection<AverageExecutionViewModel> AverageExecutionViewModels
        {
            get { return m_averageExecutionViewModels; }
            set
            {
                m_averageExecutionViewModels = value;
                RaisePropertyChanged("AverageExecutionViewModels");
            }
        }

        public bool ExecutionVisible
        {
            get { return m_executionVisible; }
            set
            {
                m_executionVisible = value;
                RaisePropertyChanged("ExecutionVisible");
            }
        }

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // A new collection is built on each read, so callers never share one instance.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                return Items;
            }
        }

        /// <summary>
        /// With only one series, chartName is not checked: any name, including null, sets
        /// ExecutionVisible.
        /// </summary>
        public void SetChartVisible(string chartName,bool visible)
        {
            ExecutionVisible = visible;
        }
    }
}
