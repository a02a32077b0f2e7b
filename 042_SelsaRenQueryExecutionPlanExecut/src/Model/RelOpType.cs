using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class RelOpType
	{
		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] OutputList { get; set; }

		public WarningsType Warnings { get; set; }

		[XmlArrayItem("RunTimeCountersPerThread", IsNullable = false)]
		public RunTimeInformationTypeRunTimeCountersPerThread[] RunTimeInformation { get; set; }

		[XmlElement("AdaptiveJoin", typeof(RelOpBaseType))]
		[XmlElement("Assert", typeof(RelOpBaseType))]
		[XmlElement("BatchHashTableBuild", typeof(RelOpBaseType))]
		[XmlElement("Bitmap", typeof(RelOpBaseType))]
		[XmlElement("Collapse", typeof(RelOpBaseType))]
		[XmlElement("ComputeScalar", typeof(RelOpBaseType))]
		[XmlElement("Concat", typeof(RelOpBaseType))]
		[XmlElement("ConstantScan", typeof(RelOpBaseType))]
		[XmlElement("CreateIndex", typeof(RelOpBaseType))]
		[XmlElement("DeletedScan", typeof(RelOpBaseType))]
		[XmlElement("Extension", typeof(RelOpBaseType))]
		[XmlElement("Filter", typeof(FilterType))]
		[XmlElement("ForeignKeyReferencesCheck", typeof(RelOpBaseType))]
		[XmlElement("Generic", typeof(RelOpBaseType))]
		[XmlElement("Hash", typeof(HashType))]
		[XmlElement("IndexScan", typeof(IndexScanType))]
		[XmlElement("InsertedScan", typeof(RelOpBaseType))]
		[XmlElement("LogRowScan", typeof(RelOpBaseType))]
		[XmlElement("Merge", typeof(MergeType))]
		[XmlElement("MergeInterval", typeof(RelOpBaseType))]
		[XmlElement("NestedLoops", typeof(NestedLoopsType))]
		[XmlElement("OnlineIndex", typeof(RelOpBaseType))]
		[XmlElement("Parallelism", typeof(ParallelismType))]
		[XmlElement("ParameterTableScan", typeof(RelOpBaseType))]
		[XmlElement("PrintDataflow", typeof(RelOpBaseType))]
		[XmlElement("Put", typeof(RelOpBaseType))]
		[XmlElement("RemoteFetch", typeof(RelOpBaseType))]
		[XmlElement("RemoteModify", typeof(RelOpBaseType))]
		[XmlElement("RemoteQuery", typeof(RelOpBaseType))]
		[XmlElement("RemoteRange", typeof(RelOpBaseType))]
		[XmlElement("RemoteScan", typeof(RelOpBaseType))]
		[XmlElement("RowCountSpool", typeof(RelOpBaseType))]
		[XmlElement("ScalarInsert", typeof(RelOpBaseType))]
		[XmlElement("Segment", typeof(RelOpBaseType))]
		[XmlElement("Sequence", typeof(RelOpBaseType))]
		[XmlElement("SequenceProject", typeof(RelOpBaseType))]
		[XmlElement("SimpleUpdate", typeof(RelOpBaseType))]
		[XmlElement("Sort", typeof(SortType))]
		[XmlElement("Split", typeof(RelOpBaseType))]
		[XmlElement("Spool", typeof(RelOpBaseType))]
		[XmlElement("StreamAggregate", typeof(StreamAggregateType))]
		[XmlElement("Switch", typeof(RelOpBaseType))]
		[XmlElement("TableScan", typeof(RelOpBaseType))]
		[XmlElement("TableValuedFunction", typeof(RelOpBaseType))]
		[XmlElement("Top", typeof(RelOpBaseType))]
		[XmlElement("TopSort", typeof(SortType))]
		[XmlElement("Update", typeof(UpdateType))]
		[XmlElement("UDX", typeof(RelOpBaseType))]
		[XmlElement("WindowAggregate", typeof(RelOpBaseType))]
		[XmlElement("WindowSpool", typeof(RelOpBaseType))]
		[XmlChoiceIdentifier("ItemElementName")]
		public RelOpBaseType Item { get; set; }

		[XmlIgnore]
		public ItemChoiceType ItemElementName { get; set; }

		[XmlAttribute]
		public double AvgRowSize { get; set; }

		[XmlAttribute]
		public double EstimateCPU { get; set; }

		[XmlAttribute]
		public double EstimateIO { get; set; }

		[XmlAttribute]
		public double EstimateRebinds { get; set; }

		[XmlAttribute]
		public double EstimateRewinds { get; set; }

		[XmlAttribute]
		public ExecutionModeType EstimatedExecutionMode { get; set; }

		[XmlIgnore]
		public bool EstimatedExecutionModeSpecified { get; set; }

		[XmlAttribute]
		public double EstimateRows { get; set; }

		[XmlAttribute]
		public double EstimatedRowsRead { get; set; }

		[XmlIgnore]
		public bool EstimatedRowsReadSpecified { get; set; }

		[XmlAttribute]
		public LogicalOpType LogicalOp { get; set; }

		[XmlAttribute]
		public int NodeId { get; set; }

		[XmlAttribute]
		public bool Parallel { get; set; }

		[XmlAttribute]
		public bool Partitioned { get; set; }

		[XmlAttribute]
		public PhysicalOpType PhysicalOp { get; set; }

		[XmlAttribute]
		public double EstimatedTotalSubtreeCost { get; set; }

		[XmlAttribute]
		public double TableCardinality { get; set; }

		[XmlIgnore]
		public bool TableCardinalitySpecified { get; set; }

		/// <summary>
		/// Estimated bytes that flow out of the operator: estimated rows times the average row size.
		/// </summary>
		[XmlIgnore]
		public double EstimateDataSize => EstimateRows * AvgRowSize;

		/// <summary>
		/// Rows the operator returned over all threads; null in an estimated plan.
		/// </summary>
		[XmlIgnore]
		public ulong? ActualRows => RunTimeInformation == null ? (ulong?)null : RunTimeInformation.Aggregate(0UL, (sum, t) => sum + t.ActualRows);

		/// <summary>
		/// Cost of this operator alone: its subtree cost less the subtree costs of its inputs.
		/// </summary>
		[XmlIgnore]
		public double EstimatedOpCost => Math.Max(0, EstimatedTotalSubtreeCost - Children.Where(c => c != null).Sum(c => c.EstimatedTotalSubtreeCost));

		/// <summary>
		/// Bytes the operator returned: actual rows times the average row size; 0 in an estimated plan.
		/// </summary>
		[XmlIgnore]
		public double ActualDataSize => (ActualRows ?? 0) * AvgRowSize;

		/// <summary>
		/// The operators that feed this one, in document order.
		/// </summary>
		[XmlIgnore]
		public IEnumerable<RelOpType> Children => Item?.RelOp ?? Enumerable.Empty<RelOpType>();

		/// <summary>
		/// The columns the operator puts out.
		/// </summary>
		[XmlIgnore]
		public IEnumerable<ColumnReferenceType> Columns => OutputList ?? Enumerable.Empty<ColumnReferenceType>();

		/// <summary>
		/// This operator and all operators below it, depth first.
		/// </summary>
		public IEnumerable<RelOpType> GetRelOps()
		{
			yield return this;
			foreach (var child in Children)
			{
				if (child == null)
					continue;
				foreach (var relOp in child.GetRelOps())
					yield return relOp;
			}
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(IncludeInSchema = false, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum ItemChoiceType
	{
		AdaptiveJoin, Assert, BatchHashTableBuild, Bitmap, Collapse, ComputeScalar, Concat, ConstantScan, CreateIndex,
		DeletedScan, Extension, Filter, ForeignKeyReferencesCheck, Generic, Hash, IndexScan, InsertedScan, LogRowScan,
		Merge, MergeInterval, NestedLoops, OnlineIndex, Parallelism, ParameterTableScan, PrintDataflow, Put,
		RemoteFetch, RemoteModify, RemoteQuery, RemoteRange, RemoteScan, RowCountSpool, ScalarInsert, Segment,
		Sequence, SequenceProject, SimpleUpdate, Sort, Split, Spool, StreamAggregate, Switch, TableScan,
		TableValuedFunction, Top, TopSort, Update, UDX, WindowAggregate, WindowSpool,
	}

	/// <summary>
	/// The operator-specific part of a RelOp; every operator kind keeps the operators that feed it.
	/// </summary>
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	[XmlInclude(typeof(FilterType))]
	[XmlInclude(typeof(HashType))]
	[XmlInclude(typeof(IndexScanType))]
	[XmlInclude(typeof(MergeType))]
	[XmlInclude(typeof(NestedLoopsType))]
	[XmlInclude(typeof(ParallelismType))]
	[XmlInclude(typeof(SortType))]
	[XmlInclude(typeof(StreamAggregateType))]
	[XmlInclude(typeof(UpdateType))]
	public class RelOpBaseType : IOperatableArray
	{
		[XmlArrayItem("DefinedValue", IsNullable = false)]
		public DefinedValuesListTypeDefinedValue[] DefinedValues { get; set; }

		[XmlElement("RelOp")]
		public RelOpType[] RelOp { get; set; }

		RelOpType[] IOperatableArray.RelOp => RelOp ?? new RelOpType[0];
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class DefinedValuesListTypeDefinedValue
	{
		[XmlElement("ColumnReference", typeof(ColumnReferenceType))]
		public object Item { get; set; }

		[XmlElement("ScalarOperator", typeof(ScalarType))]
		public object[] Items { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class HashType : RelOpBaseType
	{
		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] HashKeysBuild { get; set; }

		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] HashKeysProbe { get; set; }

		public ScalarExpressionType ProbeResidual { get; set; }

		[XmlAttribute]
		public bool BitmapCreator { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class IndexScanType : RelOpBaseType, IFilter
	{
		public ScalarExpressionType Predicate { get; set; }

		[XmlElement("Object")]
		public ObjectType[] Object { get; set; }

		public SeekPredicatesType SeekPredicates { get; set; }

		[XmlAttribute]
		public bool Lookup { get; set; }

		[XmlAttribute]
		public bool Ordered { get; set; }

		[XmlAttribute]
		public string ScanDirection { get; set; }

		[XmlAttribute]
		public bool ForcedIndex { get; set; }

		[XmlAttribute]
		public bool ForceSeek { get; set; }

		[XmlAttribute]
		public bool ForceScan { get; set; }

		[XmlAttribute]
		public bool NoExpandHint { get; set; }

		[XmlAttribute]
		public string Storage { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class MergeType : RelOpBaseType
	{
		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] InnerSideJoinColumns { get; set; }

		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] OuterSideJoinColumns { get; set; }

		public ScalarExpressionType Residual { get; set; }

		/// <summary>
		/// The merge's residual condition as text; null when it has none.
		/// </summary>
		[XmlIgnore]
		public string Where => Residual?.ScalarOperator?.ScalarString;

		[XmlAttribute]
		public bool ManyToMany { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class NestedLoopsType : RelOpBaseType
	{
		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] OuterReferences { get; set; }

		[XmlAttribute]
		public bool Optimized { get; set; }

		[XmlAttribute]
		public bool WithOrderedPrefetch { get; set; }

		[XmlAttribute]
		public bool WithUnorderedPrefetch { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ParallelismType : RelOpBaseType
	{
		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] PartitionColumns { get; set; }

		[XmlAttribute]
		public PartitionType PartitioningType { get; set; }

		[XmlIgnore]
		public bool PartitioningTypeSpecified { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class SortType : RelOpBaseType
	{
		[XmlArrayItem("OrderByColumn", IsNullable = false)]
		public OrderByTypeOrderByColumn[] OrderBy { get; set; }

		[XmlAttribute]
		public bool Distinct { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class OrderByTypeOrderByColumn
	{
		public ColumnReferenceType ColumnReference { get; set; }

		[XmlAttribute]
		public bool Ascending { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class StreamAggregateType : RelOpBaseType
	{
		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] GroupBy { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class UpdateType : RelOpBaseType
	{
		[XmlElement("Object")]
		public ObjectType[] Object { get; set; }

		[XmlAttribute]
		public bool WithOrderedPrefetch { get; set; }

		[XmlAttribute]
		public bool WithUnorderedPrefetch { get; set; }

		[XmlAttribute]
		public bool DMLRequestSort { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ObjectType
	{
		[XmlAttribute]
		public string Server { get; set; }

		[XmlAttribute]
		public string Database { get; set; }

		[XmlAttribute]
		public string Schema { get; set; }

		[XmlAttribute]
		public string Table { get; set; }

		[XmlAttribute]
		public string Index { get; set; }

		[XmlAttribute]
		public string Alias { get; set; }

		[XmlAttribute]
		public string IndexKind { get; set; }

		[XmlAttribute]
		public string Storage { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ColumnReferenceType
	{
		[XmlAttribute]
		public string Server { get; set; }

		[XmlAttribute]
		public string Database { get; set; }

		[XmlAttribute]
		public string Schema { get; set; }

		[XmlAttribute]
		public string Table { get; set; }

		[XmlAttribute]
		public string Alias { get; set; }

		[XmlAttribute]
		public string Column { get; set; }

		[XmlAttribute]
		public bool ComputedColumn { get; set; }

		[XmlAttribute]
		public string ParameterDataType { get; set; }

		[XmlAttribute]
		public string ParameterCompiledValue { get; set; }

		[XmlAttribute]
		public string ParameterRuntimeValue { get; set; }

		/// <summary>
		/// Two references are equal when they name the same column of the same table, alias,
		/// schema and database.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is ColumnReferenceType other
				&& Database == other.Database && Schema == other.Schema && Table == other.Table
				&& Alias == other.Alias && Column == other.Column;
		}

		public override int GetHashCode()
		{
			return (Column ?? string.Empty).GetHashCode() ^ (Table ?? string.Empty).GetHashCode();
		}

		/// <summary>
		/// The reference as a plan writes it, e.g. [db].[dbo].[T].[c] or [a].[c] for an alias.
		/// </summary>
		public override string ToString()
		{
			var parts = string.IsNullOrEmpty(Alias) ? new[] { Database, Schema, Table, Column } : new[] { Alias, Column };
			return string.Join(".", parts.Where(p => !string.IsNullOrEmpty(p)));
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class RunTimeInformationTypeRunTimeCountersPerThread
	{
		[XmlAttribute]
		public int Thread { get; set; }

		[XmlAttribute]
		public ulong ActualRows { get; set; }

		[XmlAttribute]
		public ulong ActualRowsRead { get; set; }

		[XmlAttribute]
		public ulong ActualEndOfScans { get; set; }

		[XmlAttribute]
		public ulong ActualExecutions { get; set; }

		[XmlAttribute]
		public ulong ActualElapsedms { get; set; }

		[XmlAttribute]
		public ulong ActualCPUms { get; set; }

		[XmlAttribute]
		public ulong ActualScans { get; set; }

		[XmlAttribute]
		public ulong ActualLogicalReads { get; set; }

		[XmlAttribute]
		public ulong ActualPhysicalReads { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class WarningsType
	{
		[XmlElement("ColumnsWithNoStatistics", typeof(ColumnReferenceListType))]
		[XmlElement("MemoryGrantWarning", typeof(MemoryGrantWarningInfo))]
		[XmlElement("PlanAffectingConvert", typeof(AffectingConvertWarningType))]
		[XmlElement("SpillToTempDb", typeof(SpillToTempDbType))]
		[XmlElement("Wait", typeof(WaitWarningType))]
		public object[] Items { get; set; }

		[XmlAttribute]
		public bool NoJoinPredicate { get; set; }

		[XmlIgnore]
		public bool NoJoinPredicateSpecified { get; set; }

		[XmlAttribute]
		public bool SpatialGuess { get; set; }

		[XmlIgnore]
		public bool SpatialGuessSpecified { get; set; }

		[XmlAttribute]
		public bool UnmatchedIndexes { get; set; }

		[XmlIgnore]
		public bool UnmatchedIndexesSpecified { get; set; }

		[XmlAttribute]
		public bool FullUpdateForOnlineIndexBuild { get; set; }

		[XmlIgnore]
		public bool FullUpdateForOnlineIndexBuildSpecified { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ColumnReferenceListType
	{
		[XmlElement("ColumnReference")]
		public ColumnReferenceType[] ColumnReference { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class MemoryGrantWarningInfo
	{
		[XmlAttribute]
		public string GrantWarningKind { get; set; }

		[XmlAttribute]
		public ulong RequestedMemory { get; set; }

		[XmlAttribute]
		public ulong GrantedMemory { get; set; }

		[XmlAttribute]
		public ulong MaxUsedMemory { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class AffectingConvertWarningType
	{
		[XmlAttribute]
		public string ConvertIssue { get; set; }

		[XmlAttribute]
		public string Expression { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class SpillToTempDbType
	{
		[XmlAttribute]
		public ulong SpillLevel { get; set; }

		[XmlAttribute]
		public ulong SpilledThreadCount { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class WaitWarningType
	{
		[XmlAttribute]
		public string WaitType { get; set; }

		[XmlAttribute]
		public ulong WaitTime { get; set; }
	}
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class SeekPredicatesType
	{
		[XmlElement("SeekPredicate", typeof(SeekPredicateType))]
		[XmlElement("SeekPredicateNew", typeof(SeekPredicateNewType))]
		public object[] Items { get; set; }

		/// <summary>
		/// The prefix ranges of all seek predicates, in document order.
		/// </summary>
		[XmlIgnore]
		public IEnumerable<ScanRangeType> Prefixes => (Items ?? new object[0])
			.SelectMany(i => i is SeekPredicateNewType n ? (IEnumerable<SeekPredicateType>)(n.SeekKeys ?? new SeekPredicateType[0]) : new[] { i as SeekPredicateType })
			.Where(p => p?.Prefix != null)
			.Select(p => p.Prefix);
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class SeekPredicateType
	{
		public ScanRangeType Prefix { get; set; }

		public ScanRangeType StartRange { get; set; }

		public ScanRangeType EndRange { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class SeekPredicateNewType
	{
		[XmlElement("SeekKeys")]
		public SeekPredicateType[] SeekKeys { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ScanRangeType
	{
		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] RangeColumns { get; set; }

		[XmlArrayItem("ScalarOperator", IsNullable = false)]
		public ScalarType[] RangeExpressions { get; set; }

		[XmlAttribute]
		public string ScanType { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ScalarType
	{
		[XmlElement("Arithmetic", typeof(ArithmeticType))]
		[XmlElement("Compare", typeof(CompareType))]
		[XmlElement("Const", typeof(ConstType))]
		[XmlElement("Identifier", typeof(IdentType))]
		[XmlElement("Logical", typeof(LogicalType))]
		public object Item { get; set; }

		[XmlAttribute]
		public string ScalarString { get; set; }

		/// <summary>
		/// The columns the expression reads, at any depth.
		/// </summary>
		[XmlIgnore]
		public IEnumerable<ColumnReferenceType> Columns
		{
			get
			{
				if (Item is IdentType ident && ident.ColumnReference != null)
				{
					return new[] { ident.ColumnReference };
				}
				if (Item is ScalarOperatorListType list && list.ScalarOperator != null)
				{
					return list.ScalarOperator.Where(s => s != null).SelectMany(s => s.Columns);
				}
				return Enumerable.Empty<ColumnReferenceType>();
			}
		}

		public override string ToString()
		{
			return ScalarString;
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ScalarOperatorListType
	{
		[XmlElement("ScalarOperator")]
		public ScalarType[] ScalarOperator { get; set; }

		[XmlAttribute]
		public string CompareOp { get; set; }

		[XmlAttribute]
		public string Operation { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ArithmeticType : ScalarOperatorListType
	{
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class CompareType : ScalarOperatorListType
	{
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class LogicalType : ScalarOperatorListType
	{
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ScalarExpressionType
	{
		public ScalarType ScalarOperator { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class FilterType : RelOpBaseType, IFilter
	{
		public ScalarExpressionType Predicate { get; set; }

		[XmlAttribute]
		public bool StartupExpression { get; set; }
	}

	/// <summary>
	/// An operator that filters its rows by a predicate.
	/// </summary>
	public interface IFilter
	{
		ScalarExpressionType Predicate { get; }
	}

	/// <summary>
	/// An operator fed by one operator.
	/// </summary>
	public interface IOperatable
	{
		RelOpType RelOp { get; }
	}

	/// <summary>
	/// An operator fed by any number of operators.
	/// </summary>
	public interface IOperatableArray
	{
		RelOpType[] RelOp { get; }
	}

	public static class TypeConverters
	{
		/// <summary>
		/// The operator of a seek range's scan type as SQL writes it: EQ is "=", GE is "&gt;=" and so on;
		/// any other type is given back as it is.
		/// </summary>
		public static string CompareOpTypeToString(string compareOp)
		{
			switch (compareOp)
			{
				case "EQ": return "=";
				case "NE": return "<>";
				case "GE": return ">=";
				case "GT": return ">";
				case "LE": return "<=";
				case "LT": return "<";
				case "IS": return "IS";
				case "IS NOT": return "IS NOT";
				case "IS NULL": return "IS NULL";
				case "IS NOT NULL": return "IS NOT NULL";
				default: return compareOp;
			}
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class IdentType
	{
		public ColumnReferenceType ColumnReference { get; set; }

		[XmlAttribute]
		public string Table { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ConstType
	{
		[XmlAttribute]
		public string ConstValue { get; set; }
	}
}
