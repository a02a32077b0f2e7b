using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model {
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType=true, Namespace="http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ReceivePlanTypeOperation {
		
		private QueryPlanType queryPlanField;
		
		private ReceivePlanTypeOperationOperationType operationTypeField;
		
		private bool operationTypeFieldSpecified;
		
		public QueryPlanType QueryPlan {
			get {
				return this.queryPlanField;
			}
			set {
				this.queryPlanField = value;
			}
		}
		
		[XmlAttribute()]
		public ReceivePlanTypeOperationOperationType OperationType {
			get {
				return this.operationTypeField;
			}
			set {
				this.operationTypeField = value;
			}
		}
		
		[XmlIgnore()]
		public bool OperationTypeSpecified {
			get {
				return this.operationTypeFieldSpecified;
			}
			set {
				this.operationTypeFieldSpecified = value;
			}
		}
	}
}
