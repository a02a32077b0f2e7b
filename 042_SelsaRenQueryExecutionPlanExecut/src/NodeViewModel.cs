using SelsaRen.QueryExecutionPlan.Deadlocks;
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;
using SelsaRen.QueryExecutionPlan.Deadlocks.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Join;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel
{
    /// <summary>
    /// Represents viewmodel for a node.
    /// </summary>
    public sealed class NodeViewModel : AbstractModelBase, IHasProperties
    {
        ICollabsable baseStmt;
        ImpObservableCollection<TColumn> columns;
        ImpObservableCollection<ConnectorViewModel> inputConnectors;
        private double _opacity = 1.0;
        bool isSelected;
        string name = String.Empty;
        ImpObservableCollection<ConnectorViewModel> outputConnectors;
        Size size = Size.Empty;
        double tempX;
        double tempY;

        double vtempX;
        double vtempY;
        double x;
        double y;

        int zIndex;

        /// <summary>
        /// Constructs new instance of the class.
        /// </summary>
        public NodeViewModel()
        {
            columns = new ImpObservableCollection<TColumn>();
            ExpandSubNodesCommand = new RelayCommand(ExpandSubNodes);
            CollapseSubNodesCommand = new RelayCommand(CollapseSubNodes);

            // ColorScaleEnabled is read from the statement, so a change in the global colour-scale
            // visibility is passed on here as a change of that property. The handler holds the node
            // weakly, so the singleton does not keep it alive; it removes itself once the node is gone.
            var weakNode = new WeakReference<NodeViewModel>(this);
            EventHandler handler = null;
            handler = (sender, e) =>
            {
                if (weakNode.TryGetTarget(out NodeViewModel node))
                    node.Instance_ColorScaleVisibilityChanged(sender, e);
                else
                    PropertiesCollection.Instance.ColorScaleVisibilityChanged -= handler;
            };
            PropertiesCollection.Instance.ColorScaleVisibilityChanged += handler;
        }

        /// <summary>
        /// Construct new instance of the class with the specified name.
        /// </summary>
        /// <param name="name">Node name.</param>
        public NodeViewModel(string name)
            : this()
        {
            this.name = name;
        }

        /// <summary>
        /// Constructs node with the specified name and absract STATEMENT.
        /// </summary>
        public NodeViewModel(string name, ICollabsable baseStmt)
            : this(name)
        {
            this.baseStmt = baseStmt;
        }

        /// <summary>
        /// Represents node connections, both input and output. Can be readonly.
        /// </summary>
        public ICollection<IConnectionViewModel> AttachedConnections
        {
            get
            {
                // A new list is built on every read, inputs first and then outputs, so changing it
                // does not change the node's connectors.
                var result = new List<IConnectionViewModel>();
                foreach (ConnectorViewModel inputConnector in InputConnectors)
                {
                    result.AddRange(inputConnector.AttachedConnections);
                }

                foreach (ConnectorViewModel outputConnector in OutputConnectors)
                {
                    result.AddRange(outputConnector.AttachedConnections);
                }
                return result;
            }
        }

        /// <summary>
        /// Represents abstract STATEMENT.
        /// </summary>
        public ICollabsable BaseStmt
        {
            get
            {
                return baseStmt;
            }
            set
            {
                if (baseStmt == value)
                {
                    return;
                }
                baseStmt = value;
                OnPropertyChanged("BaseStmt");
            }
        }

        /// <summary>
        /// Returns RelayCommand that collapses sub nodes
        /// </summary>
        public ICommand CollapseSubNodesCommand { get; private set; }

        /// <summary>
        /// The value lives on the statement, not on the node, so baseStmt must be set before this
        /// is read or written. The setter raises no change notification itself.
        /// </summary>
        public bool ColorScaleEnabled
        {
            get { return baseStmt.ColorScaleEnabled; }
            set
            {
                if (baseStmt.ColorScaleEnabled != value)
                {
                    baseStmt.ColorScaleEnabled = value;
                }
            }
        }

        /// <summary>
        /// Represents node columns.
        /// </summary>
        public ImpObservableCollection<TColumn> Columns
        {
            get
            {
                return columns;
            }
            set
            {
                columns = value;
            }
        }

        /// <summary>
        /// Returns RelayCommand that exands sub nodes
        /// </summary>
        public ICommand ExpandSubNodesCommand { get; private set; }

        /// <summary>
        /// Node input connectors.
        /// </summary>
        public ImpObservableCollection<ConnectorViewModel> InputConnectors
        {
            get
            {
                // The collection is created on first access and the handlers are attached once at
                // that point. Every connector added through it then gets this node as parent and
                // the Input type.
                if (inputConnectors == null)
                {
                    inputConnectors = new ImpObservableCollection<ConnectorViewModel>();
                    inputConnectors.ItemsAdded += inputConnectors_ItemsAdded;
                    inputConnectors.ItemsRemoved += inputConnectors_ItemsRemoved;
                }
                return inputConnectors;
            }
        }

        /// <summary>
        /// Returns true if node is keylock node, false in other cases.
        /// </summary>
        public bool IsKeylock
        {
            get
            {
                ICollabsable stmt = baseStmt;
                // This is false when no statement is set, because "is" returns false for null.
                return (stmt is Keylock);
            }
        }

        /// <summary>
        /// Flag indicating if this node is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected == value)
                {
                    return;
                }
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        bool m_isSearchMatch;

        public bool IsSearchMatch
        {
            get { return m_isSearchMatch; }
            // The change notification is raised on every assignment, even when the value is
            // unchanged.
            set
            {
                m_isSearchMatch = value;
                RaisePropertyChanged("IsSearchMatch");
            }
        }

        /// <summary>
        /// Name of the node.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value)
                {
                    return;
                }
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public double Opacity
        {
            get { return _opacity; }
            // The change notification is raised on every assignment, even when the value is
            // unchanged.
            set
            {
                _opacity = value;
                OnPropertyChanged("Opacity");
            }
        }

        /// <summary>
        /// Node output connectors.
        /// </summary>
        public ImpObservableCollection<ConnectorViewModel> OutputConnectors
        {
            get
            {
                // Created on first access like InputConnectors; added connectors get this node as
                // parent and the Output type.
                if (outputConnectors == null)
                {
                    outputConnectors = new ImpObservableCollection<ConnectorViewModel>();
                    outputConnectors.ItemsAdded += outputConnectors_ItemsAdded;
                    outputConnectors.ItemsRemoved += outputConnectors_ItemsRemoved;
                }
                return outputConnectors;
            }
        }

        /// <summary>
        /// Gets node's properties
        /// </summary>
        public IEnumerable<DiagramProperty> Properties
        {
            get
            {
                // This is null when no statement is set or the statement does not expose
                // properties.
                return (BaseStmt as IHasProperties)?.Properties;
            }
        }

        /// <summary>
        /// Size of the node.
        /// </summary>
        public Size Size
        {
            get
            {
                return size;
            }
            set
            {
                if (size == value)
                {
                    return;
                }
                size = value;
                // A size change raises SizeChanged instead of PropertyChanged, so listeners must
                // subscribe to that event.
                if (SizeChanged != null)
                {
                    SizeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Temporary variable for save x coordinates.
        /// </summary>
        public double TempX
        {
            get
            {
                return tempX;
            }
            set
            {
                if (tempX == value)
                {
                    return;
                }
                tempX = value;
                OnPropertyChanged("TempX");
            }
        }

        /// <summary>
        /// Temporary variable for save y coordinates.
        /// </summary>
        public double TempY
        {
            get
            {
                return tempY;
            }
            set
            {
                if (tempY == value)
                {
                    return;
                }
                tempY = value;
                OnPropertyChanged("TempY");
            }
        }

        public double VTempX
        {
            get
            {
                return vtempX;
            }
            set
            {
                if (vtempX == value)
                {
                    return;
                }
                vtempX = value;
                OnPropertyChanged("VTempX");
            }
        }

        public double VTempY
        {
            get
            {
                return vtempY;
            }
            set
            {
                if (vtempY == value)
                {
                    return;
                }
                vtempY = value;
                OnPropertyChanged("VTempY");
            }
        }

        /// <summary>
        /// X coordinate of the node.
        /// </summary>
        public double X
        {
            get
            {
                return x;
            }
            set
            {
                if (x == value)
                {
                    return;
                }
                x = value;
                OnPropertyChanged("X");
            }
        }

        /// <summary>
        /// Y coordinate of the node.
        /// </summary>
        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                if (y == value)
                {
                    return;
                }
                y = value;
                OnPropertyChanged("Y");
            }
        }

        /// <summary>
        /// ZIndex of the node.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return zIndex;
            }
            set
            {
                if (zIndex == value)
                {
                    return;
                }
                zIndex = value;
                OnPropertyChanged("ZIndex");
            }
        }

        public bool IsLast { get; set; }

        public string IconName { get; set; }

        /// <summary>
        /// Add column into the node.
        /// </summary>
        /// <param name="item">The column to add.</param>
        /// <returns>The new column.</returns>
        public TColumn AddColumn(TColumn item)
        {
            // Columns are deduplicated by ColumnName with ordinal, case-sensitive equality. Adding
            // "Id" twice returns the first instance and drops the second, while "ID" and "Id" are
            // kept as two columns. Callers should use the returned column rather than the one they
            // passed in.
            var newColumn = columns.FirstOrDefault(c => c.ColumnName == item.ColumnName);
            if (newColumn == null)
            {
                columns.Add(item);
                newColumn = item;
            }
            return newColumn;
        }

        /// <summary>
        /// Determines whether root node can collapse sub nodes
        /// </summary>
        public bool CanCollapseSubNodes
        {
            get
            {
                // BaseStmt must be non-null before this is read.
                return BaseStmt.CanCollapse;
            }
        }

        /// <summary>
        /// Determines whether root node can exapnd sub nodes
        /// </summary>
        public bool CanExpandSubNodes
        {
            get
            {
                // BaseStmt must be non-null before this is read.
                return BaseStmt.CanExpand;
            }
        }

        private void CollapseSubNodes()
        {
            baseStmt.CollapseSubNodes();
            // Collapsing can change both CanCollapse and CanExpand on the statement, so both are
            // raised to refresh the bindings that depend on them.
            this.RaisePropertyChanged(() => CanCollapseSubNodes);
            this.RaisePropertyChanged(() => CanExpandSubNodes);
        }

        private void ExpandSubNodes()
        {
            baseStmt.ExpandSubNodes();
            // Expanding can change both CanCollapse and CanExpand on the statement, so both are
            // raised to refresh the bindings that depend on them.
            this.RaisePropertyChanged(() => CanCollapseSubNodes);
            this.RaisePropertyChanged(() => CanExpandSubNodes);
        }

        NodeViewModel m_similarNode;
        public NodeViewModel SimilarNode
        {
            get { return m_similarNode; }
            set
            {
                m_similarNode = value;
                RaisePropertyChanged("SimilarNode");
            }
        }

        /// <summary>
        /// Invokes when current user view needs to moved to the node
        /// </summary>
        public event EventHandler MoveView;

        public void OnMoveView()
        {
            // Nothing happens when no handler is subscribed.
            MoveView?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns NodeId from the sys table
        /// </summary>
        public int? NodeId
        {
            get
            {
                // This is null when the statement is not a RelOpViewModel or no statement is set.
                var baseNode = BaseStmt as RelOpViewModel;
                return baseNode?.NodeId;
            }
        }

        /// <summary>
        /// Id of the node in the diagram
        /// </summary>
        public string NodeDiagramId { get; set; }

        bool m_highlightSimilar;
        /// <summary>
        /// Defines either colorization to the similar child nodes in the same plan
        /// is enabled
        /// </summary>
        public bool HighlightSimilar
        {
            get { return m_highlightSimilar; }
            set
            {
                m_highlightSimilar = value;
                RaisePropertyChanged("HighlightSimilar");
                //Notify the UI that visibility changes
                RaisePropertyChanged("SimilarVisible");
            }
        }

        bool m_highlightDifferent;
        /// <summary>
        /// Defines either colorization to the different child nodes in the same plan
        /// is enabled
        /// </summary>
        public bool HighlightDifferent
        {
            get { return m_highlightDifferent; }
            set
            {
                m_highlightDifferent = value;
                RaisePropertyChanged("HighlightDifferent");
                //Notify the UI that visibility changes
                RaisePropertyChanged("DifferentVisible");
            }
        }

        /// <summary>
        /// Defines is the SimilarChildsVisible DataTrigger to be in True state
        /// </summary>
        public bool SimilarVisible
        {
            // This is true only while highlighting is on and a similar node has been assigned. It
            // can never be true at the same time as DifferentVisible.
            get { return HighlightSimilar && SimilarNode != null; }
        }

        /// <summary>
        /// Defines is the DifferentChildsVisible DataTrigger to be in True state
        /// </summary>
        public bool DifferentVisible
        {
            // This is true only while highlighting is on and no similar node has been assigned.
            get { return HighlightDifferent && SimilarNode == null; }
        }

        /// <summary>
        /// Returns is this node is the same as the node provided based on Logical Operation and BaseObject.
        /// Only for the same execution plans.
        /// </summary>
        /// <param name="node">The node to compare to.</param>
        /// <returns>True if same, else false.</returns>
        public bool TheSameAs(NodeViewModel node)
        {
            // The checks run from cheapest to dearest. The statement names are compared ignoring
            // case, and the regex work happens only when both nodes have a non-null "Object"
            // value. The node argument must not be null.
            if (!string.Equals(node.BaseStmt.Name, BaseStmt.Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // A node that already has a SimilarNode is never matched again, so each node pairs
            // with at most one other.
            if (node.SimilarNode != null || SimilarNode != null)
            {
                return false;
            }
            // Properties is null when the statement does not implement IHasProperties, so both
            // statements are expected to implement it here.
            var thisObject = this.Properties.FirstOrDefault(p => string.Equals(p.Name, "Object", StringComparison.OrdinalIgnoreCase));
            var objectNode = node.Properties.FirstOrDefault(p => string.Equals(p.Name, "Object", StringComparison.OrdinalIgnoreCase));

            if (thisObject?.Value == null || objectNode?.Value == null)
            {
                return false;
            }
            // Every '[' and ']' is stripped before the comparison, so "[dbo].[Orders]" and
            // "dbo.orders" count as the same object.
            string o1 = Regex.Replace(thisObject.Value.ToString(), @"\]|\[", string.Empty);
            string o2 = Regex.Replace(objectNode.Value.ToString(), @"\]|\[", string.Empty);

            return string.Equals(o1, o2, StringComparison.OrdinalIgnoreCase);
        }

        void inputConnectors_ItemsAdded(object sender, CollectionItemsChangedEventArgs e)
        {
            foreach (ConnectorViewModel item in e.Items)
            {
                item.ParentNode = this;
                item.Type = ConnectorType.Input;
            }
        }

        /// <summary>
        /// Removal resets ParentNode and Type. To move a connector between collections, remove it
        /// first and then add it, or the removal will undo the new owner and type.
        /// </summary>
        void inputConnectors_ItemsRemoved(object sender, CollectionItemsChangedEventArgs e)
        {
            foreach (ConnectorViewModel item in e.Items)
            {
                item.ParentNode = null;
                item.Type = ConnectorType.Undefined;
            }
        }

        void Instance_ColorScaleVisibilityChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ColorScaleEnabled");
        }

        void outputConnectors_ItemsAdded(object sender, CollectionItemsChangedEventArgs e)
        {
            foreach (ConnectorViewModel item in e.Items)
            {
                item.ParentNode = this;
                item.Type = ConnectorType.Output;
            }
        }

        void outputConnectors_ItemsRemoved(object sender, CollectionItemsChangedEventArgs e)
        {
            foreach (ConnectorViewModel item in e.Items)
            {
                item.ParentNode = null;
                item.Type = ConnectorType.Undefined;
            }
        }

        /// <summary>
        /// Event to catch changes in the node size
        /// </summary>
        public event EventHandler<EventArgs> SizeChanged;
    }
}
