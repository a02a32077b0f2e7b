/*
 * Names a sort column by its ColumnType and direction; only those two are serialized, and Column
 * is looked up from Column.Columns on each access.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.Reports.Shared
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class OrderByColumn
	{
		public ColumnType ColumnType { get; set; }
		public bool Descending { get; set; }

		[XmlIgnore]
		public Column Column { get { return Column.Columns[ColumnType]; } }
	}
}
