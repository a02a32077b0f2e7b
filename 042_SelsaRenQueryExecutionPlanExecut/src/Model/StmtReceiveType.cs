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
	public class StmtReceiveType : BaseStmtInfoType {
		
		private ReceivePlanTypeOperation[] receivePlanField;
		
		[XmlArrayItem("Operation", IsNullable=false)]
		public ReceivePlanTypeOperation[] ReceivePlan {
			get {
				return this.receivePlanField;
			}
			set {
				this.receivePlanField = value;
			}
		}

		public override IEnumerable<RelOpType> GetRelOps()
		{
			return ReceivePlan.SelectMany(p => p.QueryPlan.GetRelOps());
		}
	}
}
