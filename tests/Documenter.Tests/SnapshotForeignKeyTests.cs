using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// An HTML run of the console over a snapshot whose two tables are joined by a foreign key: the snapshot holds the
	/// other table of the key and of its reference by id only.
	/// </summary>
	public class SnapshotForeignKeyTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public SnapshotForeignKeyTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "out"));
		}

		public void Dispose()
		{
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void TheRelationshipPageOfASnapshotsForeignKeyNamesTheReferencedTable()
		{
			var scripting = new Scripting();
			scripting.Description.Name = "Sales";
			scripting.Description.ServerName = "localhost";
			scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
			var customers = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Customers", SchemaName = "dbo", Id = 101 };
			customers.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "CustomerId", ColumnId = 1, NativeTypeName = "int" });
			var invoices = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
			invoices.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "CustomerId", ColumnId = 1, NativeTypeName = "int" });
			// as the catalog loader joins a key: on the referencing table, and its reference on the referenced one
			var key = new SqlForeignKey { Formater = scripting.FormatProvider, Id = 301, Name = "FK_Invoices_Customers", Parent = invoices, RefTable = customers };
			var reference = new SqlReference { Formater = scripting.FormatProvider, FKTable = invoices, Id = 301, Name = "FK_Invoices_Customers", Parent = customers };
			key.AddFKColumn(1, "CustomerId");
			key.AddRefColumn(1, "CustomerId");
			reference.AddFKColumn(1, "CustomerId");
			reference.AddRefColumn(1, "CustomerId");
			invoices.AddForeignKey(key);
			customers.AddReference(reference);
			scripting.Tables.Add(customers.Id, customers);
			scripting.Tables.Add(invoices.Id, invoices);
			using (Stream stream = File.Create(Path.Combine(m_folder, "Sales.axsnp")))
				scripting.CreateSnapshot2(stream);
			ProductInfo.Instance.Initialize(SelsaRenProductId.Doc, new Version(2020, 1));
			var project = new DocProject();
			project.Options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Table] = true;
			project.ExportFiltersFlag = false;
			project.Save(Path.Combine(m_folder, "Sales.axdoc"));

			int code = HtmlRunTests.Start(out string output, string.Format("\"/pr:{0}\" \"/dbsnp:{1}\" /ot:Html /on:Sales \"/od:{2}\"",
				Path.Combine(m_folder, "Sales.axdoc"), Path.Combine(m_folder, "Sales.axsnp"), Path.Combine(m_folder, "out")));
			Assert.True(code == 0, output);

			string tables = Path.Combine(m_folder, "out", "Sales", "DbEngine", "localhost", "Sales", "Tables");
			string page = Directory.GetFiles(tables, "*.htm", SearchOption.AllDirectories)
				.Select(File.ReadAllText).Single(p => p.Contains("<title>FK_Invoices_Customers</title>"));
			Assert.Contains("<span>Referenced table</span></h2></div>\n<div class=\"section\"><table class=\"Table\">Customers</table>", page);
			// the referenced table's page lists the referencing one
			Assert.Contains("<span>Referenced by</span></h2></div>\n<div class=\"section\"><table class=\"Table\"><TR>\n  <TD><A HREF=\"../../../../DbEngine/localhost/Sales/Tables/dbo.Invoices.htm\">",
				File.ReadAllText(Path.Combine(tables, "dbo.Customers.htm")));
		}
	}
}
