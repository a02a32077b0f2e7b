using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
	[Serializable]
	[GeneratedCode("xsd", "4.0.30319.33440")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://schemas.microsoft.com/sqlserver/2004/07/showplan")]
	public class MissingIndexType
	{
		public override string ToString()
		{
			var builder = new StringBuilder();
			if (!string.IsNullOrEmpty(Schema))
				builder.Append(Schema + ".");
			if (!string.IsNullOrEmpty(Table))
				builder.Append(Table);
			if (ColumnGroup != null && ColumnGroup.Length > 0)
			{
				var first = true;
				foreach (var cg in ColumnGroup)
				{
					var clause = !cg.Usage.ToString().Equals("INEQUALITY") && !cg.Usage.ToString().Equals("EQUALITY") ? cg.Usage.ToString() : string.Empty;

					if (first)
						builder.Append(" " + clause + " ( ");
					else if (!string.IsNullOrEmpty(clause))
						builder.Append(" ) " + clause + " ( ");
					else
						builder.Append(" , ");

					builder.Append(string.Join(",",
						cg.Column.Where(c => !string.IsNullOrEmpty(c.Name)).Select(c => c.Name)));
					first = false;
				}

				builder.Append(" )");
			}

			return builder.ToString().Trim('\r', '\n');
		}

		[XmlElement("ColumnGroup")]
		public ColumnGroupType[] ColumnGroup
		{
			get { return columnGroupField; }
			set { columnGroupField = value; }
		}

		[XmlAttribute]
		public string Database
		{
			get { return databaseField; }
			set { databaseField = value; }
		}

		[XmlAttribute]
		public string Schema
		{
			get { return schemaField; }
			set { schemaField = value; }
		}

		[XmlAttribute]
		public string Table
		{
			get { return tableField; }
			set { tableField = value; }
		}

		private ColumnGroupType[] columnGroupField;

		private string databaseField;

		private string schemaField;

		private string tableField;
	}
}
