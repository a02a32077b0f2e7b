using System;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using Xunit;

namespace OfflineMetadata.Tests
{
	public class OfflineTablesTests
	{
		private readonly MemoryDataSource m_source = new MemoryDataSource();

		public OfflineTablesTests()
		{
			// a model's objects and their columns, as the system tables of a database read offline hold them
			var objects = m_source.AddTable("sys", "sysschobjs", ("id", DatabaseFieldType.Int), ("name", DatabaseFieldType.SysName), ("type", DatabaseFieldType.Char), ("status", DatabaseFieldType.Int));
			m_source.AddRow(objects, 101, "Orders", "U", 0);
			m_source.AddRow(objects, 102, "Customers", "U", 1);
			m_source.AddRow(objects, 103, "vOrders", "V", 0);
			m_source.AddRow(objects, 104, "Audit", "U", 0);
			var columns = m_source.AddTable("sys", "syscolpars", ("id", DatabaseFieldType.Int), ("colid", DatabaseFieldType.SmallInt), ("name", DatabaseFieldType.SysName));
			m_source.AddRow(columns, 101, (short)1, "OrderId");
			m_source.AddRow(columns, 101, (short)2, "CustomerId");
			m_source.AddRow(columns, 102, (short)1, "CustomerId");
			m_source.AddRow(columns, 103, (short)1, "OrderId");
		}

		private OfflineDataTable Load(string name) => OfflineDataReaderHelper.LoadTable(m_source, name);

		private static IEvaluate UserTables(OfflineDataTable objects) =>
			new WhereEvaluator(objects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("U")));

		[Fact]
		public void LoadTable_ReadsColumnsAndRowsOfTheOfflineTable()
		{
			OfflineDataTable table = Load("sys.sysschobjs");

			Assert.Equal(new[] { "id", "name", "type", "status" }, Enumerable.Range(0, table.Columns.Count).Select(i => table.Columns[i].Name));
			Assert.Equal(ColumnType.IntColumn, table.Columns[0].Type);
			Assert.Equal(ColumnType.StringColumn, table.Columns[1].Type);
			Assert.Equal(4, table.Rows.Count);
			Assert.Equal("Customers", table.Rows[1]["name"]);
			Assert.Null(Load("sys.missing"));
		}

		[Fact]
		public void Where_KeepsTheUserTables()
		{
			OfflineDataTable result = UserTables(Load("sys.sysschobjs")).GetResult();

			Assert.Equal(new object[] { "Orders", "Customers", "Audit" }, result.Rows.Cast<SimpleDataRow>().Select(r => r["name"]));
		}

		[Fact]
		public void InnerJoin_ListsEachTableWithItsColumns()
		{
			var join = new JoinEvaluator(UserTables(Load("sys.sysschobjs")), Load("sys.syscolpars"),
				new JoinConfigurator(JoinType.Inner, "id", "id", "t", "c",
					new[] { new ColumnSelector("t.name", "table_name"), new ColumnSelector("c.name", "column_name") }));

			OfflineDataTable result = join.GetResult();

			var pairs = result.Rows.Cast<SimpleDataRow>().Select(r => r["table_name"] + "." + r["column_name"]).OrderBy(s => s);
			Assert.Equal(new[] { "Customers.CustomerId", "Orders.CustomerId", "Orders.OrderId" }, pairs);
		}

		[Fact]
		public void LeftJoin_KeepsTablesWithoutColumns()
		{
			var join = new JoinEvaluator(UserTables(Load("sys.sysschobjs")), Load("sys.syscolpars"),
				new JoinConfigurator(JoinType.Left, "id", "id", "t", "c",
					new[] { new ColumnSelector("t.name", "table_name"), new ColumnSelector("c.name", "column_name") }));

			SimpleDataRow audit = join.GetResult().Rows.Cast<SimpleDataRow>().Single(r => (string)r["table_name"] == "Audit");

			Assert.Equal(DBNull.Value, audit["column_name"]);
		}

		[Fact]
		public void GroupByAndOrderBy_HighestColumnIdPerObject()
		{
			var count = new AggregateExpression(AggregateExpression.AggregateType.Max, "colid", "columns");
			var grouped = new GroupByEvaluator(Load("sys.syscolpars"), "id", new[] { count });
			var ordered = new OrderByEvaluator(grouped, new OrderByConfigurator(new[] { new OrderByExpression(false, "columns"), new OrderByExpression(true, "id") }));

			var rows = ordered.GetResult().Rows.Cast<SimpleDataRow>().Select(r => Convert.ToInt32(r["id"]) + ":" + Convert.ToInt32(r["columns"]));

			Assert.Equal(new[] { "101:2", "102:1", "103:1" }, rows);
		}

		[Fact]
		public void GroupBy_Min_GivesTheLeastNameOfEachObjectType()
		{
			var first = new AggregateExpression(AggregateExpression.AggregateType.Min, "name", "first_name");
			var grouped = new GroupByEvaluator(Load("sys.sysschobjs"), "type", new[] { first });

			var rows = grouped.GetResult().Rows.Cast<SimpleDataRow>().Select(r => r["type"] + ":" + r["first_name"]).OrderBy(s => s);

			Assert.Equal(new[] { "U:Audit", "V:vOrders" }, rows);
		}

		[Fact]
		public void Select_ComputesFlagsFromTheStatusColumn()
		{
			var select = new SelectEvaluator(Load("sys.sysschobjs"), new[]
			{
				new ColumnSelector("name"),
				new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn), "is_flagged", ColumnType.BoolColumn)
			});

			var flagged = select.GetResult().Rows.Cast<SimpleDataRow>().Where(r => (bool)r["is_flagged"]).Select(r => r["name"]);

			Assert.Equal(new object[] { "Customers" }, flagged);
		}

		[Fact]
		public void Comparison_ComparesValuesOfDifferentNumericTypesInTheirCommonType()
		{
			var wide = new WhereEvaluator(Load("sys.syscolpars"), new ComparisonPredicate(ComparisonOperator.Greater, new ColumnExpression("colid"), new ConstExpression(1L)));

			Assert.Equal(new object[] { "CustomerId" }, wide.GetResult().Rows.Cast<SimpleDataRow>().Select(r => r["name"]));
		}

		[Fact]
		public void ColumnExpression_OnAnUnknownColumn_FailsWithTheColumnNotFoundMessage()
		{
			var where = new WhereEvaluator(Load("sys.sysschobjs"), new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("xtype"), new ConstExpression("U")));

			Exception error = Record.Exception(() => where.GetResult());

			Assert.IsType<ArgumentException>(error);
			Assert.Contains("Column not found", error.Message);
		}

		[Fact]
		public void ConvertExpression_OfABitToADate_FailsNamingTheValueAndBothTypes()
		{
			Exception error = Record.Exception(() => new ConvertExpression(ColumnType.DateTimeColumn, new ConstExpression(true)).Evaluate(null));

			Assert.IsType<ArgumentException>(error);
			Assert.Equal("Couldn't convert value \"True\" (BoolColumn) to type \"DateTimeColumn\"", error.Message);
		}
	}
}
