namespace SelsaRen.QueryExecutionPlan.DataModel.QueryExecution
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// The state of every operator of a running query at one moment.
	/// </summary>
	public class LiveQueryFrame
	{
		public long ElapsedTime { get; set; }

		public byte[] SqlHandle { get; set; }

		public NodeExecutionStatusList NodesStatuses { get; set; } = new NodeExecutionStatusList();

		/// <summary>
		/// A copy of this frame to show when the run is cancelled.
		/// </summary>
		public LiveQueryFrame CreateCancelledFrame()
		{
			return new LiveQueryFrame
			{
				ElapsedTime = ElapsedTime,
				SqlHandle = SqlHandle,
				NodesStatuses = new NodeExecutionStatusList(NodesStatuses.Select(s => s.Clone())),
			};
		}
	}

	/// <summary>
	/// Progress of one plan operator.
	/// </summary>
	public class NodeExecutionStatus
	{
		public int NodeId { get; set; }

		public double EstimatedRows { get; set; }

		public long ExecutedRows { get; set; }

		public long LogicalReads { get; set; }

		public long PhysicalReads { get; set; }

		public long? ExecutionTime { get; set; }

		public bool IsCompleted { get; set; }

		public NodeExecutionStatus Clone()
		{
			return (NodeExecutionStatus)MemberwiseClone();
		}
	}

	/// <summary>
	/// Progress of all operators of a plan.
	/// </summary>
	public class NodeExecutionStatusList : List<NodeExecutionStatus>
	{
		public NodeExecutionStatusList()
		{
		}

		public NodeExecutionStatusList(IEnumerable<NodeExecutionStatus> statuses)
			: base(statuses)
		{
		}

		/// <summary>
		/// True once every operator has finished.
		/// </summary>
		public bool IsCompleted => Count > 0 && this.All(s => s.IsCompleted);

		/// <summary>
		/// Share of finished operators, 0 to 100.
		/// </summary>
		public double PercentComplete => Count == 0 ? 0 : this.Count(s => s.IsCompleted) * 100.0 / Count;

		/// <summary>
		/// The statuses of the frame recorded when the query has ended.
		/// </summary>
		public static NodeExecutionStatusList CreateLastFrameStatuses(IEnumerable<NodeExecutionStatus> statuses)
		{
			return new NodeExecutionStatusList(statuses);
		}
	}
}
