using System.Collections.Generic;
using System.Linq;
using SelsaRen.QueryExecutionPlan.Deadlocks;
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Providers;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    /// <summary>
    /// One item of a plan tree (a statement or an operator) with the items that feed it, its
    /// costs, tooltip and icon.
    /// </summary>
    public abstract class QueryPlanItemViewModel : ViewModelBase, ICollabsable, IHasProperties
    {
        private ConnectorViewModel connectorViewModel;
        private bool isExpanded = true;
        private bool isVisible = true;
        private bool isShaded;
        private bool colorScaleEnabled = true;

        protected QueryPlanItemViewModel(QueryPlanItemViewModel parent, ExecutionPlanOptions options)
        {
            Parent = parent;
            Options = options;
            NextItems = new List<QueryPlanItemViewModel>();
        }

        public QueryPlanItemViewModel Parent { get; private set; }

        public ExecutionPlanOptions Options { get; private set; }

        /// <summary>
        /// The items that feed this one, in plan order.
        /// </summary>
        public List<QueryPlanItemViewModel> NextItems { get; private set; }

        /// <summary>
        /// Every item below this one, depth first, parents before their inputs; not this item.
        /// </summary>
        public IEnumerable<QueryPlanItemViewModel> AllChildren
        {
            get
            {
                foreach (var child in NextItems)
                {
                    yield return child;
                    foreach (var grandChild in child.AllChildren)
                    {
                        yield return grandChild;
                    }
                }
            }
        }

        public QueryPlanItemViewModel FirstChild => NextItems.FirstOrDefault();

        public bool HasChildren => NextItems.Count > 0;

        /// <summary>
        /// Position among the parent's inputs; 0 without a parent.
        /// </summary>
        public int ChildIndex => Parent == null ? 0 : Parent.NextItems.IndexOf(this);

        public string Name { get; set; }

        public virtual string Description => ToolTipViewModel?.Description ?? string.Empty;

        public string IconName { get; set; }

        public string TooltipCatchAll { get; set; }

        public ToolTipViewModel ToolTipViewModel { get; set; }

        public virtual int? NodeId => null;

        public ConnectorViewModel ConnectorViewModel
        {
            get { return connectorViewModel ?? (connectorViewModel = new ConnectorViewModel(Name, 0)); }
        }

        /// <summary>
        /// Share of the statement's cost that this item alone takes, from 0 to 1.
        /// </summary>
        public abstract double Cost { get; set; }

        public abstract double CostCPU { get; }

        public abstract double CostIO { get; }

        public abstract double SubtreeCost { get; set; }

        public virtual bool HasWarnings => false;

        /// <summary>
        /// The tooltip's header properties, then its footer properties; favourites are the hidden
        /// ones when the diagram is exported.
        /// </summary>
        public IEnumerable<DiagramProperty> Properties
        {
            get
            {
                if (ToolTipViewModel == null)
                {
                    yield break;
                }

                var favorites = ToolTipViewModel.FavoriteProperties.Select(f => f.Name).ToList();
                foreach (PropItem item in ToolTipViewModel.HeaderProperties)
                {
                    bool isFavorite = favorites.Contains(item.Name);
                    yield return new DiagramProperty { Name = item.Name, ShortName = item.Display, Value = item.Value, OriginalValue = item.Value, IsFavorite = isFavorite, IsVisible = !isFavorite };
                }
                foreach (PropItem item in ToolTipViewModel.FooterProperties)
                {
                    yield return new DiagramProperty { Name = item.Name, ShortName = item.Display, Value = item.Value, OriginalValue = item.Value, IsFooter = true, IsVisible = true };
                }
            }
        }

        #region ICollabsable

        public bool CanCollapse => HasChildren && isExpanded;

        public bool CanExpand => HasChildren && !isExpanded;

        public bool ColorScaleEnabled
        {
            get { return colorScaleEnabled; }
            set
            {
                colorScaleEnabled = value;
                OnPropertyChanged("ColorScaleEnabled");
            }
        }

        public bool LocalMediumCostEnabled { get; private set; }

        public int LocalMediumThresholdMin { get; private set; }

        public int LocalMediumThresholdMax { get; private set; }

        public bool LocalHighCostEnabled { get; private set; }

        public int LocalHighThresholdMin { get; private set; }

        public int LocalHighThresholdMax { get; private set; }

        /// <summary>
        /// Takes the cost thresholds of the plan this item is shown in, in percent of the plan cost.
        /// </summary>
        public void LocalColorScalingOptionsChanged(bool mediumCostEnabled, int mediumThresholdMin, int mediumThresholdMax,
            bool highCostEnabled, int highThresholdMin, int highThresholdMax)
        {
            LocalMediumCostEnabled = mediumCostEnabled;
            LocalMediumThresholdMin = mediumThresholdMin;
            LocalMediumThresholdMax = mediumThresholdMax;
            LocalHighCostEnabled = highCostEnabled;
            LocalHighThresholdMin = highThresholdMin;
            LocalHighThresholdMax = highThresholdMax;
            OnPropertyChanged("ColorScaleEnabled");
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public bool IsShaded
        {
            get { return isShaded; }
            set
            {
                isShaded = value;
                OnPropertyChanged("IsShaded");
            }
        }

        /// <summary>
        /// Hides every item below this one.
        /// </summary>
        public void CollapseSubNodes()
        {
            IsExpanded = false;
            foreach (var child in AllChildren)
            {
                child.IsVisible = false;
            }
        }

        /// <summary>
        /// Shows the items below this one, down to those that are themselves collapsed.
        /// </summary>
        public void ExpandSubNodes()
        {
            IsExpanded = true;
            foreach (var child in NextItems)
            {
                child.IsVisible = true;
                if (child.IsExpanded)
                {
                    child.ExpandSubNodes();
                }
            }
        }

        #endregion
    }
}
