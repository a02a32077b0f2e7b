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
	public class ColumnGroupType
	{
		[XmlElement("Column")]
		public ColumnType[] Column { get; set; }

		[XmlAttribute]
		public ColumnGroupTypeUsage Usage { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class ColumnType
	{
		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public int ColumnId { get; set; }
	}

	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[XmlType(AnonymousType = true, Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public enum ColumnGroupTypeUsage
	{
		EQUALITY,
		INEQUALITY,
		INCLUDE,
	}
}
