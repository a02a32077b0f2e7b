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
	public class StmtCursorType : BaseStmtInfoType {
		
		private CursorPlanType cursorPlanField;
		
		public CursorPlanType CursorPlan {
			get {
				return this.cursorPlanField;
			}
			set {
				this.cursorPlanField = value;
			}
		}

		public override IEnumerable<RelOpType> GetRelOps()
		{
			return CursorPlan?.Operation?.SelectMany(o => o?.QueryPlan?.GetRelOps() ?? Enumerable.Empty<RelOpType>()) ?? new List<RelOpType>();
		}
	}
}
