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
	public class QueryPlanType
	{
		public WarningsType Warnings { get; set; }

		[XmlArrayItem("MissingIndexGroup", IsNullable = false)]
		public MissingIndexGroupType[] MissingIndexes { get; set; }

		public RelOpType RelOp { get; set; }

		[XmlArrayItem("ColumnReference", IsNullable = false)]
		public ColumnReferenceType[] ParameterList { get; set; }

		[XmlAttribute]
		public int DegreeOfParallelism { get; set; }

		[XmlAttribute]
		public string NonParallelPlanReason { get; set; }

		[XmlAttribute]
		public ulong MemoryGrant { get; set; }

		[XmlAttribute]
		public ulong CachedPlanSize { get; set; }

		[XmlAttribute]
		public ulong CompileTime { get; set; }

		[XmlAttribute]
		public ulong CompileCPU { get; set; }

		[XmlAttribute]
		public ulong CompileMemory { get; set; }

		[XmlAttribute]
		public bool UsePlan { get; set; }

		/// <summary>
		/// All operators of the plan, the root first, each followed by its inputs (depth first).
		/// </summary>
		public IEnumerable<RelOpType> GetRelOps()
		{
			return RelOp == null ? Enumerable.Empty<RelOpType>() : RelOp.GetRelOps();
		}
	}
}
