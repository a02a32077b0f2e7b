namespace SelsaRen.QueryExecutionPlan.DataModel
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
	using System.Linq;

	/// <summary>
	/// Holds statement plan tree.
	/// </summary>
	public class PlanTree : BindingAndDisposable
	{
		/// <summary>
		/// Membership list for IsScan; only presence matters, so order and the repeated entries
		/// have no effect on the result.
		/// </summary>
		private static readonly LogicalOpType[] ScanOpTypes = {LogicalOpType.Scan, LogicalOpType.Remote_Scan, LogicalOpType.Clustered_Index_Scan, LogicalOpType.Index_Scan, LogicalOpType.Deleted_Scan, 
			LogicalOpType.Table_Scan, LogicalOpType.Remote_Scan, LogicalOpType.Clustered_Index_Merge,LogicalOpType.Clustered_Index_Merge, LogicalOpType.Index_Merge,LogicalOpType.Columnstore_Index_Scan,LogicalOpType.Constant_Scan,
			LogicalOpType.Log_Row_Scan,LogicalOpType.Remote_Index_Scan,LogicalOpType.Remote_Range,LogicalOpType.Columnstore_Index_Delete,LogicalOpType.Columnstore_Index_Insert,LogicalOpType.Columnstore_Index_Merge,LogicalOpType.Columnstore_Index_Update,LogicalOpType.Convert_Interval,LogicalOpType.NonClusteredIndexSpool
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="PlanTree"/> class.
		/// Used for Xml serialization.
		/// </summary>
		public PlanTree()
		{
			// This object is Detail item of itself
			Details = new List<PlanTree> { this };
		}

		/// <summary>
		/// ActualDataSize for the relational node.
		/// </summary>
		/// <value>
		/// The size of the actual data.
		/// </value>
		public double ActualDataSize { get; set; }

		/// <summary>
		/// ActualRebinds values.
		/// </summary>
		public double ActualRebinds { get; set; }

		/// <summary>
		/// ActualRewinds values.
		/// </summary>
		public double ActualRewinds { get; set; }

		/// <summary>
		/// ActualRows values for one relational operator node.
		/// </summary>
		public double ActualRows { get; set; }

		/// <summary>
		/// ActualRows (also more than one row for nodes with several threads) values for one relational operator node.
		/// </summary>
		public ulong[] ActualRowsByThread { get; set; }

		/// <summary>
		/// Children for the relational node are all relational operator nodes that are not contained in <see cref="Details"/>.
		/// </summary>
		public List<PlanTree> Children { get; set; }

		/// <summary>
		/// Details for the relational node contains for all relational operator nodes that are not scalar operator
		/// </summary>
		[XmlIgnore]
		public List<PlanTree> Details { get; private set; }

		/// <summary>
		/// Used for Xml Serialization purpose, returns empty list if no <see cref="Details"/>
		/// otherwise returns <see cref="Details"/>
		/// </summary>
		[Obsolete]
		public List<PlanTree> DetailsXml
		{
			// An empty Details list is swapped for a fresh empty list, so a caller adding to the
			// returned list then changes nothing on this node.
			get
			{
				// No details
				return Details.Count == 0 ? new List<PlanTree>() : Details;
			}
			// Replaces the list built in the constructor, so after deserialization the node no
			// longer holds itself unless the data does.
			set { Details = value; }
		}

		/// <summary>
		/// EstimateCPU values for one operator.
		/// </summary>
		public double EstimateCPU { get; set; }

		/// <summary>
		/// EstimateDataSize values for one operator.
		/// </summary>
		public double EstimateDataSize { get; set; }

		/// <summary>
		/// EstimatedNrOfExec values for one operator.
		/// </summary>
		public double EstimatedNrOfExec { get; set; }

		/// <summary>
		/// EstimatedOpCosttotal for one operator.
		/// </summary>
		public double EstimatedOpCost { get; set; }

		/// <summary>
		/// EstimatedOpCostPercent for one operator.
		/// </summary>
		public double EstimatedOpCostPercent { get; set; }

		/// <summary>
		/// EstimatedTotalSubtreeCost cost for one operator.
		/// </summary>
		public double EstimatedTotalSubtreeCost { get; set; }

		/// <summary>
		/// EstimatedTotalSubtreeCostPercent for one operator.
		/// </summary>
		public double EstimatedTotalSubtreeCostPercent { get; set; }

		/// <summary>
		/// EstimateIO values for one operator.
		/// </summary>
		public double EstimateIO { get; set; }

		/// <summary>
		/// EstimateRebinds for one operator.
		/// </summary>
		public double EstimateRebinds { get; set; }

		/// <summary>
		/// EstimateRewinds values for one operator.
		/// </summary>
		public double EstimateRewinds { get; set; }

		/// <summary>
		/// EstimateRows values for one operator.
		/// </summary>
		public double EstimateRows { get; set; }

		/// <summary>
		/// Gets a value indicating whether operator has children.
		/// </summary>
		public bool HasChildren
		{
			// Null and empty Children both count as no children, so callers need not null-check
			// before walking the tree.
			get { return Children != null && Children.Count > 0; }
		}

		/// <summary>
		/// Gets a value indicating whether this operator has a warning.
		/// </summary>
		public bool HasWarning => RowsDeviation > 1;
		/// <summary>
		/// Gets a value indicating whether this instance is scan.
		/// </summary>
		public bool IsScan => Array.IndexOf(ScanOpTypes, LogicalOp) > -1;

		/// <summary>
		/// LogicalOp name for the relational operator.
		/// </summary>
		public LogicalOpType LogicalOp { get; set; }

		/// <summary>
		/// Gets the max degrees of parallelism for the  relational operator.
		/// </summary>
		/// <value>
		/// The max degrees of parallelism.
		/// </value>
		public int MaxParallelismDegree => Math.Max(ActualRowsByThread?.Length ?? 0, Children?.Select(c => c.MaxParallelismDegree).DefaultIfEmpty(0).Max() ?? 0);

		/// <summary>
		/// Relational node identificator.
		/// </summary>
		public int NodeId { get; set; }

		/// <summary>
		/// NrOfExecutions for the relational operator.
		/// </summary>
		public double NrOfExecutions { get; set; }

		/// <summary>
		/// Object definition for the relational operator node.
		/// </summary>
		public string Object { get; set; }

		/// <summary>
		/// Ordered values for the relational operator node.
		/// </summary>
		public bool Ordered { get; set; }

		/// <summary>
		/// Parallel values for the relational operator node.
		/// </summary>
		public bool Parallel { get; set; }

		/// <summary>
		/// Parallelism Partition columns for this relational operator node.
		/// </summary>
		public string PartitionColumns { get; set; }

		/// <summary>
		/// Partitioned values for the relational operator node.
		/// </summary>
		public bool Partitioned { get; set; }

		/// <summary>
		/// PartitioningType values for the relational operator node.
		/// </summary>
		public string PartitioningType { get; set; }

		/// <summary>
		/// PhysicalOp for the relational operator.
		/// </summary>
		public string PhysicalOp { get; set; }

		/// <summary>
		/// Rows return real number if ActualRows greater then 0.
		/// </summary>
		/// <value>
		/// Number of rows.
		/// </value>
		public double Rows => ActualRows > 0 ? ActualRows : EstimateRows;

		/// <summary>
		/// Gets the rows deviation.
		/// </summary>
		public double RowsDeviation => Math.Min(ActualRows, EstimateRows) < double.Epsilon
					? Math.Abs(ActualRows - EstimateRows)
					: Math.Abs((ActualRows - EstimateRows) / Math.Min(ActualRows, EstimateRows));
		/// <summary>
		/// Gets the rows deviation string.
		/// </summary>
		public string RowsDeviationString => RowsDeviation.ToString(Math.Min(ActualRows, EstimateRows) < double.Epsilon ? "#" : "P");
	}
}
