/*
 * Single-series chart state for distinct-query counts over time: UniqueQueriesViewModel rows, the
 * UniqueQueriesVisible flag and a "Distinct queries" legend entry. Both property setters notify
 * through RaisePropertyChanged using literal names that must match the property names.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class UniqueQueriesChartViewModel: ViewModelBase,IChartViewModelBase
    {
        private const string TITLE = "Distinct queries";

        /// <summary>
        /// Defaults to shown until SetChartVisible is called with false.
        /// </summary>
        private bool m_uniqueQueriesVisible = true;

        private ObservableCollection<UniqueQueriesViewModel> m_uniqueQueriesViewModels;

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // Rebuilt on each read, so it is never a shared instance.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                return Items;
            }
        }

        public ObservableCollection<UniqueQueriesViewModel> UniqueQueriesViewModels
        {
            get { return m_uniqueQueriesViewModels; }
            set
            {
                m_uniqueQueriesViewModels = value;
                RaisePropertyChanged("UniqueQueriesViewModels");
            }
        }

        public bool UniqueQueriesVisible
        {
            get { return m_uniqueQueriesVisible; }
            set
            {
                m_uniqueQueriesVisible = value;
                RaisePropertyChanged("UniqueQueriesVisible");
            }
        }

        /// <summary>
        /// chartName is not checked because there is one series; every call sets the flag.
        /// </summary>
        public void SetChartVisible(string chartName, bool visible)
        {
            UniqueQueriesVisible = visible;
        }
    }
}
