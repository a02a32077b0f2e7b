/*
 * Base for statement view models that holds the plan options and the root of the plan tree, and
 * lays out the connectors between plan items. The connector list is built from Root's descendants
 * on first read and then cached, so it reflects the tree as it stood at that moment. root must be
 * set before that first read.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    public abstract class BaseStatementViewModel : ViewModelBase
    {
        protected RootViewModel root;
        private List<ConnectorViewModel> connectors;

        public Model.BaseStmtInfoType BaseStmtInfo { get; protected set; }

        /// <summary>
        /// Indicates if statement has missingIndex element
        /// </summary>
        public abstract bool HasMissingIndex { get; }
        public abstract string StatementText { get; }
        public abstract double SubTreeCost { get; }
        public abstract double SubtreeEstimatedCost { get; set; }
        public abstract string MissingIndexGroup { get; }

        protected BaseStatementViewModel(ExecutionPlanOptions options)
        {
            Options = options;
        }

        public List<ConnectorViewModel> Connectors
        {
            get
            {
                if (connectors == null)
                {
                    connectors = new List<ConnectorViewModel>();

                    // If no plan item sits below a parent other than the root, there is nothing to
                    // connect, and the empty list is returned and kept.
                    if (Root.AllChildren.OfType<QueryPlanItemViewModel>().
                        FirstOrDefault(q => q.Parent != null && !(q.Parent is RootViewModel))==null)
                        return connectors;

                    double nextY = 0;
                    foreach (var child in Root.FirstChild.AllChildren.OfType<QueryPlanItemViewModel>())
                    {
                        var con = child.ConnectorViewModel;
                        con.Width = 0;

                        // Offsets restart at 0 for each first child, and each later sibling is
                        // placed 1.4 times the previous header width plus its own width further
                        // down. For example, three siblings with width 10 get offsets 0, 24 and
                        // 48.
                        if (child.ChildIndex == 0)
                        {
                            nextY = -con.HeaderWidth;
                        }
                        nextY += con.HeaderWidth;
                        con.OffsetY = nextY;

                        nextY += con.HeaderWidth * 1.4;


                        connectors.Add(con);
                    }
                }

                return connectors;
            }
        }

        public ExecutionPlanOptions Options { get; private set; }

        /// <summary>
        /// Root element within statement view model that contains query plan tree
        /// </summary>
        public RootViewModel Root
        {
            get { return root; }
        }

    }
}
