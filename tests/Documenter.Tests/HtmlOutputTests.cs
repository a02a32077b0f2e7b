using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	public class HtmlOutputTests
	{
		class Item
		{
			public string Name;
		}

		class NameColumn : TableColumnGenerator<object, Item>
		{
			public NameColumn() : base("Name", null)
			{
			}

			public override void InsertDataInCell(DocumentGenerator generator, object context, Item obj)
			{
				generator.Write(obj.Name);
			}
		}

		static TableDescription<object, Item> Description()
		{
			var description = new TableDescription<object, Item>
			{
				Header = "Tables",
				ObjectNameForCounter = "tables",
				OnEmptyList = "No tables",
				CheckObject = item => !item.Name.StartsWith("sys"),
			};
			description.Columns.Add(new TableColumnIncrementGenerator<object, Item>("#"));
			description.Columns.Add(new NameColumn());
			return description;
		}

		[Fact]
		public void ObjectListIsWrittenAsAnHtmlTableWithItsHeaderAndTotal()
		{
			var generator = new DocumentGenerator(new DocOptions());
			var items = new List<Item> { new Item { Name = "Orders" }, new Item { Name = "sysdiagrams" }, new Item { Name = "A<B" } };

			var shown = TableGenerator<object, Item>.GenerateTable(generator, null, items, Description());

			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".html");
			generator.Save(file);
			string html = File.ReadAllText(file);
			File.Delete(file);
			Assert.Equal(2, shown.Count);
			Assert.Contains("<h2 class=\"SecondaryHeader\">Tables</h2>", html);
			Assert.Contains("<tr><th class=\"TableCaption\">#</th><th class=\"TableCaption\">Name</th></tr>", html);
			Assert.Contains("<tr><td class=\"Table\">1</td><td class=\"Table\">Orders</td></tr>", html);
			Assert.Contains("<tr><td class=\"Table\">2</td><td class=\"Table\">A&lt;B</td></tr>", html);
			Assert.DoesNotContain("sysdiagrams", html);
			Assert.Contains(">Total: 2 tables</p>", html);
		}

		[Fact]
		public void EmptyListIsLeftOutUnlessEmptySectionsAreShown()
		{
			var generator = new DocumentGenerator(new DocOptions());
			TableGenerator<object, Item>.GenerateTable(generator, null, new List<Item>(), Description());
			Assert.DoesNotContain("Tables", generator.ToHtml());

			var options = new DocOptions { ShowEmptySections = true };
			generator = new DocumentGenerator(options);
			TableGenerator<object, Item>.GenerateTable(generator, null, new List<Item> { new Item { Name = "sysdiagrams" } }, Description());
			string html = generator.ToHtml();
			Assert.Contains("<h2 class=\"SecondaryHeader\">Tables</h2>", html);
			Assert.Contains(">No tables</p>", html);
			Assert.DoesNotContain("<table", html);
		}

		[Fact]
		public void ObjectPropertiesAreWrittenAsANameValueTable()
		{
			var generator = new DocumentGenerator(new DocOptions());
			var description = new TableDescription<object, Item>();
			description.Columns.Add(new NameColumn());

			TableGenerator<object, Item>.GeneratePropertyTable(generator, null, new Item { Name = "Orders" }, description);

			string html = generator.ToHtml();
			Assert.Contains("<tr><th class=\"TableCaption\">Name</th><th class=\"TableCaption\">Value</th></tr>", html);
			Assert.Contains("<tr><td class=\"PropertyTable\">Name</td><td class=\"PropertyTable\">Orders</td></tr>", html);
		}

		[Fact]
		public void AHeadingWrittenBeforeATablesFirstCellStandsAboveTheTable()
		{
			var generator = new DocumentGenerator(new DocOptions());
			generator.StartTable(new[] { new WidthDescription(100, true) }, null);
			generator.InsertHtml("<h2>Farm overview</h2>");
			generator.InsertCell("Property");
			generator.EndTable();

			Assert.Contains("<h2>Farm overview</h2><table", generator.ToHtml());
		}

		[Fact]
		public void HighlightedScriptFragmentIsWrittenInColour()
		{
			var options = new DocOptions();
			options.DbOptions.PerfomanceIntensive.SyntaxHighlighting = true;
			var generator = new DocumentGenerator(options);

			// a default's or rule's expression, as the script column of their lists writes it
			Generator.InsertSqlScriptFragment(generator, "'none'");

			Assert.Contains("<span style=\"color: Red;\">&#39;none&#39;</span>", generator.ToHtml());
		}

		[Fact]
		public void ColumnPermissionsShowTheStateOfEachPermission()
		{
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Total", ColumnId = 1, NativeTypeName = "int" });
			var permission = new SqlPermission(table, null, new byte[] { 0x02 }, SqlPermissionType.SELECT, SqlPermissionState.GRANT, scripting.FormatProvider) { UserName = "clerk" };
			table.Permissions.Add(permission.CollectionKey, permission);
			scripting.Tables.Add(table.Id, table);
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snp");
			using (Stream stream = File.Create(path))
				scripting.CreateSnapshot2(stream);
			var database = new OfflineDatabaseDataSource(null, new DbSnapshotInfo { FilePath = path, DbName = "Sales" });
			File.Delete(path);
			var generator = new DocumentGenerator(new DocOptions());

			new ColumnPermissionsGenerator(new OfflineDatabaseContext(null, database), database.Tables[0]) { UserName = "clerk" }.Generate(generator);

			string html = generator.ToHtml();
			Assert.Contains("<td class=\"Table\">Total</td>", html);
			Assert.Contains("<th class=\"TableCaption\">References</th>", html);
		}
	}
}
