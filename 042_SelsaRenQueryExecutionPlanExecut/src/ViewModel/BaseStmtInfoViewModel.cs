using System;
using System.Linq;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel
{
    /// <summary>
    /// Plan tree of one statement: a root, the statement item below it and the statement's
    /// operators below that, each operator with its share of the statement's cost.
    /// </summary>
    public class BaseStmtInfoViewModel : BaseStatementViewModel
    {
        private double subtreeEstimatedCost;

        public BaseStmtInfoViewModel(BaseStmtInfoType baseStmtInfo, ExecutionPlanOptions options)
            : base(options)
        {
            BaseStmtInfo = baseStmtInfo;
            root = new RootViewModel(options);

            if (baseStmtInfo is StmtSimpleType stmtSimple)
            {
                root.NextItems.Add(new StmtSimpleViewModel(stmtSimple, root, options));
            }
            else if (baseStmtInfo is StmtUseDbType stmtUseDb)
            {
                root.NextItems.Add(new StmtUseDbViewModel(stmtUseDb, root, options));
            }

            double total = root.SubtreeCost;
            foreach (RelOpViewModel relOp in root.AllChildren.OfType<RelOpViewModel>())
            {
                relOp.Cost = total > 0 ? relOp.OperatorCost / total : 0;
            }
        }

        private QueryPlanType QueryPlan => (BaseStmtInfo as IQueryPlanaable)?.QueryPlan;

        public override bool HasMissingIndex => QueryPlan?.MissingIndexes?.Length > 0;

        /// <summary>
        /// The missing index groups of the plan, one CREATE INDEX suggestion a line; null without any.
        /// </summary>
        public override string MissingIndexGroup =>
            HasMissingIndex ? string.Join(Environment.NewLine, QueryPlan.MissingIndexes.Select(g => g.ToString())) : null;

        public override string StatementText => BaseStmtInfo?.StatementText;

        public override double SubTreeCost => root.SubtreeCost;

        public override double SubtreeEstimatedCost
        {
            get { return subtreeEstimatedCost; }
            set
            {
                subtreeEstimatedCost = value;
                OnPropertyChanged("SubtreeEstimatedCost");
            }
        }
    }
}
