/*
 * Single-series chart state for plan counts per query: a QueryMultiplePlansViewModel collection,
 * the PlansVisible flag and a one-entry "Plans count" legend. Setters raise PropertyChanged by
 * literal property name, so renaming a property needs the string changed too.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls.Legend;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QueryMultiplePlansChartViewModel: ViewModelBase,IChartViewModelBase
    {
        private const string TITLE = "Plans count";

        /// <summary>
        /// True by default, so the series is shown before any toggle.
        /// </summary>
        private bool m_plansVisible = true;

        private ObservableCollection<QueryMultiplePlansViewModel> m_queryMultiplePlansViewModels;

        public LegendItemCollection LegendChartItems
        {
            get
            {
                // Each read returns a new one-item collection rather than a cached one.
                LegendItemCollection Items = new LegendItemCollection();
                Items.Add(new LegendItem()
                {
                    Title = TITLE,
                    MarkerFill = MetroChartBrushes.FirstBrush
                });
                return Items;
            }
        }

        public bool PlansVisible
        {
            get { return m_plansVisible; }
            set
            {
                m_plansVisible = value;
                RaisePropertyChanged("PlansVisible");
            }
        }

        public ObservableCollection<QueryMultiplePlansViewModel> QueryMultiplePlansViewModels
        {
            get { return m_queryMultiplePlansViewModels; }
            set
            {
                m_queryMultiplePlansViewModels = value;
                RaisePropertyChanged("QueryMultiplePlansViewModels");
            }
        }

        /// <summary>
        /// chartName is not checked; every call sets PlansVisible, whatever name is passed.
        /// </summary>
        public void SetChartVisible(string chartName,bool visible)
        {
            PlansVisible = visible;
        }
    }
}
