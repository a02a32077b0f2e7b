using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Engine;
using SelsaRen.Log;
using SelsaRen.Log.Exports;
using SelsaRen.LogCore;
using Xunit;

namespace OfflineMetadata.Tests
{
	// 084: row operations read from a transaction log written back as a T-SQL script.
	public class LogExportTests : IDisposable
	{
		private readonly string m_file = Path.Combine(Path.GetTempPath(), "plan27-export-" + Guid.NewGuid().ToString("N") + ".sql");
		private readonly KeyedTable m_orders = new KeyedTable("dbo", "Orders", ("Id", DatabaseFieldType.Int, true), ("Customer", DatabaseFieldType.NVarChar, false), ("Amount", DatabaseFieldType.Float, false), ("Note", DatabaseFieldType.VarChar, false));

		public void Dispose()
		{
			File.Delete(m_file);
		}

		private Row Row(params object[] values) => new Row(m_orders, m_orders.Columns.Select((c, i) => new Field(c, values[i])));

		private string Export(bool underEvaluation, ExportVisitorColumns columns, params DmlLogOperation[] operations)
		{
			var visitor = new SqlExportVisitor(m_file, underEvaluation, "Log", columns);
			visitor.Open(false);
			foreach (var operation in operations)
				visitor.Write(operation);
			visitor.Close();
			return File.ReadAllText(m_file);
		}

		[Fact]
		public void Insert_update_and_delete_become_a_script_found_by_key()
		{
			var columns = new ExportVisitorColumns();
			columns.Include(LocalAuditorForLogClient.Column.Object);
			columns.Include(LocalAuditorForLogClient.Column.Operation);

			string script = Export(false, columns,
				new InsertRowOperation(m_orders, Row(1, "O'Brien", 1.5, null)),
				new UpdateRowOperation(m_orders, Row(1, "O'Brien", 1.5, null), Row(1, "O'Brien", 2.25, "paid")),
				new DeleteRowOperation(m_orders, Row(2, "Smith", 3.0, "x")));

			Assert.Equal(string.Join(Environment.NewLine,
				"-- INSERT|Orders",
				"INSERT INTO [dbo].[Orders] ([Id], [Customer], [Amount], [Note]) VALUES (1, N'O''Brien', 1.5, NULL)",
				"GO",
				"",
				"-- UPDATE|Orders",
				"UPDATE [dbo].[Orders] SET [Amount] = 2.25, [Note] = 'paid' WHERE [Id] = 1",
				"GO",
				"",
				"-- DELETE|Orders",
				"DELETE FROM [dbo].[Orders] WHERE [Id] = 2",
				"GO",
				"",
				""), script);
		}

		[Fact]
		public void Keyless_rows_are_found_by_all_old_values_and_an_evaluation_server_gets_no_values()
		{
			var heap = new KeyedTable("dbo", "Log", ("Text", DatabaseFieldType.VarChar, false), ("At", DatabaseFieldType.DateTime, false));
			var row = new Row(heap, new[] { new Field(heap[1], null), new Field(heap[2], new DateTime(2024, 3, 1, 10, 0, 0)) });

			Assert.Contains("DELETE FROM [dbo].[Log] WHERE [Text] IS NULL AND [At] = '20240301 10:00:00.000'", Export(false, null, new DeleteRowOperation(heap, row)));

			string evaluation = Export(true, null, new DeleteRowOperation(heap, row), new InsertRowOperation(heap, null));
			Assert.DoesNotContain("DELETE FROM", evaluation);
			Assert.DoesNotContain("20240301", evaluation);
			Assert.Equal(2, evaluation.Split('\n').Count(l => l.StartsWith("-- ")));
		}

		[Fact]
		public void An_unchanged_binary_column_is_left_out_of_the_update()
		{
			var files = new KeyedTable("dbo", "Files", ("Id", DatabaseFieldType.Int, true), ("Data", DatabaseFieldType.VarBinary, false), ("Note", DatabaseFieldType.VarChar, false));
			Row Row(string note) => new Row(files, new[] { new Field(files[1], 1), new Field(files[2], new byte[] { 1, 2, 3 }), new Field(files[3], note) });

			Assert.Contains("UPDATE [dbo].[Files] SET [Note] = 'b' WHERE [Id] = 1", Export(false, null, new UpdateRowOperation(files, Row("a"), Row("b"))));
		}

		private sealed class KeyedTable : ITable
		{
			private readonly Dictionary<int, IColumn> m_columns = new Dictionary<int, IColumn>();

			public KeyedTable(string schema, string name, params (string Name, DatabaseFieldType Type, bool IsKey)[] columns)
			{
				SchemaName = schema; Name = name;
				for (int i = 0; i < columns.Length; i++)
					m_columns.Add(i + 1, new MemoryColumn(7, i + 1, columns[i].Name, columns[i].Type, columns[i].IsKey));
			}

			public Dictionary<int, IColumn>.ValueCollection Columns => m_columns.Values;
			public Dictionary<int, IColumn>.KeyCollection ColumnIds => m_columns.Keys;
			public string FullName => "[" + SchemaName + "].[" + Name + "]";
			public bool HasClusteredIndex => m_columns.Values.Any(c => c.IsPartOfClusteredIndex);
			public bool HasIdentityColumn => false;
			public bool HasPrimaryKey => m_columns.Values.Any(c => c.IsPartOfPrimaryKey);
			public int Id => 7;
			public bool IsKnown => true;
			public bool IsSystemTable => false;
			public string Name { get; }
			public string SchemaName { get; }
			public IColumn this[int columnId] => m_columns[columnId];
		}
	}
}
