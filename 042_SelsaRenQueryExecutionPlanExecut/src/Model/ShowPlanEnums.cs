using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum PhysicalOpType
	{
		[XmlEnum("Adaptive Join")]
		AdaptiveJoin,
		Apply,
		Assert,
		[XmlEnum("Batch Hash Table Build")]
		BatchHashTableBuild,
		Bitmap,
		Broadcast,
		[XmlEnum("Clustered Index Delete")]
		ClusteredIndexDelete,
		[XmlEnum("Clustered Index Insert")]
		ClusteredIndexInsert,
		[XmlEnum("Clustered Index Merge")]
		ClusteredIndexMerge,
		[XmlEnum("Clustered Index Scan")]
		ClusteredIndexScan,
		[XmlEnum("Clustered Index Seek")]
		ClusteredIndexSeek,
		[XmlEnum("Clustered Index Update")]
		ClusteredIndexUpdate,
		[XmlEnum("Clustered Update")]
		ClusteredUpdate,
		Collapse,
		[XmlEnum("Columnstore Index Delete")]
		ColumnstoreIndexDelete,
		[XmlEnum("Columnstore Index Insert")]
		ColumnstoreIndexInsert,
		[XmlEnum("Columnstore Index Merge")]
		ColumnstoreIndexMerge,
		[XmlEnum("Columnstore Index Scan")]
		ColumnstoreIndexScan,
		[XmlEnum("Columnstore Index Update")]
		ColumnstoreIndexUpdate,
		[XmlEnum("Compute Scalar")]
		ComputeScalar,
		[XmlEnum("Compute To Control Node")]
		ComputeToControlNode,
		Concatenation,
		[XmlEnum("Constant Scan")]
		ConstantScan,
		[XmlEnum("Constant Table Get")]
		ConstantTableGet,
		[XmlEnum("Create Table")]
		CreateTable,
		[XmlEnum("Create Table As Select")]
		CreateTableAsSelect,
		Delete,
		[XmlEnum("Deleted Scan")]
		DeletedScan,
		[XmlEnum("Distribute Replicated Table")]
		DistributeReplicatedTable,
		[XmlEnum("External Broadcast")]
		ExternalBroadcast,
		[XmlEnum("External Export")]
		ExternalExport,
		[XmlEnum("External Local Streaming")]
		ExternalLocalStreaming,
		[XmlEnum("External Round Robin")]
		ExternalRoundRobin,
		[XmlEnum("External Shuffle")]
		ExternalShuffle,
		Filter,
		[XmlEnum("Foreign Key References Check")]
		ForeignKeyReferencesCheck,
		Generic,
		Get,
		[XmlEnum("Group By Aggregate")]
		GroupByAggregate,
		[XmlEnum("Hash Match")]
		HashMatch,
		Hash,
		[XmlEnum("Index Delete")]
		IndexDelete,
		[XmlEnum("Index Insert")]
		IndexInsert,
		[XmlEnum("Index Scan")]
		IndexScan,
		[XmlEnum("Index Seek")]
		IndexSeek,
		[XmlEnum("Index Spool")]
		IndexSpool,
		[XmlEnum("Index Update")]
		IndexUpdate,
		Insert,
		[XmlEnum("Inserted Scan")]
		InsertedScan,
		Join,
		[XmlEnum("Key Lookup")]
		KeyLookup,
		[XmlEnum("Local Cube")]
		LocalCube,
		Locate,
		[XmlEnum("Log Row Scan")]
		LogRowScan,
		[XmlEnum("Merge Interval")]
		MergeInterval,
		[XmlEnum("Merge Join")]
		MergeJoin,
		Meta,
		Move,
		[XmlEnum("Nested Loops")]
		NestedLoops,
		[XmlEnum("Online Index Insert")]
		OnlineIndexInsert,
		Parallelism,
		[XmlEnum("Parameter Table Scan")]
		ParameterTableScan,
		Print,
		Project,
		Put,
		Rank,
		[XmlEnum("Remote Delete")]
		RemoteDelete,
		[XmlEnum("Remote Index Scan")]
		RemoteIndexScan,
		[XmlEnum("Remote Index Seek")]
		RemoteIndexSeek,
		[XmlEnum("Remote Insert")]
		RemoteInsert,
		[XmlEnum("Remote Query")]
		RemoteQuery,
		[XmlEnum("Remote Scan")]
		RemoteScan,
		[XmlEnum("Remote Update")]
		RemoteUpdate,
		[XmlEnum("RID Lookup")]
		RIDLookup,
		[XmlEnum("Row Count Spool")]
		RowCountSpool,
		Segment,
		Sequence,
		[XmlEnum("Sequence Project")]
		SequenceProject,
		Shuffle,
		[XmlEnum("Single Source Round Robin Move")]
		SingleSourceRoundRobinMove,
		[XmlEnum("Single Source Shuffle Move")]
		SingleSourceShuffleMove,
		Sort,
		Split,
		[XmlEnum("Stream Aggregate")]
		StreamAggregate,
		Switch,
		[XmlEnum("Table Delete")]
		TableDelete,
		[XmlEnum("Table Insert")]
		TableInsert,
		[XmlEnum("Table Merge")]
		TableMerge,
		[XmlEnum("Table Scan")]
		TableScan,
		[XmlEnum("Table Spool")]
		TableSpool,
		[XmlEnum("Table Update")]
		TableUpdate,
		[XmlEnum("Table-valued function")]
		TableValuedFunction,
		Top,
		Trim,
		UDX,
		Union,
		[XmlEnum("Union All")]
		UnionAll,
		[XmlEnum("Window Aggregate")]
		WindowAggregate,
		[XmlEnum("Window Spool")]
		WindowSpool,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum LogicalOpType
	{
		Aggregate,
		[XmlEnum("Anti Diff")]
		Anti_Diff,
		Assert,
		[XmlEnum("Async Concat")]
		Async_Concat,
		[XmlEnum("Batch Hash Table Build")]
		Batch_Hash_Table_Build,
		[XmlEnum("Bitmap Create")]
		Bitmap_Create,
		Broadcast,
		[XmlEnum("Clustered Index Scan")]
		Clustered_Index_Scan,
		[XmlEnum("Clustered Index Seek")]
		Clustered_Index_Seek,
		[XmlEnum("Clustered Update")]
		Clustered_Update,
		Collapse,
		[XmlEnum("Compute Scalar")]
		Compute_Scalar,
		Concatenation,
		[XmlEnum("Constant Scan")]
		Constant_Scan,
		[XmlEnum("Constant Table Get")]
		Constant_Table_Get,
		[XmlEnum("Create Table")]
		Create_Table,
		[XmlEnum("Create Table As Select")]
		Create_Table_As_Select,
		[XmlEnum("Cross Join")]
		Cross_Join,
		Delete,
		[XmlEnum("Deleted Scan")]
		Deleted_Scan,
		Distinct,
		[XmlEnum("Distinct Sort")]
		Distinct_Sort,
		[XmlEnum("Distribute Replicated Table")]
		Distribute_Replicated_Table,
		[XmlEnum("Distribute Streams")]
		Distribute_Streams,
		[XmlEnum("Eager Spool")]
		Eager_Spool,
		[XmlEnum("External Broadcast")]
		External_Broadcast,
		[XmlEnum("External Export")]
		External_Export,
		[XmlEnum("External Extraction")]
		External_Extraction,
		[XmlEnum("External Local Streaming")]
		External_Local_Streaming,
		[XmlEnum("External Round Robin")]
		External_Round_Robin,
		[XmlEnum("External Shuffle")]
		External_Shuffle,
		Filter,
		[XmlEnum("Flow Distinct")]
		Flow_Distinct,
		[XmlEnum("Foreign Key References Check")]
		Foreign_Key_References_Check,
		[XmlEnum("Full Outer Join")]
		Full_Outer_Join,
		[XmlEnum("Gather Streams")]
		Gather_Streams,
		Generic,
		Get,
		[XmlEnum("Group By Aggregate")]
		Group_By_Aggregate,
		[XmlEnum("Index Scan")]
		Index_Scan,
		[XmlEnum("Index Seek")]
		Index_Seek,
		[XmlEnum("Inner Join")]
		Inner_Join,
		Insert,
		[XmlEnum("Inserted Scan")]
		Inserted_Scan,
		Intersect,
		[XmlEnum("Intersect All")]
		Intersect_All,
		Join,
		[XmlEnum("Key Lookup")]
		Key_Lookup,
		[XmlEnum("Lazy Spool")]
		Lazy_Spool,
		[XmlEnum("Left Anti Semi Join")]
		Left_Anti_Semi_Join,
		[XmlEnum("Left Diff")]
		Left_Diff,
		[XmlEnum("Left Diff All")]
		Left_Diff_All,
		[XmlEnum("Left Outer Join")]
		Left_Outer_Join,
		[XmlEnum("Left Semi Join")]
		Left_Semi_Join,
		[XmlEnum("Local Cube")]
		Local_Cube,
		Locate,
		[XmlEnum("Log Row Scan")]
		Log_Row_Scan,
		Merge,
		[XmlEnum("Merge Interval")]
		Merge_Interval,
		[XmlEnum("Merge Stats")]
		Merge_Stats,
		Meta,
		Move,
		[XmlEnum("Parameter Table Scan")]
		Parameter_Table_Scan,
		[XmlEnum("Partial Aggregate")]
		Partial_Aggregate,
		Print,
		Project,
		Put,
		Rank,
		[XmlEnum("Remote Delete")]
		Remote_Delete,
		[XmlEnum("Remote Index Scan")]
		Remote_Index_Scan,
		[XmlEnum("Remote Index Seek")]
		Remote_Index_Seek,
		[XmlEnum("Remote Insert")]
		Remote_Insert,
		[XmlEnum("Remote Query")]
		Remote_Query,
		[XmlEnum("Remote Scan")]
		Remote_Scan,
		[XmlEnum("Remote Update")]
		Remote_Update,
		[XmlEnum("Repartition Streams")]
		Repartition_Streams,
		[XmlEnum("RID Lookup")]
		RID_Lookup,
		[XmlEnum("Right Anti Semi Join")]
		Right_Anti_Semi_Join,
		[XmlEnum("Right Diff")]
		Right_Diff,
		[XmlEnum("Right Diff All")]
		Right_Diff_All,
		[XmlEnum("Right Outer Join")]
		Right_Outer_Join,
		[XmlEnum("Right Semi Join")]
		Right_Semi_Join,
		Segment,
		Sequence,
		[XmlEnum("Sequence Project")]
		Sequence_Project,
		Shuffle,
		[XmlEnum("Single Source Round Robin Move")]
		Single_Source_Round_Robin_Move,
		[XmlEnum("Single Source Shuffle Move")]
		Single_Source_Shuffle_Move,
		Sort,
		Split,
		Switch,
		[XmlEnum("Table Scan")]
		Table_Scan,
		[XmlEnum("Table-valued function")]
		Table_valued_function,
		Top,
		[XmlEnum("TopN Sort")]
		TopN_Sort,
		Trim,
		UDX,
		Union,
		[XmlEnum("Union All")]
		Union_All,
		Update,
		[XmlEnum("Window Aggregate")]
		Window_Aggregate,
		[XmlEnum("Window Spool")]
		Window_Spool,
		[XmlEnum("Adaptive Join")]
		Adaptive_Join,
		[XmlEnum("Clustered Index Delete")]
		Clustered_Index_Delete,
		[XmlEnum("Clustered Index Insert")]
		Clustered_Index_Insert,
		[XmlEnum("Clustered Index Merge")]
		Clustered_Index_Merge,
		[XmlEnum("Clustered Index Update")]
		Clustered_Index_Update,
		[XmlEnum("Columnstore Index Delete")]
		Columnstore_Index_Delete,
		[XmlEnum("Columnstore Index Insert")]
		Columnstore_Index_Insert,
		[XmlEnum("Columnstore Index Merge")]
		Columnstore_Index_Merge,
		[XmlEnum("Columnstore Index Scan")]
		Columnstore_Index_Scan,
		[XmlEnum("Columnstore Index Update")]
		Columnstore_Index_Update,
		[XmlEnum("Convert Interval")]
		Convert_Interval,
		[XmlEnum("Index Merge")]
		Index_Merge,
		[XmlEnum("Outer Join")]
		Outer_Join,
		[XmlEnum("Remote Range")]
		Remote_Range,
		[XmlEnum("Right Inner Join")]
		Right_Inner_Join,
		Scan,
		IndexScan,
		TableScan,
		InsertedScan,
		NonClusteredIndexSpool,
		Parallelism,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum ExecutionModeType
	{
		Row,
		Batch,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum CursorType
	{
		Dynamic,
		FastForward,
		Keyset,
		SnapShot,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum CursorPlanTypeCursorConcurrency
	{
		[XmlEnum("Read Only")]
		ReadOnly,
		Pessimistic,
		Optimistic,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum CursorPlanTypeOperationOperationType
	{
		FetchQuery,
		PopulateQuery,
		RefreshQuery,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum ReceivePlanTypeOperationOperationType
	{
		ReceivePlanSelect,
		ReceivePlanUpdate,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum BaseStmtInfoTypeStatementOptmEarlyAbortReason
	{
		TimeOut,
		MemoryLimitExceeded,
		GoodEnoughPlanFound,
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum PartitionType
	{
		Broadcast,
		Demand,
		Hash,
		NoPartitioning,
		Range,
		RoundRobin,
		CloneLocation,
	}
}
