using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model {
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace="http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class StmtUseDbType : BaseStmtInfoType {
		
		private string databaseField;
		
		[XmlAttribute()]
		public string Database {
			get {
				return this.databaseField;
			}
			set {
				this.databaseField = value;
			}
		}
	}
}
