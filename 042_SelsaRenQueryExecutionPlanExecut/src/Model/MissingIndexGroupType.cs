using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class MissingIndexGroupType
	{
		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.Append(string.Format(
				"MISSING INDEX ( Impact {0}): CREATE NONCLUSTERED INDEX [<Name of Missing Index, sysname,>] ON ",
				Impact));

			foreach (var mi in MissingIndex)
			{
				builder.Append(mi.ToString());
			}

			return builder.ToString();
		}
		[XmlElement("MissingIndex")]
		public MissingIndexType[] MissingIndex
		{
			get { return missingIndexField; }
			set { missingIndexField = value; }
		}

		[XmlAttribute]
		public double Impact
		{
			get { return impactField; }
			set { impactField = value; }
		}

		private MissingIndexType[] missingIndexField;

		private double impactField;
	}
}
