using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model {
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType=true, Namespace="http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class StmtCondTypeCondition : IQueryPlanaable {
		
		public QueryPlanType QueryPlan { get; set; }
		
		[XmlElement("UDF")]
		public FunctionType[] UDF { get; set; }
	}
}
