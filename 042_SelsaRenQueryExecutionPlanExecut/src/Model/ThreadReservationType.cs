using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ThreadReservationType
	{
		[XmlAttribute]
		public int NodeId
		{
			get { return nodeIdField; }
			set { nodeIdField = value; }
		}

		[XmlAttribute]
		public int ReservedThreads
		{
			get { return reservedThreadsField; }
			set { reservedThreadsField = value; }
		}

		private int nodeIdField;

		private int reservedThreadsField;
	}
}
