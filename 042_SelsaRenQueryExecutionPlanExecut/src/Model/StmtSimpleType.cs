using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model {
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class StmtSimpleType : BaseStmtInfoType, IQueryPlanaable {

		private QueryPlanType queryPlanField;
		
		private FunctionType[] uDFField;
		
		private FunctionType storedProcField;

		public QueryPlanType QueryPlan {
			get {
				return this.queryPlanField;
			}
			set {
				this.queryPlanField = value;
			}
		}
		
		[XmlElement("UDF")]
		public FunctionType[] UDF {
			get {
				return this.uDFField;
			}
			set {
				this.uDFField  = value;
			}
		}

		public FunctionType StoredProc {
			get {
				return this.storedProcField;
			}
			set {
				this.storedProcField = value;
			}
		}
		
		public double EstimateDataSize
		{
			get
			{
				double estimateDataSize = 0;
				try
				{
					if (QueryPlan != null)
					{
						estimateDataSize = QueryPlan.RelOp.EstimateDataSize;
					}
				}
				catch
				{ }

				return estimateDataSize;
			}
		}

		public override IEnumerable<RelOpType> GetRelOps()
		{
			return QueryPlan?.GetRelOps() ?? Enumerable.Empty<RelOpType>();
		}
	}
}
